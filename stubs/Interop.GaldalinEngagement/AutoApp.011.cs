// Stands in for the engagement automation server's members that 049's DBAccessMgr forwards for the TorreZa
// workbooks (011): the title licence check and the template discovery of a workpaper. The server is not here.
namespace GaldalinEngagement
{
    public partial interface AutoApp
    {
        bool HasLicense(string binderGuid, string titleLicenseGuid);
        string DiscoverLatestTemplate(string workpaperFile, string titleLicenseGuid, string templateGuid, string titleReleaseDate);
        string DiscoverTemplate(string workpaperFile, string titleLicenseGuid, string templateGuid, string titleReleaseDate);
    }
}

namespace GaldalinEngagement
{
    // Sets the user's application option (an XPath into the user's options document) that 022's selected-workpapers
    // dialog writes through 049's DBAccessMgr (GetUserAppOptions, which reads it, stands in AutoApp.098.cs).
    public partial interface AutoApp
    {
        void SetUserAppOptions(string keyUserAppOptions, bool value);
    }

    public partial class AutoAppClass
    {
        public bool HasLicense(string binderGuid, string titleLicenseGuid) => throw Unavailable();
        public string DiscoverLatestTemplate(string workpaperFile, string titleLicenseGuid, string templateGuid, string titleReleaseDate) => throw Unavailable();
        public string DiscoverTemplate(string workpaperFile, string titleLicenseGuid, string templateGuid, string titleReleaseDate) => throw Unavailable();
        public void SetUserAppOptions(string keyUserAppOptions, bool value) => throw Unavailable();
    }
}
