/*
 * Wraps System.IO file operations behind IFileSystem so that each one returns an ActionResult or
 * Result<T> instead of throwing. Copy calls Exists and then EnsureDirectory before copying, and
 * returns the first failed result unchanged. EnsureDirectory and Exists trace the exceptions they
 * catch; Copy and Combine only convert them.
 */
using Galdalin.CommonLibrary.Tracing;
using System;
using System.IO;
namespace Galdalin.CommonLibrary
{
    public class FileSystem :IFileSystem
    {
        /// <summary>
        /// Creates the parent of the given path, not the path itself: for "C:\data\out\a.txt" it
        /// ensures "C:\data\out". A root path gives no parent, and the resulting exception becomes
        /// a failed result.
        /// </summary>
        public ActionResult EnsureDirectory(string path)
        {
            try
            {
                var directory = Directory.GetParent(path);
                if(!Directory.Exists(directory.FullName))
                {
                    Directory.CreateDirectory(directory.FullName);
                }
                return ActionResult.Succeed();
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                return ActionResult.Fail(e.Message);
            }
        }

        public ActionResult Copy(string sourcePath,string targetPath)
        {
            try
            {
                var exists = Exists(sourcePath);
                if (!exists.Succeeded)
                    return ActionResult.Fail(exists.ErrorMessage);
                if(!exists.Value)
                    return ActionResult.Fail("source file doesn't exist");
                var needDir = EnsureDirectory(targetPath);
                if(!needDir.Succeeded)
                    return needDir;
                // The true argument overwrites any existing target file.
                File.Copy(sourcePath, targetPath, true);
                return ActionResult.Succeed();
            }
            catch (Exception e)
            {
                return ActionResult.Fail(e.Message);
            }
        }

        /// <summary>
        /// Exceptions from Path.Combine, such as a null part or invalid characters, are returned as
        /// a failure that carries the exception.
        /// </summary>
        public Result<string> Combine(params string[] parts)
        {
            try
            {
                return Result<string>.Succeed(Path.Combine(parts));
            }
            catch (Exception e)
            {
                return Result<string>.Fail(e);
            }
        }

        public Result<bool> Exists(string path)
        {
            try
            {
                return Result<bool>.Succeed(File.Exists(path));
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                return Result<bool>.Fail(e.Message);
            }
        }
    }
}
