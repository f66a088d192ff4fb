// Stands in for the interop assembly of the engagement program's COM automation server (type library
// "GaldalinEngagement"): the AutoApp members behind the AutoAppProxy calls of 019 (binder, client, sign-off, period
// date, licence and workpaper state lookups), beside those in AutoApp.cs.
namespace GaldalinEngagement
{
    public partial interface AutoApp
    {
        string GetLogonSqlComputerName();
        object GetClientInfoByClientGUID(string clientGuid, int infoWanted);
        object GetBinderCollection(string clientGuid);
        object GetClientCollection(int sortOption);
        bool GetRight(string binderGuid, int userRightCategory, int userRight);
        bool HasBinderAccessRights(string binderGuid);
        string GetBinderLastSync(string binderGuid);
        string GetBinderInfo(string binderGuid, int binderInfoIndex);
        object GetSignOffCollection(string binderGuid, string workpaperGuid, int signOffPerson);
        string GetUniqueName(string binderGuid, string name);
        object WPRefGUIDToTBsCollection(string binderGuid);
        bool GetFensaTiaLicense(string binderGuid, string productLicenseGuid);
        string CYBDATE(string binderGuid);
        string PPBDATE(string binderGuid, int period);
        string PPEDATE(string binderGuid, int period);
        string PYEDATE(string binderGuid, int period);
        int SetDynaLinkStatus(string binderGuid, string workpaperGuid, bool status);
        int SetQuickLinkStatus(string binderGuid, string workpaperGuid, bool status);
        bool SetFreezeUnfreezeWorkpaper(string binderGuid, string workpaperGuid, bool freeze);
        void OpenBinder(string binderGuid);
        object GetAllTBCollection(string binderGuid);
        string GetClientInfo(string binderGuid, int clientInfoIndex);
        string GetFirmInfo(string binderGuid, int firmInfoIndex);
        string PYBDATE(string binderGuid, int period, int periodSequenceType);
        string InsertWorkpaper(string filePath, string binderGuid, string tabGuid, string name, string index, int workpaperType);
    }

    public partial class AutoAppClass
    {
        /// <summary>
        /// Gives the local machine name without asking the server. Every other member in this stub
        /// throws what Unavailable returns, whereas the interop class passes each call to the
        /// automation server.
        /// </summary>
        public string GetLogonSqlComputerName() => System.Environment.MachineName;
        public object GetClientInfoByClientGUID(string clientGuid, int infoWanted) => throw Unavailable();
        public object GetBinderCollection(string clientGuid) => throw Unavailable();
        public object GetClientCollection(int sortOption) => throw Unavailable();
        public bool GetRight(string binderGuid, int userRightCategory, int userRight) => throw Unavailable();
        public bool HasBinderAccessRights(string binderGuid) => throw Unavailable();
        public string GetBinderLastSync(string binderGuid) => throw Unavailable();
        public string GetBinderInfo(string binderGuid, int binderInfoIndex) => throw Unavailable();
        public object GetSignOffCollection(string binderGuid, string workpaperGuid, int signOffPerson) => throw Unavailable();
        public string GetUniqueName(string binderGuid, string name) => throw Unavailable();
        public object WPRefGUIDToTBsCollection(string binderGuid) => throw Unavailable();
        public bool GetFensaTiaLicense(string binderGuid, string productLicenseGuid) => throw Unavailable();
        public string CYBDATE(string binderGuid) => throw Unavailable();
        public string PPBDATE(string binderGuid, int period) => throw Unavailable();
        public string PPEDATE(string binderGuid, int period) => throw Unavailable();
        public string PYEDATE(string binderGuid, int period) => throw Unavailable();
        public int SetDynaLinkStatus(string binderGuid, string workpaperGuid, bool status) => throw Unavailable();
        public int SetQuickLinkStatus(string binderGuid, string workpaperGuid, bool status) => throw Unavailable();
        public bool SetFreezeUnfreezeWorkpaper(string binderGuid, string workpaperGuid, bool freeze) => throw Unavailable();
        public void OpenBinder(string binderGuid) => throw Unavailable();
        public object GetAllTBCollection(string binderGuid) => throw Unavailable();
        public string GetClientInfo(string binderGuid, int clientInfoIndex) => throw Unavailable();
        public string GetFirmInfo(string binderGuid, int firmInfoIndex) => throw Unavailable();
        public string PYBDATE(string binderGuid, int period, int periodSequenceType) => throw Unavailable();
        public string InsertWorkpaper(string filePath, string binderGuid, string tabGuid, string name, string index, int workpaperType) => throw Unavailable();
    }
}
