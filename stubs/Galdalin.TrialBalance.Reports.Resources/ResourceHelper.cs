// Stands in for Galdalin.TrialBalance.Reports.Resources.ResourceHelper, the lookup class of the report engine's
// resource library (not in the tree): the members the report engine (092) calls, over Resources.resx beside it.
using System.Resources;

namespace Galdalin.TrialBalance.Reports.Resources
{
    public static class ResourceHelper
    {
        private static readonly ResourceManager m_ResourceManager =
            new ResourceManager("Galdalin.TrialBalance.Reports.Resources.Resources", typeof(ResourceHelper).Assembly);

        public static string GetString(string name)
        {
            return m_ResourceManager.GetString(name);
        }

        public static byte[] GetStream(string name)
        {
            return (byte[])m_ResourceManager.GetObject(name);
        }
    }
}
