namespace Galdalin.Engagement.BL.Features.FileEncryptionCompression
{
    /// <summary>
    /// Encrypts and compresses a file.
    /// </summary>
    public interface IFileEncryptedCompressor
    {
        /// <summary>
        /// Encrypt the actual Source file and compress to the DestinationFile, both
        /// source as well as dest can be in a UNC path
        /// </summary>
        EncryptedCompressFileResult BuildFromSourceFile(EncryptCompressRequest encryptCompressRequest);
    }
}
