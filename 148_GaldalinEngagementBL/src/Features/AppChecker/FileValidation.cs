/*
 * Decides whether two files have identical content by comparing MD5 hashes of their full bytes.
 * Either path missing gives false. The Func overload first invokes the delegate to obtain the
 * first path.
 */
using System.Security.Cryptography;
using System.IO;
using System;

namespace Galdalin.Engagement.BL.Features.AppChecker
{

    public class FileValidation
    {
        public static bool IsValid(Func<String> method, String path2)
        {
            return FileValidation.IsValid(method.Invoke(), path2);
        }

        public static bool IsValid(String path1, String path2)
        {
            if(!File.Exists(path1) || !File.Exists(path2))
            {
                return false;
            }

            FileInfo a = new FileInfo(path1);
            FileInfo b = new FileInfo(path2);

            return FilesAreEqual_Hash(a, b);
        }

        private static bool FilesAreEqual_Hash(FileInfo file1, FileInfo file2)
        {
            // FileShare.ReadWrite lets the hash be read even while another process has either file
            // open for writing.
            using (Stream file1Stream = file1.Open(FileMode.Open, System.IO.FileAccess.Read, FileShare.ReadWrite))
            using (Stream file2Stream = file2.Open(FileMode.Open, System.IO.FileAccess.Read, FileShare.ReadWrite))
            {
                var h1 = MD5.Create().ComputeHash(file1Stream);
                var h2 = MD5.Create().ComputeHash(file2Stream);

                // MD5 hashes are always 16 bytes, so both arrays have the same length and indexing
                // h2 by h1's length stays in range.
                for(int i = 0; i < h1.Length; i = i + 1)
                {
                    if(h1[i] != h2[i])
                    {
                        return false;
                    }
                }

                return true;
            }
        }
    }
}
