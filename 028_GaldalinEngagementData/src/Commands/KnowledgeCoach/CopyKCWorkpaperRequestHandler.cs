/*
 * Copies the workpapers of one knowledge coach binder into a newly created binder, together with
 * their content type, content object and content object property rows. Handle reads the source
 * binder's primary title version and passes it to a stored procedure that creates the blank target
 * binder. It then copies the workpapers, giving each a fresh GUID recorded in a map, and copies
 * the three content tables, whose rows are repointed through that map. Every step opens its own
 * data context from the shared factory, and rows reach the target through SqlBulkCopy.
 */
using Galdalin.CommonLibrary.Data;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using PostSharp.Patterns.Diagnostics;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace Galdalin.Engagement.Data.Commands.KnowledgeCoach
{
    /// <summary>
    /// Source names the binder to read from; target is the GUID under which the new binder is
    /// created and filled.
    /// </summary>
    public class CopyKCWorkpaperRequest
    {
        public Guid SourceKCBinderGuid { get; set; }
        public Guid TargetKCBinderGuid { get; set; }
    }

    public class CopyKCWorkpaperRequestHandler : IRequestHandler<CopyKCWorkpaperRequest>
    {
        private readonly Func<ISqlDataContext> _dataContextFactory;

        public CopyKCWorkpaperRequestHandler(Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        [Log(AttributeExclude = true)]
        public RequestResult Handle(object request)
        {
            // Null is rejected with ArgumentNullException before the cast.
            if (request == null)
            {
                throw new ArgumentNullException(nameof(request));
            }

            return Handle(request as CopyKCWorkpaperRequest);
        }

        public RequestResult Handle(CopyKCWorkpaperRequest request)
        {
            // Order matters: the title version is read before the target binder is created, and
            // the binder exists before workpapers are copied into it.
            var primaryTitleVersion = GetPrimaryTitleVersion(request);

            //Creating a blank KC Binder
            CreateBlankKCBinder(request, primaryTitleVersion);

            //Copy Workpaper
            CopyKCWorkpapers(request);
            return RequestResult.Completed;

        }

        private Guid GetPrimaryTitleVersion(CopyKCWorkpaperRequest request)
        {
            // Stays Guid.Empty when the source binder has no row; with several rows the loop keeps
            // the last one read.
            var guid = Guid.Empty;
            using (var dataContext = _dataContextFactory())
            {
                var kcBinConnection = dataContext.GetKCBinConnection(request.SourceKCBinderGuid);

                using (var command = new SqlCommand(
                                     @"SELECT PrimaryTitleVersionID
		                                      FROM BinderData.Binder
		                                     WHERE KCBinderGuid = @i_SourceKCBinderGuid;", kcBinConnection))
                {
                    command.Parameters.AddWithValue("@i_SourceKCBinderGuid", request.SourceKCBinderGuid);

                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            guid = reader.GetGuid("PrimaryTitleVersionID");
                        }
                        return guid;
                    }
                }
            }
        }

        private void CreateBlankKCBinder(CopyKCWorkpaperRequest request, Guid primaryTitleVersion)
        {
            using (var dataContext = _dataContextFactory())
            {
                var connection = dataContext.GetKcAdminConnection();
                // Creates the target binder under TargetKCBinderGuid with the source's primary
                // title version.
                using (var command = new SqlCommand("dbo.USP_KC_Admin_CreateBinderInAdminAndBin", connection))
                {
                    command.CommandType = CommandType.StoredProcedure;
                    command.Parameters.AddWithValue("@i_KCBinderGuid", request.TargetKCBinderGuid);
                    command.Parameters.AddWithValue("@i_PrimaryTitleVersionID", primaryTitleVersion);
                    command.Parameters.Add("@o_BinDatabaseName", SqlDbType.NVarChar, 100).Direction = ParameterDirection.Output;

                    //Execute the command
                    command.ExecuteNonQuery();
                }
            }
        }

        private void CopyKCWorkpapers(CopyKCWorkpaperRequest request)
        {
            using (var dataContext = _dataContextFactory())
            {
                var sourceKCBinConnection = dataContext.GetKCBinConnection(request.SourceKCBinderGuid);
                var targetKCBinConnection = dataContext.GetKCBinConnection(request.TargetKCBinderGuid);

                // Maps each source KCWorkpaperGuid to a newly generated GUID; it is filled while
                // reading workpapers and reused by the three content copies so child rows point at
                // the new workpapers.
                Dictionary<Guid, Guid> wpGuidList;

                var dt = new DataTable();
                using (var command = new SqlCommand("SELECT BinderData.Workpaper.* FROM BinderData.Workpaper " +
                    "WHERE BinderData.Workpaper.KCBinderGuid = @KCBinderGuid", sourceKCBinConnection))
                {
                    command.Parameters.AddWithValue("@KCBinderGuid", request.SourceKCBinderGuid);

                    using (var reader = command.ExecuteReader())
                    {
                        dt.Load(reader);

                        // A duplicate KCWorkpaperGuid among the source rows would make
                        // ToDictionary throw ArgumentException.
                        wpGuidList = dt.Rows.Cast<DataRow>().ToDictionary(dr => (Guid)dr["KCWorkpaperGuid"], wp => Guid.NewGuid());

                        foreach (DataRow workpaperItem in dt.Rows)
                        {
                            // Example: a row with KCWorkpaperGuid A takes the new GUID mapped from
                            // A, moves to the target binder, is stamped with the current UTC time,
                            // and has Version and SyncLastUpdated reset to 0.
                            workpaperItem["KCWorkpaperGuid"] = wpGuidList[new Guid(workpaperItem["KCWorkpaperGuid"].ToString())];
                            workpaperItem["KCBinderGuid"] = request.TargetKCBinderGuid;
                            workpaperItem["LastUpdatedDtTm"] = DateTime.UtcNow;
                            workpaperItem["Version"] = 0;
                            workpaperItem["SyncLastUpdated"] = 0;
                        }

                        dt.AcceptChanges();
                    }
                }

                // Workpaper rows are written before any content rows, so the content rows copied
                // next reference workpapers already present in the target.
                BulkCopy(dt, targetKCBinConnection, "BinderData.Workpaper");

                //Copy ContentType table
                CopyWorkpaperContentTables("SELECT BinderData.WorkpaperContentType.* FROM BinderData.WorkpaperContentType " +
                    "INNER JOIN BinderData.Workpaper ON BinderData.Workpaper.KcWorkpaperGuid = BinderData.WorkpaperContentType.KCWorkpaperGuid " +
                    "WHERE BinderData.Workpaper.KCBinderGuid = @KCBinderGuid", "BinderData.WorkpaperContentType", request, wpGuidList);

                //Copy Content Object table
                CopyWorkpaperContentTables("SELECT BinderData.WorkpaperContentObject.* FROM BinderData.WorkpaperContentObject " +
                    "INNER JOIN BinderData.Workpaper ON BinderData.Workpaper.KcWorkpaperGuid = BinderData.WorkpaperContentObject.KCWorkpaperGuid " +
                    "WHERE BinderData.Workpaper.KCBinderGuid = @KCBinderGuid", "BinderData.WorkpaperContentObject", request, wpGuidList);

                //Copy Content ObjectProperty table
                CopyWorkpaperContentTables("SELECT BinderData.WorkpaperContentObjectProperty.* FROM BinderData.WorkpaperContentObjectProperty " +
                    "INNER JOIN BinderData.Workpaper ON BinderData.Workpaper.KcWorkpaperGuid = BinderData.WorkpaperContentObjectProperty.KCWorkpaperGuid " +
                    "WHERE BinderData.Workpaper.KCBinderGuid = @KCBinderGuid", "BinderData.WorkpaperContentObjectProperty", request, wpGuidList);
            }
        }

        private void CopyWorkpaperContentTables(string selectQuery, string tableName, CopyKCWorkpaperRequest request, Dictionary<Guid, Guid> wpGuidList)
        {
            using (var dataContext = _dataContextFactory())
            {
                var sourceKCBinConnection = dataContext.GetKCBinConnection(request.SourceKCBinderGuid);
                var targetKCBinConnection = dataContext.GetKCBinConnection(request.TargetKCBinderGuid);

                var dt = new DataTable();
                using (var command = new SqlCommand(selectQuery, sourceKCBinConnection))
                {
                    command.Parameters.AddWithValue("@KCBinderGuid", request.SourceKCBinderGuid);

                    using (var reader = command.ExecuteReader())
                    {
                        dt.Load(reader);

                        foreach (DataRow itemList in dt.Rows)
                        {
                            // A KCWorkpaperGuid missing from the map throws KeyNotFoundException.
                            itemList["KCWorkpaperGuid"] = wpGuidList[(Guid)itemList["KCWorkpaperGuid"]];
                            itemList["LastUpdatedDtTm"] = DateTime.UtcNow;
                        }

                        dt.AcceptChanges();
                    }
                }

                BulkCopy(dt, targetKCBinConnection, tableName);
            }
        }

        /// <summary>
        /// No column mappings are set, so SqlBulkCopy matches DataTable columns to destination
        /// columns by position, and the table.* queries rely on source and target sharing column
        /// order. KeepNulls keeps nulls instead of destination defaults, and FireTriggers runs
        /// insert triggers on the target table.
        /// </summary>
        public void BulkCopy(DataTable bulkKCDt, SqlConnection connection, string tableName)
        {
            const SqlBulkCopyOptions bulkCopyOptions = SqlBulkCopyOptions.KeepNulls | SqlBulkCopyOptions.FireTriggers;

            //Create bulk copy object which gets inserted into KC Bin.
            using (var bulkCopy = new SqlBulkCopy(connection, bulkCopyOptions, null))
            {
                //Set bulk copy property
                bulkCopy.DestinationTableName = tableName;

                //Insert to KC Bin server
                bulkCopy.WriteToServer(bulkKCDt);
            }
        }
    }
}
