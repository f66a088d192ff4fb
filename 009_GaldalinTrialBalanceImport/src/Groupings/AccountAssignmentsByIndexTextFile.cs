/*
 * Writes account mappings to a temporary text file as tab-separated lines of account number,
 * grouping list id, group index, subgroup index and a row number. WriteFile opens the file at the
 * base class's Path in append mode and passes each mapping to WriteRow, which builds the line with
 * FormatRow.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.BL;

namespace Galdalin.TrialBalance.Import.Groupings
{
    internal class AccountAssignmentsByIndexTextFile : SelfDeletingTempFile
    {

        internal AccountAssignmentsByIndexTextFile(string dir) : base(dir)
        {
        }
        internal void WriteFile(List<IAccountMapping> accountMappings)
        {
            using (TextWriter tw = new StreamWriter(Path, append: true))
            {
                // Row ids follow list order and start at 0, so the third mapping gets 2. An empty
                // list writes nothing.
                var rowId = 0;
                foreach (var am in accountMappings)
                {
                    WriteRow(am, rowId, tw);
                    rowId++;
                }
            }
        }

        internal bool WriteRow(IAccountMapping accountMapping, int rowId, TextWriter tw)
        {
            tw.Write(FormatRow(accountMapping.AccountNumber, accountMapping.GroupingListIntId, 
                               accountMapping.Grouping.GroupIndex, accountMapping.Grouping.SubgroupIndex, rowId));

            // The result is always true, and WriteFile ignores it.
            return true;

        }

        internal static string FormatRow(string accountNumber, int groupingListIntId,
                                         string groupIndex, string subgroupIndex, int rowId) =>
            string.Format("{0}\t{1}\t{2}\t{3}\t{4}{5}",
                          accountNumber,
                          groupingListIntId,
                          groupIndex,
                          subgroupIndex,
                          rowId,
                          Environment.NewLine);
    }
}
