// Stands in for the type library DUZACTXLib (DynaZip unzip control duzactxctrl): only the members the product
// calls. The control itself is created from its CLSID at run time; it is not registered on this machine.
namespace DUZACTXLib
{
    public enum DUZACTION
    {
        UNZIP_NOACTION,
        UNZIP_COUNTALLZIPMEMBERS,
        UNZIP_GETNEXTZIPINFO,
        UNZIP_COUNTNAMEDZIPMEMBERS,
        UNZIP_GETNEXTNAMEDZIPINFO,
        UNZIP_GETCOMMENTSIZE,
        UNZIP_GETCOMMENT,
        UNZIP_GETINDEXEDZIPINFO,
        UNZIP_EXTRACT,
        UNZIP_FILETOMEM
    }

    public enum UNZIPSUBOPTION
    {
        USO_NONE = 0
    }

    public enum UNZIPRESPONSE
    {
        UE_OK = 0
    }

    public enum ZIATTR
    {
        ZIA_NONE = 0
    }

    public interface duzactxctrl
    {
        DUZACTION ActionDZ { get; set; }
        bool BackgroundProcessFlag { get; set; }
        bool ConvertLFtoCRLFFlag { get; set; }
        string DecryptCode { get; set; }
        bool DecryptFlag { get; set; }
        string Destination { get; set; }
        bool DiagnosticFlag { get; set; }
        UNZIPRESPONSE ErrorCode { get; set; }
        string ExtProgTitle { get; set; }
        string Filespec { get; set; }
        bool FreshenFlag { get; set; }
        bool MajorStatusFlag { get; set; }
        int MemoryBlockSize { get; set; }
        bool MessageCallbackFlag { get; set; }
        bool MinorStatusFlag { get; set; }
        bool NoDirectoryItemsFlag { get; set; }
        bool NoDirectoryNamesFlag { get; set; }
        bool OverwriteFlag { get; set; }
        bool QuietFlag { get; set; }
        bool RecurseFlag { get; set; }
        bool RenameCallbackFlag { get; set; }
        int ReturnCount { get; set; }
        string ReturnString { get; set; }
        int StartingOffset { get; set; }
        bool TestFlag { get; set; }
        int UnZIPIndex { get; set; }
        int UnZIPStringOffset { get; set; }
        int UnZIPStringSize { get; set; }
        UNZIPSUBOPTION UnZipSubOptions { get; set; }
        bool UpdateFlag { get; set; }
        string ZipFile { get; set; }
        ZIATTR zi_attr { get; set; }
        int zi_cMethod { get; set; }
        int zi_cPathType { get; set; }
        int zi_crc_32 { get; set; }
        int zi_cSize { get; set; }
        string zi_DateTime { get; set; }
        string zi_FileName { get; set; }
        int zi_index { get; set; }
        int zi_oSize { get; set; }
    }
}
