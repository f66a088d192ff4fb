// Stands in for Melrilix.Galdalin.ResourceLibrary.BrandingMessages, a strongly typed resource class of the product's resource
// library (not in the tree; its resources are missing, so each lookup fails as for an absent resource set):
// the members the common WPF controls (068) call.
using System.Globalization;
using System.Resources;

namespace Melrilix.Galdalin.ResourceLibrary
{
    public partial class BrandingMessages
    {
        public static string AlphaSmartClientImagePath
        {
            get { return ResourceManager.GetString("AlphaSmartClientImagePath", Culture); }
        }

        public static string GALDALIN_MessageBox_RetryHeader
        {
            get { return ResourceManager.GetString("GALDALIN_MessageBox_RetryHeader", Culture); }
        }
    }
}
