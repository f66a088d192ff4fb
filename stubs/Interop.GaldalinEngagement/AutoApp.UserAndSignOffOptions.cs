// Stands in for the engagement automation server's members that 049's DBAccessMgr forwards for the TorreZa Word
// document (118): checking a staff member's password, the user's initials and options, the sign-off options, the
// workpaper's conflict state and inserting workpapers into a binder. The server is not here.
namespace GaldalinEngagement
{
    public partial interface AutoApp
    {
        bool AuthenticateUser(string login, string password);
        string GetCurrentUserInitials();
        string GetCurrentUserOptionsPath(string keyUserAppOptions);
        string GetSignOffGlobalOptions();
        bool IsWorkpaperInConflict(string binderGuid, string workpaperGuid);
        bool InsertMultipleWorkpapers(string binderGuid, string workpapersXml, int workpaperType, ref object failedTemplates);
    }

    public partial class AutoAppClass
    {
        public bool AuthenticateUser(string login, string password) => throw Unavailable();
        public string GetCurrentUserInitials() => throw Unavailable();
        public string GetCurrentUserOptionsPath(string keyUserAppOptions) => throw Unavailable();
        public string GetSignOffGlobalOptions() => throw Unavailable();
        public bool IsWorkpaperInConflict(string binderGuid, string workpaperGuid) => throw Unavailable();
        public bool InsertMultipleWorkpapers(string binderGuid, string workpapersXml, int workpaperType, ref object failedTemplates) => throw Unavailable();
    }
}
