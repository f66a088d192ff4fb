/*
 * Synchronizes one workpaper, identified by a guid shared by both sides, from a source bin to a
 * destination bin. The Workpaper row is synced first within each side's binder. Its RowAdded,
 * RowUpdated and RowDeleted events set flags and capture each side's KCWorkpaperGuid. Execute then
 * uses those flags and guids to sync the three content tables, so SyncTable depends on state that
 * SyncTableWorkpaper's events set. When no event fires, the content tables are left untouched.
 */
using System;
using System.Collections.Generic;
using Galdalin.KnowledgeCoach.Sync.DataAccessLayer;
using Galdalin.CommonLibrary.Infrastructure.Sync.DataAccessLayer;
using Galdalin.CommonLibrary.Infrastructure.Sync.Pattern;
using Galdalin.CommonLibrary.Infrastructure.Sync;
using Galdalin.CommonLibrary.Infrastructure.Logging;

namespace Galdalin.KnowledgeCoach.Sync
{
    internal class SyncWorkpaper
    {
        /// <summary>
        /// Workpaper identifier matched on both sides. The KC workpaper guids below are per-side
        /// keys filled in by the row events.
        /// </summary>
        private readonly Guid _workpaperGuid;
        private Guid _sourceKcWorkpaperGuid;
        private Guid _destinationKcWorkpaperGuid;
        private readonly Guid _sourceKcBinderGuid;
        private readonly Guid _destinationKcBinderGuid;
        private readonly IKcBinDataAccessLayer _sourceBinDal;
        private readonly IKcBinDataAccessLayer _destinationBinDal;
        /// <summary>
        /// Set only by the workpaper row event handlers and never cleared. A second Execute on the
        /// same instance still sees the flags from the first run.
        /// </summary>
        private bool _workpaperRowAdded;
        private bool _workpaperRowUpdated;
        private bool _workpaperRowDeleted;

        public SyncWorkpaper(IKcBinDataAccessLayer sourceBinDal, IKcBinDataAccessLayer destinationBinDal,
            Guid workpaperGuid, Guid sourceKcBinderGuid, Guid destinationKcBinderGuid)
        {

            _sourceBinDal = sourceBinDal;
            _destinationBinDal = destinationBinDal;
            _workpaperGuid = workpaperGuid;
            _sourceKcBinderGuid = sourceKcBinderGuid;
            _destinationKcBinderGuid = destinationKcBinderGuid;
            
        }

        public virtual void Execute()
        {
            SyncTableWorkpaper();

            if (_workpaperRowAdded || _workpaperRowUpdated || _workpaperRowDeleted)
            {
                // Updates and deletes first run a pass with firstPass true, going from
                // WorkpaperContentObjectProperty up to WorkpaperContentType. Adds and updates then
                // run the second pass in the reverse order. For example, an update alone makes six
                // SyncTable calls and an add alone makes three.
                if (_workpaperRowUpdated || _workpaperRowDeleted)
                {
                    SyncTable("BinderData.WorkpaperContentObjectProperty", true);
                    SyncTable("BinderData.WorkpaperContentObject", true);
                    SyncTable("BinderData.WorkpaperContentType", true);
                }

                if (_workpaperRowAdded || _workpaperRowUpdated)
                {
                    SyncTable("BinderData.WorkpaperContentType", false);
                    SyncTable("BinderData.WorkpaperContentObject", false);
                    SyncTable("BinderData.WorkpaperContentObjectProperty", false);
                }
            }
        }

        void SyncTableWorkpaper()
        {
            // Rows are compared by LastUpdatedDtTm. Each side's subset is the rows with that
            // side's binder guid and the shared WorkpaperGuid, which is why the KC workpaper guids
            // can differ between source and destination.
            IComparisonPattern comparisonPattern = new ComparisonPatternDate("LastUpdatedDtTm", true);

            IPreservePattern preservePatternSource = new PreservePatternMultipleColumn(new List<IPreservePattern>
                                                                                       {new PreservePatternGuid("KCWorkpaperGuid", true),
                                                                                            new PreservePatternGuid("KCBinderGuid", _sourceKcBinderGuid)
                                                                                       });

            IPreservePattern preservePatternDestination = new PreservePatternMultipleColumn(new List<IPreservePattern>
                                                                              {new PreservePatternGuid("KCWorkpaperGuid", true),
                                                                                    new PreservePatternGuid("KCBinderGuid", _destinationKcBinderGuid)
                                                                              });

            ISubsetPattern subsetPatternSource = new SubsetPattern();
            subsetPatternSource.AddColumnValue("KCBinderGuid", _sourceKcBinderGuid);
            subsetPatternSource.AddColumnValue("WorkpaperGuid", _workpaperGuid);

            ISubsetPattern subsetPatternDestination = new SubsetPattern();
            subsetPatternDestination.AddColumnValue("KCBinderGuid", _destinationKcBinderGuid);
            subsetPatternDestination.AddColumnValue("WorkpaperGuid", _workpaperGuid);


            Table workpaperTable = new Table("BinderData.Workpaper", comparisonPattern, preservePatternSource, preservePatternDestination, 
                subsetPatternSource, subsetPatternDestination, _sourceBinDal, _destinationBinDal);

            // The handlers are attached before Sync so that the flags and KC guids are captured
            // during that call.
            workpaperTable.RowAdded += new EventHandler<RowChangeEventArgs>(WorkpaperTable_RowAdded);
            workpaperTable.RowUpdated += new EventHandler<RowChangeEventArgs>(WorkpaperTable_RowUpdated);
            workpaperTable.RowDeleted += new EventHandler<RowChangeEventArgs>(WorkpaperTable_RowDeleted);

            workpaperTable.Sync(true, true, false, true);
        }

        void WorkpaperTable_RowAdded(object sender, RowChangeEventArgs e)
        {
            _workpaperRowAdded = true;
            WorkpaperTable_RowChanged(e);
        }

        void WorkpaperTable_RowUpdated(object sender, RowChangeEventArgs e)
        {
            _workpaperRowUpdated = true;
            WorkpaperTable_RowChanged(e);
        }

        void WorkpaperTable_RowDeleted(object sender, RowChangeEventArgs e)
        {
            _workpaperRowDeleted = true;
            WorkpaperTable_RowChanged(e);
        }

        void WorkpaperTable_RowChanged(RowChangeEventArgs e)
        {
            // Both rows are read on every event, and each guid is parsed from its string form. If
            // several events fire, the guids from the last one remain.
            _sourceKcWorkpaperGuid = new Guid(e.RowSource["KCWorkpaperGuid"].ToString());
            _destinationKcWorkpaperGuid = new Guid(e.RowDestination["KCWorkpaperGuid"].ToString());
        }

        void SyncTable(string tableName, bool firstPass)
        {
            // Child rows are filtered and preserved by each side's KC workpaper guid, as captured
            // from the Workpaper row events.
            IComparisonPattern comparisonPattern = new ComparisonPatternDate("LastUpdatedDtTm", true);

            IPreservePattern preservePatternSource = new PreservePatternGuid("KCWorkpaperGuid", _sourceKcWorkpaperGuid);
            IPreservePattern preservePatternDestination = new PreservePatternGuid("KCWorkpaperGuid", _destinationKcWorkpaperGuid);

            ISubsetPattern subsetPatternSource = new SubsetPattern();
            subsetPatternSource.AddColumnValue("KCWorkpaperGuid", _sourceKcWorkpaperGuid);

            ISubsetPattern subsetPatternDestination = new SubsetPattern();
            subsetPatternDestination.AddColumnValue("KCWorkpaperGuid", _destinationKcWorkpaperGuid);


            // firstPass inverts the first three Sync flags. The first pass calls Sync(false,
            // false, true, true) and the second calls Sync(true, true, false, true), the same
            // arguments as the Workpaper sync. Whenever _workpaperRowAdded is set, CopyBulk(true)
            // replaces both passes.
            Table table = new Table(tableName, comparisonPattern, preservePatternSource, preservePatternDestination, 
                subsetPatternSource, subsetPatternDestination, _sourceBinDal, _destinationBinDal);

            // If a new workpaper was created there should not be data in the associate tables so just copy bulk
            if (_workpaperRowAdded)
                table.CopyBulk(true);
            else
                table.Sync(!firstPass, !firstPass, firstPass, true);
        }
    }
}
