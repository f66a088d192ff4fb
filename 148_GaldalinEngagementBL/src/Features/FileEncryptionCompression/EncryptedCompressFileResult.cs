/*
 * Carries the outcome of an encrypt-and-compress file operation: a success flag, error texts and
 * the resulting file path.
 */
namespace Galdalin.Engagement.BL.Features.FileEncryptionCompression
{
    public class EncryptedCompressFileResult
    {
        public bool Succeeded { get; set; }
        public string ExceptionText { get; set; }
        public string ErrorMessage { get; set; }
        public string FilePath { get; set; }

        public EncryptedCompressFileResult()
        {
        }
    }
}
