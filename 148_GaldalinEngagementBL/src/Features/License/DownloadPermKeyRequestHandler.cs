/*
 * Downloads a license zip for an account from a cloud licensing service and records the outcome on
 * the request's Result and in the admin activity log. DownloadPermKey fills any blank request
 * fields from PermKeyManager and the locale's web URL settings. It then hands off to
 * DownloadPermKeyFromCloud, which validates the request, calls the service synchronously, and on
 * success has PermKeyManager copy the API key from the downloaded zip into the stored option.
 * Every message passed to LogMessage is traced and appended to one per-instance buffer. That
 * buffer becomes Result.Message on failure paths and the log details on success, and since nothing
 * resets it, text from earlier calls on the same handler carries into later results.
 */
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using WKIAM.Impl;
using WKIAM.Model;
using WKIAM.Model.Partial;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.BL.Features.AdminLog;

namespace Galdalin.Engagement.BL.Features.License
{
    public class DownloadPermKeyRequestHandler : IDownloadPermKeyRequestHandler
    {
        private readonly PermKeyManager       _permKeyManager;
        private readonly LicensingClient      _licensingClient;
        /// <summary>
        /// Accumulates every line written through LogMessage, including lines the licensing client
        /// reports through its logger delegate.
        /// </summary>
        private string _collectiveMessage;
        private readonly IActivityLogger _adminActivityLog;
        
        const string _actionFailed = "Permkey download process failed.";
        const string _failed       = "Failed";

        /// <summary>
        /// Chains to the injectable constructor with the default option manager, which
        /// PermKeyManager then uses for reading and saving the API key.
        /// </summary>
        public DownloadPermKeyRequestHandler():this(new ApiKeyGlobalOptionManager())
        {
        }

        public DownloadPermKeyRequestHandler(IApiKeyGlobalOptionManager apiKeyGlobalOptionManager)
        {
            _permKeyManager  = new PermKeyManager(apiKeyGlobalOptionManager);
            _licensingClient = new LicensingClient();
            _adminActivityLog = new AdminActivityLog();
            _collectiveMessage = string.Empty;
            // Routing the client's logger here puts its messages into the same buffer, so they
            // appear in Result.Message and in the activity log details.
            _licensingClient.logger = LogMessage;
        }
               
        private void DownloadPermKeyFromCloud(DownloadPermKeyRequest request)
        {
            try
            {
                // Starts as failed so that any early return or exception leaves the result
                // unsuccessful.
                request.Result.IsSuccessful = false;

                if (!RequestIsValid(request))
                {
                   // RequestIsValid has already set Status and Message from the buffer, so the log
                   // entry reuses that text.
                   var  message = request.Result.Message;   
                   _adminActivityLog.Log(request.LoggedInStaffGuid, _actionFailed, _failed, message);
                   return;
                }

                var remoteRequest = new LicensingRequest()
                {
                    ProgramName      = "Galdalin Engagement",
                    AccountId        = request.AccountNo,
                    ApiKey           = request.ApiKey,
                    FileNameWithPath = request.DownloadFilePath,
                    AllowOverwrite   = true,
                    WSAddress        = request.WebUrl
                };

                var response = CallPermkeyDownloadOnCloud(remoteRequest);

                if (response.IsSuccess)
                {
                    LogMessage($"Response: {response.Response}");
                    LogMessage($"License file saved successfully!");
                    // These flags must be set before SaveApiKey runs, because SaveApiKey returns
                    // true without touching the key whenever Result.IsSuccessful is false.
                    request.Result.IsSuccessful = true;
                    request.Result.Status = DownloadPermKeyRequest.DownloadPermKeyStatusCode.Succeeded;
                    request.Result.ApiCallResponse = response.Response;
                    request.Result.DownloadedFilePath = request.DownloadFilePath;

                    string summary = "Permkey download process succeeded.";
                    string details = _collectiveMessage;
                    // A save failure only downgrades the outcome: IsSuccessful stays true while
                    // Status becomes FailedToSaveApiKey. If the zip lacks the key file, SaveApiKey
                    // still returns true but sets Status to
                    // FailedToLocateTheApiKeyFileFromDownload and appends to Message.
                    if (!_permKeyManager.SaveApiKey(request))
                    {
                        LogMessage("WARNING: Failed to save the API key from the downloaded file.");
                        request.Result.Status = DownloadPermKeyRequest.DownloadPermKeyStatusCode.FailedToSaveApiKey;
                        summary = "Permkey download process succeeded with warnings.";
                        details = _collectiveMessage ?? "";
                    }
                    else
                    {
                        LogMessage("API Key saved successfully.");
                    }

                    _adminActivityLog.Log(request.LoggedInStaffGuid, summary, "Succeeded", details);
                }
                else
                {
                    LogMessage("Failed to fetch the license file.");
                    LogMessage($"Error: {response.Response}");
                    request.Result.IsSuccessful = false;

                    // Only this exact response text maps to ApiKeyExpired; every other failure
                    // response becomes ApiCallError.
                    if (response.Response == "API_Key_Is_Expired")
                    {
                        LogMessage("Api Key has expired.");
                        request.Result.Status = DownloadPermKeyRequest.DownloadPermKeyStatusCode.ApiKeyExpired;
                    } 
                    else
                    {
                        request.Result.Status = DownloadPermKeyRequest.DownloadPermKeyStatusCode.ApiCallError;
                    }
                    request.Result.ApiCallResponse = response.Response;
                    request.Result.Message = _collectiveMessage;

                    var message = request.Result.Message;

                    _adminActivityLog.Log(request.LoggedInStaffGuid, _actionFailed, _failed, message);

                }
            }
            catch (Exception ex)
            {
                // Exceptions from the remote call or from building the request land here; logging
                // first puts the exception text into the buffer copied to Result.Message.
                LogMessage(ex.Message);
                request.Result.IsSuccessful = false;
                request.Result.Status = DownloadPermKeyRequest.DownloadPermKeyStatusCode.UnknownError;
                request.Result.Message = _collectiveMessage;
                
                GaldalinTrace.WriteException(ex);
                
                var message = request.Result.Message;

                _adminActivityLog.Log(request.LoggedInStaffGuid, _actionFailed, _failed, message);
            }
        }

        /// <summary>
        /// Virtual so a subclass can replace the network call, for example to return a canned
        /// response.
        /// </summary>
        public virtual LicensingResponse CallPermkeyDownloadOnCloud(LicensingRequest remoteRequest)
        {
            // This setting is process-wide, so every later ServicePointManager connection in the
            // process also uses TLS 1.2.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            LicensingResponse response = new LicensingResponse();
            // Running the async call on the thread pool and blocking with Wait gives synchronous
            // callers the response. Any exception surfaces as an AggregateException, which the
            // caller's catch turns into UnknownError.
            Task.Run(async () => { response = await _licensingClient.GetLicenseAsync(remoteRequest); }).Wait();
            return response;
        }

        /// <summary>
        /// The checks run in order and the first failure wins: it logs a reason, sets Status,
        /// copies the buffer to Message and returns false.
        /// </summary>
        private bool RequestIsValid(DownloadPermKeyRequest permKeyRequest)
        {
            if (permKeyRequest == null)
            {
                throw new ArgumentNullException(nameof(permKeyRequest));
            }

            if (string.IsNullOrWhiteSpace(permKeyRequest.AccountNo))
            {
                LogMessage($"An existing Workpaper Management license is not found.");
                permKeyRequest.Result.Status  = DownloadPermKeyRequest.DownloadPermKeyStatusCode.AccountNumberNotFound;
                permKeyRequest.Result.Message = _collectiveMessage;
                return false;
            }
            
            if (string.IsNullOrWhiteSpace(permKeyRequest.ApiKey))
            {
                LogMessage($"A valid Api Key must be provided in order to be able to download the Perm Key.");
                permKeyRequest.Result.Status  = DownloadPermKeyRequest.DownloadPermKeyStatusCode.ApiKeyNotProvided;
                permKeyRequest.Result.Message = _collectiveMessage;
                return false;
            }

            // For a path such as a folder ending in Admin Share plus PermKey.Zip, this yields that
            // folder. A bare file name yields an empty string, which Directory.Exists rejects.
            var directory_path = Path.GetDirectoryName(permKeyRequest.DownloadFilePath);

            if (!Directory.Exists(directory_path))
            {
                LogMessage($"The download directory [{directory_path}] does not exist.");
                permKeyRequest.Result.Status  = DownloadPermKeyRequest.DownloadPermKeyStatusCode.DownloadDirectoryNotExist;
                permKeyRequest.Result.Message = _collectiveMessage;
                return false;
            }
           
            return true;
        }
        
        public void DownloadPermKey(DownloadPermKeyRequest request)
        {
            try
            {
                // A missing or empty staff id falls back to the default admin, so every log entry
                // carries a staff id.
                if (request.LoggedInStaffGuid == null || request.LoggedInStaffGuid == Guid.Empty)
                {
                    request.LoggedInStaffGuid = Entities.Constants.DefaultAdminStaffGuid;
                }  

                if (string.IsNullOrWhiteSpace(request.ApiKey))
                {
                    // A blank key is replaced by the stored option value; if that is also blank,
                    // validation fails with ApiKeyNotProvided.
                    request.ApiKey = _permKeyManager.GetApiKeyFromDatabase();
                }
               
                if (string.IsNullOrWhiteSpace(request.DownloadFilePath))
                {
                    // The default is the Admin Share folder under the application path plus
                    // PermKey.Zip.
                    request.DownloadFilePath = _permKeyManager.GetDefaultDownloadPathWithFileName();
                }
                
                if (string.IsNullOrWhiteSpace(request.AccountNo))
                {
                    // An account number of 123456 becomes "0000123456". With no matching license
                    // this returns an empty string, which validation reports as
                    // AccountNumberNotFound.
                    request.AccountNo = _permKeyManager.GetAccountNoWithLeadingZeros();
                }

                if (string.IsNullOrWhiteSpace(request.WebUrl))
                {
                    // The base URL for the current locale and brand is used as returned, without
                    // the trimming that PermKeyManager.GetDownloadApiWebUrl applies.
                    request.WebUrl = WebUrlXmlFile.CreateFromLocaleAndBrandId(Localization.Locale, Localization.BrandId).PermKeyWebApiBaseUrl;
                }

                DownloadPermKeyFromCloud(request);
            }
            catch (Exception ex)
            {
                // This result object feeds the log entry, and its failure state is copied onto
                // request.Result so the caller sees the error.
                var result = new DownloadPermKeyRequest.DownloadPermKeyRequestResult();
                result.IsSuccessful = false;
                result.Message = ex.Message;
                result.Status = DownloadPermKeyRequest.DownloadPermKeyStatusCode.UnknownError;
                request.Result.IsSuccessful = result.IsSuccessful;
                request.Result.Message = result.Message;
                request.Result.Status = result.Status;
               
                string eventName = _actionFailed;
                string activityStatus = _failed;
                string activityDetails = result.Message;

                // Unlike the other failure paths, the details here are the exception message alone
                // rather than the accumulated buffer.
                _adminActivityLog.Log(request.LoggedInStaffGuid, eventName, activityStatus, activityDetails);
            }
        }

        private void LogMessage(string message)
        {
            // Each message adds one line to the buffer and also goes to the trace.
            _collectiveMessage += message + Environment.NewLine;
            GaldalinTrace.WriteLine(message);
        }
    }
}
