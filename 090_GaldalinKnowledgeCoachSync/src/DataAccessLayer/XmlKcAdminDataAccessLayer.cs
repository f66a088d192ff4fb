/*
 * Keeps the admin binder list in an XML-backed DataSet from XmlDataAccessLayer, so one file serves
 * as both the admin store and the bin store. For a known binder, GetBinDatabaseNameForBinder
 * returns that file's path, and GetBinDalByDatabaseName opens a bin-level layer on that path. The
 * minimum-version check always succeeds with an empty message.
 */
using System;
using System.Collections.Generic;
using Galdalin.CommonLibrary.Infrastructure.Sync.DataAccessLayer;
using System.Data;
using Galdalin.CommonLibrary.Infrastructure.Sync.Pattern;
using Galdalin.CommonLibrary.Infrastructure.Logging;
using Galdalin.CommonLibrary.Infrastructure.IOAccess;

namespace Galdalin.KnowledgeCoach.Sync.DataAccessLayer
{
    internal class XmlKcAdminDataAccessLayer : XmlDataAccessLayer, IKcAdminDataAccessLayer
    {

        public XmlKcAdminDataAccessLayer(string xmlPath)
            : base(xmlPath, "KC_Admin")
        {
        }

        public bool CheckMinimumVersionsForSync(out string errorMessage)
        {
            errorMessage = string.Empty;
            return true;
        }

        public void CreateBinderAdminRecord(Guid binder)
        {
            // The Binder table is created on first use with KCBinderGuid as its only column and
            // its primary key. Adding a guid that is already present therefore throws a
            // ConstraintException.
            if (!CachedData.Tables.Contains("Binder"))
            {
                CachedData.Tables.Add("Binder");

                CachedData.Tables["Binder"].Columns.Add("KCBinderGuid", typeof(Guid));
                
                var keys = new DataColumn[1];
                keys[0] = CachedData.Tables["Binder"].Columns["KCBinderGuid"];
                CachedData.Tables["Binder"].PrimaryKey = keys;
            }

            var row = CachedData.Tables["Binder"].NewRow();
            row["KCBinderGuid"] = binder;
            CachedData.Tables["Binder"].Rows.Add(row);

            // AcceptChanges clears the DataSet's own row states, so HasChanges is what records
            // that a change is pending.
            CachedData.AcceptChanges();
            HasChanges = true;
        }

        public void DeleteBinderAdminRecord(Guid binder)
        {
            var subsetPatternBinder = new SubsetPattern();
            subsetPatternBinder.AddColumnValue("KCBinderGuid", binder);

            var binderTable = GetData("Binder", subsetPatternBinder, null, new List<string>(), null);

            // Only the first matching row is marked deleted and passed to SaveChanges. With no
            // match, nothing is written.
            if (binderTable != null && binderTable.Rows.Count > 0)
            {
                binderTable.Rows[0].Delete();
                SaveChanges("Binder", binderTable);
            }
        }

        public string GetBinDatabaseNameForBinder(Guid binder)
        {
            if (binder == Guid.Empty)
                return string.Empty;

            var subsetPatternBinder = new SubsetPattern();
            subsetPatternBinder.AddColumnValue("KCBinderGuid", binder);

            var binderTable = GetData("Binder", subsetPatternBinder, null, new List<string>(), null);

            if (binderTable != null && binderTable.Rows.Count > 0)
                return XmlPath;  //  the file is the location

            return string.Empty;
        }

        public IKcBinDataAccessLayer GetBinDalByDatabaseName(string databaseName)
        {
            return new XmlKcBinDataAccessLayer(databaseName);
        }
    }
}
