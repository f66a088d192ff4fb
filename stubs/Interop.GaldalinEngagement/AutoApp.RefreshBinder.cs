// Stands in for the member of the engagement program's automation interface (GaldalinEngagement.AutoApp) that 103's
// legacy reports reach through 117's AutoAppProxy.RefreshBinder.
namespace GaldalinEngagement
{
    public partial interface AutoApp
    {
        void RefreshBinder(string binderGuid);
    }

    public partial class AutoAppClass
    {
        public void RefreshBinder(string binderGuid) => throw Unavailable();
    }
}
