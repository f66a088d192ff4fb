using System;
using System.IO;
using System.Linq;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.BL.Features.AdminLog;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.BL.Entities.Enums;
using Galdalin.Engagement.Common;
using Galdalin.CommonLibrary.Zip;
using Galdalin.CommonLibrary;

namespace Galdalin.Engagement.BL.Features.License
{
    /// <summary>
    /// Builds the default paths and file names for the permanent key download and reads or replaces
    /// the stored API key.
    /// </summary>
    public class PermKeyManager
    {
        private readonly string _adminSharePath;
        private readonly string _permKeyZipFileName;
        private readonly string _logFileFileName;
        private readonly string _apiKeyFileName;
        private readonly IApiKeyGlobalOptionManager _apiKeyGlobalOptionManager;

        public int AccountNo
        {
            get 
            {
                // Runs a database query on every read, so AccountNo is never cached; 0 means no
                // Workpaper Management license with a positive account number exists.
                var result = GetLuLicenseType();
                return result != null ? result.AccountNo : 0;
            }
        }

        public PermKeyManager()
        {
            // With no application path the share path is empty, so every derived path below falls
            // back to a bare file name relative to the working directory.
            _adminSharePath = AdminRegistryLocalMachine.AppPath == null
                    ? string.Empty
                    : Path.Combine(AdminRegistryLocalMachine.AppPath, "Admin Share");

            _permKeyZipFileName = "PermKey.Zip";
            _logFileFileName = "PermKeyDownload.log";
            _apiKeyFileName = "apikey.txt";

            _apiKeyGlobalOptionManager = new ApiKeyGlobalOptionManager();
        }

        //Overloaded Constructor for Test purpose. Additional test case in future can also come here.
        public PermKeyManager(IApiKeyGlobalOptionManager apiKeyGlobalOptionManager)
        {
            _adminSharePath = AdminRegistryLocalMachine.AppPath == null
                    ? string.Empty
                    : Path.Combine(AdminRegistryLocalMachine.AppPath, "Admin Share");

            _permKeyZipFileName = "PermKey.Zip";
            _logFileFileName = "PermKeyDownload.log";
            _apiKeyFileName = "apikey.txt";

            _apiKeyGlobalOptionManager = apiKeyGlobalOptionManager;
        }
        
        //Fetch the saved api key value from the database.
        public string GetApiKeyFromDatabase()
        {
            return _apiKeyGlobalOptionManager.GetGlobalOption().Value;
        }

        //Fetch the value of the api key from the downloaded PermKey.zip file.
        private string GetApiKeyFromDownloadedZipFile(DownloadPermKeyRequest request)
        {
            var zipFilePath = request.DownloadFilePath;
            // The folder name is a new GUID wrapped in braces, so each call unzips into its own
            // empty folder and cannot pick up a key file left by an earlier run.
            var tempFolderPath = Path.Combine(Path.GetTempPath(), $"{{{Guid.NewGuid()}}}");

            if (!Directory.Exists(tempFolderPath))
                Directory.CreateDirectory(tempFolderPath);

            var zipProvider = new ZipProviderFactory().CreateZipProvider();
            // Extracts every entry of the archive into the temporary folder.
            zipProvider.UnZip(zipFilePath, "*", tempFolderPath, "", true);

            var apiKeyFilePath = Path.Combine(tempFolderPath, _apiKeyFileName);

            // A missing key file is reported on the request and returns an empty string rather
            // than throwing, so the caller leaves the stored key untouched.
            if (!File.Exists(Path.Combine(apiKeyFilePath)))
            { 
               request.Result.Status = DownloadPermKeyRequest.DownloadPermKeyStatusCode.FailedToLocateTheApiKeyFileFromDownload;
               request.Result.Message += Environment.NewLine + "The Api Key file was not found in the downloaded zip file.";
               return string.Empty;
            }

            using (FileStream apiKeyFileStream = new FileStream(Path.Combine(tempFolderPath, _apiKeyFileName), FileMode.Open))
            {
                // Trimmed so a trailing newline in the file does not make an otherwise equal key
                // compare as different.
                return new StreamReader(apiKeyFileStream).ReadToEnd().Trim(); // return the value of the ApiKey.
            }
        }

        //If the value of the api key in the downloaded zip file is different from the one that we have saved
        //in the database. Then overwrite it with the downloaded one. 
        //Return false if not successful.
        public bool SaveApiKey(DownloadPermKeyRequest request)
        {
            try
            {
                // A failed download has no archive to read, so there is nothing to save and this
                // counts as success.
                if (!request.Result.IsSuccessful)
                    return true;

                var apiKeyFromFile = GetApiKeyFromDownloadedZipFile(request); // Api Key value of the downloaded PermKey.zip.

                var apiKeyFromDatabase = GetApiKeyFromDatabase(); // Api key that we have stored in the db.

                // Writes only when the key changed and is not blank; an empty result from a
                // missing key file never overwrites the stored key.
                if (apiKeyFromFile != apiKeyFromDatabase && !string.IsNullOrWhiteSpace(apiKeyFromFile))
                {
                    _apiKeyGlobalOptionManager.SaveOption(apiKeyFromFile);
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        //Fetch the Account number from license type : Workpaper Management.
        //Sample if the account number is :  123456 
        //Default to 10 digit number. 
        //Final Result becomes   "0000123456"
        public string GetAccountNoWithLeadingZeros()
        {
            // The format pads to at least ten digits, e.g. 42 becomes "0000000042"; longer numbers
            // are not cut. 0 yields an empty string, which later fails request validation.
            return (AccountNo != 0)
                   ? AccountNo.ToString("0000000000")
                   : string.Empty;
        }

        //Generate the download file path with Perm Key.zip default file name. 
        public string GetDefaultDownloadPathWithFileName()
        { 
            return Path.Combine(_adminSharePath, _permKeyZipFileName);
        }

        public string DefaultDownloadFolder { get { return _adminSharePath; } }

        public string DefaultPermKeyFileName { get { return _permKeyZipFileName; } }

        public string GetLogFilePathWithFileName()
        {
            return Path.Combine(_adminSharePath, _logFileFileName);
            
        }

        //Get Perm key WebApiBase Url using CoreLibrary's WebUrlXmlFile Class.
        public string GetDownloadApiWebUrl()
        {
            var webApiBaseUrl = WebUrlXmlFile.CreateFromLocaleAndBrandId(Galdalin.CommonLibrary.Infrastructure.Localization.Locale, Galdalin.CommonLibrary.Infrastructure.Localization.BrandId).PermKeyWebApiBaseUrl;

            //Trim()   ==  Removes all trailing / leading characters.
            //TrimEnd() == Removes all trailing characters
            return webApiBaseUrl != null ? webApiBaseUrl.Trim() : string.Empty;
        }

        //Fetch the Workpaper Management LuLicenseType with an account number from database (using Context.cs)
        private static ILicenseTypeEntity GetLuLicenseType()
        {
            ILicenseTypeEntity wpm;
            using (IContext ctx = Context.Instance)
            {
                // Find returns null when nothing matches, which AccountNo maps to 0.
                wpm = ctx.GetAllLicenseTypes().Find(lt => lt.LicenseGuid == LicenseTypeGuidConstants.WorkpaperManagement && lt.AccountNo > 0);
            }
            return wpm;
        }
    }
}
