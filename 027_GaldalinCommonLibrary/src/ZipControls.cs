// The zip COM interfaces the zip wrappers cast the created controls to. 027 declares the rest of these type
// libraries (src/XceedZipLib, src/DZACTXLib); these derive from or use those declarations, so they are here rather
// than in a stub.
using System.Runtime.InteropServices;

namespace XceedZipLib
{
    /// <summary>The XceedZip class interface (its default interface is IXceedZip).</summary>
    [ComImport]
    [Guid("6CC24AD7-458C-45E6-B63C-8CC268A61EF7")]
    public interface XceedZip : IXceedZip
    {
    }
}

namespace DZACTXLib
{
    public enum ZIPRESPONSE
    {
        ZE_OK = 0
    }

    /// <summary>The DynaZip zip control.</summary>
    public interface dzactxctrl
    {
        DZACTION ActionDZ { get; set; }
        bool AddCommentFlag { get; set; }
        bool AfterDateFlag { get; set; }
        bool BackgroundProcessFlag { get; set; }
        string Comment { get; set; }
        CompFactor CompressionFactor { get; set; }
        bool ConvertLFtoCRLFFlag { get; set; }
        string Date { get; set; }
        bool DeleteOriginalFlag { get; set; }
        bool DiagnosticFlag { get; set; }
        bool DontCompressTheseSuffixesFlag { get; set; }
        bool DosifyFlag { get; set; }
        string EncryptCode { get; set; }
        bool EncryptFlag { get; set; }
        ZIPRESPONSE ErrorCode { get; set; }
        string ExcludeFollowing { get; set; }
        bool ExcludeFollowingFlag { get; set; }
        string ExtProgTitle { get; set; }
        bool FixFlag { get; set; }
        bool FixHarderFlag { get; set; }
        bool GrowExistingFlag { get; set; }
        string IncludeFollowing { get; set; }
        bool IncludeOnlyFollowingFlag { get; set; }
        bool IncludeSysandHiddenFlag { get; set; }
        bool IncludeVolumeFlag { get; set; }
        string ItemList { get; set; }
        bool MajorStatusFlag { get; set; }
        int MemoryBlockSize { get; set; }
        bool MessageCallbackFlag { get; set; }
        bool MinorStatusFlag { get; set; }
        MULTIVOLCONTROL MultiVolumeControl { get; set; }
        bool NoDirectoryEntriesFlag { get; set; }
        bool NoDirectoryNamesFlag { get; set; }
        bool OldAsLatestFlag { get; set; }
        bool PathForTempFlag { get; set; }
        bool QuietFlag { get; set; }
        bool RecurseFlag { get; set; }
        bool RenameCallbackFlag { get; set; }
        string StoreSuffixes { get; set; }
        string TempPath { get; set; }
        string ZIPFile { get; set; }
        string ZIPString { get; set; }
        ZIPSUBOPTION ZipSubOptions { get; set; }
    }
}
