/*
 * Pairs a found add-in dll with its containing folder so both can be deleted.
 */
using System.IO;

namespace ApplicationChecker.Models
{
    public class RibbonFileInfoModel : IRibbonFileInfoModel
    {
        public FileInfo RibbonPath { get; set; }
        public DirectoryInfo DirectoryPath { get; set; }
    }
}
