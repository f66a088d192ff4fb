// Process.Log(caption, text): the binder sync's catch blocks (Process.ReplaceAndBinderAdminSync) log an exception they swallow with it; its
// source is not in the tree. It writes to the product trace.
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.Engagement.BL.Features.Sync.Binder
{
    public partial class Process
    {
        protected void Log(string caption, string text)
        {
            GaldalinTrace.WriteLine(caption + ": " + text);
        }
    }
}
