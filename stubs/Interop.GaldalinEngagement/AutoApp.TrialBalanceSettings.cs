// Stands in for the interop assembly of the engagement program's COM automation server (type library
// "GaldalinEngagement"): the AutoApp members behind 117's AutoAppProxy (the trial balance settings the engagement
// program keeps per machine, local file room or binder), beside those in AutoApp.cs.
namespace GaldalinEngagement
{
    public partial interface AutoApp
    {
        string GetTBSetting(string key, int location);
        void SetTBSetting(string key, int location, string value);
        string GetTBLinkSetting(string binderGuid, string key);
        void SetTBLinkSetting(string binderGuid, string key, string value);
    }

    public partial class AutoAppClass
    {
        public string GetTBSetting(string key, int location) => throw Unavailable();
        public void SetTBSetting(string key, int location, string value) => throw Unavailable();
        public string GetTBLinkSetting(string binderGuid, string key) => throw Unavailable();
        public void SetTBLinkSetting(string binderGuid, string key, string value) => throw Unavailable();
    }
}
