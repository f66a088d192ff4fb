/*
 * Downloads a file from the request's source URI into a temporary file. It replaces the local
 * target with it only when MD5FileHasher reports a different hash and the request's optional
 * validation callback accepts the file. UpdateFile runs the whole sequence and catches every
 * exception without rethrowing, so the caller gets no sign that an update failed. ReplaceFile and
 * IsFileValid rethrow, so their failures end up in that same catch.
 */
using System;
using System.IO;
using Galdalin.CommonLibrary.Hash;

namespace Galdalin.CommonLibrary
{
    public class FileUpdater
    {
        private readonly FileUpdateRequest _request;

        private FileUpdater(FileUpdateRequest request)
        {
            _request = request;
        }

        public static FileUpdater Create(FileUpdateRequest request)
        {
            return new FileUpdater(request);
        }

        public void UpdateFile()
        {
            try
            {
                // A null or empty source URI makes the update a no-op, before any directory is
                // created or download started.
                if (_request.SourceUri == null || string.IsNullOrEmpty(_request.SourceUri.ToString()))
                    return;

                var targetFilePath = _request.TargetLocalFilePath;
                var dir = Path.GetDirectoryName(targetFilePath);

                // GetDirectoryName returns null for a root path, so creation is skipped then.
                if (dir != null && !Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }

                using (var tempFile = new SelfDeletingTempFile())
                {
                    FileDownloader.Create().Download(_request.SourceUri, tempFile.Path);

                    // An unchanged download never reaches validation or replacement.
                    if (new MD5FileHasher().IsHashDifferent(tempFile.Path, targetFilePath))
                    {
                        if (IsFileValid(tempFile.Path))
                        {
                            ReplaceFile(tempFile.Path, targetFilePath);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _ = ex;
            }
        }

        private void ReplaceFile(string sourceFilePath, string targetFilePath)
        {
            try
            {
                // File.Move throws when the destination exists, so the old target is deleted
                // first. File.Delete does not throw if the target is missing.
                File.Delete(targetFilePath);
                File.Move(sourceFilePath, targetFilePath);

                FileUtils.ResetFileSecurityToInherit(targetFilePath);
            }
            catch (Exception ex)
            {
                _ = ex;
                throw;
            }
        }

        private bool IsFileValid(string filePath)
        {
            try
            {
                // A null ValidateFile accepts every file. An exception from the callback
                // propagates and is absorbed by UpdateFile.
                return _request.ValidateFile == null || _request.ValidateFile(filePath);
            }
            catch (Exception ex)
            {
                _ = ex;
                throw;
            }
        }
    }
}
