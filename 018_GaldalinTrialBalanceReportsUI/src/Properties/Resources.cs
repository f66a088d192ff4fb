// Properties.Resources: the designer class of 018's Resources.resx (the images of the setup pages' buttons); the
// class is not in the tree. It reads the embedded resource "Galdalin.TrialBalance.Reports.UI.Properties.Resources"
// as the designer would; src/Properties/Resources.resources holds blank images under those names.
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace Galdalin.TrialBalance.Reports.UI.Properties
{
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("Galdalin.TrialBalance.Reports.UI.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static CultureInfo Culture { get; set; }

        internal static Bitmap bubble_help
        {
            get { return (Bitmap)ResourceManager.GetObject("bubble_help", Culture); }
        }

        internal static Bitmap collapse_all
        {
            get { return (Bitmap)ResourceManager.GetObject("collapse_all", Culture); }
        }

        internal static Bitmap delete_red_16
        {
            get { return (Bitmap)ResourceManager.GetObject("delete_red_16", Culture); }
        }

        internal static Bitmap deselect_all_16
        {
            get { return (Bitmap)ResourceManager.GetObject("deselect_all_16", Culture); }
        }

        internal static Bitmap down_24
        {
            get { return (Bitmap)ResourceManager.GetObject("down_24", Culture); }
        }

        internal static Bitmap expand_all
        {
            get { return (Bitmap)ResourceManager.GetObject("expand_all", Culture); }
        }

        internal static Bitmap help_16
        {
            get { return (Bitmap)ResourceManager.GetObject("help_16", Culture); }
        }

        internal static Bitmap new_d_var
        {
            get { return (Bitmap)ResourceManager.GetObject("new_d_var", Culture); }
        }

        internal static Bitmap new_p_var
        {
            get { return (Bitmap)ResourceManager.GetObject("new_p_var", Culture); }
        }

        internal static Bitmap select_all_16
        {
            get { return (Bitmap)ResourceManager.GetObject("select_all_16", Culture); }
        }

        internal static Bitmap up_24
        {
            get { return (Bitmap)ResourceManager.GetObject("up_24", Culture); }
        }
    }
}
