/*
 * Implements the zip interface by forwarding each call unchanged to the static ZipFileHelper
 * methods.
 */
namespace Galdalin.TrialBalance.BL.Models.Integration
{
    using Galdalin.TrialBalance.Infrastructure;

    public class ZipFileHelperWrapper : IWrapZipFileHelper
    {
        public void Zip(string fileName, string fileList)
        {
            ZipFileHelper.Zip(fileName, fileList);
        }

        public bool UnZip(string zipFilePath, string unzipPath)
        {
            // Passes the helper's boolean result straight back to the caller.
            return ZipFileHelper.UnZip(zipFilePath, unzipPath);
        }
    }
}
