/*
 * Tells whether two files have identical content by comparing MD5 hashes of their bytes; if either
 * file is missing, the result is false.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace ApplicationChecker
{
    public static class FileValidation
    {
        public static bool IsValid(Func<string> method, string path2)
        {
            // The delegate is invoked here to produce the first path at the moment of the check.
            return IsValid(method.Invoke(), path2);
        }

        public static bool IsValid(string path1, string path2)
        {
            if (!File.Exists(path1) || !File.Exists(path2))
            {
                return false;
            }

            var fileInfo1 = new FileInfo(path1);
            var fileInfo2 = new FileInfo(path2);

            return FilesAreEqual_Hash(fileInfo1, fileInfo2);
        }

        /// <summary>
        /// Both hashes are MD5's 16 bytes, so the loop compares every byte. File sizes are not
        /// checked first, so each file is read in full.
        /// </summary>
        private static bool FilesAreEqual_Hash(FileInfo file1, FileInfo file2)
        {
            using (Stream reader1 = file1.OpenRead(), reader2 = file2.OpenRead())
            {
                byte[] h1 = MD5.Create().ComputeHash(reader1);
                byte[] h2 = MD5.Create().ComputeHash(reader2);

                for (var i = 0; i < h1.Length; i++)
                {
                    if (h1[i] != h2[i])
                    {
                        return false;
                    }
                }
                return true;
            }
        }
    }
}
