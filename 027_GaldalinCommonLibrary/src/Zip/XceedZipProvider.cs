/*
 * Wraps one COM Xceed Zip instance, created and configured once in the constructor, to create
 * archives, extract entries and test archives. Every public call writes its own settings onto that
 * shared component, queues its files, runs the operation, and turns any result other than
 * xerSuccess into an Exception carrying the component's error text. The single-file overloads wrap
 * their file in a one-element array and delegate to the array overloads. Settings that a call does
 * not overwrite, such as BasePath or UnzipToFolder, stay on the component for the next call, so
 * calls on one instance must not overlap.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Runtime.InteropServices;
using Galdalin.CommonLibrary.Exceptions;
using Galdalin.CommonLibrary.Logging.Aspects;
using XceedZipLib;
using File = System.IO.File;

namespace Galdalin.CommonLibrary.Zip
{
    public class XceedZipProvider : IZipProvider
    {
        private const string _xceedZipClsId = "DB797690-40E0-11D2-9BD5-0060082AE372";
        private const string _serialNumber = "XCEED-ZIP-LICENSE-KEY-PLACEHOLDER";

        private readonly XceedZip _xceedZip;

        public XceedZipProvider()
        {
            try
            {
                // Checked before any COM activation so that a 64-bit process fails at once with
                // NotSupportedException; ZipProviderFactory sends such processes to a different
                // provider.
                if (Environment.Is64BitProcess)
                {
                    throw new NotSupportedException("64 bit process is not supported by this XceedZip component");
                }
                // The COM class is resolved from its CLSID and instantiated; the cast throws if
                // the created object is not an XceedZip.
                _xceedZip = (XceedZip) Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid(_xceedZipClsId)));
                // Licensing happens right after creation, before any property is set or any
                // operation runs.
                _xceedZip.License(_serialNumber);

                // These compression, header, spanning and temp-file settings are applied only here
                // and no other method changes them, so they hold for every Zip call on this
                // instance.
                _xceedZip.CompressionMethod = xcdCompressionMethod.xcmDeflated;
                _xceedZip.CompressionLevel = xcdCompressionLevel.xclMedium;
                _xceedZip.ExtraHeaders = xcdExtraHeader.xehNone;
                _xceedZip.SpanMultipleDisks = xcdDiskSpanning.xdsNever;
                _xceedZip.UseTempFile = false;
            }
            catch (Exception e)
            {
                e.WriteToLog("CommonLibrary.ZipLib.Providers.XceedZipProvider",
                    "Error occurred trying to initialise Xceed.");
                throw;
            }
        }


        public void Zip(string file, string zipFile, string password = "", bool recursive = false, bool preservePaths = false, string basePath = "")
        {
            try
            {
                Zip(new[] { file }, zipFile, password, recursive, preservePaths, basePath);
            }
            catch (Exception e)
            {
                e.WriteToLog("CommonLibrary.ZipLib.Providers.XceedZipProvider",
                    "Error occurred in Zip(string file, string zipFile, string password).");
                throw;
            }
        }


        public void Zip(string[] files, string zipFile, string password = "", bool recursive = false, bool preservePaths = false, string basePath = "")
        {
            try
            {
                _xceedZip.EncryptionPassword = password;
                // A null or empty password selects xemCompatible, while any other password selects
                // WinZip AES; for example "" gives xemCompatible and "secret" gives xemWinZipAES.
                _xceedZip.EncryptionMethod = string.IsNullOrEmpty(password) ? xcdEncryptionMethod.xemCompatible : xcdEncryptionMethod.xemWinZipAES;
                // Clearing the queue first matters because AddFilesToProcess appends to it, and
                // files queued by an earlier call on the shared component would otherwise be
                // included again.
                _xceedZip.FilesToProcess = string.Empty;
                foreach (var file in files)
                {
                    _xceedZip.AddFilesToProcess(file);
                }
                _xceedZip.ProcessSubfolders = recursive;
                _xceedZip.PreservePaths = preservePaths;
                _xceedZip.BasePath = basePath;
                _xceedZip.ZipFilename = zipFile;
                // Zip reports failure through the returned xcdError rather than by throwing, so
                // the result check below is the only place where a failure is detected.
                xcdError result = _xceedZip.Zip();

                if (result != xcdError.xerSuccess)
                {
                    throw new Exception(
                        string.Format(
                            "Failed to zip file. Files: {0} ZipFile: {1} Error({2}): {3}",
                            string.Join(" | ", files),
                            zipFile,
                            result,
                            _xceedZip.GetErrorDescription(xcdValueType.xvtError, (int)result)));
                }
            }
            catch (Exception e)
            {
                e.WriteToLog("CommonLibrary.ZipLib.Providers.XceedZipProvider",
                    "Error occurred in Zip(string[] files, string zipFile, string password).");
                throw;
            }
        }

        public void UnZip(string zipFile, string file, string destination, string password = "", bool recursive = true)
        {
            try
            {
                UnZip(zipFile, new[] {file}, destination, password, recursive);
            }
            catch (Exception e)
            {
                e.WriteToLog("CommonLibrary.ZipLib.Providers.XceedZipProvider",
                    "Error occurred in UnZip(string zipFile, string file, string destination, string password).");
                throw;
            }
        }

        public void UnZip(string zipFile, string[] files, string destination, string password = "", bool recursive = true)
        {
            try
            {
                // The archive's existence is checked before the component is touched, so a missing
                // file gives an ArgumentException, which the catch below logs and rethrows.
                if (!File.Exists(zipFile))
                {
                    throw new ArgumentException((string.Concat("Zip file does not exist: ", zipFile)));
                }
                _xceedZip.EncryptionPassword = password;
                _xceedZip.FilesToProcess = string.Empty;
                foreach (var file in files)
                {
                    _xceedZip.AddFilesToProcess(file);
                }
                _xceedZip.ProcessSubfolders = recursive;
                // PreservePaths follows the recursive flag, so this method cannot recurse into
                // subfolders without also preserving paths; with the default true, both are on.
                _xceedZip.PreservePaths = recursive;
                _xceedZip.UnzipToFolder = destination;
                _xceedZip.ZipFilename = zipFile;
                xcdError result = _xceedZip.Unzip();

                // On success the method returns early; every other code falls through to the
                // throw, which includes the numeric code and its description.
                if (result == xcdError.xerSuccess) return;

                throw new Exception(
                    string.Format(
                        "Failed to unzip file. ZipFile: {0} Files: {1}  Destination: {2} Error({3}): {4}",
                        zipFile,
                        string.Join(" | ", files),
                        destination,
                        result,
                        _xceedZip.GetErrorDescription(xcdValueType.xvtError, (int) result)));
            }
            catch (Exception e)
            {
                e.WriteToLog("CommonLibrary.ZipLib.Providers.XceedZipProvider",
                    "Error occurred in UnZip(string[] files, string zipFile, string destination, string password).");
                throw;
            }
        }

        public void TestUnZip(string zipFile, string file, string password = "")
        {
            try
            {
                TestUnZip(zipFile, new[] { file }, password);
            }
            catch (Exception e)
            {
                e.WriteToLog("CommonLibrary.ZipLib.Providers.XceedZipProvider",
                    "Error occurred in TestUnZip(string zipFile, string file, string password).");
                throw;
            }
        }

        public void TestUnZip(string zipFile, string[] files, string password = "")
        {
            try
            {
                if (!File.Exists(zipFile))
                {
                    throw new ArgumentException((string.Concat("Zip file does not exist: ", zipFile)));
                }
                _xceedZip.EncryptionPassword = password;
                _xceedZip.FilesToProcess = string.Empty;
                foreach (var file in files)
                {
                    _xceedZip.AddFilesToProcess(file);
                }
                // Subfolder processing is forced off here no matter what an earlier Zip or UnZip
                // call left on the component.
                _xceedZip.ProcessSubfolders = false;
                _xceedZip.ZipFilename = zipFile;
                // TestZipFile is reached through the IXceedZip interface rather than the class;
                // its result is checked like Zip and Unzip.
                xcdError result = ((IXceedZip)_xceedZip).TestZipFile(true);

                if (result == xcdError.xerSuccess) return;

                throw new Exception(
                    string.Format(
                        "Failed to test unzip file. ZipFile: {0} Files: {1} Error({2}): {3}",
                        zipFile,
                        string.Join(" | ", files),
                        result,
                        _xceedZip.GetErrorDescription(xcdValueType.xvtError, (int)result)));
            }
            catch (Exception e)
            {
                e.WriteToLog("CommonLibrary.ZipLib.Providers.XceedZipProvider",
                    "Error occurred in TestUnZip(string[] files, string zipFile, string destination, string password).");
                throw;
            }
        }
    }
}
