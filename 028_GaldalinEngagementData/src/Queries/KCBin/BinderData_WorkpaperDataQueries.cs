/*
 * Reads rows of BinderData.Workpaper from the database that the data context picks for a binder
 * guid, and maps each row to a KCBinderData_WorkpaperDataModel through the shared ToDataModel.
 * Each public method creates a new context from the injected factory, asks it for a connection for
 * that binder, and runs a parameterised select with NOLOCK. Get returns one model for a workpaper
 * and binder pair, while GetAll returns every workpaper of the binder. If no connection is
 * available, both return an empty result instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Galdalin.CommonLibrary.Data;
using Galdalin.CommonLibrary.Data.SqlClient;
using Galdalin.Engagement.Data.DataModels.KCBin;


namespace Galdalin.Engagement.Data.Queries.KCBin
{
    /// <summary>
    /// The class provides private method ToDataModel and SQL query to get data from BinderData WPv3.Workpaper table.
    /// </summary>
    public class BinderData_WorkpaperDataQueries : IBinderData_WorkpaperDataQueries
    {
        /// <summary>
        /// The dataContext factory.
        /// </summary>
        private readonly Func<ISqlDataContext> dataContextFactory;

        /// <summary>
        /// The factory is only stored here and is invoked once per query call, so each call works
        /// with its own context and disposes it.
        /// </summary>
        public BinderData_WorkpaperDataQueries(Func<ISqlDataContext> dataContextFactory)
        {
            this.dataContextFactory = dataContextFactory;
        }

        /// <summary>
        /// Gets data for the specified kc workpaper guid and kc binder guid.
        /// </summary>
        /// <returns>The <see cref="KCBinderData_WorkpaperDataModel"/> based on data specified by <paramref name="kcWorkpaperGuid"/> and <paramref name="kcBinderGuid"/>.</returns>
        public KCBinderData_WorkpaperDataModel Get(Guid kcWorkpaperGuid, Guid kcBinderGuid)
        {
            // This default instance is returned when there is no connection or no row matches, so
            // Get returns an empty model rather than null in those cases.
            KCBinderData_WorkpaperDataModel workpaper = new KCBinderData_WorkpaperDataModel();
            using (ISqlDataContext context = this.dataContextFactory())
            {
                // The connection is looked up by binder guid, so the binder's rows are read from
                // whichever database the context maps that guid to; null means none could be
                // obtained.
                SqlConnection connection = context.GetKCBinConnection(kcBinderGuid);
                if (connection == null)
                    return workpaper;
                using (SqlCommand cmd = new SqlCommand(@"
select 
    * 
from 
    BinderData.Workpaper with (NOLOCK) 
where 
    KCBinderGuid = @kcBinderGuid
and KCWorkpaperGuid = @kcWorkpaperGuid;
", connection))
                {
                    // Both guids are bound as parameters rather than concatenated into the SQL
                    // text.
                    cmd.AddWithValue("@kcBinderGuid", kcBinderGuid);
                    cmd.AddWithValue("@kcWorkpaperGuid", kcWorkpaperGuid);
                    using (var reader = cmd.ExecuteReader())
                    {
                        // Each row read overwrites the previous result, so if two rows matched the
                        // pair, the model built from the second row would be returned.
                        while (reader.Read())
                        {
                            workpaper = this.ToDataModel(reader);
                        }
                        // Returning inside the using blocks still disposes the reader, the command
                        // and the context before the caller gets the model.
                        return workpaper;
                    }
                }
            }
        }

        /// <summary>
        /// Gets all data for the specified kc binder guid.
        /// </summary>
        /// <returns>The <see cref="KCBinderData_WorkpaperDataModel"/> based on data specified by <paramref name="kcBinderGuid"/>.</returns>
        public List<KCBinderData_WorkpaperDataModel> GetAll(Guid kcBinderGuid)
        {
            // The list starts empty, so a missing connection and a binder with no workpapers both
            // produce an empty list.
            List<KCBinderData_WorkpaperDataModel> listWorkpaper = new List<KCBinderData_WorkpaperDataModel>();
            using (ISqlDataContext context = this.dataContextFactory())
            {
                SqlConnection connection = context.GetKCBinConnection(kcBinderGuid);
                if (connection == null)
                    return listWorkpaper;

                using (SqlCommand cmd = new SqlCommand(@"
select 
    * 
from 
    BinderData.Workpaper with (NOLOCK) 
where 
    KCBinderGuid = @kcBinderGuid;
", connection))
                {
                    // Only the binder guid filters this query, so every workpaper row of the
                    // binder is returned.
                    cmd.AddWithValue("@kcBinderGuid", kcBinderGuid);
                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // The rows are added in the order the server returns them; the query
                            // has no ORDER BY, so that order is not fixed.
                            var workpaper = this.ToDataModel(reader);
                            listWorkpaper.Add(workpaper);
                        }
                        return listWorkpaper;
                    }
                }
            }
        }

        /// <summary>
        /// Creates a <see cref="KCBinderData_WorkpaperDataModel"/> based on <see cref="SqlDataReader"/>.
        /// </summary>
        /// <param name="reader">The <see cref="SqlDataReader"/>.</param>
        /// <returns><see cref="KCBinderData_WorkpaperDataModel"/> based on the <paramref name="reader"/>.</returns>
        private KCBinderData_WorkpaperDataModel ToDataModel(SqlDataReader reader) => new KCBinderData_WorkpaperDataModel
        {
            KCWorkpaperGuid = reader.GetGuid("KCWorkpaperGuid"),
            KCBinderGuid = reader.GetGuid("KCBinderGuid"),
            WorkpaperGuid = reader.GetGuid("WorkpaperGuid"),
            TitleVersionID = reader.GetGuid("TitleVersionID"),
            AssociationTypeID = Convert.ToInt16(reader["AssociationTypeID"]),
            AssociationName = reader.GetString("AssociationName"),
            WorkpaperDefinitionID = reader.GetString("WorkpaperDefinitionID"),
            NotificationDataChangeFlg = reader.GetString("NotificationDataChangeFlg")[0],
            WorkpaperState = reader.GetString("WorkpaperState")[0],
            RollForwardSettings = reader.GetInt("RollForwardSettings"),
            CopyPasteSettings = reader.GetInt("CopyPasteSettings"),
            UpdateWorkpaperSettings = reader.GetInt("UpdateWorkpaperSettings"),
            LastUpdatedDtTm = reader.GetDateTime("LastUpdatedDtTm"),
            Version = reader.GetInt("Version"),
            SyncLastUpdated = (float)reader.GetDouble("SyncLastUpdated"),
            WorkpaperReferencesInfo = reader.GetString("WorkpaperReferencesInfo"),
            WorkpaperDiagnosticsInfo = reader.GetString("WorkpaperDiagnosticsInfo"),
            WorkpaperOtherInfo = reader.GetString("WorkpaperOtherInfo")

        };

    }
}
