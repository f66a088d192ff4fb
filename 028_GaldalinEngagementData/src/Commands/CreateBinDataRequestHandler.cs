/*
 * Creates a bin through a stored procedure, optionally makes it the active bin, and removes it
 * again when creation reports an error. The application type picks the procedure:
 * WorkpaperManagement uses an unqualified name, KnowledgeCoach a KC procedure and every other type
 * a TB procedure. The last two are qualified with a central or local admin database according to
 * the file room. Handle runs the create procedure and copies the returned integer bin id into the
 * request before calling SetActiveBin, which relies on that id. On a nonzero return code it calls
 * RemoveFailedBin and throws with a message chosen from that code.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.CommonLibrary.Infrastructure.Requests.Metadata;
using PostSharp.Extensibility;
using System;
using System.Data;
using System.Data.SqlClient;
using Galdalin.Engagement.Data.Enums;
using Galdalin.Engagement.Data.Properties;

namespace Galdalin.Engagement.Data.Commands
{
    [Requester(ServiceType.CreateBin)]
    public class CreateBinDataRequestHandler : IRequestHandler<CreateBinDataRequest>
    {
        /// <summary>
        /// Invoked by each procedure call, so SetActiveBin and RemoveFailedBin run in their own
        /// contexts while Handle's context is still open.
        /// </summary>
        private readonly Func<ISqlDataContext> _dataContextFactory;

        public CreateBinDataRequestHandler(Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        public RequestResult Handle(object request)
        {
            // A request of another type becomes null here, and the typed overload then rejects it
            // with a NullReferenceException.
            return Handle(request as CreateBinDataRequest);
        }

        public RequestResult Handle(CreateBinDataRequest request)
        {
            if (request == null) throw new NullReferenceException("CreateBinDataRequest Model was null");
            using (var context = _dataContextFactory())
            {
                var connection = context.GetTrustedAdminConnection();
                if (connection == null) throw new Exception("unable to acquire db connection");
                string strProcName;
                // Example: KnowledgeCoach with FileRoom.Central gives
                // "KC_CentralAdmin..USP_KC_Admin_BinCreateBin", and any other file room gives the
                // KC_LocalAdmin prefix instead. The ".." leaves the schema to the database
                // default.
                switch (request.ApplicationType)
                {
                    case ApplicationType.WorkpaperManagement:
                        strProcName = "USP_Admin_BinCreateBin";
                        break;
                    case ApplicationType.KnowledgeCoach:
                        strProcName = (request.FileRoom == FileRoom.Central
                            ? "KC_CentralAdmin.."
                            : "KC_LocalAdmin..") + "USP_KC_Admin_BinCreateBin";
                        break;
                    // Serves every application type other than the two above, PBCManagement
                    // included, with the TB procedures.
                    default:
                        strProcName = (request.FileRoom == FileRoom.Central
                            ? "TB_CentralAdmin.."
                            : "TB_LocalAdmin..") + "USP_TB_Admin_BinCreateBin";
                        break;
                }
                using (var cmdSaveparams = new SqlCommand(strProcName, connection))
                {
                    cmdSaveparams.CommandType = CommandType.StoredProcedure;
                    // For PBCManagement this placeholder is never added to the command and its
                    // value is never read.
                    var binidParameter = new SqlParameter();
                    if (request.ApplicationType != ApplicationType.PBCManagement) // don't need bin id for PBC Management
                    {
                        binidParameter = cmdSaveparams.Parameters.Add("@o_BinIntID", SqlDbType.Int);
                        binidParameter.Direction = ParameterDirection.Output;
                    }
                    // The procedure reports its outcome through this output value rather than a
                    // SQL error; zero means success.
                    var returnParam = cmdSaveparams.Parameters.Add("@o_RetVal", SqlDbType.Int);
                    returnParam.Direction = ParameterDirection.Output;
                    // The "B" format writes the Guid in braces with hyphens. Activation and
                    // removal send the same bin in the same format.
                    cmdSaveparams.Parameters.AddWithValue("@i_BinGuid", request.BinGuid.ToString("B"));
                    cmdSaveparams.Parameters.AddWithValue("@i_BinName", request.BinName);
                    // Creation never marks the bin primary or offline itself; activation is a
                    // separate call below.
                    cmdSaveparams.Parameters.AddWithValue("@i_SetAsPrimary", false);
                    cmdSaveparams.Parameters.AddWithValue("@i_Offline", false);
                    cmdSaveparams.Parameters.AddWithValue("@i_MaxBinders", null);
                    cmdSaveparams.Parameters.AddWithValue("@i_Path", request.BinPath);
                    cmdSaveparams.Parameters.AddWithValue("@i_ServerGuid", null);
                    cmdSaveparams.Parameters.AddWithValue("@i_SetPrimaryBinCreationTime", false);
                    cmdSaveparams.ExecuteNonQuery();
                    // Stays 0 for PBCManagement, and that is what RemoveFailedBin receives in that
                    // case, though it then sends no id.
                    var binid = 0;
                    if (request.ApplicationType != ApplicationType.PBCManagement)
                    {
                        // Output values are only available after ExecuteNonQuery. Storing the id
                        // on the request is what lets SetActiveBin pass @i_BinIntID.
                        binid = Convert.ToInt32(binidParameter.Value);
                        request.BinId = binid;
                    }
                    // Example: a return of -9292 removes the bin and throws the bin-already-exists
                    // message, while -5 removes it and throws "Unknown error" followed by "Code:
                    // -5.".
                    var intRetval = Convert.ToInt32(returnParam.Value);
                    if (intRetval == 0)
                    {
                        // Activation runs only after a successful create. If activation fails, its
                        // exception propagates from SetActiveBin and the new bin is not removed.
                        if (request.SetAsActiveBin) SetActiveBin(request);
                    }
                    else
                    {
                        // Cleanup runs before the message is built. Because RemoveFailedBin
                        // discards its own errors, the thrown exception always carries the message
                        // for the creation code.
                        RemoveFailedBin(request, binid);
                        string errMsg;
                        switch (intRetval)
                        {
                            case -9291:
                                errMsg = Resources.ERR_MSG_FAILED_EXECUTE_SQL_FROM_ADO;
                                break;
                            case -9292:
                                errMsg = Resources.ERR_MSG_BIN_ALREADY_EXISTS;
                                break;
                            case -9293:
                                errMsg = Resources.ERR_MSG_BIN_DB_VERSION_NOT_MATCH_ADMIN;
                                break;
                            case -9294:
                                errMsg = Resources.ERR_MSG_FAILED_COPY_DB_FILES;
                                break;
                            default:
                                errMsg = string.Format("Unknown error\r\nCode:  {0}.", intRetval);
                                break;
                        }
                        throw new Exception(errMsg);
                    }
                }
                return RequestResult.Completed;
            }
        }

        /// <summary>
        /// Makes an existing bin active, choosing the procedure by the same application-type and
        /// file-room rules as creation. Outside PBCManagement, request.BinId must already hold the
        /// bin's integer id; PBCManagement identifies the bin by BinGuid instead. It opens its own
        /// context and throws when the procedure returns a nonzero code.
        /// </summary>
        public void SetActiveBin(CreateBinDataRequest request)
        {
            using (var context = _dataContextFactory())
            {
                var connection = context.GetTrustedAdminConnection();
                if (connection == null) throw new Exception("unable to acquire db connection");
                string strProcName;
                switch (request.ApplicationType)
                {
                    case ApplicationType.WorkpaperManagement:
                        strProcName = "USP_Admin_BinSetActiveBin";
                        break;
                    case ApplicationType.KnowledgeCoach:
                        strProcName = (request.FileRoom == FileRoom.Central
                            ? "KC_CentralAdmin.."
                            : "KC_LocalAdmin..") + "USP_KC_Admin_BinSetActiveBin";
                        break;
                    default:
                        strProcName = (request.FileRoom == FileRoom.Central
                            ? "TB_CentralAdmin.."
                            : "TB_LocalAdmin..") + "USP_TB_Admin_BinSetActiveBin";
                        break;
                }

                using (var cmdSaveparams = new SqlCommand(strProcName, connection))
                {
                    cmdSaveparams.CommandType = CommandType.StoredProcedure;
                    if (request.ApplicationType != ApplicationType.PBCManagement)
                    {
                        cmdSaveparams.Parameters.AddWithValue("@i_BinIntID", request.BinId);
                    }
                    else // no bin id for PBC Management only use Bin Guid
                    {
                        cmdSaveparams.Parameters.AddWithValue("@i_BinGuid", request.BinGuid.ToString("B"));
                    }
                    // Zero means success. Codes -9271 to -9275 map to resource messages, and any
                    // other nonzero code becomes an "Unknown error" text that includes the code.
                    var returnParam = cmdSaveparams.Parameters.Add("@o_RetVal", SqlDbType.Int);
                    returnParam.Direction = ParameterDirection.Output;
                    cmdSaveparams.Parameters.AddWithValue("@i_SetPrimaryBinCreationTime", false);
                    cmdSaveparams.ExecuteNonQuery();
                    var intRetval = Convert.ToInt32(returnParam.Value);
                    if (intRetval != 0)
                    {
                        string errMsg;
                        switch (intRetval)
                        {
                            case -9271:
                                errMsg = Resources.ERR_MSG_BIN_NOT_EXISTS;
                                break;
                            case -9272:
                                errMsg = Resources.ERR_MSG_DBSIZE_EXCEED_PRIMARY_BIN_THRESHOLD;
                                break;
                            case -9273:
                                errMsg = Resources.ERR_MSG_TIME_OUT_READING_BINCONFIGURATION;
                                break;
                            case -9274:
                                errMsg = Resources.ERR_MSG_FAILED_TO_UPDATE_BIN;
                                break;
                            case -9275:
                                errMsg = Resources.ERR_MSG_AN_ACTIVE_BIN_IS_BEING_CREATED;
                                break;
                            default:
                                errMsg = string.Format("Unknown error\r\nCode:  {0}.", intRetval);
                                break;
                        }
                        // Any chosen message containing this phrase is swapped for the
                        // max-prime-bin-level resource text. Which code produces the phrase
                        // depends on the resource strings.
                        if (errMsg.Contains("Database Size Has Exceeded Primary Bin Threshold"))
                            errMsg = Resources.ERR_MSG_EXCEEDS_MAX_PRIME_BIN_LEVEL;
                        throw new Exception(errMsg);
                    }
                }
            }
        }

        /// <summary>
        /// Removes a bin after a failed create, identified by its Guid and, outside PBCManagement,
        /// by the integer id. Every exception inside, including the missing-connection one, is
        /// caught and discarded, so a cleanup failure never reaches the caller.
        /// </summary>
        private void RemoveFailedBin(CreateBinDataRequest request, int binId)
        {
            try
            {
                using (var context = _dataContextFactory())
                {
                    var connection = context.GetTrustedAdminConnection();
                    if (connection == null) throw new Exception("unable to acquire db connection for deleation");
                    string strProcName;
                    switch (request.ApplicationType)
                    {
                        case ApplicationType.WorkpaperManagement:
                            strProcName = "USP_Admin_BinRemoveDB";
                            break;
                        case ApplicationType.KnowledgeCoach:
                            strProcName = (request.FileRoom == FileRoom.Central
                                ? "KC_CentralAdmin.."
                                : "KC_LocalAdmin..") + "USP_KC_Admin_BinRemoveDB";
                            break;
                        default:
                            strProcName = (request.FileRoom == FileRoom.Central
                                ?  "TB_CentralAdmin.."
                                : "TB_LocalAdmin..") + "USP_TB_Admin_BinRemoveDB";
                            break;
                    }
                    using (var cmdSaveparams = new SqlCommand(strProcName, connection))
                    {
                        cmdSaveparams.CommandType = CommandType.StoredProcedure;
                        cmdSaveparams.Parameters.AddWithValue("@i_BinGuid", request.BinGuid.ToString("B"));
                        if (request.ApplicationType != ApplicationType.PBCManagement) // PBC Management doesn't hava bin id
                        {
                            cmdSaveparams.Parameters.AddWithValue("@i_iBinIntId", binId);
                        }
                        // No return-code parameter is declared, so the outcome of the removal is
                        // not checked.
                        cmdSaveparams.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
