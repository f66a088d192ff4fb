/*
 * Declares zip and unzip operations behind an interface so implementations can be swapped.
 */
namespace Galdalin.TrialBalance.BL.Models.Integration
{
    public interface IWrapZipFileHelper
    {
        void Zip(string fileName, string fileList);
        bool UnZip(string zipFilePath, string unzipPath);
    }
}
