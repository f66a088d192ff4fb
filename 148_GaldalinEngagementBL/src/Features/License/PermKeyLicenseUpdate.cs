/*
 * Downloads a permanent key package, reads the license records in it and writes the licensed
 * counts to the central database. ProcessLicenseUpdate first checks that this SQL host is the main
 * office server and consults the bypass check. It then calls DownloadPermKey, which unzips the
 * package and sets _destinationDirectory, and passes that directory to InstallLicenses.
 * InstallLicenses checks product, brand and, on updates, account numbers, then sends license-type
 * requests and a firm group-code update through the context's request sink. Both public entry
 * points catch exceptions, log them to the shared static admin log and return the exception's
 * HResult as their result code.
 */
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Zip;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.BL.Features.AdminLog;
using Galdalin.Engagement.Data;
using Galdalin.Engagement.Data.Commands;
using Galdalin.Engagement.Data.Requests;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using static Galdalin.Engagement.BL.Features.License.PermKeyLicenseFileManager;

namespace Galdalin.Engagement.BL.Features.License
{
    public class PermKeyLicenseUpdate : IPermKeyLicenseUpdate
    {
        /// <summary>
        /// One admin log shared by every instance, created once in the static constructor.
        /// </summary>
        static AdminActivityLog _logger;
        private readonly short _actualBrandId;
        /// <summary>
        /// Passed as the task name on every admin log entry written by this class.
        /// </summary>
        readonly string _taskDescription;

        readonly PermKeyBypassVerification _permKeyBypass;

        /// <summary>
        /// Set only by DownloadPermKey, so ProcessLicenseUpdate has to call that before it calls
        /// InstallLicenses.
        /// </summary>
        private string _destinationDirectory;

        public PermKeyLicenseUpdate(string logMessageDescription)
        {
            _permKeyBypass = new PermKeyBypassVerification();

            _taskDescription = logMessageDescription;
        }

        static PermKeyLicenseUpdate()
        {
            _logger = new AdminActivityLog();
        }

        /// <summary>
        /// Main function for License Update
        /// </summary>
        public int ProcessLicenseUpdate()
        {
            // Set before Context.Instance is obtained in the using block below, which disposes the
            // context when the call ends.
            DataContext.SingletonIsCentral = true;

            try
            {
                using (var context = Context.Instance)
                {
                    // Returns before anything is downloaded when no office server marked Main has
                    // the SQL computer name.
                    if (!IsMainOfficeServer(context))
                        return (int)PermKeyLicenseUpdateCustomException.NotMainServer;

                    // When the bypass check says so, no download happens and the
                    // ManualCopyPermKeyFile code is returned after a Skipped log entry.
                    if (_permKeyBypass.ShouldBypassAutoLicenseUpdate())
                    {
                        _logger.Log(Constants.DefaultAdminStaffGuid, _taskDescription, "Skipped", $"PermKey bypass verification; Unlocked. Skipping permkey download.");
                        return (int)PermKeyLicenseUpdateCustomException.ManualCopyPermKeyFile;
                    }

                    DownloadPermKeyRequest request = null;
                    // Throws on failure after logging it, and the catch below logs it again, so a
                    // failed download writes two Failed entries.
                    DownloadPermKey(out request);
                    // Passing false makes this an update, so the stored account number is checked
                    // against the key file.
                    var resultCode = InstallLicenses(_destinationDirectory, false);
                    return resultCode;
                }
            }
            catch (Exception ex)
            {
                _logger.Log(Constants.DefaultAdminStaffGuid, _taskDescription, "Failed", $"{ex.Message} Error code: {ex.HResult}");
                return ex.HResult;
            }
        }

        /// <summary>
        /// Read Perm Key File and install license
        /// </summary>
        public int InstallLicenses(string permKeyPath, bool bFirstTimeInstallation = true)
        {
            DataContext.SingletonIsCentral = true;

            try
            {
                using (var context = Context.Instance)
                {
                    // Both file names are joined to the given directory, which for the scheduled
                    // path is the folder the package was unzipped into.
                    var permInfoFilePath = Path.Combine(permKeyPath, "fxperm02");
                    var permFilePath = Path.Combine(permKeyPath, "perminfo.dat");

                    //Re-Read .dat file from perm info directory
                    var permKeys = PermKeyLicenseFileManager.ReadPermInfo(permInfoFilePath, permFilePath, DateTime.UtcNow.Year - 1);
                    if (!permKeys.Any())
                        return (int)PermKeyLicenseUpdateCustomException.NoPermKeyFound;

                    // Only the first record is used for the product, account and group-code
                    // checks.
                    var permKeyItem = permKeys.FirstOrDefault();

                    //Verify ProductId
                    var actualProductId = (short)SafeAtoi(Localization.ProductId);
                    if (permKeyItem.ActualProductId != actualProductId)
                        throw new PermKeyLicenseProductIdMismatchException(actualProductId, permKeyItem.ActualProductId);

                    //Verify Brandid
                    var brandId = (short)SafeAtoi(Localization.BrandId);
                    if (_actualBrandId != brandId)
                        throw new PermKeyLicenseBrandIdMismatchException(brandId, _actualBrandId);

                    List<ILicenseTypeEntity> licenses = null;

                    if (!bFirstTimeInstallation)
                    {
                        //Verify AccountNo
                        var currentAccountNo = context.GetAllLicenseTypes().FirstOrDefault(l => l.AccountNo > 0)?.AccountNo ?? 0;
                        if (currentAccountNo != 0 && currentAccountNo != permKeyItem.ActualAccountNo)
                            throw new PermKeyLicenseAccountNumberMismatchException(currentAccountNo, permKeyItem.ActualAccountNo);

                        // Limits the existing license types to the key's product, so license types
                        // of other products are left alone.
                        licenses = context.GetAllLicenseTypes()
                                          .Where(t => t.ProductId == permKeyItem.ActualProductId)
                                          .ToList();
                    }

                    UpdateProductLicenses(context, licenses, permKeys);
                    UpdateFirmGroupCodeIfEmpty(context, permKeyItem.GroupCode);

                    return (int)PermKeyLicenseUpdateCustomException.NoExceptionOccurred;
                }
            }
            catch (Exception ex)
            {
                _logger.Log(Constants.DefaultAdminStaffGuid, _taskDescription, "Failed", $"{ex.Message} Error code: {ex.HResult}");
                return ex.HResult;
            }
        }

        /// <summary>
        /// Download Permanent Key from API
        /// </summary>
        public void DownloadPermKey(out DownloadPermKeyRequest request)
        {
            request = new DownloadPermKeyRequest();

            try
            {
                var handler = new DownloadPermKeyRequestHandler();
                handler.DownloadPermKey(request);

                if (!request.Result.IsSuccessful)
                    throw new PermKeyLicenseDownloadException(request.Result.Message);

                // Unzip target is a folder named after the archive, next to it, e.g. C:\t\pk.zip
                // gives C:\t\pk.
                _destinationDirectory = Path.Combine(Path.GetDirectoryName(request.DownloadFilePath), Path.GetFileNameWithoutExtension(request.DownloadFilePath));

                var zipProviderFactory = new ZipProviderFactory();
                var zip = zipProviderFactory.CreateZipProvider();
                // Extracts every entry of the archive into the destination folder.
                zip.UnZip(request.DownloadFilePath, "*", _destinationDirectory, "", true);

                _logger.Log(Constants.DefaultAdminStaffGuid, _taskDescription, "Succeeded", string.Empty);
            }
            catch (Exception ex)
            {
                _logger.Log(Constants.DefaultAdminStaffGuid, _taskDescription, "Failed", $"An error occurred while downloading the permanent key: {ex.Message}");
                // Rethrows with the original stack so the caller can turn the error into its
                // HResult result code.
                throw;
            }
        }

        /// <summary>
        /// Check if the current server is the main server.
        /// </summary>
        public static bool IsMainOfficeServer(IContext context)
        {
            // The name comparison ignores case, and an empty server list gives false.
            return context.GetAllOfficeServers().Any(os => os.Main && os.ComputerName.Equals(DataContext.SingletonSqlComputerName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Update or insert licenses based on the permission keys.
        /// </summary>
        void UpdateProductLicenses(IContext context, List<ILicenseTypeEntity> licenseTypes, List<PermKeyInfo> permKeys)
        {
            // Builds one request per key record whose product code matches an existing license
            // type, carrying the key's count and account number. Key records with no matching
            // license type are dropped. For example, key codes A and B against stored A and C
            // update A and skip B.
            var requests = permKeys
                .Select(pk =>
                {
                    var existingLicense = licenseTypes
                            .FirstOrDefault(lt => lt.ProductCode == pk.ProductCode);

                    if (existingLicense != null)
                    {
                        return new InsertLicenseTypeDataRequest
                        {
                            LicenseTypeId = existingLicense.LicenseGuid,
                            ModuleName = existingLicense.ProductName,
                            LicenseCount = pk.LicenseCount,
                            EncryptedLicense = existingLicense.EncryptLicense(pk.LicenseCount, pk.ActualAccountNo),
                            AccountNo = pk.ActualAccountNo,
                            GroupCode = pk.GroupCode,
                            ProductCode = pk.ProductCode,
                            ThirdPartyCode = null,
                            ProductId = pk.ActualProductId,
                            BrandId = _actualBrandId
                        };
                    }

                    return null;
                })
                .Where(x => x != null)
                .ToList();

            // Add insert requests for missing licenses based on existing ones
            requests.AddRange(licenseTypes.Select(licenseType =>
                {
                    // Stored license types that are missing from the key file get a request with a
                    // license count of 0 and keep their own account number. In the A, B against A,
                    // C example this zeroes C.
                    if (!permKeys.Exists(pk => licenseType.ProductCode == pk.ProductCode))
                    {
                        return new InsertLicenseTypeDataRequest
                        {
                            LicenseTypeId = licenseType.LicenseGuid,
                            ModuleName = licenseType.ProductName,
                            LicenseCount = 0,
                            EncryptedLicense = licenseType.EncryptLicense(0, licenseType.AccountNo),
                            AccountNo = licenseType.AccountNo,
                            ProductCode = licenseType.ProductCode,
                            ProductId = licenseType.ProductId,
                            ThirdPartyCode = null,
                            BrandId = _actualBrandId
                        };
                    }

                    return null;
                })
                .Where(x => x != null)
                .ToList());

            // Update requests are sent before the zero-count ones, one at a time through the sink.
            foreach (var request in requests)
            {
                context.DataContext.RequestSink.Handle(request);
            }

        }

        /// <summary>
        /// Update the GroupCode if it is -1 (not assigned).
        /// </summary>
        void UpdateFirmGroupCodeIfEmpty(IContext context, int groupCode)
        {
            // A null group code reads as 0 here, so only a firm stored with -1 counts as
            // unassigned, and only the first such firm is updated.
            var firmEntity = context.GetAllFirms().FirstOrDefault(f => f.GroupCode.GetValueOrDefault() == -1);
            if (firmEntity != null)
            {
                // The firm's other fields are copied unchanged, both dates are set to the current
                // UTC time, and the default admin is recorded as the modifier.
                var request = new UpdateFirmDataRequest
                {
                    Firmguid = firmEntity.FirmGuid,
                    Lfrguid = firmEntity.FileRoomGuid,
                    Name = firmEntity.Name,
                    Url = firmEntity.Url,
                    Custid = firmEntity.Id,
                    Firmstatus = firmEntity.Status,
                    DateCreated = DateTime.UtcNow,
                    Lastchangeddate = DateTime.UtcNow,
                    Modifiedby = Constants.DefaultAdminStaffGuid,
                    GroupCode = groupCode
                };

                context.DataContext.RequestSink.Handle(request);
            }
        }
    }
}
