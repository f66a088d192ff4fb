/*
 * Serializes account assignments into one XML string: a ROOT element holding one self-closing Map
 * element per assignment, each followed by a newline. The text is kept in a field and returned by
 * ToString, which gives null until BuildXmlText runs.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.Data.DataCommands.TbBin;
using Galdalin.TrialBalance.Infrastructure;

// ReSharper disable once CheckNamespace

namespace Galdalin.TrialBalance.Import.GaldalinTb
{
  internal class AccountAssignmentsXml
  {
    private string _xmlText;

    public override string ToString()
    {
      return _xmlText;
    }

    internal void BuildXmlText(IEnumerable<AccountAssignment> accountAssignments)
    {
      using (TextWriter tw = new StringWriter())
      {
        tw.Write("<ROOT>");
        foreach (var accountAssignment in accountAssignments)
        {
          BuildElement(accountAssignment, tw);
        }
        tw.Write("</ROOT>");
        // StringWriter keeps its buffer after Close, so ToString still returns everything written;
        // an empty input yields "<ROOT></ROOT>".
        tw.Close();
        _xmlText = tw.ToString();
      }
    }

    private void BuildElement(AccountAssignment accountAssignment, TextWriter tw)
    {
      // Each value is escaped for SQL first and then passed through the invalid-XML-character
      // replacement; the account number also has RemoveInvalidChar applied before both.
      tw.Write(FormatElement(GaldalinTbImporter.ReplaceInvalidXmlChars(accountAssignment.Grouping.GroupIndex.EscapeForSql()),
                  GaldalinTbImporter.ReplaceInvalidXmlChars(accountAssignment.Grouping.SubgroupIndex.EscapeForSql()),
                  GaldalinTbImporter.ReplaceInvalidXmlChars(accountAssignment.GroupingDescription.EscapeForSql()),
                  GaldalinTbImporter.ReplaceInvalidXmlChars(accountAssignment.AccountNumber.RemoveInvalidChar().EscapeForSql())));
    }

    private string FormatElement(string groupIndex, string subgroupIndex, string groupDescription, string accountNumber)
    {
      return string.Format(@"<Map FirstLevelIndex=""{0}"" SecondLevelIndex=""{1}"" Name=""{2}"" AccountCharNo=""{3}""/>{4}",
                           groupIndex, subgroupIndex, groupDescription, accountNumber, Environment.NewLine);
    }
  }
}
