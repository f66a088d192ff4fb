// Stands in for the interop assembly of the engagement program's COM automation server (type library
// "GaldalinEngagement"): the AutoApp members behind the AutoAppProxy calls of 035 and 085 (is a workpaper open, create
// a workpaper note), beside those in AutoApp.cs.
namespace GaldalinEngagement
{
    public partial interface AutoApp
    {
        bool IsWPOpen(string binderGuid, string workpaperGuid);
        void CreateWPNote(string binderGuid, string workpaperGuid);
    }

    public partial class AutoAppClass
    {
        public bool IsWPOpen(string binderGuid, string workpaperGuid) => throw Unavailable();
        public void CreateWPNote(string binderGuid, string workpaperGuid) => throw Unavailable();
    }
}
