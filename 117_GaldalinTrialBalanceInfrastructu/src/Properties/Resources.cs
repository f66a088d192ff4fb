// Properties.Resources: the designer class of 117's Resources.resx, named by GlobalResources; neither the class nor
// the .resx (the icons IDR_MAIN_ico and IDR_MAIN_CORP_ico) is in the tree. The class reads the embedded resource
// "Galdalin.TrialBalance.Infrastructure.Properties.Resources" as the designer would; Resources.resources beside it
// holds the icons in their plainest form (the generic application icon under both names).
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace Galdalin.TrialBalance.Infrastructure.Properties
{
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("Galdalin.TrialBalance.Infrastructure.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static CultureInfo Culture { get; set; }

        internal static Icon IDR_MAIN_ico
        {
            get { return (Icon)ResourceManager.GetObject("IDR_MAIN_ico", Culture); }
        }

        internal static Icon IDR_MAIN_CORP_ico
        {
            get { return (Icon)ResourceManager.GetObject("IDR_MAIN_CORP_ico", Culture); }
        }
    }
}
