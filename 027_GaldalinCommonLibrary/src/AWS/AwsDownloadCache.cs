/*
 * Keeps a local disk cache of downloaded objects plus one XML index file at the cache root, which
 * records each URI's last-modified time, size and local file path. Store writes a response body to
 * a path built from the root, bucket and key, then reads the index, replaces any entry for the
 * same URI and writes the index back. GetObject finds a URI's entry through GetMetadata and
 * succeeds only if the recorded file is still on disk. Copy then copies that file to a caller's
 * path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.CommonLibrary.AWS
{
    public class AwsDownloadCache : IDownloadCache
    {
        private const string MetadataFileName = "downloadMetadata.xml";
        private readonly IDownloadConfiguration _configuration;
        private readonly IDownloadMetadataSerializer _metadataSerializer;
        private readonly IFileSystem _fileSystem;



        public AwsDownloadCache(IDownloadConfiguration configuration, IDownloadMetadataSerializer metadataSerializer, IFileSystem fileSystem)
        {
            _configuration = configuration;
            _metadataSerializer = metadataSerializer;
            _fileSystem = fileSystem;
        }

        /// <summary>
        /// Any failure counts as a cache miss: a null or invalid request, no index or no matching
        /// entry, or a recorded file that has since been deleted, so a stale entry never yields a
        /// dangling path.
        /// </summary>
        public Result<DownloadMetadata> GetObject(DownloadRequest request)
        {
            if (request == null)
            {
                return Result<DownloadMetadata>.Fail("request was null");
            }

            if (!request.IsValid())
            {
                return Result<DownloadMetadata>.Fail("request was invalid");
            }

            var metadataResult = GetMetadata(request.Uri);
            if (!metadataResult.Succeeded)
            {
                return metadataResult;
            }

            var fileExistsResult = _fileSystem.Exists(metadataResult.Value.CacheFilePath);
            // A failed existence check is treated the same as a missing file.
            if (!fileExistsResult.Succeeded || !fileExistsResult.Value)
            {
                return Result<DownloadMetadata>.Fail("local cache copy didn't exist");
            }

            return Result<DownloadMetadata>.Succeed(metadataResult.Value);
        }

        /// <summary>
        /// The response is dynamic, so LastModified, ContentLength and WriteResponseStreamToFile
        /// are bound only at run time.
        /// </summary>
        public Result<DownloadMetadata> Store(DownloadRequest request, dynamic response, AwsInfo awsInfo )
        {
            if (request == null)
            {
                return Result<DownloadMetadata>.Fail("request was null");
            }

            if (null == response)
            {
                return Result<DownloadMetadata>.Fail("response was null");
            }

            if (awsInfo == null)
            {
                return Result<DownloadMetadata>.Fail("awsinfo was null");
            }

            var cacheFileSystemRoot = _configuration.GetCacheFileSystemRoot();
            // Requests for the same bucket and key map to the same cache file, so a later Store
            // overwrites the earlier copy.
            var pathResult = _fileSystem.Combine(cacheFileSystemRoot, awsInfo.Bucket, awsInfo.Key);
            if (!pathResult.Succeeded)
            {
                return Result<DownloadMetadata>.Fail(pathResult.ErrorMessage);
            }

            var cacheFilePath = pathResult.Value;

            var metadata = new DownloadMetadata
            {
                Uri = request.Uri,
                LastModified = response.LastModified,
                Size = response.ContentLength,
                CacheFilePath = cacheFilePath
            };

            var ensureFolderResult = _fileSystem.EnsureDirectory(metadata.CacheFilePath);
            if (!ensureFolderResult.Succeeded)
            {
                return Result<DownloadMetadata>.Fail("could not create cache directory");
            }

            // The file is written before the index is touched, so a failed download leaves the
            // index unchanged.
            var downloadException = DownloadFile(response, metadata);
            if (downloadException != null)
            {
                return Result<DownloadMetadata>.Fail(downloadException.Message);
            }

            var storage = new MetadataStorage();
            var metadataPath = MetadataPath();
            
            // If the index cannot be read, for example because no object has been stored yet,
            // Store keeps the new MetadataStorage. The rewritten index then holds only what this
            // call adds.
            var deserializeResult = _metadataSerializer.Deserialize(metadataPath);
      
            if (deserializeResult.Succeeded)
            {
                storage = deserializeResult.Value;
            }
            else
            {
                GaldalinTrace.WriteLine("Failed to deserialize metadata file");
            }

                // The casts make the comparison use Uri's equality operator. The first entry with
                // an equal URI is removed so the new metadata takes its place.
                var existingMetaData = storage.Data.FirstOrDefault(d => (Uri)d.Uri == (Uri)metadata.Uri);
            if (existingMetaData != null)
            {
                storage.Data.Remove(existingMetaData);
            }

            storage.Data.Add(metadata);

            var serializeResult = _metadataSerializer.Serialize(metadataPath, storage);
            // A failed index write is only traced and Store still succeeds. The file is on disk,
            // but GetObject will miss it until a later Store records it.
            if (!serializeResult)
            {
                GaldalinTrace.WriteLine("Fails to write metadata to file");
            }

            return Result<DownloadMetadata>.Succeed(metadata);
        }

        /// <summary>
        /// The cache file is not checked here. Callers should pass metadata that GetObject has just
        /// confirmed.
        /// </summary>
        public ActionResult Copy(DownloadMetadata metadata, string targetPath)
        {
            if (metadata == null)
            {
                return ActionResult.Fail("metadata was null");
            }

            if (string.IsNullOrWhiteSpace(targetPath))
            {
                return ActionResult.Fail("targetPath is null or whitespace");
            }

            return _fileSystem.Copy(metadata.CacheFilePath, targetPath);
        }

        /// <summary>
        /// Returns the exception rather than throwing it, so Store can turn it into a failed
        /// Result. Returns null on success.
        /// </summary>
        public virtual Exception DownloadFile(dynamic response, DownloadMetadata metadata)
        {
            try
            {
                response.WriteResponseStreamToFile(metadata.CacheFilePath);
                    return null;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                return e;
            }

        }

        /// <summary>
        /// Reads and deserializes the whole index on every lookup, then returns the first entry
        /// whose Uri equals the given one.
        /// </summary>
        public virtual Result<DownloadMetadata> GetMetadata(Uri uri)
        {
            if (null == uri)
            {
                return Result<DownloadMetadata>.Fail("uri was null");
            }

            var metadataPath = MetadataPath();

            var existsResult = _fileSystem.Exists(metadataPath);
            if (!existsResult.Succeeded || !existsResult.Value)
            {
                return Result<DownloadMetadata>.Fail("metadata file does not exist");
            }

            var deserializeResult = _metadataSerializer.Deserialize(metadataPath);
            if (!deserializeResult.Succeeded)
            {
                return Result<DownloadMetadata>.Fail(deserializeResult.ErrorMessage);
            }

            var relevantMetadata = deserializeResult.Value.Data.FirstOrDefault(m => m.Uri == uri);
            if (relevantMetadata == null)
            {
                return Result<DownloadMetadata>.Fail("No metadata for uri");
            }

            return Result<DownloadMetadata>.Succeed(relevantMetadata);

        }

        /// <summary>
        /// The root is read from configuration on every call, so the index always sits directly in
        /// the current cache root, beside the bucket folders.
        /// </summary>
        public virtual string MetadataPath()
        {
            return Path.Combine(_configuration.GetCacheFileSystemRoot(), MetadataFileName);
        }

    }
}
