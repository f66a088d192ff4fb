// Stands in for the interop assembly of the engagement program's COM automation server (type library
// "GaldalinEngagement", coclass AutoApp, CLSID 7FC705EC-E9E9-4E04-B776-9E3DE0C334A4), which is not in the tree.
// Only the members the parts call. The interface is partial: other parts' members go in files of their own, each
// with its line in AutoAppClass.
// The engagement program is a host program that is not here, so AutoAppClass is a plain managed stand-in for it that
// `new AutoApp()` creates (as C# creates a coclass): the logon SQL machine is this machine, and every other call
// fails as it does where the engagement program is not running, with MK_E_UNAVAILABLE (0x800401E3, "Operation
// unavailable": its running object is not there). That is none of the codes by which 106's AutoAppProxy takes the
// server for stale and creates it again, which would not help here.
using System;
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

    public partial class AutoAppClass : AutoApp
    {
        private const int MK_E_UNAVAILABLE = unchecked((int)0x800401E3);

        private static COMException Unavailable() => new COMException("Operation unavailable", MK_E_UNAVAILABLE);

        public string GetCurrentUser() => throw Unavailable();
        public string GetLogonComputerName() => Environment.MachineName;
        public string GetLogonLFR() => throw Unavailable();
        public string GetCurrentUserDocPath() => throw Unavailable();
        public bool IsFileRoomShared() => throw Unavailable();
        public bool IsLiveEditor(string binderGuid, string workpaperGuid) => throw Unavailable();
        public bool ReleaseLiveEditor(string binderGuid, string workpaperGuid) => throw Unavailable();
        public bool SetLiveEditor(string binderGuid, string workpaperGuid) => throw Unavailable();
        public bool IsUserAuthorized(string staffGuid, string binderGuid, int userRightCategory, int userRight) => throw Unavailable();
        public object GetAppPath() => throw Unavailable();
        public bool OpenWorkpaper(string binderGuid, string workpaperGuid, int mode) => throw Unavailable();
        public bool IsBinderFinalized(string binderGuid) => throw Unavailable();
        public bool IsWorkpaperCarbon(string binderGuid, string workpaperGuid) => throw Unavailable();
        public int WPRefGUIDToWPType(string binderGuid, string workpaperGuid) => throw Unavailable();
        public short PrintDocumentsToPDF(string listOfWPsGuids, string sourcePath, string destinationPath, string binderGuid, string listOfDestWpsNames, bool refreshFlag, bool includeTickmarkSheets, bool includeCustomSheets) => throw Unavailable();
        public bool CloseBinder(string binderGuid) => throw Unavailable();
    }
}
