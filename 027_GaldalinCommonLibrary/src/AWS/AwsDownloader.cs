/*
 * Fetches one S3 object for a request into a local download cache and copies it to the request's
 * target path. Download runs the steps under a global named mutex, checks the request, translates
 * its URI into bucket and key, and gets a credential. DownloadFromAws then loads the AWS SDK types
 * through reflection and fetches the object. ShouldDownload compares the S3 response with the
 * cached metadata to decide whether the cache must be refilled through Store. A hash check then
 * skips the copy when the cached file and the request's hash path already match.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using Galdalin.CommonLibrary.Reflection;
using Galdalin.CommonLibrary.Hash;

namespace Galdalin.CommonLibrary.AWS
{
    public class AwsDownloader : IDownloader
    {
        private readonly ICredentialFactory _credentialFactory;
        private readonly IFileHasher _fileHasher;
        private readonly IDownloadCache _localCache;
        private readonly IUriTranslator _translator;
        private readonly IDownloadConfiguration _configuration;

        public AwsDownloader(ICredentialFactory credentialFactory, IDownloadCache localCache, IUriTranslator translator, IFileHasher fileHasher, IDownloadConfiguration configuration)
        {
            _credentialFactory = credentialFactory;
            _localCache = localCache;
            _translator = translator;
            _fileHasher = fileHasher;
            _configuration = configuration;
        }

        public Result<DownloadActionResult> Download(DownloadRequest request)
        {
            if (request == null)
            {
                return Result<DownloadActionResult>.Fail("request was null");
            }
            if (!request.IsValid())
            {
                return Result<DownloadActionResult>.Fail("request was not valid");
            }
            // A null mutex means the named mutex could not be taken at once, so the call fails at
            // once instead of waiting.
            var mutex = GetMutex();
            if (mutex == null)
            {
                return Result<DownloadActionResult>.Fail(new MutexInUseException());
            }
            // Disposing the ScopeAction releases the mutex on every return and exception path
            // inside this block, so later callers are not locked out.
            using (new ScopeAction(() => mutex.ReleaseMutex()))
            {
                var translateResult = _translator.Translate(request.Uri);
                if (!translateResult.Succeeded)
                {
                    return Result<DownloadActionResult>.Fail(translateResult);
                }
                var credentialResult = _credentialFactory.GetCredential();
                if (!credentialResult.Succeeded)
                {
                    return Result<DownloadActionResult>.Fail(credentialResult);
                }
                // Exceptions from the reflected SDK calls are turned into a failed Result, so
                // callers only need to check Succeeded.
                try
                {
                    return DownloadFromAws(request, credentialResult.Value, translateResult.Value);
                }
                catch (Exception ex)
                {
                    return Result<DownloadActionResult>.Fail(ex);
                }
            }
        }

        /// <summary>
        /// Virtual so subclasses can supply or skip the mutex; the name comes from configuration,
        /// so every downloader with the same configured name shares one lock.
        /// </summary>
        public virtual Mutex GetMutex()
        {
            return MutexHelper.AcquireMutexImmediately(_configuration.GetGlobalMutexName());
        }

        public virtual Result<DownloadActionResult> DownloadFromAws(DownloadRequest request, object credentials, AwsInfo awsInfo)
        {
            // The SDK is reached only by reflection and dynamic calls, and the region is always
            // USEast1 whatever the bucket.
            var regionEndpointType = ReflectionFactory.GetType(AwsAssemblySingleton.AwsSdkCoreAssembly, "RegionEndpoint");
            var regionEndpoint = regionEndpointType.GetField("USEast1", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public).GetValue(null);
            dynamic client = ReflectionFactory.CreateObject(AwsAssemblySingleton.AwsSdkS3Assembly, "AmazonS3Client", credentials, regionEndpoint);
            using ((IDisposable)client)
            {
                dynamic getRequest = ReflectionFactory.CreateObject(AwsAssemblySingleton.AwsSdkS3Assembly, "GetObjectRequest");
                getRequest.BucketName = awsInfo.Bucket;
                getRequest.Key = awsInfo.Key;
                // The object is always requested before the cache is checked, because the
                // response's LastModified and ContentLength drive ShouldDownload.
                dynamic response = client.GetObject(getRequest);
                using (response)
                {
                    var metadataResult = _localCache.GetMetadata(request.Uri);
                    var metadata = metadataResult.Value;
                    var didDownload = false;
                    //if the file has changed or was never downloaded, call Store to download it
                    if (ShouldDownload(metadataResult, response))
                    {
                        Result<DownloadMetadata> downloadResult = Store(request, response, awsInfo);
                        if (!downloadResult.Succeeded)
                        {
                            return Result<DownloadActionResult>.Fail(downloadResult);
                        }
                        didDownload = true;
                        // After a fresh store, its metadata replaces the cached lookup, which may
                        // have failed, so later steps use the new cache file path.
                        metadata = downloadResult.Value;
                    }

                    //check to see if the cached file is different than the target path
                    if (!_fileHasher.IsHashDifferent(metadata.CacheFilePath, request.HashPath)) //dont copy if they are the same
                    {
                        return Result<DownloadActionResult>.Succeed(DownloadActionResult.NoCopyHashesMatch);
                    }

                    var copyResult = _localCache.Copy(metadata, request.TargetPath);
                    if (!copyResult.Succeeded)
                    {
                        return Result<DownloadActionResult>.Fail("failed to copy from download cache to target path ");
                    }

                    // There are three success outcomes: NoCopyHashesMatch,
                    // DownloadedToCacheAndCopied, and CopiedFromCache when the cache was current
                    // but the target differed.
                    if (didDownload)
                    {
                        return Result<DownloadActionResult>.Succeed(DownloadActionResult.DownloadedToCacheAndCopied);
                    }

                    return Result<DownloadActionResult>.Succeed(DownloadActionResult.CopiedFromCache);
                }
            }
        }

        private Result<DownloadMetadata> Store(DownloadRequest request, dynamic response, AwsInfo awsInfo)
        {
            return _localCache.Store(request, response, awsInfo);
        }

        /// <summary>
        /// A missing or failed metadata lookup always forces a download. Example: cached
        /// LastModified 10:00 UTC and remote 10:05 gives true; equal times with sizes 1024 and 2048
        /// also give true. A remote object older than the cache with the same size gives false,
        /// because the time test is strictly greater-than.
        /// </summary>
        public bool ShouldDownload(Result<DownloadMetadata> metadataResult, dynamic response)
        {
            if(metadataResult == null)
            {
                return true;
            }
            if(!metadataResult.Succeeded)
            {
                return true;
            }
            if(response.LastModified.ToUniversalTime() > metadataResult.Value.LastModified)
            {
                return true;
            }
            if(response.ContentLength != metadataResult.Value.Size)
            {
                return true;
            }
            return false;
        }
    }
}
