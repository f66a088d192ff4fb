/*
 * Wraps an AccountAssignmentsXml so that assignments are serialized once and then sent to the
 * database. BuildXmlText must run before ImportFromXml, otherwise the XML text passed on is null.
 * ImportFromXml hands the trial balance id, grouping list id, XML text and open connection to the
 * import data command.
 */
using System;
using System.Collections.Generic;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.Data.DataCommands.TbBin;

namespace Galdalin.TrialBalance.Import.GaldalinTb
{
  internal class AccountAssignmentXmlImporter : IDisposable
  {
    private readonly AccountAssignmentsXml _accountAssignmentsXml;
    private bool _disposed;

    public AccountAssignmentXmlImporter()
    {
      _accountAssignmentsXml = new AccountAssignmentsXml();
    }

    internal void BuildXmlText(IEnumerable<AccountAssignment> accountAssignments)
    {
      _accountAssignmentsXml.BuildXmlText(accountAssignments);
    }

    internal void ImportFromXml(ITrialBalanceLegacyConnection trialBalanceConnection, int groupingListId)
    {
      ImportConversionWizardDataCommands.ImportMapAccountGrouping(trialBalanceConnection.TrialBalanceIntId, groupingListId,
                                                                  _accountAssignmentsXml.ToString(), trialBalanceConnection.Connection);
    }

    #region Disposable Pattern
    /// <summary>
    /// Holds no unmanaged resources; disposing only sets the flag, so repeated calls do nothing
    /// more.
    /// </summary>
    protected virtual void Dispose(bool ignored)
    {
      if (!_disposed)
      {
        _disposed = true;
      }
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }
    #endregion
  }
}
