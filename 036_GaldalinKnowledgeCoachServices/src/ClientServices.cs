/*
 * Forwards workpaper, binder, risk, sign-off, diagnostic and roll-forward requests to a shared WCF
 * service and turns the replies into data objects or plain values. Most methods follow the same
 * path: WcfClientHelper.CreateClient picks a SharedServiceClient for a binder ID, or for
 * string.Empty in engagement-wide and key/value calls. The method then makes one service operation
 * and closes the client inside a using block. Where the reply is a byte array, it is decompressed
 * with CompressionHelper and, where needed, deserialized into a DataObjects type. The class keeps
 * no state between calls, so each call opens its own client. Exceptions are logged with
 * GaldalinTrace.WriteException and swallowed, and a fallback value is returned;
 * ConvertHostBinderIDToKCBinderID is the one method that rethrows.
 */
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.DataModel;
using Galdalin.KnowledgeCoach.DataObjects;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.Services.ServiceReference1;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Galdalin.KnowledgeCoach.Services
{
    /// <summary>
    /// Has no fields, and all but four methods are static; the four Serialize/RowID lookups near
    /// the end need an instance. The fallback after a caught exception differs from method to
    /// method. Object-returning methods give null. String methods give string.Empty or null. Bool
    /// methods give false, IsCloseWorkpaperActivatedFromOutside gives 0 and
    /// CheckRowCountForPropertyValue gives -1. Callers must check for the value that their method
    /// uses and must not treat it as a normal reply.
    /// </summary>
    public class ClientServices
    {
        /// <summary>
        /// Gets the compressed data of one workpaper instance, decompresses it to a string and
        /// loads that string into a new BinderWorkpaperDataStore through Deserialize. bIsRefresh is
        /// passed to the service unchanged. There is no empty check before Deserialize, so an empty
        /// reply is handled by Deserialize itself. If the client, decompression or deserialization
        /// throws, the method returns null, so null means a failed load rather than an empty store.
        /// </summary>
        public static BinderWorkpaperDataStore GetWorkPaperData(string binderID, string wpInstanceID, bool bIsRefresh)
        {
            try
            {
                string strResult = string.Empty;
                SharedServiceClient client = null;
                byte[] compressData;
                // Close is called explicitly inside the block, and the using statement still
                // disposes the client when the block ends or when the call throws. The same
                // pattern appears in nearly every method below. Decompression here runs only after
                // the client has been closed and disposed.
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    compressData = client.GetWorkpaperData(binderID, wpInstanceID, bIsRefresh);
                    client.Close();
                }
                strResult = CompressionHelper.Decompress<string>(compressData);

                // The store is created with a null constructor argument and gets all its content
                // from the decompressed string on the next line.
                BinderWorkpaperDataStore objWorkpaperDataStore = new BinderWorkpaperDataStore(null);
                objWorkpaperDataStore.Deserialize(strResult);
                return objWorkpaperDataStore;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }
        /// <summary>
        /// Gets the workpaper defination.
        /// </summary>
        /// <param name="binderID">The binder ID.</param>
        /// <param name="wpInstanceID">The wp instance ID.</param>
        /// <returns> Returns workpaper detail</returns>
        public static BaseWorkpaperDefinition GetWorkpaperDefination(string binderID, string wpInstanceID)
        {
            // Uses the same fetch, decompress and deserialize sequence as GetWorkPaperData, but
            // loads the reply into a WorkpaperDefination and returns it as its
            // BaseWorkpaperDefinition type. There is no refresh flag for this call. A null return
            // means the service call, Decompress or Deserialize threw, and the only record of the
            // cause is the trace log.
            try
            {
                string strResult = string.Empty;
                SharedServiceClient client = null;
                byte[] compressedData;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    compressedData = client.GetWorkpaperDefination(binderID, wpInstanceID);
                    client.Close();
                }
                strResult = CompressionHelper.Decompress<string>(compressedData);

                WorkpaperDefination objWorkpaperDefination = new WorkpaperDefination();
                objWorkpaperDefination.Deserialize(strResult);
                return objWorkpaperDefination;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }
        /// <summary>
        /// Deletes one diagnostic through the service unless its ID contains one of four marker
        /// tags. In that case an error message box is shown and nothing is sent. For example, an ID
        /// containing "&lt;DuplicateWpDiagnostics&gt;" stops at the message box, while an ID with
        /// none of the tags reaches client.DeleteDianostic. A null diagnosticID throws on the first
        /// Contains, and the catch logs it, so neither the message nor the service call happens.
        /// </summary>
        public static void DeleteDiagnostic(string binderId, string wpInstanceID, string diagnosticID)
        {
            try
            {
                // string.Contains with a string argument compares ordinally and is case-sensitive,
                // so a tag written in different letter case does not block the delete. The four
                // checks are joined with ||, so evaluation stops at the first tag found.
                if (diagnosticID.Contains("<RefreshWpDiagnostics>") || diagnosticID.Contains("<DuplicateWpDiagnostics>") ||
                        diagnosticID.Contains("<ObsoleteWpDDiagnostics>") || diagnosticID.Contains("<ObsoleteWpNDDiagnostics>"))
                {
                    // The text comes from the resource key Msg_NoDeleteDiagnostics and the caption
                    // from ResourceHelper.GetMessageCaption. MessageBox.Show is modal, so the
                    // method does not return until the user closes the box.
                    System.Windows.Forms.MessageBox.Show(ResourceHelper.GetString("Msg_NoDeleteDiagnostics"), ResourceHelper.GetMessageCaption(),
                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    return;
                }

                // The service call below is made only when the message box was not shown.
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderId))
                {
                    client.DeleteDianostic(binderId, wpInstanceID, diagnosticID);
                    client.Close();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

        }
        /// <summary>
        /// Asks the service to remove every diagnostic of one workpaper in a single request. Unlike
        /// DeleteDiagnostic, no client-side tag check or message box runs first; only the two IDs
        /// are sent. A failure is logged and not reported to the caller.
        /// </summary>
        public static void DeleteAllDiagnosticsInWorkpaper(string binderId, string wpInstanceID)
        {
            try
            {

                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderId))
                {
                    client.DeleteAllDiagnosticsInWorkpaper(binderId, wpInstanceID);
                    client.Close();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Gets the work paper diagnostics.
        /// </summary>
        /// <param name="binderID">The binder ID.</param>
        /// <param name="wpInstanceID">The wp instance ID.</param>
        /// <returns></returns>
        public static WorkPaperDiagnostics GetWorkPaperDiagnostics(string binderID, string wpInstanceID)
        {
            // Returns null without contacting the service when Factory supplies a host application
            // interface and that interface reports the binder as finalized. If Factory returns no
            // interface, the check is skipped and the service is queried. Otherwise the compressed
            // diagnostics are decompressed and loaded into the object created on the next line. An
            // empty reply leaves that object as constructed, so callers get an empty diagnostics
            // object, while null means a finalized binder or a caught exception.
            try
            {
                WorkPaperDiagnostics objWorkPaperDiagnostics = new WorkPaperDiagnostics(null);
                string strResult = string.Empty;
                SharedServiceClient client = null;
                byte[] compressedData;

                var hostAppInterface = Factory.GetHostAppIntefaceObject();
                if (hostAppInterface != null && hostAppInterface.IsBinderFinalized(binderID))
                {
                    return null;
                }
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    compressedData = client.GetWorkPaperDiagnostics(binderID, wpInstanceID);
                    client.Close();
                }
                strResult = CompressionHelper.Decompress<string>(compressedData);

                // Deserialize is called through the DiagnosticDataList cast and is skipped for
                // null or empty text. In that case the freshly created, unfilled object becomes
                // the result.
                if (!string.IsNullOrEmpty(strResult))
                    ((DiagnosticDataList)objWorkPaperDiagnostics).Deserialize(strResult);
                return objWorkPaperDiagnostics;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }
        /// <summary>
        /// Calls the same service operation as GetWorkPaperDiagnostics but returns the decompressed
        /// text as it is, with no finalized-binder check and no deserialization. A null byte array
        /// gives string.Empty without calling Decompress. A caught exception also gives
        /// string.Empty, so the value alone does not separate an empty reply from a failure.
        /// </summary>
        public static string GetWorkPaperDiagnosticsString(string binderID, string wpInstanceID)
        {
            try
            {
                string strResult = string.Empty;
                SharedServiceClient client = null;
                byte[] compressedData;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    compressedData = client.GetWorkPaperDiagnostics(binderID, wpInstanceID);
                    client.Close();
                }
                if (compressedData != null)
                    return CompressionHelper.Decompress<string>(compressedData);
                else
                    return string.Empty;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return string.Empty;
        }
        //GetPaneProgramSteps
        public static string GetPaneProgramSteps(string binderID, string wpInstanceID, bool bIsRefresh)
        {
            // Returns the decompressed program-step pane text for one workpaper, and bIsRefresh is
            // forwarded unchanged. The reply bytes go straight to Decompress with no null test
            // here, unlike GetWorkPaperDiagnosticsString. Any exception gives string.Empty.
            try
            {
                string strResult = string.Empty;
                byte[] compressedData;
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    compressedData = client.GetPaneProgramSteps(binderID, wpInstanceID, bIsRefresh);
                    client.Close();
                }
                return CompressionHelper.Decompress<string>(compressedData);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return string.Empty;
        }

        /// <summary>
        /// Asks the service to create a binder; the name, path, industry ID and licence XML are all
        /// passed through unchanged. Nothing is returned, and a failure is only traced, so the
        /// caller gets no signal when creation did not happen.
        /// </summary>
        public static void CreateBinder(string binderId, string binderName, string binderPath, string industryID, string licenceXML)
        {
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderId))
                {
                    client.CreateBinder(binderId, binderName, binderPath, industryID, licenceXML);
                    client.Close();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }


        }
        /// <summary>
        /// Creates or Open Binder
        /// </summary>
        /// <param name="binderId">The binder id.</param>
        /// <param name="binderName">Name of the binder.</param>
        /// <param name="binderPath">The binder path.</param>
        /// <param name="titleID">The title ID.</param>
        /// <param name="licenceXML">The licence XML.</param>
        public static void CreateOrOpenBinder(string binderId, string binderName, string binderPath, string titleID, string licenceXML)
        {
            // Follows the same pattern as CreateBinder, but the fourth argument is a title ID
            // rather than an industry ID, and the request goes to the service's CreateOrOpenBinder
            // operation. A failure is logged and swallowed, so the method returns normally either
            // way.
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderId))
                {
                    client.CreateOrOpenBinder(binderId, binderName, binderPath, titleID, licenceXML);
                    client.Close();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Opens the binder.
        /// </summary>
        /// <param name="binderId">The binder id.</param>
        /// <param name="binderName">Name of the binder.</param>
        /// <param name="binderPath">The binder path.</param>
        public static void OpenBinder(string binderId, string binderName, string binderPath, string licenceXML, bool runAsync)
        {
            // Forwards the open request with the licence XML and the runAsync flag; runAsync is
            // not read in this method and goes to the service as given. The method returns once
            // client.OpenBinder and Close have returned. Any exception, including one from opening
            // the channel, is logged and not passed to the caller.
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderId))
                {
                    client.OpenBinder(binderId, binderName, binderPath, licenceXML, runAsync);
                    client.Close();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Saves the workpaper changes.
        /// </summary>
        /// <param name="binderID">The binder ID.</param>
        /// <param name="workPaperInstanceID">The work paper instance ID.</param>
        public static void SaveWorkpaperChanges(string binderID, string workPaperInstanceID)
        {
            // Asks the service to save one workpaper instance. This class holds no workpaper state
            // of its own, so the request carries only the binder ID and instance ID. Errors are
            // traced and not raised.
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    client.SaveWorkpaperChanges(binderID, workPaperInstanceID);
                    client.Close();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Same pattern as SaveWorkpaperChanges, but it calls the service's SaveWorkpaperProperties
        /// operation with the same two IDs. Failures are logged only.
        /// </summary>
        public static void SaveWorkpaperProperties(string binderID, string workPaperInstanceID)
        {
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    client.SaveWorkpaperProperties(binderID, workPaperInstanceID);
                    client.Close();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Sends the undo request for one workpaper instance using only the two IDs. Nothing comes
        /// back, so the caller has to read the data again to see the undone state.
        /// </summary>
        public static void UndoWorkpaperChanges(string binderID, string workPaperInstanceID)
        {
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    client.UndoWorkpaperChanges(binderID, workPaperInstanceID);
                    client.Close();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Delete the ClientService workspaces.
        /// </summary>
        /// <param name="binderID">The binder ID.</param>
        public static void CloseBinder(string binderID)
        {
            // Sends the close request for a binder by ID only. A failure is traced and not
            // reported, so a caller that goes on to reopen the same binder gets no sign that the
            // close did not happen.
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    client.CloseBinder(binderID);
                    client.Close();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Checks the Any Binder
        /// </summary>
        /// <returns></returns>
        public static bool IsAnyBinderExists()
        {
            // First checks with the parameterless WcfServiceHost.IsServiceExists whether a service
            // host exists at all. If there is none, it returns false without creating a client.
            // Otherwise it asks the client chosen for string.Empty and returns that answer from
            // inside the using block. False therefore covers three cases: no service, no binder,
            // or a logged exception.
            try
            {
                if (WcfServiceHost.IsServiceExists())
                {
                    SharedServiceClient client = null;
                    using (client = WcfClientHelper.CreateClient(string.Empty))
                    {
                        bool isExists = client.IsAnyBinderExists();
                        client.Close();
                        return isExists;
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }

        /// <summary>
        /// Checks the binder exists
        /// </summary>
        /// <param name="binderID">The binder ID.</param>
        /// <returns></returns>
        public static bool IsBinderExists(string binderID, bool doShowMessage = true)
        {
            // Uses the ServicePerBinder flag to choose which service to probe. With OneService it
            // checks for the single shared host; otherwise it checks for a host belonging to
            // binderID. If that host exists, the service's own IsBinderExists answer is returned
            // directly. If not, the method returns false, after first showing the shared-service
            // error box when doShowMessage is true and allGood was set. Example: OneService with
            // no host running shows the box and returns false; OneServicePerBinder with no host
            // shows it only when GetInfo returns a non-empty string.
            try
            {
                var servicePerBinderFlag = WcfClientHelper.GetServicePerBinderFlag();
                // Only the OneService value selects the parameterless probe. Every other flag
                // value probes the host for this binder, and a value other than the two tested
                // below leaves allGood false, so no box is shown.
                var isBinderExists = servicePerBinderFlag == ServicePerBinder.OneService ? WcfServiceHost.IsServiceExists() : WcfServiceHost.IsServiceExists(binderID);
                bool allGood = false;

                if (isBinderExists)
                {
                    SharedServiceClient client = null;
                    using (client = WcfClientHelper.CreateClient(binderID))
                    {
                        bool isExists = client.IsBinderExists(binderID);
                        client.Close();
                        return isExists;
                    }
                }
                else
                {
                    if (servicePerBinderFlag == ServicePerBinder.OneService)
                    {
                        allGood = true;
                    }
                    else if (servicePerBinderFlag == ServicePerBinder.OneServicePerBinder)
                    {
                        // This resolves to the single-string overload GetInfo(string key).
                        // binderID is therefore sent as the info key to the client created for
                        // string.Empty, not to a client for this binder.
                        var info = GetInfo(binderID);
                        if (!string.IsNullOrEmpty(info))
                        {
                            allGood = true;
                        }
                    }
                }
                // The non-short-circuit & evaluates both booleans, and both are plain locals here.
                // The box appears only when both are true, and the method still falls through to
                // return false afterwards.
                if (doShowMessage & allGood)
                {
                    System.Windows.Forms.MessageBox.Show(ResourceHelper.GetString("Msg_SharedServiceError"), ResourceHelper.GetString("Msg_SharedServiceErrorCaption"),
                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }

        /// <summary>
        /// Returns the service's answer from inside the using block: Close runs before the return,
        /// and Dispose runs as the block is left. A false result can come from the service or from
        /// a logged exception.
        /// </summary>
        public static bool IsWorkpaperDataExists(string binderID, string workPaperInstanceID)
        {
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    bool isWPExists = client.IsWorkpaperDataExists(binderID, workPaperInstanceID);
                    client.Close();
                    return isWPExists;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }
        /// <summary>
        /// Returns the decompressed workpapers-info text for a binder. On failure it returns null,
        /// not string.Empty as GetPaneProgramSteps does, so callers of this method must test for
        /// null.
        /// </summary>
        public static string GetWorkpapersInfo(string binderId)
        {
            try
            {
                string strResult = string.Empty;
                byte[] compressedBinderInfo;
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderId))
                {
                    compressedBinderInfo = client.GetWorkpapersInfo(binderId);
                    client.Close();
                }
                return CompressionHelper.Decompress<string>(compressedBinderInfo);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Compresses the audit program XML before any client is created, so if compression throws,
        /// the service is never contacted and the exception is only logged. The compressed bytes
        /// are then sent with the two IDs, and no reply is read.
        /// </summary>
        public static void UpdateProgramStepPaneData(string binderID, string workPaperInstanceID, string strAuditProgramXML)
        {
            try
            {
                byte[] compressed = CompressionHelper.Compress(strAuditProgramXML);
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    client.UpdateProgramStepPaneData(binderID, workPaperInstanceID, compressed);
                    client.Close();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Writes one cell value addressed by table, row and cell IDs. The value goes to the
        /// service as the given string with no conversion in this method. ValidateCellEntry takes
        /// the same address and value and returns the service's text instead of writing.
        /// </summary>
        public static void UpdateCell(string binderID, string workPaperInstanceID, string tableID, string rowID, string cellID, string value)
        {
            try
            {
                SharedServiceClient client = null;

                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    client.UpdateCell(binderID, workPaperInstanceID, tableID, rowID, cellID, value);
                    client.Close();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Reads one cell as a string and, when the text is non-empty, deserializes it into a new
        /// CellData through the GenericData cast. Null or empty text returns null, and so does any
        /// exception, so null alone does not say whether the cell was empty or the call failed. The
        /// text is checked after Close but still inside the using block.
        /// </summary>
        public static CellData GetCellData(string binderID, string workPaperInstanceID, string tableID, string rowID, string cellID)
        {
            try
            {
                SharedServiceClient client = null;
                CellData cellDataObj = null;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    string strCelldata = client.GetCellData(binderID, workPaperInstanceID, tableID, rowID, cellID);
                    client.Close();
                    if (!string.IsNullOrEmpty(strCelldata))
                    {
                        cellDataObj = new CellData();
                        ((GenericData)cellDataObj).Deserialize(strCelldata);
                    }
                }
                return cellDataObj;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        public static CellData GetDescriptionCellData(string binderID, string workPaperInstanceID, string tableID, string rowID)
        {
            return null;
        }

        /// <summary>
        /// Asks for the drill-down detail of one cell token, identified by strTokenID along with
        /// the cell address. A non-empty reply becomes a CelldataTokenResponse. An empty or null
        /// reply and a caught exception both give null.
        /// </summary>
        public static CelldataTokenResponse GetDrillDownDetail(string binderID, string workPaperInstanceID, string tableID, string rowID, string cellID, string strTokenID)
        {
            try
            {
                SharedServiceClient client = null;
                CelldataTokenResponse DataDrillObj = null;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    string strCelldata = client.GetDrillDownDetail(binderID, workPaperInstanceID, tableID, rowID, cellID, strTokenID);
                    client.Close();
                    if (!string.IsNullOrEmpty(strCelldata))
                    {
                        DataDrillObj = new CelldataTokenResponse();
                        DataDrillObj.Deserialize(strCelldata);
                    }
                }
                return DataDrillObj;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;

        }
        /// <summary>
        /// Gets the cell data token list.
        /// </summary>
        /// <param name="binderID"></param>
        /// <param name="workPaperInstanceID"></param>
        /// <param name="tableID"></param>
        /// <param name="rowID"></param>
        /// <param name="cellID"></param>
        /// <returns></returns>
        public static CellDataTokenList GetCellDataTokenList(string binderID, string workPaperInstanceID, string tableID, string rowID, string cellID)
        {
            // Differs from GetCellData in what an empty reply gives. The list object is created
            // before the call, so an empty or null token string returns an empty
            // CellDataTokenList, while an exception returns null. Callers can therefore read null
            // as a failure and an empty list as no tokens.
            try
            {
                CellDataTokenList cellDataTokenList = new CellDataTokenList();
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    string strCellDataToken = client.GetCellDataToken(binderID, workPaperInstanceID, tableID, rowID, cellID);
                    client.Close();
                    if (!string.IsNullOrEmpty(strCellDataToken))
                    {
                        cellDataTokenList.Deserialize(strCellDataToken);
                    }
                }
                return cellDataTokenList;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }
        /// <summary>
        /// Gets the row data.
        /// </summary>
        /// <param name="binderID"></param>
        /// <param name="workPaperInstanceID"></param>
        /// <param name="tableID"></param>
        /// <param name="rowID"></param>
        /// <returns></returns>
        public static RowData GetRowData(string binderID, string workPaperInstanceID, string tableID, string rowID)
        {
            // Works like GetCellData for a whole row: a non-empty serialized row becomes a
            // RowData. Null comes back both for an empty reply and for a caught exception.
            try
            {
                SharedServiceClient client = null;
                RowData rowDataObj = null;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    string strRow = client.GetRowData(binderID, workPaperInstanceID, tableID, rowID);
                    client.Close();
                    if (!string.IsNullOrEmpty(strRow))
                    {
                        rowDataObj = new RowData();
                        rowDataObj.Deserialize(strRow);
                    }
                }
                return rowDataObj;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }
        /// <summary>
        /// Looks up the program step ID for a row GUID. The ID is stored in strID before Close but
        /// returned only after the using block. If Close or Dispose throws, the catch returns
        /// string.Empty and the ID already fetched is dropped.
        /// </summary>
        public static string GetProgramStepID(string binderID, string workPaperInstanceID, string rowGuid)
        {
            try
            {
                SharedServiceClient client = null;
                string strID = string.Empty;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                     strID = client.GetProgramStepID(binderID, workPaperInstanceID, rowGuid);
                    client.Close();
                }
                return strID;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return string.Empty;

        }

        /// <summary>
        /// Gets a new risk ID from the service. The same ordering as in GetProgramStepID applies,
        /// so string.Empty means either that no ID was obtained or that closing the client failed
        /// after the reply.
        /// </summary>
        public static string GetNewRiskID(string binderID)
        {
            try
            {
                SharedServiceClient client = null;
                string strID = string.Empty;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    strID = client.GetNewRiskID(binderID);
                    client.Close();
                }
                return strID;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return string.Empty;

        }


        /// <summary>
        /// Forwards binder, title, workpaper instance and risk detail XML to the service's
        /// RefreshRisk operation. The XML is sent as plain text, not compressed like the
        /// program-step payloads in this class.
        /// </summary>
        public static void RefreshRisk(string binderID, string titleID, string workPaperInstanceID, string riskDetailXML)
        {
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    client.RefreshRisk(binderID, titleID, workPaperInstanceID, riskDetailXML);
                    client.Close();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Takes the same four arguments as RefreshRisk but calls the separate RefreshRiskDetail
        /// operation. Failures are logged and swallowed here too.
        /// </summary>
        public static void RefreshRiskDetail(string binderID, string titleID, string workPaperInstanceID, string riskDetailXML)
        {
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    client.RefreshRiskDetail(binderID, titleID, workPaperInstanceID, riskDetailXML);
                    client.Close();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Returns the service's answer as a string rather than a bool and passes it on untouched.
        /// string.Empty is the starting value and also the value after an exception, so callers
        /// that parse the answer must handle the empty case.
        /// </summary>
        public static string IsRiskLinkedInProgramSteps(string binderID, string titleID, string workpaperInstanceID, string tableID, string riskId)
        {
            try
            {
                SharedServiceClient client = null;
                string isFound = string.Empty;//default

                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    isFound = client.IsRiskLinkedInProgramSteps(binderID, titleID, workpaperInstanceID, tableID, riskId);
                    client.Close();
                }
                return isFound;
            }
            catch (Exception ex)
            {

                GaldalinTrace.WriteException(ex);
            }

            return string.Empty;
        }

        /// <summary>
        /// The whole body, including the catch path and its false result, runs inside a
        /// FunctionTimer using block. The timer's lifetime therefore covers client creation, the
        /// IsRunRunInProgress call and the close. A caught exception reads as "not in progress" to
        /// the caller.
        /// </summary>
        public static bool IsRunRuleInProgress(string binderID)
        {
            using (new FunctionTimer())
            {
                try
                {
                    SharedServiceClient client = null;
                    bool isFound = false;//default
                    using (client = WcfClientHelper.CreateClient(binderID))
                    {
                        isFound = client.IsRunRunInProgress(binderID);
                        client.Close();
                    }
                    return isFound;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return false;
            }
        }
        /// <summary>
        /// Asks the service whether riskName is already taken within the title, sending riskId
        /// along with it. False is also what a logged exception returns, so a failed check looks
        /// like an unused name to the caller.
        /// </summary>
        public static bool IsDuplicateRiskName(string binderID, string titleID, string riskId, string riskName)
        {
            try
            {
                SharedServiceClient client = null;
                bool isFound = false;//default

                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    isFound = client.IsDuplicateRiskName(binderID, titleID, riskId, riskName);
                    client.Close();
                }
                return isFound;
            }
            catch (Exception ex)
            {

                GaldalinTrace.WriteException(ex);
            }

            return false;
        }
        /// <summary>
        /// The parameter order starts with titleId, and the service call keeps that order, while
        /// the client is chosen by binderId. The reply string is returned as it is from inside the
        /// using block. After an exception the method returns null.
        /// </summary>
        public static string GetRiskDetail(string titleId, string binderId, string workPaperInstanceID, string tableId, string rowId)
        {
            try
            {
                SharedServiceClient client = null;
                string strRiskDetail = string.Empty;
                using (client = WcfClientHelper.CreateClient(binderId))
                {
                    string strresponseData = client.GetRiskDetail(titleId, binderId, workPaperInstanceID, tableId, rowId);
                    client.Close();
                    return strresponseData;
                }
            }
            catch (Exception ex)
            {

                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Decompresses the table-template reply inside the using block after Close, then
        /// deserializes non-empty text into the ElementTemplateList created up front. An empty
        /// reply therefore gives an empty list, and null comes only from an exception.
        /// </summary>
        public static ElementTemplateList GetWorkPaperTableTemplate(string binderID, string workPaperInstanceID)
        {
            try
            {
                SharedServiceClient client = null;
                ElementTemplateList templateListObj = new ElementTemplateList();
                byte[] compressedTemplateXML;
                string strTemplateXML = string.Empty;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    compressedTemplateXML = client.GetWorkPaperTableTemplate(binderID, workPaperInstanceID);
                    client.Close();
                    strTemplateXML = CompressionHelper.Decompress<string>(compressedTemplateXML);
                    if (!string.IsNullOrEmpty(strTemplateXML))
                    {
                        templateListObj.Deserialize(strTemplateXML);
                    }
                }
                return templateListObj;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }
        /// <summary>
        /// Sends binder information XML for one binder to the service, uncompressed and unchanged.
        /// No result is read, and a failure is logged only.
        /// </summary>
        public static void SetBinderInformation(string binderID, string binderInfoXML)
        {
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    client.SetBinderInformation(binderID, binderInfoXML);
                    client.Close();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

        }
        /// <summary>
        /// Uses the client that WcfClientHelper selects for string.Empty rather than for a binder
        /// ID. The request therefore goes to whichever service is chosen when no binder is given.
        /// </summary>
        public static void SetEngagementInformation(string engagementInfoXML)
        {
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(string.Empty))
                {
                    client.SetEngagementInformation(engagementInfoXML);
                    client.Close();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Calls the same SetEngagementInformation operation as the method above. The only
        /// difference is that the client is chosen by binderID, which changes the target when
        /// separate services run per binder.
        /// </summary>
        public static void SetEngagementInformationIntoBinder(string binderID, string engagementInfoXML)
        {
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    client.SetEngagementInformation(engagementInfoXML);
                    client.Close();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Returns the value the service gives for infoKey in this binder; any key may be passed,
        /// and the result is plain text. string.Empty is returned when the call or the close fails,
        /// which looks the same as an empty stored value.
        /// </summary>
        public static string GetBinderInformation(string binderID, string infoKey)
        {
            try
            {
                SharedServiceClient client = null;
                string principalEntityID = string.Empty;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    principalEntityID = client.GetBinderInformation(binderID, infoKey);
                    client.Close();
                }
                return principalEntityID;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return string.Empty;

        }
        /// <summary>
        /// Engagement-wide read through the string.Empty client, keyed by infoKey. As with
        /// GetBinderInformation, string.Empty after a failure cannot be told apart from an empty
        /// value.
        /// </summary>
        public static string GetEngagementInformation(string infoKey)
        {
            try
            {
                SharedServiceClient client = null;
                string AuditPeriod = string.Empty;
                using (client = WcfClientHelper.CreateClient(string.Empty))
                {
                    AuditPeriod = client.GetEngagementInformation(infoKey);
                    client.Close();
                }
                return AuditPeriod;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return string.Empty;

        }
        /// <summary>
        /// Forwards a row insertion for the selected row in the given table. NumOfRows,
        /// RowTemplateID and bInsertBefore are passed through unchanged, and the row count is not
        /// checked here, so zero or negative counts reach the service as given.
        /// </summary>
        public static void InsertRow(string binderID, string workpaperInstanceId, string selectedTableId, string selectedRowGuid, int NumOfRows, string RowTemplateID,
           bool bInsertBefore)
        {
            try
            {
                SharedServiceClient client = null;

                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    string tableId = selectedTableId;
                    client.InsertRow(binderID, workpaperInstanceId, tableId, selectedRowGuid, NumOfRows, RowTemplateID,
                        bInsertBefore);
                    client.Close();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Deletes a row in a table in a workpaper.
        /// </summary>
        /// <param name="binderID">The binder ID.</param>
        /// <param name="workpaperInstanceId">The work paper instance ID.</param>
        /// <param name="selectedTableId">The table ID.</param>
        /// <param name="selectedRowGuid">The row ID.</param>
        public static void DeleteRow(string binderID, string workpaperInstanceId, string selectedTableId, string selectedRowGuid)
        {
            // Deletes the selected row by its GUID in the given table. There is no client-side
            // confirmation, and a failed delete is only traced.
            try
            {
                SharedServiceClient client = null;

                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    string tableId = selectedTableId;
                    client.DeleteRow(binderID, workpaperInstanceId, tableId, selectedRowGuid);
                    client.Close();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Removes a risk addressed by title, workpaper instance, table and row, with the binder ID
        /// first. No result is read, so the caller learns nothing about whether a row was actually
        /// removed.
        /// </summary>
        public static void DeleteRisk(string binderId, string titleID, string workPaperInstanceID, string workpaperId, string tableId, string rowId)
        {
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderId))
                {
                    client.DeleteRisk(binderId, titleID, workPaperInstanceID, tableId, rowId);
                    client.Close();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Returns the service's answer for riskID within the title. A logged exception returns
        /// false, which the caller cannot tell apart from a risk that is not a default one.
        /// </summary>
        public static bool IsDefaultRisk(string binderID, string titleID, string riskID)
        {
            try
            {
                SharedServiceClient client = null;

                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    bool result = client.IsDefaultRisk(binderID, titleID, riskID);
                    client.Close();
                    return result;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }

        /// <summary>
        /// Returns the tip text from the service. The result is string.Empty until a reply arrives
        /// and null after an exception, so null is the failure signal here.
        /// </summary>
        public static string GetTipData(string binderID, string workPaperInstanceId, string tipID)
        {
            try
            {
                SharedServiceClient client = null;
                string objTipData = string.Empty;

                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    objTipData = client.GetTipData(binderID, workPaperInstanceId, tipID);
                    client.Close();
                }

                return objTipData;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Deserializes the paragraph reply into a GenericData after the client is closed. There is
        /// no empty check, so an empty reply is handled by GenericData.Deserialize. Exceptions
        /// return null.
        /// </summary>
        public static GenericData GetParagraphData(string binderID, string workPaperInstanceID, string paragraphID)
        {
            try
            {
                SharedServiceClient client = null;
                _ = string.Empty;
                string strData;

                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    strData = client.GetParagraphData(binderID, workPaperInstanceID, paragraphID);
                    client.Close();
                }
                GenericData objParagraphData = new GenericData();
                objParagraphData.Deserialize(strData);

                return objParagraphData;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Sends the workpaper definition XML, uncompressed, to the service's
        /// CreateWorkpaperDataStore operation for this binder. The method returns nothing and only
        /// logs failures.
        /// </summary>
        public static void CreateWorkPaperDataStore(string binderID, string strWorkPaperDefinitionXML)
        {
            try
            {
                SharedServiceClient client = null;
                string strData = string.Empty;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    client.CreateWorkpaperDataStore(binderID, strWorkPaperDefinitionXML);
                    client.Close();
                }
                GenericData objParagraphData = new GenericData();
                objParagraphData.Deserialize(strData);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        // Used to Open WorkPaperDataStore
        public static void OpenWorkPaperDataStore(string binderID, string workPaperInstanceID, string workPaperName, string rfSettingsXML, bool HasbeenSignedOff)
        {
            // Forwards the workpaper name, rfSettingsXML and the signed-off flag together with the
            // two IDs to the service's OpenWorkpaperDataStore. SyncDataStoreAndPhysicalWorkpaper
            // sends a similar name and signed-off flag, but no settings XML.
            try
            {
                SharedServiceClient client = null;
                _ = string.Empty;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    client.OpenWorkpaperDataStore(binderID, workPaperInstanceID, workPaperName, rfSettingsXML,
                        HasbeenSignedOff);
                    client.Close();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// The licence bytes are decompressed and deserialized into a KCLicense inside the using
        /// block after Close, and the new object is returned from there. If the service call,
        /// Decompress or Deserialize throws, the result is null.
        /// </summary>
        public static KCLicense GetWorkpaperLicence(string binderID)
        {
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    byte[] compressedData = client.GetWorkpaperLicence(binderID);
                    client.Close();
                    string licence = CompressionHelper.Decompress<string>(compressedData);

                    KCLicense objWorkpaperLicence = new KCLicense();
                    objWorkpaperLicence.Deserialize(licence);
                    return objWorkpaperLicence;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Records a sign-off on one cell with the given date string and returns the service's
        /// result text. strResult is set as soon as the service replies. If only Close fails after
        /// that, the exception is logged and the reply is still returned; before any reply the
        /// result stays string.Empty.
        /// </summary>
        public static string SignOff(string binderID, string workPaperInstanceID, string TableID, string rowID, string CellID, string SignOffDate)
        {
            string strResult = string.Empty;
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    strResult = client.SignOff(binderID, workPaperInstanceID, TableID, rowID, CellID, SignOffDate);
                    client.Close();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return strResult;
        }

        /// <summary>
        /// bFromSignOff is forwarded unchanged together with the cell address and date. The result
        /// handling is the same as in SignOff: the reply survives a failing Close, and string.Empty
        /// is returned if no reply came.
        /// </summary>
        public static string ValidateSignOff(string binderID, string workPaperInstanceID, string TableID, string rowID, string CellID, string SignOffDate, bool bFromSignOff)
        {
            string strResult = string.Empty;
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    strResult = client.ValidateSignOff(binderID, workPaperInstanceID, TableID, rowID, CellID,
                        SignOffDate, bFromSignOff);
                    client.Close();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return strResult;
        }

        /// <summary>
        /// Removes the sign-off of one cell and returns the service's text. The result is
        /// string.Empty if the call failed before replying.
        /// </summary>
        public static string RemoveSignOff(string binderID, string workPaperInstanceID, string TableID, string rowID, string CellID)
        {
            string strResult = string.Empty; ;
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    strResult = client.RemoveSignOff(binderID, workPaperInstanceID, TableID, rowID, CellID);
                    client.Close();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return strResult;
        }

        /// <summary>
        /// Sends the same cell address as RemoveSignOff to a separate validation operation and
        /// returns its text. The value is kept even if Close fails after the reply.
        /// </summary>
        public static string ValidateRemoveSignOff(string binderID, string workPaperInstanceID, string TableID, string rowID, string CellID)
        {
            string strResult = string.Empty;
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    strResult = client.ValidateRemoveSignOff(binderID, workPaperInstanceID, TableID, rowID, CellID);
                    client.Close();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return strResult;
        }

        /// <summary>
        /// Sends strMarkNAData for one cell through the service's MarkNA operation and returns the
        /// reply text, or string.Empty if no reply came.
        /// </summary>
        public static string MarkNA(string binderID, string workPaperInstanceID, string TableID, string rowID, string CellID, string strMarkNAData)
        {
            string strResult = string.Empty; ;
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    strResult = client.MarkNA(binderID, workPaperInstanceID, TableID, rowID, CellID, strMarkNAData);
                    client.Close();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return strResult;
        }

        /// <summary>
        /// Reads the sign-off data of one cell as raw text; nothing is deserialized here. On
        /// failure the result is string.Empty.
        /// </summary>
        public static string GetSignOffData(string binderID, string workPaperInstanceID, string TableID, string rowID, string CellID)
        {
            string strResult = string.Empty; ;
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    strResult = client.GetSignOffData(binderID, workPaperInstanceID, TableID, rowID, CellID);
                    client.Close();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return strResult;
        }

        /// <summary>
        /// Gets the binder's workpaper list as compressed XML, with the binder name and path as
        /// extra arguments. The decompressed text is deserialized into a new
        /// BaseWorkpaperDefinitionList without an empty check. Null means an exception was caught.
        /// </summary>
        public static BaseWorkpaperDefinitionList GetBinderWorkpapersList(string binderId, string binderName, string binderPath)
        {
            try
            {
                _ = string.Empty;
               

                byte[] compressedBinderWpXML;
                string binderWpXML = string.Empty;

                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderId))
                {
                    compressedBinderWpXML = client.GetBinderWorkpapersList(binderId, binderName, binderPath);
                    client.Close();
                }
                binderWpXML = CompressionHelper.Decompress<string>(compressedBinderWpXML);

                BaseWorkpaperDefinitionList templateListObj = new BaseWorkpaperDefinitionList();
                templateListObj.Deserialize(binderWpXML);
                return templateListObj;
                
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Gets collected risks for one title. The bytes from the service's GetCollectedRisk are
        /// decompressed and deserialized inside the using block. The one-argument overload below
        /// calls a different operation, GetCollectedRiskDetails, and takes no title ID.
        /// </summary>
        public static CollectedRiskDetailList GetCollectedRisk(string binderID, string titleID)
        {
            try
            {
                SharedServiceClient client = null; 

                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    byte[] compressed = client.GetCollectedRisk(binderID, titleID);
                    client.Close();
                    string strRisk = CompressionHelper.Decompress<string>(compressed);

                    CollectedRiskDetailList riskDetailListobj = new CollectedRiskDetailList();
                    riskDetailListobj.Deserialize(strRisk);
                    return riskDetailListobj;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }
        /// <summary>
        /// Gets the collected risk.
        /// </summary>
        /// <param name="binderID">The binder ID.</param>
        /// <returns></returns>
        public static CollectedRiskDetailList GetCollectedRisk(string binderID)
        {
            // The decompress-and-deserialize steps match the two-argument overload. The difference
            // is the GetCollectedRiskDetails operation, so results may differ between the
            // overloads even for the same binder.
            try
            {
                SharedServiceClient client = null;

                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    byte[] compressed = client.GetCollectedRiskDetails(binderID);
                    client.Close();
                    string strRisk = CompressionHelper.Decompress<string>(compressed);

                    CollectedRiskDetailList riskDetailListobj = new CollectedRiskDetailList();
                    riskDetailListobj.Deserialize(strRisk);
                    return riskDetailListobj;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// The audit-area reply arrives as uncompressed XML and is loaded with DeSerialize into a
        /// new AuditAreaDataList. There is no empty check before that, and null is returned only
        /// after an exception.
        /// </summary>
        public static AuditAreaDataList GetAllAppendedAuditArea(string binderID, string workPaperInstanceID)
        {
            try
            {
                SharedServiceClient client = null;

                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    String objOutXML = client.GetAllAppendedAuditArea(binderID, workPaperInstanceID);
                    client.Close();
                    AuditAreaDataList objAuditAreaDetailList = new AuditAreaDataList();
                    objAuditAreaDetailList.DeSerialize(objOutXML);
                    return objAuditAreaDetailList;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Handled the same way as GetAllAppendedAuditArea, but the service call is keyed by title
        /// ID and major container list key instead of a workpaper instance.
        /// </summary>
        public static AuditAreaDataList GetAllAppendedAuditArea2(string binderID, string titleID, string majorContainerListKey)
        {
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    String objOutXML = client.GetAllAppendedAuditArea2(binderID, titleID, majorContainerListKey);
                    client.Close();
                    AuditAreaDataList objAuditAreaDetailList = new AuditAreaDataList();
                    objAuditAreaDetailList.DeSerialize(objOutXML);
                    return objAuditAreaDetailList;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Returns null when the service sends no bytes, when Decompress gives null, or after an
        /// exception. Only non-null decompressed text is deserialized into the list created before
        /// the call; an empty but non-null string still goes to Deserialize. titleID comes before
        /// binderID, and the service call keeps that order.
        /// </summary>
        public static WorkpaperDataBindingInfoList GetDataBindings(string titleID, string binderID, string majorContainerListKey, string workpaperRefTag)
        {
            try
            {
                SharedServiceClient client = null;
                byte[] compressed = null;
                WorkpaperDataBindingInfoList responseData = new WorkpaperDataBindingInfoList();
                string strresponseData;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    compressed = client.GetDataBindings(titleID, binderID, majorContainerListKey, workpaperRefTag);
                    client.Close();
                }
                if (compressed != null)
                {
                   strresponseData = CompressionHelper.Decompress<string>(compressed);
                    if (strresponseData != null)
                    {
                        responseData.Deserialize(strresponseData);
                        return responseData;
                    }
                }

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }
        /// <summary>
        /// Uses the same null handling as GetDataBindings, but calls the
        /// GetMajorContainerListDataBindings operation with the same four arguments.
        /// </summary>
        public static WorkpaperDataBindingInfoList GetMajorContainerListDataBindings(string titleID, string binderID, string majorContainerListKey, string workpaperRefTag)
        {
            try
            {
                SharedServiceClient client = null;
                byte[] compressed = null;
                WorkpaperDataBindingInfoList responseData = new WorkpaperDataBindingInfoList();
                string strresponseData;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    compressed = client.GetMajorContainerListDataBindings(titleID, binderID, majorContainerListKey, workpaperRefTag);
                    client.Close();
                }
                if (compressed != null)
                {
                    strresponseData = CompressionHelper.Decompress<string>(compressed);
                    if (strresponseData != null)
                    {
                        responseData.Deserialize(strresponseData);
                        return responseData;
                    }
                }

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Uses the same null handling as GetDataBindings, but binderID comes first here. The reply
        /// is also a WorkpaperDataBindingInfoList, the same type that UpdateEntities serializes for
        /// its write.
        /// </summary>
        public static WorkpaperDataBindingInfoList GetEntities(string binderID, string titleID)
        {
            try
            {
                byte[] compressed = null;
                SharedServiceClient client = null;
                WorkpaperDataBindingInfoList responseData = new WorkpaperDataBindingInfoList();
                string strresponseData;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    compressed = client.GetEntities(binderID, titleID);
                    client.Close();
                }
                if (compressed != null)
                {
                    strresponseData = CompressionHelper.Decompress<string>(compressed);

                    if (strresponseData != null)
                    {
                        responseData.Deserialize(strresponseData);
                        return responseData;
                    }
                }

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// The list is serialized while the client is already open, as an argument to the service
        /// call. A null list throws there, the exception is logged, and nothing is sent.
        /// </summary>
        public static void UpdateEntities(string binderID, string titleID, WorkpaperDataBindingInfoList wpDataBindingInfoList)
        {
            try
            {
                SharedServiceClient client = null;
                string strXML = string.Empty;

                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    client.UpdateEntities(binderID, titleID, wpDataBindingInfoList.Serialize());
                    client.Close();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Turns the service's comma-separated workpaper names into a list. One trailing comma
        /// after trimming is removed before splitting: " A,B, " is trimmed to "A,B,", cut to "A,B"
        /// and split into ["A","B"]. Items are not trimmed, so "A, B" gives "A" and " B". A null
        /// reply or an exception gives an empty list, but an empty string gives a list with one
        /// empty string.
        /// </summary>
        public static List<string> GetWorkpapersForLinkedRiskInProgramStep(string binderId, string titleID, string riskName)
        {
            try
            {
                SharedServiceClient client = null;
                string workpaperNames = null;

                using (client = WcfClientHelper.CreateClient(binderId))
                {
                    workpaperNames = client.GetWorkpapersForLinkedRiskInProgramStep(binderId, titleID, riskName);
                    client.Close();
                }

                if (workpaperNames != null)
                {
                    // Trim is applied again for each use, so the substring length comes from the
                    // trimmed text and exactly one final comma is removed. A doubled ",," loses
                    // only the last comma, and the split then yields a trailing empty item.
                    if (workpaperNames.Trim().EndsWith(","))
                        workpaperNames = workpaperNames.Trim().Substring(0, workpaperNames.Trim().Length - 1);
                    return workpaperNames.Split(',').ToList();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return new List<string>();
        }

        // InterfaceFunctions
        /// <summary>
        /// Appends the audit area.
        /// </summary>
        /// <param name="binderID">The binder ID.</param>
        /// <param name="workPaperInstanceID">The work paper instance ID.</param>
        /// <param name="tableID">The table ID.</param>
        /// <param name="rowID">The row ID.</param>
        /// <param name="cellID">The cell ID.</param>
        /// <param name="auditAreaDataList">The audit area list.</param>
        /// <param name="deletedAuditAreaDataList">The deleted audit area list.</param>
        public static void AppendAuditArea(string binderID, string workPaperInstanceID, string tableID, string rowID, string cellID, AuditAreaDataList auditAreaDataList, AuditAreaDataList deletedAuditAreaDataList)
        {
            // Sends added and deleted audit areas only when auditAreaDataList is non-null and has
            // at least one entry. An empty add list means nothing is sent, even when deletions are
            // present. Both lists are serialized before the client is created, and
            // deletedAuditAreaDataList has no null test, so a null there throws, is logged, and no
            // request goes out.
            try
            {

                if (auditAreaDataList != null && auditAreaDataList.Count > 0)
                {
                    string strauditAreaDetailList = auditAreaDataList.Serialize();
                    string strdeletedAuditAreaDetailList = deletedAuditAreaDataList.Serialize();

                    SharedServiceClient client = null;
                    using (client = WcfClientHelper.CreateClient(binderID))
                    {
                        client.AppendAuditArea(binderID, workPaperInstanceID, tableID, rowID, cellID, strauditAreaDetailList, strdeletedAuditAreaDetailList);
                        client.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Deletes the appended audit area.
        /// </summary>
        /// <param name="binderID">The binder ID.</param>
        /// <param name="workPaperInstanceID">The work paper instance ID.</param>
        /// <param name="auditAreaDataList">The audit area list.</param>
        public static void DeleteAuditArea(string binderID, string workPaperInstanceID, AuditAreaDataList auditAreaDataList)
        {
            // Only a null list skips the call; an empty list is still serialized and sent. This
            // differs from AppendAuditArea, which needs at least one entry.
            try
            {
                if (auditAreaDataList != null)
                {
                    string strauditAreaDetailList = auditAreaDataList.Serialize();
                    SharedServiceClient client = null;
                    using (client = WcfClientHelper.CreateClient(binderID))
                    {
                        client.DeleteAuditArea(binderID, workPaperInstanceID, strauditAreaDetailList);
                        client.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #region RollForward Methods
        /// <summary>
        /// The service's answer is stored before Close and returned after the using block. A
        /// failing Close therefore turns a true answer into false, the same value as a logged
        /// exception.
        /// </summary>
        public static bool IsRFSummaryExists(string binderID, string workpaperInstanceID)
        {
            try
            {
                bool assetActive = false;
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    assetActive = client.IsRFSummaryExists(binderID, workpaperInstanceID);
                    client.Close();
                }
                return assetActive;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }

        /// <summary>
        /// Decompresses and deserializes the summary before closing the client, so the channel
        /// stays open during that work. If either step throws, Close is skipped, the using block
        /// still disposes the client, and null is returned.
        /// </summary>
        public static RollforwardSummary GetRFSummary(string binderID, string workpaperInstanceID)
        {
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    byte[] compressed = client.GetRFSummary(binderID, workpaperInstanceID);
                    string strRFSummary = CompressionHelper.Decompress<string>(compressed);

                    RollforwardSummary objRollforwardsummary = new RollforwardSummary();
                    objRollforwardsummary.Deserialize(strRFSummary);
                    client.Close();
                    return objRollforwardsummary;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// currentIndex is forwarded unchanged; it has no range check here, so its meaning and
        /// limits are set by the service's AcceptChanges operation.
        /// </summary>
        public static void AcceptChanges(string binderID, string workpaperInstanceID, int currentIndex)
        {
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    client.AcceptChanges(binderID, workpaperInstanceID, currentIndex);
                    client.Close();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Mirrors AcceptChanges, sending the same binder, workpaper and index to the RejectChanges
        /// operation. A failure is logged only.
        /// </summary>
        public static void RejectChanges(string binderID, string workpaperInstanceID, int currentIndex)
        {
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    client.RejectChanges(binderID, workpaperInstanceID, currentIndex);
                    client.Close();
                }

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Sends the accept request for one element, given by elementId, rather than an index.
        /// Nothing is returned to the caller.
        /// </summary>
        public static void AcceptChangesInTable(string binderID, string workpaperInstanceID, string elementId)
        {
            try
            {

                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    client.AcceptChangesInTable(binderID, workpaperInstanceID, elementId);
                    client.Close();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Element-level counterpart of RejectChanges, using the same arguments as
        /// AcceptChangesInTable.
        /// </summary>
        public static void RejectChangesInTable(string binderID, string workpaperInstanceID, string elementId)
        {
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    client.RejectChangesInTable(binderID, workpaperInstanceID, elementId);
                    client.Close();
                }

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Accepts all pending changes of the workpaper in a single request, with no index or
        /// element.
        /// </summary>
        public static void AcceptAllChanges(string binderID, string workpaperInstanceID)
        {
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    client.AcceptAllChanges(binderID, workpaperInstanceID);
                    client.Close();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Rejects all pending changes of the workpaper in a single request. As with the other
        /// roll-forward calls, failures are only traced.
        /// </summary>
        public static void RejectAllChanges(string binderID, string workpaperInstanceID)
        {
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    client.RejectAllChanges(binderID, workpaperInstanceID);
                    client.Close();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion

        /// <summary>
        /// flag, currentIndex and elementID are forwarded unchanged, and flag is not read in this
        /// method. False comes back both as a service answer and after a logged exception.
        /// </summary>
        public static bool ValidateBeforeAcceptOrRejectCustomization(int flag, string binderID, string workpaperInstanceID, int currentIndex, string elementID)
        {
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    bool result = client.ValidateBeforeAcceptOrRejectCustomization(flag, binderID, workpaperInstanceID, currentIndex, elementID);
                    client.Close();
                    return result;
                }
            }

            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }

        /// <summary>
        /// KeepResponse and ResetResponse are sent as two separate flags with no check here, so any
        /// combination, both true included, reaches the service.
        /// </summary>
        public static void SetViewResponses(string binderID, string workPaperInstanceID, string tableID, bool KeepResponse, bool ResetResponse)
        {
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    client.SetViewResponses(binderID, workPaperInstanceID, tableID, KeepResponse, ResetResponse);
                    client.Close();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// The status arrives as a string and is turned into a bool with
        /// CommonFunctions.GetBoolSafely before it is sent, with false as the second argument.
        /// </summary>
        public static void SetWorkpaperSignOff(string BinderID, string WorkPaperInstanceID, string SignOffStatus)
        {
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(BinderID))
                {
                    client.SetWorkpaperSignOff(BinderID, WorkPaperInstanceID, CommonFunctions.GetBoolSafely(SignOffStatus, false));
                    client.Close();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Returns the service's bool from inside the using block. False also comes back after a
        /// logged exception.
        /// </summary>
        public static bool NotifyContentChangeBySourceWorkpaper(string binderID, string workPaperInstanceID)
        {
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    bool Result = client.NotifyContentChangeBySourceWorkpaper(binderID, workPaperInstanceID);
                    client.Close();
                    return Result;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }

        /// <summary>
        /// Sends a reset for the answer in one cell, addressed by table, row and cell ID, and reads
        /// no reply.
        /// </summary>
        public static void ResetAnswer(string binderId, string workPaperInstanceID, string tableID, string rowID, string cellID)
        {
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderId))
                {
                    client.ResetAnswer(binderId, workPaperInstanceID, tableID, rowID, cellID);
                    client.Close();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// gets value from ShowNotificationInTargetWp flag in workpaperDataStore.
        /// </summary>
        /// <param name="binderID"></param>
        /// <returns></returns>
        public static bool GetShowNotificationInTargetWp(string binderID)
        {
            // A logged exception also yields false, so a failed read looks the same as the flag
            // being false.
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    bool flag = client.GetShowNotificationInTargetWp(binderID);
                    client.Close();
                    return flag;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }
        /// <summary>
        /// sets ShowNotificationInTargetWp flag in workpaperDataStore
        /// </summary>
        /// <param name="binderID"></param>
        /// <param name="status"></param>
        public static void SetShowNotificationInTargetWp(string binderID, bool status)
        {
            // status is sent unchanged. A failure is only traced, so the stored flag may not
            // change while the caller carries on.
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    client.SetShowNotificationInTargetWp(binderID, status);
                    client.Close();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Gets the Rule Information as a Serialized String based on the input parameters.
        /// </summary>
        /// <param name="binderId">The binder id.</param>
        /// <param name="workpaperInstanceId">The workpaper instance id.</param>
        /// <param name="tableId">The table id.</param>
        /// <param name="selectedRowGuid">The selected row GUID.</param>
        /// <returns></returns>
        public static string GetRuleInfoExpression(string binderId, string workpaperInstanceId, string tableId, string selectedRowGuid)
        {
            // strResult starts empty and keeps the service reply even if Close then throws,
            // because the assignment happens before Close.
            string strResult = string.Empty;
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderId))
                {
                    strResult = client.GetRuleInfoExpression(binderId, workpaperInstanceId, tableId, selectedRowGuid);
                    client.Close();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return strResult;
        }

        /// <summary>
        /// Gets the Content Information as a Serialized String based on the input parameters.
        /// </summary>
        /// <param name="binderId">The binder id.</param>
        /// <param name="workpaperInstanceId">The workpaper instance id.</param>
        /// <returns></returns>
        public static string GetContentInfoExpression(string binderId, string workpaperInstanceId)
        {
            // Calls the service operation GetContentUpdateInfoExpression, whose name differs from
            // this method's. The result handling is the same as in GetRuleInfoExpression.
            string strResult = string.Empty;
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderId))
                {
                    strResult = client.GetContentUpdateInfoExpression(binderId, workpaperInstanceId);
                    client.Close();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return strResult;
        }

        /// <summary>
        /// Gets the Answer Change Information as a Serialized String based on the input parameters.
        /// </summary>
        /// <param name="binderId">The binder id.</param>
        /// <param name="workpaperInstanceId">The workpaper instance id.</param>
        /// <returns></returns>
        public static string GetAnswerAffectInfoExpression(string binderId, string workpaperInstanceId)
        {
            // Returns the answer-affect text for the whole workpaper, with no table or row. The
            // result is string.Empty if no reply arrived.
            string strResult = string.Empty;
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderId))
                {
                    strResult = client.GetAnswerAffectInfoExpression(binderId, workpaperInstanceId);
                    client.Close();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return strResult;
        }

        public static bool IsWorkpaperExistsInTargetBinder(string sourceBinderId, string sourceworkpaperId, string targetBinderId)
        {
            return false;
        }

        public static void SyncWorkpaperFromPersistentToVolatile(string binderID, string wpInstanceID)
        {
            // Forwards to the service operation SyncWorkpapaperFromPersistentToVolatile with the
            // binder ID and workpaper instance ID. No result is read.
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    client.SyncWorkpapaperFromPersistentToVolatile(binderID, wpInstanceID);
                    client.Close();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public static string GetWorkpaperTitleID(string binderID, string wpInstanceID)
        {
            // strResult starts as null, so a null reply is returned as null, while string.Empty
            // comes only after an exception. Callers need to handle both values.
            try
            {
                SharedServiceClient client = null;
                string strResult = null;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    strResult = client.GetWorkpaperTitleID(binderID, wpInstanceID);
                    client.Close();
                }
                return strResult;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return string.Empty;
        }

        public static string GetMatachedContainerInfo(string titleID, string binderId, string majorContainerListKey, string bindingKey, string bindingName, string wpRefTag)
        {
            // Returns the service's XML string as it is, from inside the using block, with titleID
            // before binderId. After an exception it returns null.
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderId))
                {
                    string objOutXML = client.GetMatachedContainerInfo(titleID, binderId, majorContainerListKey, bindingKey, bindingName, wpRefTag);
                    client.Close();
                    return objOutXML;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }
        public static void SetCustomAnswerList(string binderID, string workPaperInstanceID, string tableID, string rowID, string cellID, string customListXml)
        {
            // customListXml is sent unchanged for the addressed cell. Nothing is returned, and a
            // failure is only logged.
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    client.SetCustomAnswerList(binderID, workPaperInstanceID, tableID, rowID, cellID, customListXml);
                    client.Close();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        public static void UpdateWorkpaperReference(string binderID, string workPaperInstanceID, WorkpaperReferenceDetailList wpRefDetail)
        {
            // The reference list is serialized as an argument of the open client's call. A null
            // list throws there and is logged, with nothing sent.
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    client.UpdateWorkpaperReference(binderID, workPaperInstanceID, wpRefDetail.Serialize());
                    client.Close();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public static void CleanUpWorkpaperReference(string binderID, string workPaperInstanceID, string workpaperRefIDs)
        {
            // workpaperRefIDs is sent as one string, exactly as given, with no splitting or
            // checking in this method.
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    client.CleanUpWorkpaperReference(binderID, workPaperInstanceID, workpaperRefIDs);
                    client.Close();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public static WorkpaperReferenceDetail GetWorkpaperReference(string binderID, string workPaperInstanceID, string workpaperRefID)
        {
            // A non-empty reply becomes a new WorkpaperReferenceDetail. An empty reply and a
            // caught exception both give null.
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    string strData = client.GetWorkpaperReference(binderID, workPaperInstanceID, workpaperRefID);
                    client.Close();
                    if (!string.IsNullOrEmpty(strData))
                    {
                        WorkpaperReferenceDetail objData = new WorkpaperReferenceDetail();
                        objData.Deserialize(strData);
                        return objData;
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Updates the paragraph.
        /// </summary>
        /// <param name="binderId">The binder id.</param>
        /// <param name="workpaperinstanceId">The workpaper instance id.</param>
        /// <param name="paragraphID">The paragraph ID.</param>
        /// <param name="value">The value.</param>
        public static void UpdateParagraph(string binderId, string workpaperinstanceId, string paragraphID, string value)
        {
            // Writes one paragraph value by paragraph ID. UpdateParagraphs below sends several
            // paragraphs at once as a serialized list.
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderId))
                {
                    client.UpdateParagraph(binderId, workpaperinstanceId, paragraphID, value);
                    client.Close();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public static string GetKBA502WorkpaperInstanceId(string binderId, string titleID, string majorContainerListKey)
        {
            // Returns the instance ID string from the service for the given title and major
            // container list key, or string.Empty if no reply came.
            string strResult = string.Empty;
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderId))
                {
                    strResult = client.GetKBA502WorkpaperInstanceId(binderId, titleID, majorContainerListKey);
                    client.Close();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return strResult;
        }

        public static string GetWorkpaperInstanceIDBasedOnReferenceTagAndTitleID(string binderId, string titleID, string workpaperReferenceTag, string bindingKey)
        {
            // Looks up a workpaper instance ID by title, reference tag and binding key. The reply
            // is kept even if Close fails afterwards.
            string strResult = string.Empty;
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderId))
                {
                    strResult = client.GetWorkpaperInstanceIDBasedOnReferenceTagAndTitleID(binderId, titleID, workpaperReferenceTag, bindingKey);
                    client.Close();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return strResult;
        }

        public static string GetWorkpaperInstanceIDBasedOnReferenceTag(string binderId, string workpaperReferenceTag)
        {
            // Same lookup by reference tag alone, with no title or binding key. The result is
            // string.Empty when no reply arrived.
            string strResult = string.Empty;
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderId))
                {
                    strResult = client.GetWorkpaperInstanceIDBasedOnReferenceTag(binderId, workpaperReferenceTag);
                    client.Close();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return strResult;
        }

        /// <summary>
        /// Gets the expression value of the expressions given
        /// </summary>
        /// <param name="binderId">The binder id.</param>
        /// <param name="wpInstanceID">The wp instance ID.</param>
        /// <param name="expression">The expression.</param>
        /// <returns></returns>
        public static string GetExpressionValue(string binderId, string wpInstanceID, string expression)
        {
            // The expression is sent as text and the service's result is returned as text; nothing
            // is parsed or evaluated in this method.
            string strResult = string.Empty;
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderId))
                {
                    strResult = client.GetExpressionValue(binderId, wpInstanceID, expression);
                    client.Close();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return strResult;
        }

        public static void SaveWorkPaperData(string binderID, string workPaperIsntanceID)
        {
            // Calls the service's SaveWorkPaperData operation, which is separate from the
            // SaveWorkpaperChanges operation called above, with the same two IDs.
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    client.SaveWorkPaperData(binderID, workPaperIsntanceID);
                    client.Close();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public static void RegenerateWorkpaperData(string binderID, string workPaperInstanceID)
        {
            // Sends the regenerate request for one workpaper instance; no reply is read.
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    client.RegenerateWorkpaperData(binderID, workPaperInstanceID);
                    client.Close();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public static string GetBinderDiagnosticsStatus(string binderID)
        {
            // Decompresses the status bytes inside the using block after Close and returns the
            // text. string.Empty is returned after an exception.
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    byte[] compressedData = client.GetBinderDiagnosticsStatus(binderID);
                    client.Close();

                    return CompressionHelper.Decompress<string>(compressedData);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return string.Empty;
        }

        public static string GetDeletedDiagnostics(string binderID, string workPaperInstanceID)
        {
            // Returns the decompressed list of deleted diagnostics for one workpaper as text, and
            // string.Empty on failure.
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    byte[] compressedData = client.GetDeletedDiagnostics(binderID, workPaperInstanceID);
                    client.Close();

                    return CompressionHelper.Decompress<string>(compressedData);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return string.Empty;
        }

        public static void RecoverElementStateFromLastSaved(string binderID, string workPaperInstanceID)
        {
            // Sends only the two IDs. Any element state kept for this workpaper is held by the
            // service, not by this class.
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    client.RecoverElementStateFromLastSaved(binderID, workPaperInstanceID);
                    client.Close();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public static void SaveCurrentElementState(string binderID, string workPaperInstanceID)
        {
            // Asks the service's SaveCurrentElementState operation to act on this workpaper;
            // RecoverElementStateFromLastSaved above is the other element-state call in this
            // class.
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    client.SaveCurrentElementState(binderID, workPaperInstanceID);
                    client.Close();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public static void SetSaveForceFully(string binderID, string WorkPaperInstanceID, bool flag)
        {
            // The bool flag is forwarded unchanged with the workpaper instance ID. A failure is
            // logged only.
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    client.SetSaveForceFully(binderID, WorkPaperInstanceID, flag);
                    client.Close();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public static string ConvertHostBinderIDToKCBinderID(string hostBinderID)
        {
            // The only method in this class that rethrows: the exception is logged and then
            // propagated, so callers must handle a failed conversion themselves. It uses the
            // string.Empty client, because no knowledge-coach binder ID is known yet.
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(string.Empty))
                {
                    string strResult = client.ConvertHostBinderIDToKCBinderID(hostBinderID);
                    client.Close();
                    return strResult;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                // throw without an operand keeps the original stack trace of the exception.
                throw;
            }

        }

        public static bool CheckProgramSteps(string binderID, string workPaperInstanceID, string strAuditProgramXML)
        {
            // Compresses the audit program XML before creating the client and sends it with a null
            // row argument. CheckProgramStepRow calls the same operation with a null payload and a
            // row ID.
            try
            {
                byte[] compressed = CompressionHelper.Compress(strAuditProgramXML);
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    bool result = client.CheckProgramSteps(binderID, workPaperInstanceID, compressed, null);
                    client.Close();
                    return result;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }

        public static bool CheckProgramStepRow(string binderID, string workPaperInstanceID, string rowId)
        {
            // Calls CheckProgramSteps with null for the compressed XML and rowId as the last
            // argument, so only one row is named in the request.
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    bool result = client.CheckProgramSteps(binderID, workPaperInstanceID, null, rowId);
                    client.Close();
                    return result;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }

        public static bool IsAnySpecificRiskAssociated(string binderID, string majorContainerList, string titleID, string auditAreaKey)
        {
            // Returns the service's bool for the audit area key within the major container list
            // and title. False after a logged exception.
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    bool result = client.IsAnySpecificRiskAssociated(binderID, majorContainerList, titleID, auditAreaKey);
                    client.Close();
                    return result;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }

        public static void ActivateCloseWorkpaperFromOutside(string binderID, string workPaperInstanceID, bool doSave)
        {
            // Sends the doSave flag with the close request for one workpaper.
            // IsCloseWorkpaperActivatedFromOutside reads back an int for the same workpaper.
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    client.ActivateCloseWorkpaperFromOutside(binderID, workPaperInstanceID, doSave);
                    client.Close();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public static int IsCloseWorkpaperActivatedFromOutside(string binderID, string workPaperInstanceID)
        {
            // Returns the service's int unchanged. 0 is returned after a logged exception, so a 0
            // from the service and a failure look the same.
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    int result = client.IsCloseWorkpaperActivatedFromOutside(binderID, workPaperInstanceID);
                    client.Close();
                    return result;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return 0;
        }

        public static string ValidateCellEntry(string binderID, string workPaperInstanceID, string tableID, string rowID, string cellID, string value)
        {
            // Sends the candidate value for one cell and returns the service's reply text, keeping
            // it even if Close throws afterwards.
            string strResult = string.Empty;
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    strResult = client.ValidateCellEntry(binderID, workPaperInstanceID, tableID, rowID, cellID, value);
                    client.Close();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return strResult;
        }

        public static void SyncDataStoreAndPhysicalWorkpaper(string binderID, string workPaperInstanceID, string workPaperName, bool hasBeenSignedOff)
        {
            // Forwards the workpaper name and signed-off flag with the two IDs; no reply is read.
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    client.SyncDataStoreAndPhysicalWorkpaper(binderID, workPaperInstanceID, workPaperName, hasBeenSignedOff);
                    client.Close();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public static bool IsWorkpaperExistsFromTitle(string binderId, string titleID)
        {
            // Returns whether the service finds a workpaper for the title in this binder. False
            // also comes back after a logged exception.
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderId))
                {
                    bool result = client.IsWorkpaperExistsFromTitle(binderId, titleID);
                    client.Close();
                    return result;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }

        public static void CreateDefaultDataForTitleInBinder(string binderId, string titleID)
        {
            // Sends a request with binder and title IDs only; nothing is returned.
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderId))
                {
                    client.CreateDefaultDataForTitleInBinder(binderId, titleID);
                    client.Close();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public static string GetAllMajorProgramDetails(string binderId, string titleID)
        {
            // Returns the service's text for the title as it is, and string.Empty after an
            // exception.
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderId))
                {
                    string result = client.GetAllMajorProgramDetails(binderId, titleID);
                    client.Close();
                    return result;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return string.Empty;
        }

        /// <summary>
        /// Instance method, unlike the static methods around it. All six keys go to the service
        /// unchanged, and the serialized collection text is returned as it is, or string.Empty on
        /// failure.
        /// </summary>
        public string GetSerializeObjectCollection(string binderId, string titleID, string majorContainerListKey, string containerListKey, string containerKey, string collectionKey)
        {
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderId))
                {
                    string result = client.GetSerializeObjectCollection(binderId, titleID, majorContainerListKey, containerListKey, containerKey, collectionKey);
                    client.Close();
                    return result;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return string.Empty;
        }

        /// <summary>
        /// Instance method that adds objectKeyOrSearchPattern to the collection keys. The reply
        /// text is returned unchanged, or string.Empty after an exception.
        /// </summary>
        public string GetSerializeObject(string binderId, string titleID, string majorContainerListKey, string containerListKey, string containerKey, string collectionKey, string objectKeyOrSearchPattern)
        {
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderId))
                {
                    string result = client.GetSerializeObject(binderId, titleID, majorContainerListKey, containerListKey, containerKey, collectionKey, objectKeyOrSearchPattern);
                    client.Close();
                    return result;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return string.Empty;
        }

        /// <summary>
        /// Instance method that adds propertyKey to the GetSerializeObject arguments and returns
        /// the property text, or string.Empty on failure.
        /// </summary>
        public string GetSerializeObjectProperty(string binderId, string titleID, string majorContainerListKey, string containerListKey, string containerKey, string collectionKey, string objectKeyOrSearchPattern, string propertyKey)
        {
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderId))
                {
                    string result = client.GetSerializeObjectProperty(binderId, titleID, majorContainerListKey, containerListKey, containerKey, collectionKey, objectKeyOrSearchPattern, propertyKey);
                    client.Close();
                    return result;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return string.Empty;
        }

        public string GetRowIDFromTableBasedOnObjectCollectionKey(string binderId, string titleID, string wpRefTag, string tableID, string collectionKey, string objectKeyOrIndex)
        {
            // Instance method that asks for the row ID matching an object key or index in a
            // collection. The ID comes back as text, or string.Empty after an exception.
            try
            {

                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderId))
                {
                    string strResult = client.GetRowIDFromTableBasedOnObjectCollectionKey(binderId, titleID, wpRefTag, tableID, collectionKey, objectKeyOrIndex);
                    client.Close();
                    return strResult;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return string.Empty;
        }

        public static void LoadAllWorkpaperDataStore(string binderId)
        {
            // Asks the service to load all workpaper data stores of the binder in one call.
            // Failures are only traced.
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderId))
                {
                    client.LoadAllWorkpaperDataStore(binderId);
                    client.Close();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public static void UpdateParagraphs(string binderID, string workpaperInstanceID, string paraSerializeList)
        {
            // paraSerializeList is sent as one serialized string; it is not built or checked here.
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    client.UpdateParagraphs(binderID, workpaperInstanceID, paraSerializeList);
                    client.Close();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public static void Updatecells(string binderID, string workpaperInstanceID, string cellSerializeList)
        {
            // Forwards to the service operation UpdateCells with the serialized cell list as
            // given.
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    client.UpdateCells(binderID, workpaperInstanceID, cellSerializeList);
                    client.Close();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public static void CheckAndWaitForOpenBinder(string binderID)
        {
            // Makes one blocking call to the service's CheckAndWaitForOpenBinder and returns when
            // that call returns or fails; failures are logged only.
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    client.CheckAndWaitForOpenBinder(binderID);
                    client.Close();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public static void InsertAllCustomProgramSteps(string binderID, string wpInstanceID, string customProgramStepXML)
        {
            // Unlike UpdateProgramStepPaneData, compression runs after the client is created,
            // inside the using block. A compression failure therefore still creates and disposes a
            // client before the catch logs it.
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    byte[] compressedData = CompressionHelper.Compress(customProgramStepXML);
                    client.InsertAllCustomProgramSteps(binderID, wpInstanceID, compressedData);
                    client.Close();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public static string GetAllCustomProgramSteps(string binderID, string wpInstanceID)
        {
            // The reply bytes are decompressed before Close, and the text is kept in strSteps, so
            // a failing Close still returns it. string.Empty is returned if nothing was
            // decompressed.
            string strSteps = string.Empty;
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    strSteps = CompressionHelper.Decompress<string>(client.GetAllCustomProgramSteps(binderID, wpInstanceID));
                    client.Close();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return strSteps;
        }

        #region Refresh Workpaper From WM

        public static void UpdateWorkpaperInfoFromWM(string binderID)
        {
            // Calls the service operation UpdateWorkpapersInfoFromWM for the binder; no reply is
            // read.
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    client.UpdateWorkpapersInfoFromWM(binderID);
                    client.Close();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public static void SetFlagToRefreshWorkpaperInfoFromWM(string binderID)
        {
            // Calls SetFlagToRefreshWorkpaperInfoFromWM for the binder. UpdateWorkpaperInfoFromWM
            // above is the separate call that performs the update request.
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    client.SetFlagToRefreshWorkpaperInfoFromWM(binderID);
                    client.Close();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #endregion

        #region Functional Tester

        public static string GetWorkpaperDataForUnitTest(string binderID, string wpInstanceID)
        {
            // Decompresses the reply before Close, so the text survives a failing Close.
            // string.Empty is returned when the call or decompression throws.
            string strSteps = string.Empty;
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    strSteps = CompressionHelper.Decompress<string>(client.GetWorkpaperDataForUnitTest(binderID, wpInstanceID));
                    client.Close();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return strSteps;
        }

        public static string GetWorkpaperElementForUnitTest(string binderID, string wpInstanceID, string wpElementID)
        {
            // Works like GetWorkpaperDataForUnitTest for a single element, sending wpElementID to
            // GetWorkpaperElementDataForUnitTest.
            string strSteps = string.Empty;
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    strSteps = CompressionHelper.Decompress<string>(client.GetWorkpaperElementDataForUnitTest(binderID, wpInstanceID, wpElementID));
                    client.Close();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return strSteps;
        }

        #endregion

        #region Binder Functions

        public static void SetInfo(string key, string value)
        {
            // Stores a key/value pair through the client selected for string.Empty. The overload
            // below sends the same request to the client selected by a binder ID.
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(string.Empty))
                {
                    client.SetInfo(key, value);
                    client.Close();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public static void SetInfo(string binderID, string key, string value)
        {
            // Same service call as SetInfo(key, value); only the client choice differs, being made
            // by binderID.
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    client.SetInfo(key, value);
                    client.Close();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public static string GetInfo(string key)
        {
            // Reads a value through the string.Empty client. IsBinderExists calls this overload
            // with a binder ID as the key. string.Empty is returned on failure.
            string value = string.Empty;
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(string.Empty))
                {
                    value = client.GetInfo(key);
                    client.Close();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return value;
        }

        public static string GetInfo(string binderID, string key)
        {
            // Reads the key through the client chosen by binderID and returns string.Empty when
            // the call fails.
            string value = string.Empty;
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    value = client.GetInfo(key);
                    client.Close();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return value;
        }

        public static void SetWorkpaperOpenStateForUnitTest(string binderId, string wpInstanceID)
        {
            // Sends the binder and workpaper instance IDs to SetWorkpaperOpenStateForUnitTest; no
            // result is read.
            try
            {
                SharedServiceClient client = null;
                using (client = WcfClientHelper.CreateClient(binderId))
                {
                    client.SetWorkpaperOpenStateForUnitTest(binderId, wpInstanceID);
                    client.Close();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public static bool SetExtraPropertiesForUnitTest(string binderID, string wpInstanceID, string tableID, string propertyName)
        {
            // Returns the service's bool for the table and property name. False also comes back
            // after a logged exception.
            try
            {
                SharedServiceClient client = null;
                bool isExists = false;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    isExists = client.SetExtraPropertiesForUnitTest(binderID, wpInstanceID, tableID, propertyName);
                    client.Close();
                }
                return isExists;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }

        public static int CheckRowCountForPropertyValue(string binderID, string wpInstanceID, string tableID, string propertyName, string propertyValue)
        {
            // -1 is both the starting value and the result after an exception, so a -1 from the
            // service cannot be told apart from a failure. A Close failure after the reply also
            // gives -1.
            try
            {
                SharedServiceClient client = null;
                int onTarget = -1;
                using (client = WcfClientHelper.CreateClient(binderID))
                {
                    onTarget = client.CheckRowCountForPropertyValue(binderID, wpInstanceID, tableID, propertyName, propertyValue);
                    client.Close();
                }
                return onTarget;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return -1;
        }
        #endregion
    }
}
