using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace Galdalin.TrialBalance.Import.Properties
{
    /// <summary>
    /// Strongly typed access to the images held in the assembly's resources
    /// </summary>
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [DebuggerNonUserCode]
    internal class Resources
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    var manager = new ResourceManager("Galdalin.TrialBalance.Import.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = manager;
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static Bitmap bmpAscii_bmp
        {
            get
            {
                return GetBitmap("bmpAscii_bmp");
            }
        }

        internal static Bitmap bmpDocument_bmp
        {
            get
            {
                return GetBitmap("bmpDocument_bmp");
            }
        }

        internal static Bitmap bmpFolder_bmp
        {
            get
            {
                return GetBitmap("bmpFolder_bmp");
            }
        }

        internal static Bitmap bmpFolderOpen_bmp
        {
            get
            {
                return GetBitmap("bmpFolderOpen_bmp");
            }
        }

        internal static Bitmap bmpSMALL_LEFT_ARROW_BLACK_bmp
        {
            get
            {
                return GetBitmap("bmpSMALL_LEFT_ARROW_BLACK_bmp");
            }
        }

        internal static Bitmap bmpSMALL_RIGHT_ARROW_BLACK_bmp
        {
            get
            {
                return GetBitmap("bmpSMALL_RIGHT_ARROW_BLACK_bmp");
            }
        }

        internal static Bitmap bmpWIZARD_GRAPHIC_AU_bmp
        {
            get
            {
                return GetBitmap("bmpWIZARD_GRAPHIC_AU_bmp");
            }
        }

        internal static Bitmap bmpWIZARD_GRAPHIC_bmp
        {
            get
            {
                return GetBitmap("bmpWIZARD_GRAPHIC_bmp");
            }
        }

        internal static Bitmap bmpWIZARD_GRAPHIC_CA_bmp
        {
            get
            {
                return GetBitmap("bmpWIZARD_GRAPHIC_CA_bmp");
            }
        }

        internal static Bitmap bmpWIZARD_GRAPHIC_CORP_bmp
        {
            get
            {
                return GetBitmap("bmpWIZARD_GRAPHIC_CORP_bmp");
            }
        }

        private static Bitmap GetBitmap(string name)
        {
            var resource = ResourceManager.GetObject(name, resourceCulture);
            return (Bitmap)resource;
        }
    }
}
