/*
 * Deletes a bin by running a stored procedure chosen from the request's application type and file
 * room. A non-zero integer return code from that procedure becomes an exception. The injected
 * factory gives each call its own data context, which is disposed together with the command. The
 * handler keeps no other state, and a successful delete returns RequestResult.Completed.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.Data.Enums;
using Galdalin.Engagement.Data.Properties;
using System;
using System.Data;
using System.Data.SqlClient;

namespace Galdalin.Engagement.Data.Commands
{
    public class DeleteBinDataRequestHandler : IRequestHandler<DeleteBinDataRequest>
    {
        /// <summary>
        /// Called once per Handle call, and the context it returns is disposed when that call ends.
        /// </summary>
        private readonly Func<ISqlDataContext> _dataContextFactory;

        public DeleteBinDataRequestHandler(Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        public RequestResult Handle(object request)
        {
            // A request of any other type becomes null through the cast, and the typed overload
            // rejects it.
            return Handle(request as DeleteBinDataRequest);
        }

        public RequestResult Handle(DeleteBinDataRequest request)
        {
            if (request == null)
            {
                throw new NullReferenceException("DeleteBinDataRequest Model was null");
            }

            using (var dc = _dataContextFactory())
            {
                var conn = dc.GetTrustedAdminConnection();
                if (conn == null)
                    throw new Exception("unable to acquire db connection");

                string sproc;
                // Workpaper management calls an unqualified procedure on the connection's
                // database. The other two prefix the procedure with a database chosen by file
                // room: for example, KnowledgeCoach with FileRoom.Central runs
                // KC_CentralAdmin..USP_KC_Admin_BinDeleteBin. Any application type not listed
                // here, including TrialBalance, takes the TB branch.
                switch (request.ApplicationType)
                {
                    case ApplicationType.WorkpaperManagement:
                        sproc = "USP_Admin_BinDeleteBin";
                        break;
                    case ApplicationType.KnowledgeCoach:
                        sproc = (request.FileRoom == FileRoom.Central
                                    ? "KC_CentralAdmin.." : "KC_LocalAdmin..") + "USP_KC_Admin_BinDeleteBin";
                        break;
                    default:
                        sproc = (request.FileRoom == FileRoom.Central
                            ? "TB_CentralAdmin.." : "TB_LocalAdmin..") + "USP_TB_Admin_BinDeleteBin";
                        break;
                }

                using (var cmd = new SqlCommand(sproc, conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;

                    // Workpaper bins are sent the Id string unchanged. The other types need an
                    // integer, so an Id of "42" is sent as 42, while "abc" throws here before
                    // anything runs.
                    if (request.ApplicationType == ApplicationType.WorkpaperManagement)
                    {
                        cmd.Parameters.AddWithValue("@i_BinGuid", request.Id);
                    }
                    else
                    {
                        int id;
                        if (int.TryParse(request.Id, out id))
                            cmd.Parameters.AddWithValue("@i_BinId", id);
                        else
                            throw new FormatException("Delete Bin Data Request Handler: Could not parse BinId");
                    }

                    // The outcome is read from this output parameter after execution, and 0 is
                    // treated as success.
                    var retParam = cmd.Parameters.Add("@o_RetVal", SqlDbType.Int);
                    retParam.Direction = ParameterDirection.Output;

                    cmd.ExecuteNonQuery();

                    var ret = Convert.ToInt32(retParam.Value);
                    if (ret != 0)
                    {
                        string msg;
                        // Known codes map to resource messages, and -9203 uses the TB wording only
                        // for TrialBalance. Any other code, for example -1, gives "Unknown error."
                        // followed by "Code:  -1" on a new line.
                        switch (ret)
                        {
                            case -9202:
                                msg = Resources.ERR_MSG_ACTIVE_BIN_MAY_NOT_BE_DELETED;
                                break;
                            case -9203:
                                msg = request.ApplicationType == ApplicationType.TrialBalance
                                    ? Resources.ERR_MSG_BIN_IS_NOT_EMPTY_TB
                                    : Resources.ERR_MSG_BIN_IS_NOT_EMPTY_WM_OR_KC;
                                break;
                            case -9204:
                                msg = Resources.ERR_MSG_BIN_DOES_NOT_EXISTS;
                                break;
                            default:
                                msg = $"Unknown error.\r\nCode:  {ret}";
                                break;
                        }
                        throw new Exception(msg);
                    }
                }
            }

            return RequestResult.Completed;
        }
    }
}
