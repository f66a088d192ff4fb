#region Using Directives

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Galdalin.CommonLibrary.Infrastructure.Sync.DataAccessLayer;
using Galdalin.CommonLibrary.Infrastructure.Sync.Pattern;

#endregion Using Directives

namespace Galdalin.KnowledgeCoach.Sync.DataAccessLayer
{
    internal class XmlKcBinDataAccessLayer : XmlDataAccessLayer, IKcBinDataAccessLayer
    {
        #region Constructors

        /// <summary>
        /// Creates a file data access layer for the KC_BIN database.
        /// </summary>
        /// <param name="xmlPath">path of the xml data</param>
        public XmlKcBinDataAccessLayer(string xmlPath)
            : base(xmlPath, "KC_Bin")
        {
        }

        #endregion Constructors

        #region IDataAccessLayer - Public Methods

        /// <summary>
        /// Checks to see if this version of BIN contents is supported.
        /// </summary>
        /// <param name="errorMessage">Error Message if Version is wrong</param>
        /// <returns>boolean if BIN contents is OK</returns>
        public bool CheckMinimumVersionsForSync(out string errorMessage)
        {
            // Every binder content version is accepted, so this check always passes with an empty
            // message.
            errorMessage = string.Empty;
            return true;
        }

        /// <summary>
        /// Gets the sync version for the specified binder and workpaper.
        /// </summary>
        /// <param name="binder">binder guid</param>
        /// <param name="workpaper">workpaper guid</param>
        /// <returns>sync version</returns>
        public int GetSyncVersion(Guid binder, Guid workpaper)
        {
            // Create the subset pattern.
            ISubsetPattern subsetPattern = new SubsetPattern();
            subsetPattern.AddColumnValue("KCBinderGuid", binder);
            subsetPattern.AddColumnValue("WorkpaperGuid", workpaper);

            DataTable table = GetData("BinderData.Workpaper", subsetPattern, null, new List<string>(), null);
            if (table != null && table.Rows.Count > 0)
            {
                // When more than one row matches, the first row's version is used. Zero means no
                // row was found.
                return (int)table.Rows[0]["Version"];
            }

            return 0;
        }

        /// <summary>
        /// Updates the sync version for the specified binder- and workpaper.
        /// </summary>
        /// <param name="binder">binder guid</param>
        /// <param name="workpaper">workpaper guid</param>
        /// <returns>true if the sync version is updated; false otherwise</returns>
        public bool UpdateSyncVersion(Guid binder, Guid workpaper)
        {
            // Versioning not implemented
            return false;
        }

        /// <summary>
        /// Gets the title version guid of the binder document for the specified binder guid.
        /// </summary>
        /// <param name="binder">binder guid</param>
        /// <returns>The title version guid, otherwise Guid.Empty in case nothing was found</returns>
        public Guid GetPrimaryTitleVersionId(Guid binder)
        {
            // Create the subset pattern.
            ISubsetPattern subsetPattern = new SubsetPattern();
            subsetPattern.AddColumnValue("KCBinderGuid", binder);

            DataTable table = this.GetData(
                "BinderData.Binder", subsetPattern, null, new List<string>(), null);
            if (table != null && table.Rows.Count > 0)
            {
                // The cast assumes the column is never DBNull for an existing binder.
                return (Guid)table.Rows[0]["PrimaryTitleVersionID"];
            }

            return Guid.Empty;
        }

        /// <summary>
        /// Sets the primary title version guid.
        /// </summary>
        /// <param name="binder">binder guid</param>
        /// <param name="primaryTitleVersionId">title version guid</param>
        public void SetPrimaryTitleVersionId(Guid binder, Guid primaryTitleVersionId)
        {
            // Create the subset pattern.
            ISubsetPattern subsetPattern = new SubsetPattern();
            subsetPattern.AddColumnValue("KCBinderGuid", binder);

            // Check whether we found the binder object in the cached dataset.
            DataTable table = GetData("BinderData.Binder", subsetPattern, null, new List<string>(), null);
            // An unknown binder is ignored silently; no row is created.
            if (table != null && table.Rows.Count > 0)
            {
                // In case we found one, then update it and re-cache it.
                table.Rows[0]["PrimaryTitleVersionID"] = primaryTitleVersionId;
                // Only the first matching row is updated; the primary key on KCBinderGuid makes it
                // at most one.
                this.SaveChanges("BinderData.Binder", table);
            }
        }

        /// <summary>
        /// Gets the title version guids of the title documents which are linked to
        /// the workpapers which belong to the given binder.
        /// </summary>
        /// <param name="binder">binder guid</param>
        /// <returns>list of title version guids</returns>
        public List<Guid> GetBinderTitles(Guid binder)
        {
            // Create the subset pattern.
            ISubsetPattern subsetPattern = new SubsetPattern();
            subsetPattern.AddColumnValue("KCBinderGuid", binder);

            DataTable table = GetData(
                "BinderData.Workpaper", subsetPattern, null, new List<string>(), null);
            if (table == null)
            {
                return new List<Guid>();
            }

            // Distinct removes repeats, since several workpapers in one binder can share a title
            // version. The result is empty, never null, when nothing matches.
            return table.Rows.OfType<DataRow>()
                .Select(dr => (Guid)dr["TitleVersionID"])
                .Distinct()
                .ToList();
        }

        /// <summary>
        /// Gets a workpaper instance information from the KC_BIN database using
        /// the given binder and workpaper guids.
        /// </summary>
        /// <param name="binder">binder guid</param>
        /// <param name="workpaper">workpaper instance guid</param>
        /// <param name="titleVersionId">title version guid</param>
        /// <param name="workpaperDefinitionId">workpaper definition name</param>
        /// <param name="associationId">association guid</param>
        /// <param name="majorContainerList">list of major containers</param>
        public void GetWorkpaperInstanceInformation(
            Guid binder, Guid workpaper,
            out Guid titleVersionId,
            out string workpaperDefinitionId,
            out string associationId,
            out string majorContainerList)
        {
            // Create the subset pattern.
            ISubsetPattern subsetPattern = new SubsetPattern();
            subsetPattern.AddColumnValue("KCBinderGuid", binder);
            subsetPattern.AddColumnValue("WorkpaperGuid", workpaper);

            DataTable workpaperTable = GetData(
                "BinderData.Workpaper", subsetPattern, null, new List<string>(), null);
            if (workpaperTable != null && workpaperTable.Rows.Count > 0)
            {
                titleVersionId = (Guid)workpaperTable.Rows[0]["TitleVersionID"];
                workpaperDefinitionId = workpaperTable.Rows[0]["WorkpaperDefinitionID"].ToString();

                // Same field layout as in DoesWorkpaperInstanceExist. A value with fewer than
                // seven fields yields an empty container list instead of an index error.
                string[] names = workpaperTable.Rows[0]["AssociationName"].ToString().Split('|');
                associationId = names[0];
                majorContainerList = names.Length >= 7 ? names[6] : string.Empty;
            }
            else
            {
                // All outputs are set on a miss so callers can test for Guid.Empty instead of
                // handling an exception.
                titleVersionId = Guid.Empty;
                workpaperDefinitionId = string.Empty;
                associationId = string.Empty;
                majorContainerList = string.Empty;
            }
        }

        /// <summary>
        /// Uses the given information to find out if a workpaper instance already exists
        /// within the KC_BIN database.
        /// </summary>
        /// <param name="contentDal">valid content dal</param>
        /// <param name="binder">binder guid</param>
        /// <param name="titleVersionId">title version guid</param>
        /// <param name="workpaperDefinitionId">workpaper definition name</param>
        /// <param name="associationId">association guid</param>
        /// <param name="majorContainerList">list of major container names</param>
        /// <param name="workpaper">workpaper instance guid</param>
        /// <returns>true if the workpaper exists; false otherwise</returns>
        public bool DoesWorkpaperInstanceExist(
            IKcContentDataAccessLayer contentDal,
            Guid binder, Guid titleVersionId, string workpaperDefinitionId,
            string associationId, string majorContainerList, out Guid workpaper)
        {
            // Create the subset pattern.
            ISubsetPattern subsetPattern = new SubsetPattern();
            subsetPattern.AddColumnValue("KCBinderGuid", binder);
            subsetPattern.AddColumnValue("WorkpaperDefinitionID", workpaperDefinitionId);

            DataTable workpaperTable = GetData(
                "BinderData.Workpaper", subsetPattern, null, new List<string>(), null);

            if (workpaperTable == null)
            {
                workpaper = Guid.Empty;
                return false;
            }

            // Parse thought all rows and try to find the right workpaper instance.
            foreach (DataRow workpaperRow in workpaperTable.Rows)
            {
                // AssociationName holds pipe-separated fields. The first field is the association
                // id; for example "A1|x|x|x|x|x|C9" gives association "A1" and container list
                // "C9".
                string[] names = workpaperRow["AssociationName"].ToString().Split('|');

                if (names[0] != associationId)
                {
                    continue;
                }

                // The major container list is the seventh pipe-separated field. Rows with fewer
                // than seven fields skip this check entirely, so they match any requested
                // container list.
                if (names.Length >= 7 && names[6] != majorContainerList)
                {
                    continue;
                }

                Guid workpaperTitleVersionId = (Guid)workpaperRow["TitleVersionID"];

                // A candidate matches on an exact title version, or, when a content layer is
                // given, on either version being an ancestor of the other. With a null content
                // layer only exact matches count. The first row that passes all three checks wins,
                // so with several matches the table's row order decides which workpaper is
                // returned.
                if (workpaperTitleVersionId != titleVersionId
                    && (contentDal == null
                    || (!contentDal.IsTitleVersionAncestorOfTitleVersion(
                    titleVersionId, workpaperTitleVersionId)
                    && !contentDal.IsTitleVersionAncestorOfTitleVersion(
                    workpaperTitleVersionId, titleVersionId))))
                {
                    continue;
                }

                workpaper = (Guid)workpaperRow["WorkpaperGuid"];
                return true;
            }

            // Guid.Empty together with false signals that no workpaper matched.
            workpaper = Guid.Empty;
            return false;
        }

        /// <summary>
        /// Gets the title version guid of the workpaper object for the specified binder and workpaper.
        /// </summary>
        /// <param name="binder">binder guid</param>
        /// <param name="workpaper">workpaper guid</param>
        /// <returns>The title version guid, otherwise Guid.Empty in case nothing was found</returns>
        public Guid GetWorkpaperTitleVersionId(Guid binder, Guid workpaper)
        {
            // Create the subset pattern.
            ISubsetPattern subsetPattern = new SubsetPattern();
            subsetPattern.AddColumnValue("KCBinderGuid", binder);
            subsetPattern.AddColumnValue("WorkpaperGuid", workpaper);

            DataTable table = this.GetData(
                "BinderData.Workpaper", subsetPattern, null, new List<string>(), null);
            if (table != null && table.Rows.Count > 0)
            {
                return (Guid)table.Rows[0]["TitleVersionID"];
            }

            return Guid.Empty;
        }

        /// <summary>
        /// Create a new binder in the KC_BIN database.
        /// </summary>
        /// <param name="binder">binder guid</param>
        /// <param name="primaryTitleVersionId">title version guid</param>
        public void CreateBinder(Guid binder, Guid primaryTitleVersionId)
        {
            // The first binder in an empty store creates the table schema. The primary key on
            // KCBinderGuid makes adding an existing binder guid throw instead of adding a
            // duplicate.
            if (!CachedData.Tables.Contains("BinderData.Binder"))
            {
                CachedData.Tables.Add("BinderData.Binder");
                CachedData.Tables["BinderData.Binder"].Columns.Add("KCBinderGuid", typeof(Guid));
                CachedData.Tables["BinderData.Binder"].Columns.Add("PrimaryTitleVersionID", typeof(Guid));
                CachedData.Tables["BinderData.Binder"].Columns.Add("LastUpdatedDtTm", typeof(DateTime));
                CachedData.Tables["BinderData.Binder"].PrimaryKey =
                    new DataColumn[] { CachedData.Tables["BinderData.Binder"].Columns["KCBinderGuid"] };
            }

            DataRow binderRow = CachedData.Tables["BinderData.Binder"].NewRow();
            binderRow["KCBinderGuid"] = binder;
            binderRow["PrimaryTitleVersionID"] = primaryTitleVersionId;
            // DateTime.MinValue marks a binder that has never been updated.
            binderRow["LastUpdatedDtTm"] = DateTime.MinValue;
            CachedData.Tables["BinderData.Binder"].Rows.Add(binderRow);

            // Accepting changes
            CachedData.AcceptChanges();
            // Callers rely on this flag rather than on the DataSet's own row state, since that
            // state was just cleared.
            this.HasChanges = true;
        }

        /// <summary>
        /// Deletes a binder from the KC_BIN database.
        /// </summary>
        /// <param name="binder">binder guid</param>
        public void DeleteBinder(Guid binder)
        {
            if (CachedData.Tables.Contains("BinderData.Binder"))
            {
                // Workpapers and their child rows are deleted only when the workpaper table
                // exists. The binder row is deleted last, after everything that refers to it.
                if (CachedData.Tables.Contains("BinderData.Workpaper"))
                {
                    // Create the subset pattern for the workpaper.
                    ISubsetPattern subsetPatternWorkpaper = new SubsetPattern();
                    subsetPatternWorkpaper.AddColumnValue("KCBinderGuid", binder);

                    DataTable binderWorkpapers = GetData(
                        "BinderData.Workpaper", subsetPatternWorkpaper, null, new List<string>(), null);
                    // Rows are read by KCWorkpaperGuid here, while the lookup filters on
                    // WorkpaperGuid; the child tables are keyed by KCWorkpaperGuid.
                    foreach (DataRow workpaper in binderWorkpapers.Rows)
                    {
                        Guid workPaperID = new Guid(workpaper["KCWorkpaperGuid"].ToString());
                        DeleteDataSet("BinderData.WorkpaperContentObjectProperty",
                            "KCWorkpaperGuid = '" + workPaperID.ToString() + "'");
                        DeleteDataSet("BinderData.WorkpaperContentObject",
                            "KCWorkpaperGuid = '" + workPaperID.ToString() + "'");
                        DeleteDataSet("BinderData.WorkpaperContentType",
                            "KCWorkpaperGuid = '" + workPaperID.ToString() + "'");
                    }
                    DeleteDataSet(
                        "BinderData.Workpaper",
                        "KCBinderGuid = '" + binder.ToString() + "'");
                }
                DeleteDataSet(
                    "BinderData.Binder",
                    "KCBinderGuid = '" + binder.ToString() + "'");
            }
        }

        /// <summary>
        /// Deletes a workpaper from the KC_BIN database.
        /// </summary>
        /// <param name="binder">binder guid</param>
        /// <param name="workpaper">workpaper instance guid</param>
        /// <param name="lastWorkpaperDeleted">true if the last workpaper was deleted; false otherwise</param>
        public void DeleteWorkpaper(Guid binder, Guid workpaper, out bool lastWorkpaperDeleted)
        {
            lastWorkpaperDeleted = false;

            // Create the subset pattern.
            ISubsetPattern subsetPattern = new SubsetPattern();
            subsetPattern.AddColumnValue("KCBinderGuid", binder);
            subsetPattern.AddColumnValue("WorkpaperGuid", workpaper);

            DataTable binderWorkpapers = GetData(
                "BinderData.Workpaper", subsetPattern, null, new List<string>(), null);
            // The child rows (properties, objects, content types) are removed per workpaper before
            // the workpaper row itself, so no child row is left pointing at a deleted workpaper.
            foreach (DataRow workpaperRow in binderWorkpapers.Rows)
            {
                Guid workPaperID = new Guid(workpaperRow["KCWorkpaperGuid"].ToString());
                DeleteDataSet("BinderData.WorkpaperContentObjectProperty",
                    "KCWorkpaperGuid = '" + workPaperID.ToString() + "'");
                DeleteDataSet("BinderData.WorkpaperContentObject",
                    "KCWorkpaperGuid = '" + workPaperID.ToString() + "'");
                DeleteDataSet("BinderData.WorkpaperContentType",
                    "KCWorkpaperGuid = '" + workPaperID.ToString() + "'");
            }

            // Delete the workpaper.
            DeleteDataSet(
                "BinderData.Workpaper",
                "KCBinderGuid = '" + binder.ToString() +
                "' AND WorkpaperGuid = '" + workpaper.ToString() + "'");
            // This counts the binder's remaining workpapers after the delete above. The order
            // matters: checking first would never see zero. Indexing the table directly assumes
            // BinderData.Workpaper already exists in the cached dataset.
            if (CachedData.Tables["BinderData.Workpaper"].Select(
                "KCBinderGuid = '" + binder.ToString() + "'").Length == 0)
            {
                lastWorkpaperDeleted = true;
            }
        }

        #endregion IDataAccessLayer - Public Methods
    }
}
