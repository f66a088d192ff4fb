/*
 * Holds four values set once in the constructor: the trial balance guid, the writeup journal entry
 * type ID, the report name and the black-and-white flag. They are exposed through read-only
 * properties and cannot change afterwards.
 */
using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.LegacyReports.Reports.LegacyWriteupCreate;

public class SaveWorkBookParams
{
    private readonly TrialBalanceGuid _trialBalanceGuid;
    private readonly int _writeupJournalEntryTypeId;
    private readonly string _reportName;
    private readonly bool _inBlackAndWhite;

    /// <summary>
    /// Arguments are stored exactly as given, with no checks, so a null report name or any ID value
    /// is accepted.
    /// </summary>
    public SaveWorkBookParams(TrialBalanceGuid trialBalanceGuid, int writeupJournalEntryTypeId, string reportName,
        bool inBlackAndWhite)
    {
        _trialBalanceGuid = trialBalanceGuid;
        _writeupJournalEntryTypeId = writeupJournalEntryTypeId;
        _reportName = reportName;
        _inBlackAndWhite = inBlackAndWhite;
    }

    public TrialBalanceGuid TrialBalanceGuid
    {
        get { return _trialBalanceGuid; }
    }

    public int WriteupJournalEntryTypeId
    {
        get { return _writeupJournalEntryTypeId; }
    }

    public string ReportName
    {
        get { return _reportName; }
    }

    public bool InBlackAndWhite
    {
        get { return _inBlackAndWhite; }
    }
}
