// Stands in for the interop assembly of the engagement program's COM automation server (type library
// "GaldalinEngagement"): the AutoApp members that 030 (WMManager) calls beside those in AutoApp.cs (binder period
// dates, workpaper insertion and lookups).
namespace GaldalinEngagement
{
    public partial interface AutoApp
    {
        string CPEDATE(string binderGuid);
        string CPBDATE(string binderGuid);
        string PPBDATE(string binderGuid, short periodNo);
        string PPEDATE(string binderGuid, short periodNo);
        string InsertWorkpaper(string filePath, string binderGuid, string tabGuid, string wpName, string wpIndex, int wpType, int options);
        bool IsWorkpaperUniqueNoMessage(string binderGuid, string wpName, string wpIndex);
        string GetTrialBalanceGUID(string binderGuid, string tbWPGuid);
        string WPRefTBGUIDtoGUID(string binderGuid, string tbGlobalGuid);
        bool IsWorkpaperFrozen(string binderGuid, string wpGuid);
    }

    public partial class AutoAppClass
    {
        /// <summary>
        /// Every member here throws instead of answering, unlike the engagement program's COM
        /// server, which carries out the call.
        /// </summary>
        public string CPEDATE(string binderGuid) => throw Unavailable();
        public string CPBDATE(string binderGuid) => throw Unavailable();
        public string PPBDATE(string binderGuid, short periodNo) => throw Unavailable();
        public string PPEDATE(string binderGuid, short periodNo) => throw Unavailable();
        public string InsertWorkpaper(string filePath, string binderGuid, string tabGuid, string wpName, string wpIndex, int wpType, int options) => throw Unavailable();
        public bool IsWorkpaperUniqueNoMessage(string binderGuid, string wpName, string wpIndex) => throw Unavailable();
        public string GetTrialBalanceGUID(string binderGuid, string tbWPGuid) => throw Unavailable();
        public string WPRefTBGUIDtoGUID(string binderGuid, string tbGlobalGuid) => throw Unavailable();
        public bool IsWorkpaperFrozen(string binderGuid, string wpGuid) => throw Unavailable();
    }
}
