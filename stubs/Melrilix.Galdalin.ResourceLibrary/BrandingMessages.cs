// Stands in for Melrilix.Galdalin.ResourceLibrary.BrandingMessages, the strongly typed resource class of the
// product's resource library (not in the tree; its BrandingMessages resources are missing, so GetString throws
// MissingManifestResourceException). Partial, so each part adds the members it calls in a file of its own.
using System.Globalization;
using System.Resources;

namespace Melrilix.Galdalin.ResourceLibrary
{
    public partial class BrandingMessages
    {
        private static ResourceManager resourceMan;

        internal BrandingMessages()
        {
        }

        public static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("Melrilix.Galdalin.ResourceLibrary.BrandingMessages", typeof(BrandingMessages).Assembly);
                }
                return resourceMan;
            }
        }

        public static CultureInfo Culture { get; set; }

        public static string DashboardProSystemfx
        {
            get { return ResourceManager.GetString("DashboardProSystemfx", Culture); }
        }
    }
}
