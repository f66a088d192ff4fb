/*
 * Copies, zips and checks workpaper files on local and remote servers by going through a
 * file-access-layer factory and a stream-copy method that are found by reflection at run time. The
 * single instance is built once by the static constructor, which reads a major version from the
 * registry, loads two assemblies by that version and keeps the factory and the copy method for
 * later calls. Each public method asks the factory for a layer bound to a server name and disposes
 * it when done. Remote copies go through a fresh local temp directory that is always deleted
 * afterwards.
 */
using System;
using System.Linq;

namespace CFRBinderCleanUp.DataAccess
{
    public sealed class FileAccess
    {
        #region Constructors

        /// <summary>
        /// Created once by the static constructor; if the private constructor throws, the runtime
        /// wraps the exception in a TypeInitializationException on first use of the type.
        /// </summary>
        private static readonly FileAccess FileAccessInstance;

        private CFRBinderCleanUp.BL.Trace.CleanUpLog Log { get; }

        static FileAccess()
        {
            FileAccessInstance = new FileAccess();
        }

        /// <summary>
        /// Static stream-copy method taking (Stream, Stream, long), or null if the loaded type has
        /// no method with that exact signature.
        /// </summary>
        private readonly System.Reflection.MethodInfo _staticMethodInfo;
        /// <summary>
        /// Dynamic factory object whose CreateFileAccessLayer(serverName) returns a disposable
        /// layer; every file operation in this class goes through such a layer.
        /// </summary>
        private readonly dynamic fileAccessLayerFactory;
        /// <summary>
        /// Password handed to the remote layer's FileZip when building .szp archives.
        /// </summary>
        internal const string ZipPassword = "SyncZip";

        /// <summary>
        /// Stays empty until GetAssemblyVersion fills it, and it is only read on that first call
        /// because of the emptiness check there.
        /// </summary>
        private string _assemblyVersion = String.Empty;

        private FileAccess()
        {
            Log = CFRBinderCleanUp.BL.Trace.CleanUpLog.getInstance;
            try
            {
                // Must run before the loads below, since both assembly names embed
                // _assemblyVersion; passing true makes a missing registry key throw instead of
                // leaving the version empty.
                GetAssemblyVersion(Microsoft.Win32.RegistryView.Registry32, true);

                // Loads the business-logic assembly by strong name, so the installed assembly's
                // version must match the "major.1.1.1" string built from the registry.
                System.Reflection.Assembly galdalinEngagementBL = System.Reflection.Assembly.Load("Galdalin.Engagement.BL, Version=" + _assemblyVersion + ", PublicKeyToken=21B98A3AE763E7AD, Culture=neutral");
                fileAccessLayerFactory = CFRBinderCleanUp.Helper.ReflectionFactory.CreateObject(galdalinEngagementBL, "Galdalin.Engagement.BL.Features.FileAccess.FileAccessLayerFactory");

                System.Reflection.Assembly assCommonLibrary = System.Reflection.Assembly.Load("Galdalin.CommonLibrary, Version=" + _assemblyVersion + ", PublicKeyToken=21b98a3ae763e7ad, Culture=neutral");
                System.Type typeIoLibrary = assCommonLibrary.GetType("Galdalin.CommonLibrary.IO.StreamExtensions");
                // GetMethod needs the exact parameter types; a signature mismatch gives null
                // rather than an exception, and FileZip then skips the copy.
                _staticMethodInfo = typeIoLibrary.GetMethod(
                    "CopyToMultiThreaded",
                    new[] { typeof(System.IO.Stream), typeof(System.IO.Stream), typeof(long) });
                
            }
            catch (System.Exception ex)
            {
                // Logs the message and up to two levels of inner exception, which is where
                // reflection and assembly load failures usually carry the real cause, before
                // rethrowing.
                Log.WriteToLog("FileAccess(): Exception encountered: " + ex.Message);

                if (ex.InnerException != null)
                {
                    Log.WriteToLog("Inner Exception: " + ex.InnerException.Message);

                    if (ex.InnerException.InnerException != null)
                    {
                        Log.WriteToLog("Inner Exception: " + ex.InnerException.InnerException.Message);
                    }
                }

                throw;
            }
        }

        public static FileAccess getInstance => FileAccessInstance;

        #endregion

        #region FileZip

        /// <summary>
        /// Stages a copy of sourceDirectory\fileName in zipDirectory\SyncBAK on remoteServer, zips
        /// it to zipDirectory\fileName.szp and then deletes the staged copy. For example, fileName
        /// "a.xml" with zipDirectory "D:\z" stages "D:\z\SyncBAK\a.xml" and produces
        /// "D:\z\a.xml.szp".
        /// </summary>
        public void FileZip(string remoteServer, string fileName, string sourceDirectory, string zipDirectory)
        {
            dynamic outStream = null;
            long fileSize;
            System.DateTime fileModifiedDate;

            var srcPath = System.IO.Path.Combine(sourceDirectory, fileName);
            var srcBackupDirectory = System.IO.Path.Combine(zipDirectory, "SyncBAK");
            var dstPath = System.IO.Path.Combine(srcBackupDirectory, fileName);

            // The source is read through a layer bound to this machine, while staging and zipping
            // use the remote server's layer.
            dynamic factory = fileAccessLayerFactory.CreateFileAccessLayer(System.Environment.MachineName);
            using (factory)
            {
                using (dynamic srvFile = fileAccessLayerFactory.CreateFileAccessLayer(remoteServer))
                {
                    try
                    {
                        if (!((bool)srvFile.DirectoryExists(srcBackupDirectory)))
                            srvFile.CreateDirectory(srcBackupDirectory);
                        // Also returns the source size and modification time, which are passed to
                        // the write stream so the staged copy gets the same length and date.
                        outStream = factory.FileOpenReadStream(srcPath, out fileSize, out fileModifiedDate, true);
                        string targetFilePath = System.IO.Path.Combine(zipDirectory, fileName + ".szp");
                        System.IO.Stream zipOutStream = srvFile.FileOpenWriteStream(
                            dstPath,
                            fileSize,
                            fileModifiedDate);
                        // The arguments follow the copy method's (source, destination, long)
                        // order.
                        object[] parameters = new object[3];
                        parameters[0] = outStream;
                        parameters[1] = zipOutStream;
                        parameters[2] = 1;

                        _staticMethodInfo?.Invoke(null, parameters);

                        // The write stream is closed before zipping, so the archive is made from a
                        // complete staged file.
                        srvFile.FileCloseWriteStream(zipOutStream, dstPath, System.DateTime.Now);
                        srvFile.FileZip(dstPath, targetFilePath, ZipPassword);
                    }
                    finally
                    {
                        // The nested finally makes sure the read stream is closed even when
                        // deleting the staged copy throws.
                        try
                        {
                            srvFile.FileDelete(dstPath);
                        }
                        finally
                        {
                            factory.FileCloseReadStream(outStream, srcPath, true);
                        }
                    }
                }
            }
        }
        #endregion FileZip

        #region Create/Download/Upload/Check/Exists

        /// <summary>
        /// Writes a one-byte file holding 0 into a new randomly named temp directory, then zips it
        /// into targetDirectory on the given server through FileZip, with that temp directory as
        /// the source.
        /// </summary>
        public void CreateDummyZipFile(string server, string targetDirectory, string fileName)
        {
            var tempPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName());

            if (!System.IO.Directory.Exists(tempPath))
                System.IO.Directory.CreateDirectory(tempPath);

            var fs = System.IO.File.Create(System.IO.Path.Combine(tempPath, fileName));
            fs.WriteByte(0);
            fs.Close();
            FileZip(server, fileName, tempPath, targetDirectory);
        }

        public bool DirectoryExists(string server, string directory)
        {
            dynamic factory = fileAccessLayerFactory.CreateFileAccessLayer(server);

            bool exists;

            using (factory)
            {
                // The dynamic result is cast to bool so the method returns a plain bool.
                exists = (bool)factory.DirectoryExists(directory);
            }

            return exists;
        }

        public bool FileExists(string server, string filePath)
        {
            dynamic factory = fileAccessLayerFactory.CreateFileAccessLayer(server);

            bool exists;

            using (factory)
            {
                exists = factory.FileExists(filePath);
            }

            return exists;
        }

        public bool
            BinderDirectoryExists(string server,
                                CFRBinderCleanUp.BL.Entity.ProblemBinderRecord binderRecord)
        {
            return DirectoryExists(server, binderRecord.Path);
        }

        /// <summary>
        /// Mirrors every file of remoteDirectory into localDirectory on localServer by downloading
        /// all of them to a GUID-named temp directory and uploading them from there.
        /// </summary>
        public void CopyWorkpaperDirectoryFromRemoteServer(
            string localServer, string localDirectory,
            string remoteServer, string remoteDirectory)
        {
            var tempDirectory = System.IO.Path.Combine(System.IO.Path.GetTempPath(), '{' + System.Guid.NewGuid().ToString() + '}');
            System.IO.Directory.CreateDirectory(tempDirectory);
            try
            {
                DownloadWorkpapersFromRemoteServer(remoteServer, remoteDirectory, tempDirectory);
                UploadWorkpapersToTargetServer(localServer, localDirectory, tempDirectory);
            }
            finally
            {
                // Recursive delete removes the temp directory and its downloaded files whether or
                // not the download or upload threw.
                System.IO.Directory.Delete(tempDirectory, true);
            }
        }

        /// <summary>
        /// Downloads the whole remote directory but uploads only the files named by each doc's
        /// PhysicalFileName, which CheckPhysicalWorkpaperExistence sets for docs tied to a physical
        /// file.
        /// </summary>
        public void CopyWorkpapersFromRemoteServer(
            string localServer, string localDirectory,
            string remoteServer, string remoteDirectory,
            System.Collections.Generic.List<CFRBinderCleanUp.BL.Entity.Doc> docList)
        {
            var tempDirectory = System.IO.Path.Combine(System.IO.Path.GetTempPath(), '{' + System.Guid.NewGuid().ToString() + '}');
            System.IO.Directory.CreateDirectory(tempDirectory);
            try
            {
                DownloadWorkpapersFromRemoteServer(remoteServer, remoteDirectory, tempDirectory);

                docList.ForEach(d =>
                {
                    UploadWorkpaperToTargetServer(localServer, localDirectory, tempDirectory, d.PhysicalFileName);
                });
            }
            finally
            {
                System.IO.Directory.Delete(tempDirectory, true);
            }
        }

        public void DownloadWorkpapersFromRemoteServer(string remoteServer, string remoteDirectory, string tempDirectory)
        {
            dynamic factory = fileAccessLayerFactory.CreateFileAccessLayer(remoteServer);

            using (factory)
            {
                // Each listed entry is used by its Name only, and that name is kept for both the
                // remote source path and the temp target path.
                foreach (dynamic file in (System.Collections.IEnumerable)factory.DirectoryList(remoteDirectory))
                {
                    factory.FileDownload(System.IO.Path.Combine(remoteDirectory, file.Name), System.IO.Path.Combine(tempDirectory, file.Name), false);
                }
            }
        }

        /// <summary>
        /// Creates targetDirectory on the server if it is missing, then uploads each top-level file
        /// of the temp directory under its own file name.
        /// </summary>
        public void UploadWorkpapersToTargetServer(string targetServer, string targetDirectory, string tempDirectory)
        {
            dynamic factory = fileAccessLayerFactory.CreateFileAccessLayer(targetServer);

            using (factory)
            {
                if (!factory.DirectoryExists(targetDirectory))
                {
                    factory.CreateDirectory(targetDirectory);
                }

                System.IO.Directory.GetFiles(tempDirectory).ToList().ForEach(file =>
                {
                    // GetFileName should not give null for a path from GetFiles; if it does, an
                    // InvalidOperationException stops the upload loop.
                    var tempDirectoryFile = System.IO.Path.Combine(targetDirectory, System.IO.Path.GetFileName(file) ?? throw new System.InvalidOperationException());
                    factory.FileUpload(file, tempDirectoryFile);
                });
            }
        }

        /// <summary>
        /// Uploads the first temp file whose full path ends with fileName as
        /// targetDirectory\fileName; if no temp file matches, nothing is uploaded and no error is
        /// raised.
        /// </summary>
        public void UploadWorkpaperToTargetServer(string targetServer, string targetDirectory, string tempDirectory, string fileName)
        {
            dynamic factory = fileAccessLayerFactory.CreateFileAccessLayer(targetServer);

            using (factory)
            {
                var fullFile = System.IO.Directory.GetFiles(tempDirectory).ToList();
                if (fullFile.Exists(f => f.EndsWith(fileName)))
                {
                    var file = fullFile.Find(f => f.EndsWith(fileName));
                    var tempDirectoryFile = System.IO.Path.Combine(targetDirectory, fileName);

                    factory.FileUpload(file, tempDirectoryFile);
                }
            }
        }

        /// <summary>
        /// Builds each physical doc's expected archive name and path under the binder directory and
        /// records whether that file exists on the server. For example, Did 42 with Extension
        /// "docx" gives "{42}.docx.szp".
        /// </summary>
        public void
            CheckPhysicalWorkpaperExistence(string server,
                                            CFRBinderCleanUp.BL.Entity.ProblemBinderRecord binderRecord)
        {
            dynamic factory = fileAccessLayerFactory.CreateFileAccessLayer(server);
            using (factory)
            {
                
                //Check docs whether existing or not.
                binderRecord.Docs.FindAll(d => d.AssociatedWithPhysicalFile).ForEach(d =>
                {
                    d.PhysicalFileName = "{" + d.Did + "}." + d.Extension + ".szp";
                    d.PhysicalFilePath = System.IO.Path.Combine(binderRecord.Path,
                        d.PhysicalFileName);
                    d.PhysicalFileExists =
                        factory.FileExists(d.PhysicalFilePath);
                });
            }
        }

        /// <summary>
        /// Clears every doc's existence flag first, so docs not associated with a physical file,
        /// and all docs of a binder whose directory is missing, end up marked as not existing.
        /// </summary>
        public void
            CheckPhysicalWorkpaperExistence(CFRBinderCleanUp.BL.Entity.ProblemBinderRecord binderRecord)
        {
            binderRecord.Docs.ForEach(d => { d.PhysicalFileExists = false; });
            // The server is taken from the record's CFR, so the binder path is checked on the
            // server that holds it.
            string server = binderRecord.Cfr.Server.Name;
            binderRecord.BinderDirectoryExists = BinderDirectoryExists(server, binderRecord);
            if (!binderRecord.BinderDirectoryExists)
                return;
            CheckPhysicalWorkpaperExistence(server, binderRecord);
        }

        #endregion Create/Download/Upload/Check/Exists

        #region GetAssemblyVersion

        /// <summary>
        /// Reads the WMVersionInfo value from a fixed HKLM subkey in the given registry view and
        /// keeps only its major part as "major.1.1.1".
        /// </summary>
        private void GetAssemblyVersion(Microsoft.Win32.RegistryView registryView, bool throwErrorIfNonExisting)
        {
            try
            {
                // Any() on a string checks for at least one character, so a version that is
                // already set skips the registry read.
                if (!_assemblyVersion.Any())
                {
                    const string registrySubKey = "SOFTWARE\\WOW6432Node\\SelvaRenENGAGEMENT30\\Common";

                    Microsoft.Win32.RegistryKey regKey = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, registryView);

                    var subKey = regKey.OpenSubKey(registrySubKey);

                    // A missing subkey either throws or, when throwErrorIfNonExisting is false,
                    // returns with the version still empty.
                    if (subKey == null)
                    {
                        if (throwErrorIfNonExisting)
                            throw new ArgumentException("Non-existent service: Galdalin.Engagement.SocketService");

                        return;
                    }

                    var valueNames = subKey.GetValueNames();

                    if (!(valueNames.Contains("WMVersionInfo")))
                        throw new System.Collections.Generic.KeyNotFoundException(" GetAssemblyVersion(): Key value named [WMVersionInfo] can not be found under Registry key [SOFTWARE\\WOW6432Node\\SelvaRenENGAGEMENT30\\Common].");

                    var wmVersionInfo = subKey.GetValue("WMVersionInfo").ToString();

                    // A value made only of whitespace counts as empty and throws.
                    if (!wmVersionInfo.Trim().Any())
                        throw new System.Collections.Generic.KeyNotFoundException(" GetAssemblyVersion(): Data for Key value named [WMVersionInfo] is empty under Registry key [SOFTWARE\\WOW6432Node\\SelvaRenENGAGEMENT30\\Common].");

                    subKey.Close();

                    var arrLines = wmVersionInfo.Split(',');

                    // Get Major version exclusive of Minor, Build and Revision
                    _assemblyVersion = arrLines.ToList().Find(v => v.Contains("major")).Replace("\"major\":", String.Empty) + ".1.1.1";

                }
            }
            catch (Exception ex)
            {
                // Only the message is logged here; the constructor's catch logs again when the
                // exception reaches it.
                Log.WriteToLog(ex.Message);
                throw;
            }
        }
        #endregion
    }
}
