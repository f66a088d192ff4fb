// Stands in for the interop assembly of the engagement program's COM automation server (type library
// "GaldalinEngagement", coclass AutoApp, CLSID 7FC705EC-E9E9-4E04-B776-9E3DE0C334A4), which is not in the tree.
// Only the members the parts call. The interface is partial: other parts' members go in files of their own.
// The server is not here: creating AutoApp asks COM for that CLSID, which fails where it is not registered.
using System.Runtime.InteropServices;

namespace GaldalinEngagement
{
    [ComImport, Guid("7FC705EC-E9E9-4E04-B776-9E3DE0C334A4"), CoClass(typeof(AutoAppClass))]
    public partial interface AutoApp
    {
        string GetCurrentUser();
        string GetLogonComputerName();
        string GetLogonLFR();
        string GetCurrentUserDocPath();
        bool IsFileRoomShared();
        bool IsLiveEditor(string binderGuid, string workpaperGuid);
        bool ReleaseLiveEditor(string binderGuid, string workpaperGuid);
        bool SetLiveEditor(string binderGuid, string workpaperGuid);
        bool IsUserAuthorized(string staffGuid, string binderGuid, int userRightCategory, int userRight);
        object GetAppPath();
        bool OpenWorkpaper(string binderGuid, string workpaperGuid, int mode);
        bool IsBinderFinalized(string binderGuid);
        bool IsWorkpaperCarbon(string binderGuid, string workpaperGuid);
        int WPRefGUIDToWPType(string binderGuid, string workpaperGuid);
        short PrintDocumentsToPDF(string listOfWPsGuids, string sourcePath, string destinationPath, string binderGuid, string listOfDestWpsNames, bool refreshFlag, bool includeTickmarkSheets, bool includeCustomSheets);
        bool CloseBinder(string binderGuid);
    }

    [ComImport, Guid("7FC705EC-E9E9-4E04-B776-9E3DE0C334A4"), ClassInterface(ClassInterfaceType.None)]
    public class AutoAppClass
    {
    }
}
