// Stands in for Melrilix.Galdalin.ResourceLibrary.Resources_en_us, a strongly typed resource class of the product's resource
// library (not in the tree; its resources are missing, so each lookup fails as for an absent resource set):
// the members the common WPF controls (068) call.
using System.Globalization;
using System.Resources;

namespace Melrilix.Galdalin.ResourceLibrary
{
    public partial class Resources_en_us
    {
        private static ResourceManager resourceMan;

        internal Resources_en_us()
        {
        }

        public static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    // Every property below throws MissingManifestResourceException, as no such
                    // resource set is embedded, where the real class returns the menu text.
                    resourceMan = new ResourceManager("Melrilix.Galdalin.ResourceLibrary.Resources_en_us", typeof(Resources_en_us).Assembly);
                }
                return resourceMan;
            }
        }

        public static CultureInfo Culture { get; set; }

        public static string ColSelectionMenuItem
        {
            get { return ResourceManager.GetString("ColSelectionMenuItem", Culture); }
        }

        public static string ColumnExportMenuItem
        {
            get { return ResourceManager.GetString("ColumnExportMenuItem", Culture); }
        }

        public static string ExportMenuItem
        {
            get { return ResourceManager.GetString("ExportMenuItem", Culture); }
        }

        public static string FindMenuItem
        {
            get { return ResourceManager.GetString("FindMenuItem", Culture); }
        }

        public static string GroupFieldMenuItem
        {
            get { return ResourceManager.GetString("GroupFieldMenuItem", Culture); }
        }

        public static string HideMenuItem
        {
            get { return ResourceManager.GetString("HideMenuItem", Culture); }
        }

        public static string PreviewMenuItem
        {
            get { return ResourceManager.GetString("PreviewMenuItem", Culture); }
        }

        public static string PrintMenuItem
        {
            get { return ResourceManager.GetString("PrintMenuItem", Culture); }
        }

        public static string SortMenuItem
        {
            get { return ResourceManager.GetString("SortMenuItem", Culture); }
        }

        public static string SortMenuItemAscending
        {
            get { return ResourceManager.GetString("SortMenuItemAscending", Culture); }
        }

        public static string SortMenuItemDescending
        {
            get { return ResourceManager.GetString("SortMenuItemDescending", Culture); }
        }

        public static string UnGroupAllMenuItem
        {
            get { return ResourceManager.GetString("UnGroupAllMenuItem", Culture); }
        }

        public static string UnGroupFieldMenuItem
        {
            get { return ResourceManager.GetString("UnGroupFieldMenuItem", Culture); }
        }

        public static string UnHideMenuItem
        {
            get { return ResourceManager.GetString("UnHideMenuItem", Culture); }
        }
    }
}
