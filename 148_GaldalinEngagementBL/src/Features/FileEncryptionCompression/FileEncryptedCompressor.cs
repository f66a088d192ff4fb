/*
 * Archives a single source file through IZipProvider. It copies the file into a self-deleting
 * temporary directory under the requested name, then zips that copy into the system temp path with
 * a configured extension. The outcome, including any failure, is returned in an
 * EncryptedCompressFileResult instead of being thrown.
 */
using System;
using System.IO;

using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.Zip;
using Galdalin.Engagement.BL.Features.AddWorkpapers;

namespace Galdalin.Engagement.BL.Features.FileEncryptionCompression
{
  public class FileEncryptedCompressor : IFileEncryptedCompressor
  {
    private readonly string _encryptedCompressedFileExtension;
    private readonly IWrapPath _path;
    private readonly IZipProvider _zip;


    /// <summary>
    /// The extension is appended verbatim, so it must carry its own leading dot if one is wanted.
    /// </summary>
    public FileEncryptedCompressor(IWrapPath path, IZipProvider zip, string encryptedCompressedFileExtension)
    {
      _path = path;
      _zip = zip;
      _encryptedCompressedFileExtension = encryptedCompressedFileExtension;
    }

    public EncryptedCompressFileResult BuildFromSourceFile(EncryptCompressRequest encryptCompressRequest)
    {
      var encryptedCompressFileResult = new EncryptedCompressFileResult();

      try
      {
        // This explicit check turns a missing source into the dedicated "Source file not found."
        // result.
        if (!File.Exists(encryptCompressRequest.SourceFilePath))
          throw new FileNotFoundException();

        using (var directory = new CommonLibrary.SelfDeletingTempDirectory())
        {
          // The copy takes FileName, so the file handed to the zipper has the requested name
          // rather than the source file's name.
          var inputFile = Path.Combine(directory.Path, encryptCompressRequest.FileName);

          File.Copy(encryptCompressRequest.SourceFilePath, inputFile);

          // The archive is written outside the temporary directory, so it outlives that
          // directory's disposal, and the caller must remove it.
          var zippedFilePath = CreateZipPath(encryptCompressRequest.FileName);

          _zip.Zip(inputFile, zippedFilePath, "SyncZip");
          encryptedCompressFileResult.FilePath = zippedFilePath;
          encryptedCompressFileResult.Succeeded = true;
        }
      }
      catch (FileNotFoundException fileNotFoundException)
      {
        GaldalinTrace.WriteException(fileNotFoundException);
        encryptedCompressFileResult.ErrorMessage = "Source file not found.";
        encryptedCompressFileResult.ExceptionText = fileNotFoundException.Message;
        encryptedCompressFileResult.Succeeded = false;
      }
      catch (Exception e)
      {
        GaldalinTrace.WriteException(e);
        encryptedCompressFileResult.ErrorMessage = "Failed to create central office archive";
        encryptedCompressFileResult.ExceptionText = e.Message;
        encryptedCompressFileResult.Succeeded = false;
      }

      return encryptedCompressFileResult;
    }

    private string CreateZipPath(string fileName)
    {
      var tempPath = _path.GetTempPath();
      // Example: temp path "T", fileName "wp.xlsx" and extension ".enc" give Combine("T",
      // "wp.xlsx") + ".enc", which is "T\wp.xlsx.enc" on Windows.
      var zipFilePath = _path.Combine(tempPath, fileName) + _encryptedCompressedFileExtension;

      return zipFilePath;
    }
  }
}
