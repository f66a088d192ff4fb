namespace Galdalin.Engagement.BL.Features.Binder.Template;

using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Galdalin.CommonLibrary.Zip;

public static class TemplateFileExtractor
{
    private static readonly string TempBinderUnzippedDirectory;
    private static readonly string BinderTemplatePassword;

    static TemplateFileExtractor()
    {
        TempBinderUnzippedDirectory = Path.Combine(Path.GetTempPath(), "UnZippedTemplateFiles");
        BinderTemplatePassword = "<BINDER_TEMPLATE_PASSWORD>";
    }

    /// <summary>
    /// Every call wipes and rebuilds one shared folder under the temp path, so two extractions
    /// running at once would delete each other's files.
    /// </summary>
    public static List<string> ExtractTemplateFileToTempDirectory(string fileName)
    {
        var tmpDir = TempBinderUnzippedDirectory;
        if (Directory.Exists(tmpDir))
        {
            // Read-only attributes must be removed before the folder can be deleted, otherwise access is denied.
            var files = Directory.GetFiles(tmpDir, "*", SearchOption.AllDirectories);
            // Files in the folder and all its subfolders are cleared of the read-only flag.
            Parallel.ForEach(files, file => File.SetAttributes(file, File.GetAttributes(file) & ~FileAttributes.ReadOnly));
            Directory.Delete(tmpDir, true);
        }
        Directory.CreateDirectory(tmpDir);

        var zip = new ZipProviderFactory().CreateZipProvider();
        zip.UnZip(fileName, "*", tmpDir, BinderTemplatePassword, true);
        // The list covers only the top level of the folder, so files unzipped into subfolders are
        // not returned.
        var retVal = Directory.GetFiles(tmpDir).ToList();

        return retVal;
    }
}
