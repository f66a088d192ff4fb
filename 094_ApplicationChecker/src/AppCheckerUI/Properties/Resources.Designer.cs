// The strongly-typed accessor of the program's Resources.resx (the original .resx and its images are not in the
// tree: Resources.resx beside this file holds blank images under the same names).
namespace AppCheckerUI.Properties
{
    using System.Drawing;
    using System.Globalization;
    using System.Resources;

    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("AppCheckerUI.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static CultureInfo Culture { get; set; }

        internal static Bitmap Correct => (Bitmap)ResourceManager.GetObject("Correct", Culture);
        internal static Bitmap ExclamationPoint => (Bitmap)ResourceManager.GetObject("ExclamationPoint", Culture);
        internal static Bitmap Fix => (Bitmap)ResourceManager.GetObject("Fix", Culture);
        internal static Bitmap Help => (Bitmap)ResourceManager.GetObject("Help", Culture);
        internal static Bitmap Incorrect => (Bitmap)ResourceManager.GetObject("Incorrect", Culture);
        internal static Bitmap NA => (Bitmap)ResourceManager.GetObject("NA", Culture);
        internal static Bitmap Stop => (Bitmap)ResourceManager.GetObject("Stop", Culture);
        internal static Bitmap SystemProfile => (Bitmap)ResourceManager.GetObject("SystemProfile", Culture);
        internal static Bitmap System_Health => (Bitmap)ResourceManager.GetObject("System_Health", Culture);
    }
}
