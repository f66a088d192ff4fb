/*
 * Supplies the main and admin help paths from Html5Help and opens a help topic by context code,
 * using the main help when no path is given.
 */
using System;
using Galdalin.CommonLibrary.HTML5Help;

namespace Galdalin.Engagement.Infrastructure
{
    public class ChmHelper
    {
        public static string EeMainChmPath
        {
            get
            {
                try
                {
                    return Html5Help.GetMainHelpPath;
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }

        public static string EeAdminChmPath
        {
            get
            {
                try
                {
                    return Html5Help.GetAdminHelpPath;
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }

        public static void DisplayContextHelp(IntPtr hwndCaller, string chmPath, int contextCode)
        {
            try
            {
                // Any exception from opening the topic is swallowed, so a help failure never
                // reaches the caller.
                Html5Help.GetHelpTopic(chmPath, contextCode);
            }
            catch (Exception)
            {
            }
        }

        public static void DisplayContextHelp(IntPtr hwndCaller, int contextCode)
        {
            try
            {
                // EeMainChmPath is read inside the try, so an exception from the path lookup is
                // swallowed as well.
                Html5Help.GetHelpTopic(EeMainChmPath, contextCode);
            }
            catch (Exception)
            {
            }
        }
    }
}
