using System.IO;

namespace ApplicationChecker.Models
{
    /// <summary>
    /// Pairs a ribbon file with a directory.
    /// </summary>
    public interface IRibbonFileInfoModel
    {
        FileInfo RibbonPath { get; set; }
        DirectoryInfo DirectoryPath { get; set; }
    }
}
