/*
 * Exposes custom document property reads and writes, and OLE link path updates, to COM clients as
 * wrappers that return bool or null. The file also holds a string-keyed collection and a resource
 * lookup helper with a thread-culture setter. Each CommonLibCDP method passes its arguments to
 * CdpHelper, OpenXmlHelper or a new Utilities instance. An exception thrown inside its try block
 * is written to GaldalinTrace and turned into false, null or a plain return. GaldalinResManager
 * lookups read the calling thread's UI culture, which SetThreadCulture sets from a registry value,
 * so that call only affects later lookups on the same thread.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.Office.Common;
using Galdalin.CommonLibrary.Office.OpenXml;

namespace CommonLib
{
	/// <summary>
	/// COM clients reach these methods through ICommonLibCDP, the default interface. The class has
	/// no fields, so each call works only on the file named in its own arguments.
	/// </summary>
	[GuidAttribute("6DE73147-6403-42F8-B05E-00C4420E0B59")]
	[ComDefaultInterface(typeof(ICommonLibCDP))]
	public class CommonLibCDP : ICommonLibCDP
	{
        /// <summary>
        /// Returns true only when CdpHelper finishes without throwing. Any exception is traced and
        /// reported as false, so the caller gets no detail beyond the trace.
        /// </summary>
        public bool SetCustomDocumentProperty(string sFileName, string sPropName, string sValue)
        {
            // The timer is created before the try block, and the using declaration disposes it
            // when the method returns, on both the true and the false path.
            using var ft = new FunctionTimer(3u);
            try
            {
                CdpHelper.SetCustomDocumentProperty(sFileName, sPropName, sValue);
                return true;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                return false;
            }
        }

        public bool SetCustomDocumentProperty(string sFileName, string sPropName, bool bValue)
        {
            using var ft = new FunctionTimer(3u);
            try
            {
                CdpHelper.SetCustomDocumentProperty(sFileName, sPropName, bValue);
                return true;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                return false;
            }
        }

        /// <summary>
        /// The value is passed on untyped. Any type check is left to CdpHelper, and a throw there
        /// reaches the caller only as false.
        /// </summary>
        public bool SetCustomDocumentProperty(string sFileName, string sPropName, object oValue)
        {
            using var ft = new FunctionTimer(3u);
            try
            {
                CdpHelper.SetCustomDocumentProperty(sFileName, sPropName, oValue);
                return true;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                return false;
            }
        }
            
        /// <summary>
        /// Makes exactly the same call as the bool SetCustomDocumentProperty overload. A name that
        /// already exists gets whatever outcome CdpHelper's set gives it.
        /// </summary>
        public bool AddCustomDocumentProperty(string sFileName, string sPropName, bool bValue)
        {
            using var ft = new FunctionTimer(3u);
            try
            {
                CdpHelper.SetCustomDocumentProperty(sFileName, sPropName, bValue);
                return true;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                return false;
            }
        }

        /// <summary>
        /// Same as the string SetCustomDocumentProperty overload, including the false result on any
        /// exception.
        /// </summary>
        public bool AddCustomDocumentProperty(string sFileName, string sPropName, string sValue)
        {
            using var ft = new FunctionTimer(3u);
            try
            {
                CdpHelper.SetCustomDocumentProperty(sFileName, sPropName, sValue);
                return true;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                return false;
            }
        }

        /// <summary>
        /// False has two meanings: the helper returned null for a missing property, or the read
        /// threw. In both cases sValue stays String.Empty, and a found value of any type is turned
        /// into text by its own ToString.
        /// </summary>
        public bool GetCustomDocumentProperty(string sFileName, string sPropName, out string sValue)
        {
            using var ft = new FunctionTimer(3u);
            // Assigned before the try because an out parameter must be set on every path,
            // including the catch.
            sValue = String.Empty;
            try
            {
                object oProp = CdpHelper.GetCustomDocumentProperty(sFileName, sPropName);
                if (oProp != null)
                {
                    sValue = oProp.ToString();
                    return true;
                }
                else
                    return false; //doesn't exist
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                return false;
            }
        }

        /// <summary>
        /// Null covers both a missing property and a failed read, so a caller cannot tell them
        /// apart without the trace.
        /// </summary>
        public object GetCustomDocumentProperty(string sFileName, string sPropName)
        {
            using var ft = new FunctionTimer(3u);
            try
            {
                return CdpHelper.GetCustomDocumentProperty(sFileName, sPropName);
            }
            catch (Exception e)
            {
				GaldalinTrace.WriteException(e);
                return null;
            }
        }

        /// <summary>
        /// Failures are only traced. With a void return, the caller gets no signal that nothing was
        /// deleted.
        /// </summary>
        public void DeleteCustomDocumentProperty(string sFileName, string sPropName)
        {
            using var ft = new FunctionTimer(3u);
            try
            {
                CdpHelper.DeleteCustomDocumentProperty(sFileName, sPropName);
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>
        /// The whole name array goes to CdpHelper in one call. Whatever it does with a null or
        /// empty array, a throw ends up only in the trace.
        /// </summary>
        public void DeleteCustomDocumentProperties(string sFileName, string[] arrPropName)
        {
            using var ft = new FunctionTimer(3u);
            try
            {
                CdpHelper.DeleteCustomDocumentProperties(sFileName, arrPropName);
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>
        /// Reshapes a two-row COM array into a name-to-value dictionary and writes it with one
        /// CdpHelper call. A failure while building the dictionary means CdpHelper is never called.
        /// </summary>
        public void SetCustomDocumentProperties(string sFileName, object objPropertyArray)
        {
            using var ft = new FunctionTimer(3u);
            try
            {
                // Throws InvalidCastException, caught below, unless the argument really is a
                // two-dimensional object array.
                var propArray = (object[,])objPropertyArray;
                // Assumes two rows: row 0 holds names and row 1 holds values, one column per
                // property. Example: a 2x3 array has Length 6, giving 3 properties read from
                // columns 0, 1 and 2.
                int cntProps = propArray.Length / 2;

                var propDict = new Dictionary<string, object>();
                for (int i = 0; i < cntProps; i++)
                {
                    // Add rejects a repeated name with ArgumentException, and a null name cell
                    // fails in ToString. Either one stops the call before anything is written.
                    // Values are stored as given, without conversion.
                    propDict.Add(propArray[0, i].ToString(), propArray[1, i]);
                }
                CdpHelper.SetCustomDocumentProperties(sFileName, propDict);
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>
        /// Returns true only when OpenXmlHelper finishes without throwing. This timer is built
        /// without the argument the property methods pass.
        /// </summary>
        public bool OLELinkCleanupForFile(string sFileName, string sTargetPath)
        {
            using var ft = new FunctionTimer();
            try
            {
                OpenXmlHelper.UpdateOleLinkPaths(sFileName, sTargetPath);
                return true;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                return false;
            }
        }

        /// <summary>
        /// No timer here. Utilities returns its own result and fills message. A non-empty message
        /// is traced even when the result is true, and an exception skips to the final return
        /// false.
        /// </summary>
        public bool OLELinkCleanupForFiles(string sFileList, string sTargetPath)
        {
            bool ret = false;
            try
            {
                var utils = new Utilities();
                string message = string.Empty;
                ret = utils.OLELinkCleanupForFiles(sFileList, sTargetPath, ref message);
                if (message != string.Empty)
                {
                    GaldalinTrace.WriteLine(message);
                }
                return ret;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
            return false;
        }

        /// <summary>
        /// Same pattern as OLELinkCleanupForFiles. The extension filter string goes to Utilities
        /// unchanged.
        /// </summary>
        public bool OLELinkCleanupWithFilterForBinder(string sBinderPath, string sExtensionFilter)
        {
            bool ret = false;
            try
            {
                var utils = new Utilities();
                string message = string.Empty;
                ret = utils.OLELinkCleanupWithFilterForBinder(sBinderPath, sExtensionFilter, ref message);
                if (message != string.Empty)
                {
                    GaldalinTrace.WriteLine(message);
                }
                return ret;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
            return false;
        }

        /// <summary>
        /// Same pattern as OLELinkCleanupForFiles, with only the binder path passed on.
        /// </summary>
        public bool OLELinkCleanup2007WordExcelForBinder(string sBinderPath)
        {
            bool ret = false;
            try
            {
                var utils = new Utilities();
                string message = string.Empty;
                ret = utils.OLELinkCleanup2007WordExcelForBinder(sBinderPath, ref message);
                if (message != string.Empty)
                {
                    GaldalinTrace.WriteLine(message);
                }
                return ret;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
            return false;
        }

        /// <summary>
        /// Same pattern as OLELinkCleanupForFiles, with only the binder path passed on.
        /// </summary>
        public bool OLELinkCleanup2007WordForBinder(string sBinderPath)
        {
            bool ret = false;
            try
            {
                var utils = new Utilities();
                string message = string.Empty;
                ret = utils.OLELinkCleanup2007WordForBinder(sBinderPath, ref message);
                if (message != string.Empty)
                {
                    GaldalinTrace.WriteLine(message);
                }
                return ret;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
            return false;
        }

        /// <summary>
        /// Same pattern as OLELinkCleanupForFiles, with only the binder path passed on.
        /// </summary>
        public bool OLELinkCleanup2007ExcelForBinder(string sBinderPath)
        {
            bool ret = false;
            try
            {
                var utils = new Utilities();
                string message = string.Empty;
                ret = utils.OLELinkCleanup2007ExcelForBinder(sBinderPath, ref message);
                if (message != string.Empty)
                {
                    GaldalinTrace.WriteLine(message);
                }
                return ret;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
            return false;
        }
	}

    /// <summary>
    /// A collection of elements of type Object that can be individually accessed by index. 
    /// </summary>
    /// <remarks>
    /// Main differences from Hashtable:
    ///   - One can refer to an empty string as a key
    ///   - One can't add a null key
    /// </remarks>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class GaldalinDictionary : System.Collections.DictionaryBase
    {
        /// <summary>
        /// Gets or sets the element with the specified key in the System.Collections.Hashtable. 
        /// </summary>
        public object this[string key]
        {
            get
            {
                // Reads through DictionaryBase's view of its inner Hashtable, so a missing key
                // yields null rather than throwing.
                return Dictionary[key];
            }
            set
            {
                // Adds the key if it is absent or replaces its value, whereas Add throws on an
                // existing key.
                Dictionary[key] = value;
            }
        }

        /// <summary>
        /// Gets an System.Collections.ICollection containing the keys in the System.Collections.Hashtable. 
        /// </summary>
        public System.Collections.ICollection Keys
        {
            get
            {
                // Keys come back in the Hashtable's order, not in insertion order.
                return Dictionary.Keys;
            }
        }

        /// <summary>
        /// Gets an System.Collections.ICollection containing the values in the System.Collections.Hashtable. 
        /// </summary>
        public System.Collections.ICollection Values
        {
            get
            {
                return Dictionary.Values;
            }
        }

        /// <summary>
        /// Adds an element with the specified key and value into the System.Collections.Hashtable. 
        /// </summary>
        public void Add(string key, object value)
        {
            // Throws ArgumentException when the key is already present and ArgumentNullException
            // when it is null.
            Dictionary.Add(key, value);
        }

        /// <summary>
        /// Determines whether the System.Collections.Hashtable contains a specific key. 
        /// </summary>
        public bool Contains(string key)
        {
            return Dictionary.Contains(key);
        }

        /// <summary>
        /// Removes the element with the specified key from the System.Collections.Hashtable. 
        /// </summary>
        public void Remove(string key)
        {
            // Removing a key that is not present does nothing.
            Dictionary.Remove(key);
        }
    }

    /// <summary>
    /// Wraps a single ResourceManager per instance. Lookups without a culture use the calling
    /// thread's UI culture and fall back to the neutral resources.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class GaldalinResManager
    {
        /// <summary>
        /// Set only in the constructor and shared by GetString and GetObject.
        /// </summary>
        protected System.Resources.ResourceManager _resMgr;

        public GaldalinResManager(string resourceName, System.Reflection.Assembly assembly)
        {
            // Nothing is loaded here. ResourceManager finds the resource set on the first lookup,
            // so a wrong name or assembly only shows up then as MissingManifestResourceException.
            _resMgr = new System.Resources.ResourceManager(resourceName, assembly);
        }

        /// <summary>
        /// Return the Resource's value for the specified resource name.
        /// </summary>
        public string GetString(string strResName)
        {
            // Returns null when the name is found in no culture's resources.
            return _resMgr.GetString(strResName);
        }

        /// <summary>
        /// Return the Resource's Object for the specified resource name.
        /// </summary>
        public object GetObject(string strResName)
        {
            return _resMgr.GetObject(strResName);
        }

        /// <summary>
        ///     Sets the current thread's Culture info based on the Product type 
        ///     set in the registry.  This method is mainly used by Managed COM objects to 
        ///     set the CultureInfo; not to be used by .Net programs.  Use associated 
        ///     .Net Framework methods as appropriate.
        /// </summary>
        public static bool SetThreadCulture()
        {
            try
            {
                // OpenSubKey returns null when the subkey does not exist. The GetValue call then
                // throws, and the catch still sets en-US but returns false.
                Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\SelvarenEngagement30");
                // A missing value gives null, which takes the en-US branch with a true result.
                object objProdID = key.GetValue("ProductID");
                if (objProdID != null)
                {
                    //	Set the thread culture
                    if (objProdID.ToString() == "1")
                    {
                        // The value is compared as text, so a numeric 1 and a string "1" both
                        // select en-CA. Example: ProductID 2 gives en-AU, while 3 gives en-US.
                        // Only the UI culture changes, so formatting by CurrentCulture is
                        // unaffected.
                        System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-CA");
                    }
                    else if (objProdID.ToString() == "2")
                    {
                        System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-AU");
                    }
                    else
                    {
                        System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-US");
                    }
                }
                else // Stick with Eng US as the default
                {
                    System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-US");
                }
                // True is returned even when the default was used because ProductID was absent.
                return true;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                // Even after a failure the thread leaves with en-US as its UI culture, matching
                // the missing-value case.
                System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-US");
                return false;
            }
        }
    }
}
