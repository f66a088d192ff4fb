// Stands in for the interop assembly of the engagement program's COM automation server (type library
// "GaldalinEngagement"): the AutoApp member that 106 (AutoAppProxy) calls beside those in AutoApp.cs.
namespace GaldalinEngagement
{
    public partial interface AutoApp
    {
        void FreezeWorkpaper(string binderGuid, string workpaperGuid, bool freeze);
    }

    public partial class AutoAppClass
    {
        public void FreezeWorkpaper(string binderGuid, string workpaperGuid, bool freeze) => throw Unavailable();
    }
}
