/*
 * Copies one trial balance from a source store to a destination store by running a fixed series of
 * syncs through the shared sync Table type. Execute first syncs three admin tables: the whole
 * TrialBalanceTable list, the TrialBalance row and the TrialBalanceLastUpdate rows for the two
 * ids. While the last-update table syncs, its row events record each changed TableIntID in
 * _tablesToSync. SyncTrialBalanceInformation then syncs only those listed bin tables in two
 * passes. It then asks the destination bin layer to check referential integrity for the
 * destination id.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Galdalin.CommonLibrary.Infrastructure.Sync;
using Galdalin.CommonLibrary.Infrastructure.Sync.DataAccessLayer;
using Galdalin.CommonLibrary.Infrastructure.Sync.Pattern;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.Sync.DataAccessLayer;
using Table = Galdalin.CommonLibrary.Infrastructure.Sync.Table;

namespace Galdalin.TrialBalance.Sync
{
  #region Class


  internal class SyncTrialBalance
  {
    #region Fields

    private readonly ITbAdminDataAccessLayer _sourceAdminDal;
    private readonly ITbBinDataAccessLayer _sourceBinDal;
    private readonly ITbAdminDataAccessLayer _destinationAdminDal;
    private readonly ITbBinDataAccessLayer _destinationBinDal;
    /// <summary>
    /// TableIntID values gathered by the last-update event handlers. It can hold duplicates, which
    /// the later Contains checks tolerate. It is cleared at the end of SyncTrialBalanceInformation.
    /// </summary>
    private readonly List<short> _tablesToSync = new List<short>();

    /// <summary>
    /// Trial balance ids on each side can differ, so every subset and preserve pattern below pairs
    /// each side with its own id.
    /// </summary>
    private readonly long _sourceTrialBalanceId;
    private readonly long _destinationTrialBalanceId;
    /// <summary>
    /// When true, the last-update and bin tables are bulk copied instead of synced, and the delete
    /// pass is skipped entirely.
    /// </summary>
    private readonly bool _trialBalanceDidNotExist;

    #endregion

    #region Constructor

    /// <summary>
    ///   Initializes a new instance of the <see cref="SyncTrialBalance" /> class.
    /// </summary>
    /// <param name="sourceAdminDal">The source admin data access layer.</param>
    /// <param name="sourceBinDal">The source bin data access layer.</param>
    /// <param name="destinationAdminDal">The destination admin data access layer.</param>
    /// <param name="destinationBinDal">The destination bin data access layer.</param>
    /// <param name="sourceTrialBalanceId">The source trial balance id.</param>
    /// <param name="destinationTrialBalanceId">The destination trial balance id.</param>
    /// <param name="trialBalanceDidNotExist">if set to <c>true</c> [trial balance did not exist].</param>
    public SyncTrialBalance(
      ITbAdminDataAccessLayer sourceAdminDal,
      ITbBinDataAccessLayer sourceBinDal,
      ITbAdminDataAccessLayer destinationAdminDal,
      ITbBinDataAccessLayer destinationBinDal,
      long sourceTrialBalanceId,
      long destinationTrialBalanceId,
      bool trialBalanceDidNotExist)
    {
      _sourceAdminDal = sourceAdminDal;
      _sourceBinDal = sourceBinDal;
      _destinationAdminDal = destinationAdminDal;
      _destinationBinDal = destinationBinDal;
      _sourceTrialBalanceId = sourceTrialBalanceId;
      _destinationTrialBalanceId = destinationTrialBalanceId;
      _trialBalanceDidNotExist = trialBalanceDidNotExist;
    }

    #endregion

    #region Methods

    /// <summary>
    ///   Executes this instance.
    /// </summary>
    public virtual void Execute()
    {
      // The admin tables go first; the last-update step in particular must come before
      // SyncTrialBalanceInformation.
      SyncAdminTableTrialBalanceTable();
      SyncAdminTableTrialBalance();
      SyncAdminTableTrialBalanceLastUpdate();
      // Depends on _tablesToSync having been filled by the last-update handlers; with an empty
      // list no bin table is synced, though the integrity check still runs.
      SyncTrialBalanceInformation();
    }

    /// <summary>
    ///   Syncs the admin table trial balance table.
    /// </summary>
    private void SyncAdminTableTrialBalanceTable()
    {
      IComparisonPattern comparisonPattern = new ComparisonPatternNone();
      IPreservePattern sourcePreservePattern = new PreservePatternNone();
      IPreservePattern destinationPreservePattern = new PreservePatternNone();
      // Subset patterns with no column values, so the whole TrialBalanceTable is taken on both
      // sides, not one trial balance's rows.
      ISubsetPattern sourceSubsetPattern = new SubsetPattern();
      ISubsetPattern destinationSubsetPattern = new SubsetPattern();

      Table table =
        new Table("TrialBalanceTable", comparisonPattern, sourcePreservePattern, destinationPreservePattern,
          sourceSubsetPattern, destinationSubsetPattern, _sourceAdminDal, _destinationAdminDal);

      // Uses the admin data access layers, like the next two admin syncs.
      table.Sync(true, false, false, true);
    }

    /// <summary>
    ///   Syncs the admin table trial balance.
    /// </summary>
    private void SyncAdminTableTrialBalance()
    {
      // TrialBalance rows are compared on their Version column.
      IComparisonPattern comparisonPattern = new ComparisonPatternInt("Version", true);
      // The source and destination each get their own preserve set over the same three columns.
      IPreservePattern sourcePreservePattern = new PreservePatternMultipleColumn(new List<IPreservePattern>
                                                                                 {
                                                                                   new PreservePatternGuid(
                                                                                     "TrialBalanceGuid"),
                                                                                   new PreservePatternLong(
                                                                                     "TrialBalanceIntID"),
                                                                                   new PreservePatternShort("BinIntID")
                                                                                 });
      IPreservePattern destinationPreservePattern = new PreservePatternMultipleColumn(new List<IPreservePattern>
                                                                                      {
                                                                                        new PreservePatternGuid(
                                                                                          "TrialBalanceGuid"),
                                                                                        new PreservePatternLong(
                                                                                          "TrialBalanceIntID"),
                                                                                        new PreservePatternShort("BinIntID")
                                                                                      });
      ISubsetPattern sourceSubsetPattern = new SubsetPattern();
      // Limits the source to its own trial balance; the destination is limited to its id on the
      // next lines.
      sourceSubsetPattern.AddColumnValue("TrialBalanceIntID", _sourceTrialBalanceId);

      ISubsetPattern destinationSubsetPattern = new SubsetPattern();
      destinationSubsetPattern.AddColumnValue("TrialBalanceIntID", _destinationTrialBalanceId);

      Table table =
        new Table("TrialBalance", comparisonPattern,
          sourcePreservePattern, destinationPreservePattern, sourceSubsetPattern,
          destinationSubsetPattern, _sourceAdminDal, _destinationAdminDal);

      table.Sync(true, true, false, true);
    }


    /// <summary>
    ///   Syncs the admin table trial balance last update.
    /// </summary>
    private void SyncAdminTableTrialBalanceLastUpdate()
    {
      // Last-update rows are compared by their LastUpdatedDtTm timestamp.
      IComparisonPattern comparisonPattern = new ComparisonPatternDate("LastUpdatedDtTm", true);
      IPreservePattern sourcePreservePattern = new PreservePatternLong("TrialBalanceIntID", _sourceTrialBalanceId);
      IPreservePattern destinationPreservePattern = new PreservePatternLong("TrialBalanceIntID",
        _destinationTrialBalanceId);
      ISubsetPattern sourceSubsetPattern = new SubsetPattern();
      sourceSubsetPattern.AddColumnValue("TrialBalanceIntID", _sourceTrialBalanceId);

      ISubsetPattern destinationSubsetPattern = new SubsetPattern();
      destinationSubsetPattern.AddColumnValue("TrialBalanceIntID", _destinationTrialBalanceId);

      Table table =
        new Table("TrialBalanceLastUpdate", comparisonPattern,
          sourcePreservePattern, destinationPreservePattern, sourceSubsetPattern,
          destinationSubsetPattern, _sourceAdminDal, _destinationAdminDal);
      // Handlers are attached before CopyBulk or Sync runs, since they are what record the changed
      // tables.
      table.RowAdded += TrialBalanceLastUpdateTable_RowChanged;
      table.RowUpdated += TrialBalanceLastUpdateTable_RowChanged;
      table.RowDeleted += TrialBalanceLastUpdateTable_RowDeleted;

      // A fresh destination has nothing to compare against, so the rows are bulk copied.
      if (_trialBalanceDidNotExist)
      {
        table.CopyBulk(true);
      }
      else
      {
        table.Sync(true, true, true, true);
      }
    }

    /// <summary>
    ///   Trial balance last update table_ row changed.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="Galdalin.CommonLibrary.Infrastructure.Sync.RowChangeEventArgs" /> instance containing the event data.</param>
    private void TrialBalanceLastUpdateTable_RowChanged(object sender, RowChangeEventArgs e)
    {
      // The (short) cast unboxes, so TableIntID must be stored as a short exactly; any other boxed
      // type throws InvalidCastException.
      if (e.Source)
      {
        _tablesToSync.Add((short)e.RowSource["TableIntID"]);
      }
      else
      {
        _tablesToSync.Add((short)e.RowDestination["TableIntID"]);
      }
    }

    /// <summary>
    ///   Trial balance last update table_ row deleted.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="Galdalin.CommonLibrary.Infrastructure.Sync.RowChangeEventArgs" /> instance containing the event data.</param>
    private void TrialBalanceLastUpdateTable_RowDeleted(object sender, RowChangeEventArgs e)
    {
      // A deleted row's TableIntID is read from RowDestination.
      _tablesToSync.Add((short)e.RowDestination["TableIntID"]);
    }

    /// <summary>
    ///   Syncs the trial balance information.
    /// </summary>
    private void SyncTrialBalanceInformation()
    {
      // Reads the table list from the source admin store, asking for the HierarchyLevel column
      // used for ordering below.
      DataTable tableList = _sourceAdminDal.GetData("TrialBalanceTable", new SubsetPattern(), null, new List<string>
                                                                                                     {
                                                                                                       "HierarchyLevel"
                                                                                                     });

      // A view sorted so tables with the highest HierarchyLevel come first, e.g. levels 3, 2, 1,
      // for the delete pass.
      DataView tableListDesendingView = new DataView(tableList) { Sort = "HierarchyLevel DESC" };

      using (new ScopeTimer("Pass 1 - Deleted Rows"))
      {
        // Skipped for a fresh destination because there are no existing rows to delete.
        if (_trialBalanceDidNotExist)
        {
          GaldalinTrace.WriteLine("*****Destination trial balance didn't exist, nothing to delete.*****");
        }
        else
        {
          // Pass 1 visits only recorded tables, in descending HierarchyLevel order, calling
          // SyncTable with firstPass true.
          foreach (DataRowView tableRow in tableListDesendingView)
          {
            if (_tablesToSync.Contains((short)tableRow["TableIntID"]))
            {
              SyncTable(tableRow["TableName"].ToString(), true);
            }
          }
        }
      }

      using (new ScopeTimer("Pass 2 - Added/Updated Rows"))
      {
        // Pass 2 walks tableList.Rows in the order GetData returned them, not through the sorted
        // view.
        foreach (DataRow tableRow in tableList.Rows)
        {
          if (_tablesToSync.Contains((short)tableRow["TableIntID"]))
          {
            SyncTable(tableRow["TableName"].ToString(), false);
          }
        }
      }

      // Clearing lets a later Execute start from an empty list instead of resyncing stale tables.
      _tablesToSync.Clear();

      // Runs after both passes, so the check sees the destination once every listed table has been
      // synced.
      _destinationBinDal.CheckReferencialIntegrity(_destinationTrialBalanceId);
    }

    /// <summary>
    ///   Syncs the table.
    /// </summary>
    /// <param name="tableName">Name of the table.</param>
    /// <param name="firstPass">if set to <c>true</c> [first pass].</param>
    private void SyncTable(string tableName, bool firstPass)
    {
      // Same patterns as the last-update table, but this table is moved through the bin data
      // access layers.
      IComparisonPattern comparisonPattern = new ComparisonPatternDate("LastUpdatedDtTm", true);
      IPreservePattern sourcePreservePattern = new PreservePatternLong("TrialBalanceIntID", _sourceTrialBalanceId);
      IPreservePattern destinationPreservePattern = new PreservePatternLong("TrialBalanceIntID",
        _destinationTrialBalanceId);
      ISubsetPattern sourceSubsetPattern = new SubsetPattern();
      sourceSubsetPattern.AddColumnValue("TrialBalanceIntID", _sourceTrialBalanceId);

      ISubsetPattern destinationSubsetPattern = new SubsetPattern();
      destinationSubsetPattern.AddColumnValue("TrialBalanceIntID", _destinationTrialBalanceId);

      Table table =
        new Table(tableName, comparisonPattern,
          sourcePreservePattern, destinationPreservePattern, sourceSubsetPattern,
          destinationSubsetPattern, _sourceBinDal, _destinationBinDal);

      // For a fresh destination, pass 1 does nothing and pass 2 bulk copies the table.
      if (_trialBalanceDidNotExist)
      {
        if (!firstPass)
        {
          table.CopyBulk(true);
        }
      }
      else
      {
        // The first three flags flip with the pass: pass 1 sends (false, false, true, true) and
        // pass 2 sends (true, true, false, true). The timer labels name pass 1 deleted rows and
        // pass 2 added or updated rows.
        table.Sync(!firstPass, !firstPass, firstPass, true);
      }
    }

    #endregion
  }

  #endregion
}
