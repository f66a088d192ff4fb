using System;
using System.IO;

using Galdalin.CommonLibrary.AWS;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.CommonLibrary
{
    public class AwsFileUpdater
    {
        private readonly AwsFileUpdateRequest _request;

        private AwsFileUpdater(AwsFileUpdateRequest request)
        {
            _request = request;
        }

        [FunctionTrace(Option = FunctionTrace.ParamCheckVerbose)]
        public void UpdateFile()
        {
            try
            {
                // Look for an override value stored in the registry, otherwise use the default
                var awsKey = GetOverrideRegistryEntry(_request.AwsKeyOverrideRegistryEntry, _request.AwsKey);

                // An empty key, including an empty registry override, disables updating.
                if (string.IsNullOrEmpty(awsKey))
                {
                    GaldalinTrace.WriteLineWithContext($"awsKey='{awsKey}'");
                    return;
                }

                // check if the current file is not expired
                if (File.Exists(_request.LocalTargetFilePath) && !IsIntervalExpired())
                {
                    GaldalinTrace.WriteLineWithContext($"file not expired: '{_request.LocalTargetFilePath}'");
                    return;
                }

                // get a semaphore to avoid multiple instances of this code running in the same (or an another) process
                var mutexHelper = new SemaphoreHelper(GetSemaphoreName(awsKey), 1);
                try
                {
                    // wait on the mutex as we are going to update the file
                    mutexHelper.WaitOne();

                    if (_request.LocalTargetFileDir != null && !Directory.Exists(_request.LocalTargetFileDir))
                    {
                        Directory.CreateDirectory(_request.LocalTargetFileDir);
                    }

                    // create the temporary file
                    using (var tempFile = new SelfDeletingTempFile())
                    {
                        // Disposing the temp file after the download deletes it only if
                        // ReplaceFile has not already moved it to the target.
                        UpdateViaAwsDownloader(new Uri($"{_request.AwsBaseUrl}/{_request.AwsBucket}/{awsKey}"), tempFile.Path);
                    }

                    // record current timestamp in registry
                    RegistryHelper.SetStringSafely(_request.HkcuRegistryKey, _request.TimestampRegistryEntry, DateTime.UtcNow.ToString("s"));
                }
                catch
                {
                    // ignore
                }
                finally
                {
                    // release our mutex so that others can update the file
                    mutexHelper.Release();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        private string GetSemaphoreName(string awsKey)
        {
            var mutexName = MutexHelper.PurifyMutexName($"Global\\awsfileupdater-{_request.AwsBucket}-{awsKey}");
            return mutexName;
        }

        public static AwsFileUpdater Create(AwsFileUpdateRequest request)
        {
            return new AwsFileUpdater(request);
        }


        [FunctionTrace(Option = FunctionTrace.ParamCheckVerbose)]
        private void UpdateViaAwsDownloader(Uri awsUri, string tempFilePath)
        {
            //update the file using AWS downloader
            var result = new AwsDownloaderFactory().GetDownloader().Download(new DownloadRequest(awsUri, tempFilePath, _request.LocalTargetFilePath));
            // CopiedFromCache still replaces the target, but only after the temp file passes
            // validation.
            GaldalinTrace.WriteLineWithContext(result.Value.ToString());
            // Updated or not necessary
            if ((result.Value == DownloadActionResult.DownloadedToCacheAndCopied ||
                 result.Value == DownloadActionResult.CopiedFromCache) &&
                IsFileValid(tempFilePath, _request.ValidateFile))
            {
                ReplaceFile(tempFilePath, _request.LocalTargetFilePath);
            }
        }

        public bool IsIntervalExpired()
        {
            var interval = Convert.ToInt32(GetOverrideRegistryEntry(_request.IntervalMinutesOverrideRegistryEntry, _request.IntervalMinutes.ToString()));
            // An interval of zero or less means the file is always refreshed; a non-numeric
            // override throws from Convert and is logged by UpdateFile's outer catch.
            if (interval <= 0)
            {
                return true;
            }

            var lastTimeUpdatedString = RegistryHelper.GetStringSafely(_request.HkcuRegistryKey, _request.TimestampRegistryEntry, string.Empty);
            // The timestamp is stored in sortable UTC form; a missing or unparsable value counts
            // as expired. For example, with a 60-minute interval, an update 61 minutes ago is
            // expired.
            return !DateTime.TryParse(lastTimeUpdatedString, out var lastTimeUpdated) || DateTime.UtcNow.Subtract(lastTimeUpdated).TotalMinutes > interval;
        }

        private string GetOverrideRegistryEntry(string overrideRegistryEntry, string defaultValue)
        {
            // An override is read from HKLM only when both the key and the entry name are given;
            // otherwise the default is used.
            return string.IsNullOrEmpty(_request.HklmRegistryKey) || string.IsNullOrEmpty(overrideRegistryEntry) ? 
                defaultValue : RegistryHelper.GetStringSafelyTheRightWay(_request.HklmRegistryKey, overrideRegistryEntry, defaultValue);
        }

        [FunctionTrace(Option = FunctionTrace.ParamCheckVerbose)]
        private void ReplaceFile(string sourceFilePath, string targetFilePath)
        {
            // clean up the file
            File.Delete(targetFilePath);

            // move the temp file to the target location
            File.Move(sourceFilePath, targetFilePath);

            // Reset file permission to inherit because we moved a file from elsewhere that may 
            // follow obscure rules that don't necessarily work right when its dropped into a different folder.
            FileUtils.ResetFileSecurityToInherit(targetFilePath);
        }

        [FunctionTrace(Option = FunctionTrace.ParamCheckVerbose)]
        private bool IsFileValid(string filePath, Func<string, bool> validateFile)
        {
            // A null validator accepts every file.
            return validateFile == null || validateFile(filePath);
        }
    }
}
