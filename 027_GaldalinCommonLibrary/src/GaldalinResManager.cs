using Microsoft.Win32;
using System;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Threading;

namespace Galdalin.CommonLibrary
{
    /// <summary>
    /// Summary description for GaldalinResManager.
    /// </summary>
    public class GaldalinResManager
    {
        /// <summary>
        /// Protected class member variables.
        /// For internal use by derived objects.
        /// </summary>
        protected ResourceManager _resMgr;

        /// <summary>
        /// Constructor of an instance of this class
        /// </summary>
        /// <param name="resourceName">The resource name to create.</param>
        /// <param name="assembly">The assembly containing the resource.</param>
        public GaldalinResManager(string resourceName, Assembly assembly)
        {
            this._resMgr = new ResourceManager(resourceName, assembly);
        }

        /// <summary>
        /// Get the resource value
        /// </summary>
        /// <param name="strResName">The resource name to retrieve.</param>
        /// <returns>The value of the resource. Null if resource is not found.</returns>
        public string GetString(string strResName)
        {
            return _resMgr.GetString(strResName);
        }

        /// <summary>
        /// Get an typed object resource value (i.e. Bitmaps, icons, etc.)
        /// </summary>
        /// <param name="strResName">The resource name to retrieve.</param>
        /// <returns>The value of the object resource. Null if resource is not found.</returns>
        public object GetObject(string strResName)
        {
            return _resMgr.GetObject(strResName);
        }

        /// <summary>
        ///   A static method to setup the language in which to use the localized resources for the current thread.
        ///   Note: Action is performed on the thread of the calling process.
        /// </summary>
        /// <returns>Success</returns>
        public static bool SetThreadCulture()
        {
            // True only if the culture came from the registry path; false means the en-US fallback
            // was applied after an exception.
            bool l_Success;

            try
            {
                // Setup the appropriate localized culture resource
                using (var subRegKey = Registry.LocalMachine.OpenSubKey(RegKeys.ENGAGEMENT30))
                {
                    // If the ENGAGEMENT30 key is absent, OpenSubKey returns null and this line
                    // throws, which lands in the catch and yields en-US with a false result.
                    var productId = subRegKey.GetValue("ProductID");

                    if (productId != null)
                    {
                        // The value is compared as text, so a DWORD 1 and a string "1" both select
                        // en-CA. Any other value, including 0, falls through to en-US.
                        if (productId.ToString() == "1")
                        {
                            // Canada
                            Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-CA");
                        }
                        else if (productId.ToString() == "2")
                        {
                            // Australia
                            Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-AU");
                        }
                        else
                        {
                            // USA
                            Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
                        }
                    }
                    else
                    {
                        // USA
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
                    }
                }

                l_Success = true;
            }
            catch (Exception)
            {
                // Only the UI culture is changed here and above. CurrentCulture, used for number
                // and date formatting, is left as it was.
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
                l_Success = false;
            }

            return l_Success;
        }
    }
}
