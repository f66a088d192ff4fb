/*
 * Inserts or updates one row of the GlobalOption table from a ChangeGlobalOptionDataRequest.
 * Handle loads every option through the injected queries and looks for a matching optionid. With
 * no match it calls InsertOption, otherwise UpdateOption, and it returns Completed whenever no
 * exception escapes. Each write traces the request, opens its own data context from the factory
 * and takes the admin connection. It then runs one parameterized text command and disposes the
 * command and the context afterwards.
 */
using System;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Linq;
using Galdalin.CommonLibrary.Data.SqlClient;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.CommonLibrary.Infrastructure.Requests.Metadata;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.Aspects.Prioritization;
using Galdalin.Engagement.Data.Queries.WmAdmin;

namespace Galdalin.Engagement.Data.Commands
{
    [Requester(ServiceType.ChangeGlobalOptionData)]
    public class ChangeGlobalOptionDataRequestHandler : IRequestHandler<ChangeGlobalOptionDataRequest>
    {
        /// <summary>
        /// Called once per write, so each insert or update runs in a fresh context that is disposed
        /// when that write ends.
        /// </summary>
        private readonly Func<ISqlDataContext> _dataContextFactory;
        /// <summary>
        /// Read source used only to decide between inserting and updating.
        /// </summary>
        private readonly IGlobalOptionDataQueries _dataQueries;

        public ChangeGlobalOptionDataRequestHandler(Func<ISqlDataContext> dataContextFactory, IGlobalOptionDataQueries dataQueries)
        {
            _dataContextFactory = dataContextFactory;
            _dataQueries = dataQueries;
        }

        public RequestResult Handle(ChangeGlobalOptionDataRequest dataRequest)
        {
            if (dataRequest == null) throw new ArgumentNullException("dataRequest");

            // The whole option set is fetched and filtered in memory. The first row whose optionid
            // equals the request's OptionId decides the path, so an empty set always leads to an
            // insert.
            var option = _dataQueries.GetAll().FirstOrDefault(d => d.optionid == dataRequest.OptionId);
            if (option == null)
            {
                InsertOption(dataRequest);
            }
            else
            {
                // The looked-up row is passed so that its optionid keys the UPDATE; by the match
                // above it equals the request's OptionId.
                UpdateOption(dataRequest, option);
            }
            return RequestResult.Completed;
        }

        private void UpdateOption(ChangeGlobalOptionDataRequest dataRequest, DataModels.WmAdmin.GlobalOptionDataModel option)
        {
            GaldalinTrace.WriteLine(TraceEventType.Verbose, dataRequest.ToString());
            const string query = @"
UPDATE [dbo].[GlobalOption]
            SET  [enableflag] = @enableflag
                ,[lastchangeddate] = @lastchangeddate
                ,[dbflag] = @dbflag
                ,[OptionValue] = @OptionValue
                ,[XMLData] = @XMLData
            WHERE [optionid] = @optionid
";
            using (var context = _dataContextFactory())
            {
                var sqlConnection = context.GetAdminConnection();
                // A null connection stops the write with a general exception before any command is
                // built.
                if (sqlConnection == null) throw new Exception("unable to acquire db connection");
                using (var cmd = new SqlCommand(query, sqlConnection))
                {
                    cmd.CommandType = System.Data.CommandType.Text;
                    cmd.AddWithValue("@optionid", option.optionid);
                    cmd.AddWithValue("@enableflag", dataRequest.Enabled);
                    // Unlike the insert path, the caller's LastChangedDate is stored here.
                    cmd.AddWithValue("@lastchangeddate", dataRequest.LastChangedDate);
                    cmd.AddWithValue("@dbflag", dataRequest.DbFlag);
                    // A null OptionValue or XmlText is sent as DBNull so that the column is set to
                    // NULL.
                    cmd.AddWithValue("@OptionValue", (object)dataRequest.OptionValue ?? DBNull.Value);
                    cmd.AddWithValue("@XMLData", (object)dataRequest.XmlText ?? DBNull.Value);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        private void InsertOption(ChangeGlobalOptionDataRequest dataRequest)
        {
            GaldalinTrace.WriteLine(TraceEventType.Verbose, dataRequest.ToString());
            const string query = @"
INSERT INTO [dbo].[GlobalOption]
           ([optionid]
           ,[enableflag]
           ,[lastchangeddate]
           ,[dbflag]
           ,[OptionValue]
           ,[XMLData])
     VALUES (
           @optionid
           ,@enableflag
           ,@lastchangeddate
           ,@dbflag
           ,@OptionValue
           ,@XMLData)
";
            using (var context = _dataContextFactory())
            {
                var sqlConnection = context.GetAdminConnection();
                if (sqlConnection == null) throw new Exception("unable to acquire db connection");
                using (var cmd = new SqlCommand(query, sqlConnection))
                {
                    cmd.CommandType = System.Data.CommandType.Text;
                    cmd.AddWithValue("@optionid", dataRequest.OptionId);
                    cmd.AddWithValue("@enableflag", dataRequest.Enabled);
                    // New rows always get SqlDateTime.MinValue, the smallest value SQL Server's
                    // datetime type accepts, as lastchangeddate, whatever the request carries.
                    cmd.AddWithValue("@lastchangeddate", SqlDateTime.MinValue);
                    cmd.AddWithValue("@dbflag", dataRequest.DbFlag);
                    // Unlike the update path, OptionValue is sent as a string; a null
                    // OptionValue is stored as NULL.
                    cmd.AddWithValue("@OptionValue", dataRequest.OptionValue != null ? (object)dataRequest.OptionValue.ToString() : DBNull.Value);
                    cmd.AddWithValue("@XMLData", (object)dataRequest.XmlText ?? DBNull.Value);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// A null request throws here. An object of another type becomes null through the as cast
        /// and is then rejected by the typed overload's null check, under the name dataRequest.
        /// </summary>
        public RequestResult Handle(object request)
        {
            if (request == null) throw new ArgumentNullException("request");
            return Handle(request as ChangeGlobalOptionDataRequest);
        }
    }
}
