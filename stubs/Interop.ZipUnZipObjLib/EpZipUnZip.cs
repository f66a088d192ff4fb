// Stand-in for the COM type library ZipUnZipObjLib (interface EpZipUnZip, coclass EpZipUnZipClass,
// CLSID 6F6A17E7-033E-4AB6-8869-83C04926847E). Only the members the product calls; the unzip is done for real
// by DotNetZip, which reads password-protected zips.
using System;
using System.IO;
using System.Runtime.InteropServices;
using Ionic.Zip;

namespace ZipUnZipObjLib
{
    [Guid("2C1D3B5E-7A41-4F0E-9C7B-5E3A1D2B6C01")]
    public interface EpZipUnZip
    {
        void UnZip(string zipFileName, string zipFileSpec, string destination, bool recurse, bool preservePath, string password, out string errorMsg);
    }

    [ComVisible(true)]
    [Guid("6F6A17E7-033E-4AB6-8869-83C04926847E")]
    [ClassInterface(ClassInterfaceType.None)]
    public class EpZipUnZipClass : EpZipUnZip
    {
        /// <summary>The text the library reports when a file could not be extracted (e.g. wrong password).</summary>
        public const string SkippedFileError = "At least one 'SkippingFile' event was triggered because an error prevented a file from being processed.";

        /// <summary>
        /// Extracts the entries of <paramref name="zipFileName"/> whose names match <paramref name="zipFileSpec"/>
        /// into <paramref name="destination"/>. Without <paramref name="preservePath"/> the entries' folders are
        /// dropped; without <paramref name="recurse"/> only entries of the zip's top folder are taken.
        /// A file that cannot be extracted is skipped and reported through <paramref name="errorMsg"/>.
        /// </summary>
        public void UnZip(string zipFileName, string zipFileSpec, string destination, bool recurse, bool preservePath, string password, out string errorMsg)
        {
            errorMsg = string.Empty;
            if (string.IsNullOrEmpty(zipFileSpec)) zipFileSpec = "*";
            Directory.CreateDirectory(destination);
            using (ZipFile zip = ZipFile.Read(zipFileName))
            {
                foreach (ZipEntry entry in zip)
                {
                    if (entry.IsDirectory) continue;
                    string name = entry.FileName.Replace('\\', '/');
                    if (!recurse && name.IndexOf('/') >= 0) continue;
                    string fileName = name.Substring(name.LastIndexOf('/') + 1);
                    if (!Microsoft.VisualBasic.CompilerServices.LikeOperator.LikeString(fileName, zipFileSpec, Microsoft.VisualBasic.CompareMethod.Text)) continue;
                    string target = Path.Combine(destination, preservePath ? name.Replace('/', Path.DirectorySeparatorChar) : fileName);
                    try
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(target));
                        using (FileStream output = File.Create(target))
                        {
                            if (string.IsNullOrEmpty(password)) entry.Extract(output);
                            else entry.ExtractWithPassword(output, password);
                        }
                    }
                    catch (Exception)
                    {
                        if (File.Exists(target)) File.Delete(target);
                        errorMsg = SkippedFileError;
                    }
                }
            }
        }
    }
}
