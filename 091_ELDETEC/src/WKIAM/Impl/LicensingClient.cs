/*
 * Downloads a license file for a program and account from a licensing web service and saves it to
 * disk, reporting the outcome through a LicensingResponse instead of exceptions. GetLicenseAsync
 * runs ValidateRequest, then ValidateFileLocation, which creates the target directory and may
 * rewrite the request's file path. Only if both pass does it send an authenticated GET. A success
 * status streams the body to the file through SaveLicenseAsync, and any other status goes to
 * ParseError; each helper writes into the same response object.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Web.Script.Serialization;
using ELDETEC.LORDETRA.Web.SRM.Client.Util;
using WKIAM.Interface;
using WKIAM.Model.Partial;
using WKIAM.Util;

namespace WKIAM.Impl
{
    public delegate void LogHandler(string message);
    public class LicensingClient : ILicensingClient
    {
        public LogHandler logger { get; set; }

        /// <summary>
        /// Static, so every LicensingClient instance shares one HttpClient; per-request headers are
        /// set on each HttpRequestMessage, not on this client.
        /// </summary>
        protected static readonly HttpClient _httpClient = new HttpClient();

        /// <summary>
        /// When logger is null, messages are dropped without error.
        /// </summary>
        protected void WriteLog(string message)
        {
            if (logger != null)
            {
                logger(message);
            }
        }

        /// <summary>
        /// Checks run in a fixed order and the first failure sets Response to its code; IsSuccess
        /// then means Response is still null or empty, which holds because GetLicenseAsync starts
        /// it as string.Empty.
        /// </summary>
        private bool ValidateRequest(LicensingRequest request, LicensingResponse licensingResponse)
        {
            licensingResponse = licensingResponse ?? new LicensingResponse();

            if (request == null)
            {
                licensingResponse.Response = Constants.ERROR_REQUEST_IS_NULL;
            }
            else if (string.IsNullOrWhiteSpace(request.ProgramName))
            {
                licensingResponse.Response = Constants.ERROR_PROGRAM_NAME_NOT_SUPPLIED;
            }
            else if (string.IsNullOrWhiteSpace(request.AccountId))
            {
                licensingResponse.Response = Constants.ERROR_ACCOUNT_ID_NOT_SUPPLIED;
            }
            else if (string.IsNullOrWhiteSpace(request.ApiKey))
            {
                licensingResponse.Response = Constants.ERROR_API_KEY_NOT_SUPPLIED;
            }

            licensingResponse.IsSuccess = string.IsNullOrEmpty(licensingResponse.Response);

            return licensingResponse.IsSuccess;
        }

        /// <summary>
        /// Example: C:\lic\app.lic gives directory C:\lic, file app.lic and extension .lic, and
        /// passes. app.lic alone fails with INVALID_DIRECTORY_SUPPLIED because its directory name
        /// is empty, C:\lic\ fails with INVALID_LICENSE_FILENAME_SUPPLIED, and C:\lic\app fails
        /// with INVALID_FILE_EXTENSION_SUPPLIED.
        /// </summary>
        private bool ValidateFileLocation(LicensingRequest request, LicensingResponse licensingResponse)
        {
            licensingResponse = licensingResponse ?? new LicensingResponse();

            // Validate directory portion
            if (string.IsNullOrWhiteSpace(request.FileNameWithPath))
            {
                licensingResponse.Response = Constants.ERROR_LICENSE_FILE_LOCATION_IS_NOT_SUPPLIED;
            }
            else if (request.FileNameWithPath.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
            {
                licensingResponse.Response = Constants.ERROR_INVALID_DIRECTORY_LOCATION_SUPPLIED;
            }
            else if (string.IsNullOrWhiteSpace(Path.GetDirectoryName(request.FileNameWithPath)))
            {
                licensingResponse.Response = Constants.ERROR_INVALID_DIRECTORY_SUPPLIED;
            }
            licensingResponse.IsSuccess = string.IsNullOrEmpty(licensingResponse.Response);

            if (!licensingResponse.IsSuccess)
            {
                return false;
            }

            // Validate file portion
            var fileName = Path.GetFileName(request.FileNameWithPath);
            if (string.IsNullOrWhiteSpace(fileName))
            {
                licensingResponse.Response = Constants.ERROR_INVALID_LICENSE_FILENAME_SUPPLIED;
            }
            else if (string.IsNullOrWhiteSpace(Path.GetExtension(fileName)))
            {
                licensingResponse.Response = Constants.ERROR_INVALID_FILE_EXTENSION_SUPPLIED;
            }
            licensingResponse.IsSuccess = string.IsNullOrEmpty(licensingResponse.Response);

            if (!licensingResponse.IsSuccess)
            {
                return false;
            }

            // Create the directory if it doesn’s exists.
            var directory = Path.GetDirectoryName(request.FileNameWithPath);
            // The directory is created during validation, before any request is sent, so it exists
            // even if the download later fails.
            if (!Directory.Exists(directory))
            {
                try
                {
                    Directory.CreateDirectory(directory);
                }
                catch (Exception exception)
                {
                    // Handle the kind of exception may raise for creating a directory
                    WriteLog(exception.Message);
                    licensingResponse.Response = Constants.ERROR_CREATE_DIRECTORY_FAILED;
                    licensingResponse.IsSuccess = false;
                    return false;
                }
            }

            // Compose the complete file path
            var completeFilePath = Path.Combine(directory, fileName);

            // Append account, program and timestamp if overwrite set to false and file already exists
            if (File.Exists(completeFilePath) && !request.AllowOverwrite)
            {
                // Get file name. Remove extension
                var fileNameWithoutExtension = Path.GetFileNameWithoutExtension(fileName);
                var extension = Path.GetExtension(fileName);
                // Example: with app.lic present and overwrite off, account A1 and program P1 give
                // app_A1_P1_, then the local time as yyyyMMddHHmmss, then .lic; the stamp has
                // one-second resolution.
                var newFileName = $"{fileNameWithoutExtension}_{request.AccountId}_{request.ProgramName}_{DateTime.Now:yyyyMMddHHmmss}{extension}";
                completeFilePath = Path.Combine(directory, newFileName);

            }

            // Writes the final path back into the caller's request object; SaveLicenseAsync opens
            // the file from this property, and the caller can read the chosen name from it
            // afterwards.
            request.FileNameWithPath = completeFilePath;

            return licensingResponse.IsSuccess;
        }

        private async Task<LicensingResponse> SaveLicenseAsync(HttpResponseMessage httpResponse, LicensingRequest request, LicensingResponse licensingResponse)
        {
            try
            {
                // FileMode.Create truncates an existing file, which is how AllowOverwrite set to
                // true takes effect.
                using (var fileStream = new FileStream(request.FileNameWithPath, FileMode.Create, FileAccess.Write))
                {
                    await httpResponse.Content.CopyToAsync(fileStream);
                }
                licensingResponse.IsSuccess = true;
                licensingResponse.Response = Constants.SUCCESS_LICENSE_FILE_SAVED + " " + request.FileNameWithPath;
            }
            catch (Exception exception)
            {
                // Open or copy failures are logged and reported as this code instead of
                // propagating.
                licensingResponse.Response = Constants.ERROR_SAVING_LICENSE_FILE;
                licensingResponse.IsSuccess = false;
                WriteLog(exception.Message);
            }

            return licensingResponse;
        }

        public async Task<LicensingResponse> GetLicenseAsync(LicensingRequest request)
        {
            // Starting Response as an empty string lets the validators treat an unset Response as
            // success.
            var licensingResponse = new LicensingResponse()
            {
                IsSuccess = false,
                Response = string.Empty
            };

            // The && short-circuit means ValidateFileLocation, which dereferences request, never
            // runs after ValidateRequest fails, including for a null request.
            try
            {

                // Validate license request
                if (ValidateRequest(request, licensingResponse) && ValidateFileLocation(request, licensingResponse))
                {
                    // Send the request to the licensing API to fetch the license file
                    var baseAddress = !string.IsNullOrWhiteSpace(request.WSAddress) ? request.WSAddress : Constants.LICENSING_BASE_URL;
                    // The base address is WSAddress when it is not blank, otherwise
                    // LICENSING_BASE_URL; ProgramName and AccountId go into the path as given.
                    var requestUrl = $"api/Licensing/program/{request.ProgramName}/account/{request.AccountId}";
                    var fullUrl = new Uri(new Uri(baseAddress), requestUrl);

                    var httpRequest = new HttpRequestMessage(HttpMethod.Get, fullUrl);
                    // The API key is sent as a Bearer token in the Authorization header.
                    httpRequest.Headers.Authorization = new AuthenticationHeaderValue("Bearer", request.ApiKey);

                    HttpResponseMessage httpResponse = await _httpClient.SendAsync(httpRequest);

                    if (httpResponse.IsSuccessStatusCode)
                    {
                       // The return value is ignored because SaveLicenseAsync fills in the same
                       // licensingResponse object.
                       await SaveLicenseAsync(httpResponse, request, licensingResponse);
                    }
                    else
                    {
                        var errorContent = await httpResponse.Content.ReadAsStringAsync();
                        // A non-success status leaves IsSuccess false; ParseError chooses the
                        // Response code from the body.
                        ParseError(errorContent, licensingResponse);
                    }                    
                }
            }
            catch (Exception exception)
            {               
                // Network errors, timeouts and bad URIs all end up here and are reported as
                // FETCHING_LICENSE_FILE_FAILED.
                WriteLog(exception.Message);
                licensingResponse.Response = Constants.ERROR_FETCHING_LICENSE_FILE;
                licensingResponse.IsSuccess = false;
            }

            return licensingResponse;
        }

        private void ParseError(string errorContent, LicensingResponse licensingResponse)
        {
            licensingResponse.IsSuccess = false;
            try
            {
                // Leading whitespace is tolerated, but an empty body, an HTML error page or a JSON
                // array is not treated as an error object and maps to
                // FETCHING_LICENSE_FILE_FAILED.
                if (string.IsNullOrWhiteSpace(errorContent) || !errorContent.TrimStart().StartsWith("{"))
                {
                    licensingResponse.Response = Constants.ERROR_FETCHING_LICENSE_FILE;
                    WriteLog($"Invalid request url or server error: {errorContent}");
                    return;
                }
            
                var serializer = new JavaScriptSerializer();

                var error = serializer.Deserialize<ApiResponse>(errorContent);

                WriteLog($"Error Code: {error.Code}, Message: {error.Message}");

                // Response becomes the service's own code string, which is null if the JSON
                // carried no code; malformed JSON lands in the catch as PARSING_RESPONSE_FAILED
                // instead.
                licensingResponse.Response = error.Code;
            }
            catch (Exception deserializeException)
            {
                WriteLog($"Failed to deserialize error response: {deserializeException.Message}");
                licensingResponse.Response = Constants.ERROR_PARSING_RESPONSE;
            }

        }
    }
}
