/*
 * Reads and edits a package's tables, where each table is kept as a recordset XML file in the
 * folder at XmlPath, through the base class's GetData and SaveChanges. Table names are mapped to
 * file names and primary keys here, and every constructed instance first saves a cleanup of
 * DocHist rows whose workpaper is gone. The sync operations then change trial balance links, the
 * KnowledgeCoach link, workpaper child rows, checkout and assignment columns on Doc, or delete
 * whole table files. Many sync operations do nothing in this class or return a fixed value, and
 * the selected-workpaper set is kept in a field.
 */
namespace Galdalin.Engagement.BL.Features.Sync.DataAccessLayer
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Linq;

    using Galdalin.CommonLibrary;
    using Galdalin.CommonLibrary.Tracing;
    using Galdalin.CommonLibrary.Infrastructure.Sync.Pattern;
    using Galdalin.CommonLibrary.Infrastructure.Sync.DataAccessLayer;
    using Galdalin.Engagement.Infrastructure.Guids;

    /// <summary>
    /// Implements IWmBinDataAccessLayer over the recordset XML files; the file room and binder
    /// arguments are not used to filter rows in any method here, so each call works on the whole
    /// folder.
    /// </summary>
    public class PackageWmBinDataAccessLayer : RecordsetXmlDataAccessLayer, IWmBinDataAccessLayer
    {
        /// <summary>
        /// AutoFixUp runs and saves during construction, so orphaned DocHist rows are already gone
        /// before any sync method reads the folder.
        /// </summary>
        public PackageWmBinDataAccessLayer(string xmlPath) : base(xmlPath)
        {
            AutoFixUp();
        }

        /// <summary>
        /// Set by CreateSelectedWorkpapersTempTable and reset to null by
        /// DropSelectedWorkpapersTempTable; it is null until the first create call.
        /// </summary>
        public List<WorkpaperGuid> SelectedWorkpapers;

        private void AutoFixUp()
        {
            AutoFixUpOrphanedDocHist();
        }

        private void AutoFixUpOrphanedDocHist()
        {
            // If either the DocHist or the Doc file yields null, nothing is changed and nothing is
            // saved.
            var docHistTable = GetData("DocHist", null, null, new List<string> { "did" });
            if (docHistTable != null)
            {
                var docTable = GetData("Doc", null, null, new List<string> { "did" });
                if (docTable != null)
                {
                    // Every did in Doc, as a list; Contains on it is a linear scan, so the check
                    // below costs Doc rows times DocHist rows.
                    var workpaperGuids = docTable.Rows.OfType<DataRow>().Select(w => (WorkpaperGuid)(Guid)w["did"]).ToList();
                    // The rows are copied to a list first so that deleting rows does not alter the
                    // collection being enumerated.
                    docHistTable.Rows.OfType<DataRow>().ToList().ForEach(dr =>
                    {
                        var did = (WorkpaperGuid)(Guid)dr["did"];
                        if (!workpaperGuids.Contains(did))
                        {
                            // Example: Doc holds workpapers A and B and DocHist holds rows for A
                            // and C; only the row for C is marked deleted.
                            dr.Delete();
                        }
                    });

                    // Saved even when no row was deleted.
                    SaveChanges("DocHist", docHistTable);
                }
            }
        }

        /// <summary>
        /// Names without a case fall through to the table name plus ".srs", so "TrialBalance" maps
        /// to "TrialBalance.srs" and "KnowledgeCoach" to "KnowledgeCoach.srs".
        /// </summary>
        protected override string GetRecordsetXmlFileName(string tableName)
        {
            switch (tableName)
            {
                case "Doc": return "wp.srs";
                case "DocHist": return "doc_hist.srs";
                case "DocNote": return "doc_note.srs";
                case "NoteTo": return "doc_noteto.srs";
                case "DocSignOff": return "doc_signoff.srs";
                case "Tab": return "bindertab.srs";
            }

            return tableName + ".srs";
        }

        /// <summary>
        /// Every key starts with LfrGuid and bid, and the table adds its own columns; for example
        /// DocSignOff gives LfrGuid, bid, did, signofftypeid, signoffby, while KnowledgeCoach and
        /// any unlisted table keep only the first two.
        /// </summary>
        protected override List<string> GetPrimaryKeyColumnNames(string tableName)
        {
            var columnNames = new List<string>();
            columnNames.Add("LfrGuid");
            columnNames.Add("bid");

            switch (tableName)
            {
                case "Doc":
                case "TrialBalance":
                    columnNames.Add("did");
                    break;
                case "DocHist":
                    columnNames.Add("dochistguid");
                    break;
                case "DocNote":
                    columnNames.Add("docnoteguid");
                    break;
                case "NoteTo":
                    columnNames.Add("docnoteguid");
                    columnNames.Add("staffguid");
                    break;
                case "DocSignOff":
                    columnNames.Add("did");
                    columnNames.Add("signofftypeid");
                    columnNames.Add("signoffby");
                    break;
                case "SyncHist":
                    columnNames.Add("SyncHistGuid");
                    break;
                case "Tab":
                    columnNames.Add("tab");
                    break;
                case "TabNote":
                    columnNames.Add("tabnoteguid");
                    break;
                case "TabNoteTo":
                    columnNames.Add("tabnoteguid");
                    columnNames.Add("staffguid");
                    break;
                case "KnowledgeCoach":
                    break;
            }

            return columnNames;
        }

        /// <summary>
        /// Reads binderversion from the first row of the property table and compares it to the
        /// Wm_Bin_Sync minimum; a NullReferenceException is logged as a missing file and the check
        /// is skipped, while other exceptions, such as an empty table, an unparsable version or the
        /// too-old version thrown below, reach the caller.
        /// </summary>
        public void CheckDatabaseVersionAgainstApplication()
        {
            try
            {
                var dr = GetData("property");
                var ver = dr.Rows[0]["binderversion"].ToString();

                var packageVersion = Version.Parse(ver);
                GaldalinTrace.WriteLine(string.Format("Package Version: {0}", packageVersion));
                var vcs = VersionCompatibilitySpecs.Instance;
                var wmBinSyncVersionCompatibilitySpec = vcs["Wm_Bin_Sync"];
                var minimumVersionSupported = wmBinSyncVersionCompatibilitySpec.MinimumSupported;
                // Example: package 2.0 against a minimum of 2.1 compares below zero and throws; an
                // equal or higher version passes silently.
                if (packageVersion.CompareTo(minimumVersionSupported) < 0)
                {
                    throw new Exception(
                        string.Format(
                            "Package version {0} is below the minimum supported database version [{1}].",
                            packageVersion, minimumVersionSupported));
                }
            }
            catch (NullReferenceException nre)
            {
                GaldalinTrace.WriteException(nre);
                GaldalinTrace.WriteLineWithContext("File missing.  Skipping version compatibility test.");
            }
        }

        /// <summary>
        /// Has no body, so this direction of the version check never fails.
        /// </summary>
        public void CheckApplicationVersionAgainstDatabase()
        {
        }

        /// <summary>
        /// Returns the TrialBalanceGuid of every row in the file, or an empty list when the file
        /// yields null.
        /// </summary>
        public List<TrialBalanceGuid> GetTrialBalanceGuids(
            FileRoomGuid fileRoomGuid,
            BinderGuid binderGuid)
        {
            var tbTable = GetData("TrialBalance");
            if (tbTable == null)
            {
                return new List<TrialBalanceGuid>();
            }

            return tbTable.Rows.OfType<DataRow>().Select(dr => (TrialBalanceGuid)(Guid)dr["TrialBalanceGuid"]).ToList();
        }

        /// <summary>
        /// Filters TrialBalance on did and returns the first matching TrialBalanceGuid, or null
        /// when the file yields null or no row matches.
        /// </summary>
        public TrialBalanceGuid GetTrialBalanceGuid(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, WorkpaperGuid workpaperGuid)
        {
            var subsetPattern = new SubsetPattern();
            subsetPattern.AddColumnValue("did", (Guid)workpaperGuid);
            var tbTable = GetData("TrialBalance", subsetPattern);
            if (tbTable == null)
            {
                return null;
            }

            return tbTable.Rows.OfType<DataRow>().Select(
                    dr => (TrialBalanceGuid)(Guid)dr["TrialBalanceGuid"])
                .FirstOrDefault();
        }

        /// <summary>
        /// Only the first row matching the workpaper's did is deleted; if the file yields null or
        /// nothing matches, nothing is saved.
        /// </summary>
        public void DeleteTrialBalanceGuid(
            FileRoomGuid fileRoomGuid,
            BinderGuid binderGuid,
            WorkpaperGuid workpaperGuid)
        {
            var subsetPattern = new SubsetPattern();
            subsetPattern.AddColumnValue("did", (Guid)workpaperGuid);
            var tbTable = GetData("TrialBalance", subsetPattern);
            if (tbTable == null)
            {
                return;
            }

            if (tbTable.Rows.Count == 0)
            {
                return;
            }

            tbTable.Rows[0].Delete();

            SaveChanges("TrialBalance", tbTable);
        }

        /// <summary>
        /// Appends a new row for the workpaper and saves the table, whether it was read from the
        /// file or built here.
        /// </summary>
        public void InsertTrialBalanceGuid(
            FileRoomGuid fileRoomGuid,
            BinderGuid binderGuid,
            WorkpaperGuid workpaperGuid,
            TrialBalanceGuid trialBalanceGuid)
        {
            var subsetPattern = new SubsetPattern();
            subsetPattern.AddColumnValue("did", (Guid)workpaperGuid);
            var tbTable = GetData("TrialBalance", subsetPattern);
            if (tbTable == null)
            {
                // When the file yields null an empty table with the four Guid columns is built;
                // AcceptChanges leaves it with no pending changes, so only the row added below is
                // new.
                tbTable = new DataTable("TrialBalance");
                tbTable.Columns.Add("Bid", typeof(Guid));
                tbTable.Columns.Add("LfrGuid", typeof(Guid));
                tbTable.Columns.Add("Did", typeof(Guid));
                tbTable.Columns.Add("TrialBalanceGuid", typeof(Guid));
                tbTable.AcceptChanges();
            }

            var dr = tbTable.NewRow();
            dr["Bid"] = (Guid)binderGuid;
            dr["LfrGuid"] = (Guid)fileRoomGuid;
            dr["Did"] = (Guid)workpaperGuid;
            dr["TrialBalanceGuid"] = (Guid)trialBalanceGuid;
            tbTable.Rows.Add(dr);
            SaveChanges("TrialBalance", tbTable);
        }

        public KnowledgeCoachBinderGuid GetKnowledgeCoachBinderGuid(
            FileRoomGuid fileRoomGuid,
            BinderGuid binderGuid)
        {
            var kcbTable = GetData("KnowledgeCoach");
            if (kcbTable == null)
            {
                return null;
            }

            return kcbTable.Rows.OfType<DataRow>().Select(
                    dr => (KnowledgeCoachBinderGuid)(Guid)dr["KCBid"])
                .FirstOrDefault();
        }

        /// <summary>
        /// Keeps the KnowledgeCoach file in step with Doc: with no Doc row of doctype 2000 the file
        /// is removed, with an existing KnowledgeCoach row nothing changes, and otherwise one row
        /// is written.
        /// </summary>
        public void InsertOrDeleteKnowledgeCoachBinderGuid(
            FileRoomGuid fileRoomGuid,
            BinderGuid binderGuid,
            KnowledgeCoachBinderGuid knowledgeCoachBinderGuid)
        {
            var subsetPattern = new SubsetPattern();
            subsetPattern.AddColumnValue("doctype", 2000);
            var docTable = GetData("Doc", subsetPattern);
            if (docTable == null || docTable.Rows.Count == 0)
            {
                // Deleting the file itself, not its rows, means later GetData("KnowledgeCoach")
                // calls find no file; the existence check makes a repeat call a no-op.
                var filePath = Path.Combine(XmlPath, GetRecordsetXmlFileName("KnowledgeCoach"));
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }

                return;
            }

            var kcTable = GetData("KnowledgeCoach");
            // An existing row is kept as it is, even if it holds a different KCBid from the one
            // passed in.
            if (kcTable != null && kcTable.Rows.Count > 0)
            {
                return;
            }

            if (kcTable == null)
            {
                // Built only when the file yields null, with the three columns the row below
                // fills.
                kcTable = new DataTable("TrialBalance");
                kcTable.Columns.Add("Bid", typeof(Guid));
                kcTable.Columns.Add("LfrGuid", typeof(Guid));
                kcTable.Columns.Add("KCBid", typeof(Guid));
                kcTable.AcceptChanges();
            }

            var dr = kcTable.NewRow();
            dr["Bid"] = (Guid)binderGuid;
            dr["LfrGuid"] = (Guid)fileRoomGuid;
            dr["KCBid"] = (Guid)knowledgeCoachBinderGuid;
            kcTable.Rows.Add(dr);
            SaveChanges("KnowledgeCoach", kcTable);
        }

        /// <summary>
        /// Returns false whatever the arguments; the backup, commit and rollback members below have
        /// empty bodies.
        /// </summary>
        public bool BackupBinderExists(FileRoomGuid fileRoomGuid, BinderGuid binderGuid)
        {
            return false;
        }

        public void DeleteBinderBackup(FileRoomGuid fileRoomGuid, BinderGuid binderGuid)
        {
        }

        public bool BackupDocExists(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, WorkpaperGuid workpaperGuid)
        {
            return false;
        }

        public void BackupDoc(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, WorkpaperGuid workpaperGuid)
        {
        }

        public void CommitDoc(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, WorkpaperGuid workpaperGuid, DateTime lastWriteTime)
        {
        }

        public void RollbackDoc(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, WorkpaperGuid workpaperGuid)
        {
        }

        public void InsertBinder(
            FileRoomGuid fileRoomGuid,
            BinderGuid binderGuid)
        {
        }

        /// <summary>
        /// Deletes the table files for Tab, TabNote, TabNoteTo, Doc, DocNote, NoteTo and
        /// DocSignOff; files for DocHist, TrialBalance, KnowledgeCoach and property are left in
        /// place.
        /// </summary>
        public void DeleteBinderBinInformation(
            FileRoomGuid fileRoomGuid,
            BinderGuid binderGuid)
        {
            var filePaths = new List<string>() { 
                Path.Combine(XmlPath, GetRecordsetXmlFileName("Tab")),
                Path.Combine(XmlPath, GetRecordsetXmlFileName("TabNote")),
                Path.Combine(XmlPath, GetRecordsetXmlFileName("TabNoteTo")),
                Path.Combine(XmlPath, GetRecordsetXmlFileName("Doc")),
                Path.Combine(XmlPath, GetRecordsetXmlFileName("DocNote")),
                Path.Combine(XmlPath, GetRecordsetXmlFileName("NoteTo")),
                Path.Combine(XmlPath, GetRecordsetXmlFileName("DocSignOff")),
            };
            foreach (var path in filePaths)
            {
                // Missing files are skipped, so the call can be repeated.
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
            }
        }

        /// <summary>
        /// Deletes every row tied to one workpaper in DocHist, DocNote, DocSignOff and
        /// TrialBalance, then removes NoteTo rows that no longer have a DocNote row.
        /// </summary>
        public void DeleteWorkpaperChildren(
            FileRoomGuid fileRoomGuid,
            BinderGuid binderGuid,
            WorkpaperGuid workpaperGuid)
        {
            string[] childTables = { "DocHist", "DocNote", "DocSignOff", "TrialBalance" };
            foreach (var tableName in childTables)
            {
                var subsetPattern = new SubsetPattern();
                subsetPattern.AddColumnValue("did", (Guid)workpaperGuid);
                var docHistTable = GetData(tableName, subsetPattern);
                if (docHistTable != null)
                {
                    docHistTable.Rows.OfType<DataRow>().ToList().ForEach(dr => dr.Delete());
                    SaveChanges(tableName, docHistTable);
                }
            }

            // DocNote is read again after the deletions above so the NoteTo check sees the notes
            // that remain.
            var docNoteTable = GetData("DocNote");
            var noteToTable = GetData("NoteTo");
            if (noteToTable != null)
            {
                // Equals(object, object) compares the boxed column values; example: after a
                // workpaper's notes N1 and N2 are removed, NoteTo rows pointing at N1 or N2 are
                // deleted and rows for other notes stay.
                noteToTable.Rows.OfType<DataRow>().ToList().Where(
                    dr => !docNoteTable.Rows.OfType<DataRow>().Any(drn => Equals(drn["docnoteguid"], dr["docnoteguid"]))).ToList()
                    .ForEach(dr => dr.Delete());
                SaveChanges("NoteTo", noteToTable);
            }
        }

        /// <summary>
        /// Same as the single-workpaper overload but for a list, and without TrialBalance among the
        /// tables cleared; the NoteTo cleanup runs once after all workpapers are handled.
        /// </summary>
        public void DeleteWorkpaperChildren(
            FileRoomGuid fileRoomGuid,
            BinderGuid binderGuid,
            List<WorkpaperGuid> workpaperGuids)
        {
            string[] childTables = { "DocHist", "DocNote", "DocSignOff" };
            foreach (var workpaperGuid in workpaperGuids)
            {
                foreach (var tableName in childTables)
                {
                    var subsetPattern = new SubsetPattern();
                    subsetPattern.AddColumnValue("did", (Guid)workpaperGuid);
                    var docHistTable = GetData(tableName, subsetPattern);
                    if (docHistTable != null)
                    {
                        docHistTable.Rows.OfType<DataRow>().ToList().ForEach(dr => dr.Delete());
                        SaveChanges(tableName, docHistTable);
                    }
                }
            }

            var docNoteTable = GetData("DocNote");
            var noteToTable = GetData("NoteTo");
            if (noteToTable != null)
            {
                noteToTable.Rows.OfType<DataRow>().ToList().Where(
                    dr => !docNoteTable.Rows.OfType<DataRow>().Any(drn => Equals(drn["docnoteguid"], dr["docnoteguid"]))).ToList()
                    .ForEach(dr => dr.Delete());
                SaveChanges("NoteTo", noteToTable);
            }
        }

        /// <summary>
        /// Returns at once without changing anything.
        /// </summary>
        public void DeleteWorkpaperConflicts(
            FileRoomGuid fileRoomGuid, BinderGuid binderGuid, List<WorkpaperGuid> conflictWorkpaperGuids)
        {
            return;
        }

        /// <summary>
        /// Points every Doc row that is not checked out (checkoutby is Guid.Empty) at the central
        /// file room; rows already there are left alone.
        /// </summary>
        public void SetBinderCentralFileroom(
            FileRoomGuid fileRoomGuid, BinderGuid binderGuid,
            FileRoomGuid centralFileRoomGuid)
        {
            var docTable = GetData("Doc");
            if (docTable == null)
            {
                return;
            }

            docTable.Rows.OfType<DataRow>().Where(dr => (Guid)dr["checkoutby"] == Guid.Empty
                && (Guid)dr["checkoutlocation"] != (Guid)centralFileRoomGuid)
                .ToList().ForEach(dr => dr["checkoutlocation"] = (Guid)centralFileRoomGuid);
            // Saved even when no row was changed.
            SaveChanges("Doc", docTable);
        }

        public void InsertDocHist(
            FileRoomGuid fileRoomGuid,
            BinderGuid binderGuid,
            WorkpaperGuid workpaperGuid,
            int dbFlag)
        {
        }

        public void PreProcessAssignments(
            FileRoomGuid fileRoomGuid,
            BinderGuid binderGuid,
            StaffGuid staffGuid,
            FileRoomGuid centralFileRoomGuid,
            List<WorkpaperGuid> workpapersGivingCurrentEditor)
        {
        }

        /// <summary>
        /// Turns pending assignments in Doc into checkouts; all the parameters are ignored and
        /// every Doc row is examined.
        /// </summary>
        public void ProcessAssignments(
            FileRoomGuid fileRoomGuid,
            BinderGuid binderGuid,
            StaffGuid staffGuid,
            FileRoomGuid remoteFileRoomGuid,
            StaffGuid remoteStaffGuid,
            List<WorkpaperGuid> workpapersReceivingCurrentEditor,
            List<WorkpaperGuid> workpapersGivingCurrentEditor)
        {
            var docTable = GetData("Doc");
            if (docTable == null)
            {
                return;
            }

            // The DBNull test comes first because the Guid cast below would throw on a null
            // column.
            docTable.Rows.OfType<DataRow>().Where(
                dr => dr["assigntolocation"].GetType() != typeof(DBNull)
                      && (Guid)dr["assigntolocation"] != Guid.Empty).ToList().ForEach(
                dr =>
                {
                    // The assignment is copied into the checkout columns before it is reset;
                    // example: assignto S at location L becomes checkoutby S at checkoutlocation
                    // L, and both assign columns become Guid.Empty.
                    dr["checkoutlocation"] = dr["assigntolocation"];
                    dr["checkoutby"] = dr["assignto"];
                    dr["assigntolocation"] = Guid.Empty;
                    dr["assignto"] = Guid.Empty;
                });
            SaveChanges("Doc", docTable);
        }

        public void PreProcessCurrentEditorWorkpapers(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, StaffGuid staffGuid)
        {
        }

        public void SyncUpdateDbFlagAndVersionForTabsAndNotes(FileRoomGuid fileRoomGuid, BinderGuid binderGuid)
        {
        }

        public void FixupTabStructure(FileRoomGuid fileRoomGuid, BinderGuid binderGuid)
        {
        }

        public void InsertBinderSyncHist(
            Guid syncGuid,
            FileRoomGuid fileRoomGuid,
            BinderGuid binderGuid,
            FileRoomGuid remoteFileRoomGuid,
            bool remoteIsCfr,
            bool initiateSource)
        {
        }

        /// <summary>
        /// ToList gives the field its own list, so later changes to the caller's list do not change
        /// it; a null argument throws.
        /// </summary>
        public void CreateSelectedWorkpapersTempTable(List<WorkpaperGuid> selectedWorkpapers)
        {
            SelectedWorkpapers = selectedWorkpapers.ToList();
        }

        /// <summary>
        /// After this, SelectedWorkpapers is null again, as before the first create call.
        /// </summary>
        public void DropSelectedWorkpapersTempTable()
        {
            SelectedWorkpapers = null;
        }
    }
}
