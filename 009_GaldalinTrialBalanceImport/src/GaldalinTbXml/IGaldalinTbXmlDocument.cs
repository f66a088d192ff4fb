/*
 * Wraps a trial balance XML file as LINQ to XML, exposing its root and typed lists of periods,
 * leads, subleads, classifications, accounts, journal entries and their details, tax lines and
 * years.
 */
using Galdalin.TrialBalance.Infrastructure.Enums;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Galdalin.TrialBalance.Import.GaldalinTbXml
{
  public interface IGaldalinTbXmlDocument
  {
    XElement Root { get; }
    bool IsUnderScoreApplied { get; }
    string FilePath { get; }
    IList<PeriodElement> Periods { get; }
    IList<LeadElement> Leads { get; }
    IList<SubleadElement> Subleads { get; }
    IList<ClassificationElement> Classifications { get; }
    IList<AccountElement> Accounts { get; }
    IList<JournalEntryElement> JournalEntries { get; }
    IList<JournalEntryDetailElement> JournalEntryDetails { get; }
    IList<TaxLineElement> TaxLines { get; }
    IList<Year> Years { get; }

    /// <summary>
    /// LoadFile reports success as a bool, and leads, subleads, classifications and accounts each
    /// have their own load method.
    /// </summary>
    bool LoadFile();
    void LoadLeadElements();
    void LoadSubleadElements();
    void LoadClassificationElements();
    void LoadAccountElements();

    IEnumerable<PeriodElement> GetPeriods(PeriodType periodType);
    string GetSubleadIdFromSubleadRecordNumber(string subleadRecordNumber);
    void GetJustBalanceList();
  }
}
