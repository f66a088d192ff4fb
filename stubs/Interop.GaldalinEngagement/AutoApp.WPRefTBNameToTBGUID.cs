// Stands in for the member of the engagement program's automation interface (GaldalinEngagement.AutoApp) that 129's
// legacy report create dialog reaches through 117's AutoAppProxy.WPRefTBNameToTBGUID: the trial balance guid of the
// binder's trial balance of that name.
namespace GaldalinEngagement
{
    public partial interface AutoApp
    {
        string WPRefTBNameToTBGUID(string binderGuid, string tbName);
    }

    public partial class AutoAppClass
    {
        public string WPRefTBNameToTBGUID(string binderGuid, string tbName) => throw Unavailable();
    }
}
