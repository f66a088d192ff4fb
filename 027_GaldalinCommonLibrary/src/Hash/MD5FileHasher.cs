using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;

namespace Galdalin.CommonLibrary.Hash
{
    /// <summary>
    /// Provides an implementation of interface <see cref="IFileHasher" /> based on <see cref="MD5" />.
    /// </summary>
    public class MD5FileHasher : IFileHasher
    {
        /// <summary>
        /// Gets the hash code of the file provided.
        /// </summary>
        /// <param name="filepath">File path to get its hash</param>
        /// <returns>Fhe hash of the file content. Returns null in case of the file doesn't exist</returns>
        public byte[] GetFileHash(string filepath)
        {
            byte[] result;
            try
            {
                // A missing file yields null rather than an exception; the caller treats null as
                // "no hash".
                if (File.Exists(filepath))
                {
                    using (var md5 = MD5.Create())
                    {
                        using (var stream = File.OpenRead(filepath))
                        {
                            // The hash covers the whole file content, so two files with the same
                            // bytes match regardless of name or timestamps.
                            return md5.ComputeHash(stream);
                        }
                    }
                }
                result = null;
            }
            catch
            {
                throw;
            }
            return result;
        }

        // <summary>
        // If the hash in the target file is different that the ones in source file, it
        // @returns true. Otherwise, false.
        // </summary>
        public bool IsHashDifferent(string sourceFilePath, string targetFilePath)
        {
            // A missing source gives false even when the target exists; a missing target with an
            // existing source gives true.
            var result = false;
            var sourceHash = GetFileHash(sourceFilePath);
            var targetHash = GetFileHash(targetFilePath);
            if (sourceHash != null)
                if (targetHash == null || !(sourceHash.SequenceEqual(targetHash)))
                    result = true;
            return result;
        }
    }
}
