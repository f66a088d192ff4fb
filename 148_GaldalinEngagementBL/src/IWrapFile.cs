/*
 * File operations behind an interface, each returning its outcome inside a FileResult;
 * IWrapFileInfo exposes only a file's length.
 */
using System.IO;

namespace Galdalin.Engagement.BL
{
    public interface IWrapFile
    {
        FileResult<bool> Rename(string fileName, string newFileNam);

        FileResult<bool> Delete(string path);

        FileResult<bool> Copy(string sourcePath, string destinationPath);

        FileResult<bool> Exists(string filePath);

        /// <summary>
        /// The Stream inside the result is IDisposable, so the caller should dispose it when done;
        /// the same applies to OpenWrite.
        /// </summary>
        FileResult<Stream> OpenRead(string filePath);

        FileResult<IWrapFileInfo> FileInfo(string filePath);

        FileResult<Stream> OpenWrite(string filePath);
    }

    public interface IWrapFileInfo
    {
        long Length { get; }
    }
}
