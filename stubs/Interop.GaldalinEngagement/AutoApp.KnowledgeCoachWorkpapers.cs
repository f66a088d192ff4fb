// Stands in for the members of the engagement program's automation interface (GaldalinEngagement.AutoApp) that
// 098 (Galdalin.Engagement.KCServices) calls.
namespace GaldalinEngagement
{
    public partial interface AutoApp
    {
        string CreateKCWorkpaper(string binderGuid, string workpaperDefinitionId, string titleId);
        bool CreateKCWorkpaperForAssoc(string binderGuid, string titleId);
        bool DeleteWorkpaper(string binderGuid, string workpaperGuid);
        string GetWMBinderGuidFromKCGuid(string kcBinderGuid);
        void OpenBinder2(string binderGuid);
        void SendToIncompatibleWorkpapers(string binderGuid, string workpaperGuid);
        void RefreshDiagnosticsInBinder(string binderGuid);
        bool GetUserAppOptions(string keyUserAppOptions);
        string GetWorkpapersInTab(string binderGuid, string tabGuid);
        string GetWorkpaperCEAndSignOffInfo(string binderGuid, string workpaperGuid);
        string GetTabAndWorkpaperInBinder(string binderGuid);
    }

    public partial class AutoAppClass
    {
        /// <summary>
        /// Each member throws what Unavailable returns; the interop class would pass the call to
        /// the automation server.
        /// </summary>
        public string CreateKCWorkpaper(string binderGuid, string workpaperDefinitionId, string titleId) => throw Unavailable();
        public bool CreateKCWorkpaperForAssoc(string binderGuid, string titleId) => throw Unavailable();
        public bool DeleteWorkpaper(string binderGuid, string workpaperGuid) => throw Unavailable();
        public string GetWMBinderGuidFromKCGuid(string kcBinderGuid) => throw Unavailable();
        public void OpenBinder2(string binderGuid) => throw Unavailable();
        public void SendToIncompatibleWorkpapers(string binderGuid, string workpaperGuid) => throw Unavailable();
        public void RefreshDiagnosticsInBinder(string binderGuid) => throw Unavailable();
        public bool GetUserAppOptions(string keyUserAppOptions) => throw Unavailable();
        public string GetWorkpapersInTab(string binderGuid, string tabGuid) => throw Unavailable();
        public string GetWorkpaperCEAndSignOffInfo(string binderGuid, string workpaperGuid) => throw Unavailable();
        public string GetTabAndWorkpaperInBinder(string binderGuid) => throw Unavailable();
    }
}
