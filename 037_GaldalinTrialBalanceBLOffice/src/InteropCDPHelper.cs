namespace Galdalin.TrialBalance.BL.Office
{
    #region Imports

    using System;
    using System.Linq;

    using Galdalin.CommonLibrary.Tracing;
    using Galdalin.TrialBalance.Infrastructure;

    #endregion

    /// <summary>
    /// A class to access a document's "Custom Document Property" (CDP) collection.
    /// These functions as a cut-down dictionary.
    /// </summary>
    public static class InteropCDPHelper
    {
        #region Methods: Public

        /// <summary>
        /// Gets the cdp as string.
        /// </summary>
        /// <param name="workbook">The workbook.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns></returns>
        public static string GetCdpAsString(
            Microsoft.Office.Interop.Excel._Workbook workbook,
            string propertyName,
            string defaultValue = "")
        {
            object value = null;
            if (!GetCDP(workbook, propertyName, ref value))
            {
                return defaultValue;
            }
            else
            {
                // value is set whenever GetCDP returns true; if the stored value itself is null
                // this call throws.
                return value.ToString();
            }
        }

        /// <summary>
        /// Gets the cdp as string.
        /// </summary>
        /// <param name="document">The document.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns></returns>
        public static string GetCdpAsString(
            this Microsoft.Office.Interop.Word._Document document,
            string propertyName,
            string defaultValue = "")
        {
            object value = null;
            if (!GetCDP(document, propertyName, ref value))
            {
                return defaultValue;
            }
            else
            {
                return value.ToString();
            }
        }

        /// <summary>
        /// Gets the cdp as bool.
        /// </summary>
        /// <param name="workbook">The workbook.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns></returns>
        public static bool GetCdpAsBool(
            this Microsoft.Office.Interop.Excel._Workbook workbook,
            string propertyName,
            bool defaultValue = false)
        {
            object value = null;
            if (GetCDP(workbook, propertyName, ref value))
            {
                try
                {
                    // A stored value that Convert.ToBoolean cannot read, e.g. the string "yes",
                    // gives defaultValue rather than throwing.
                    return Convert.ToBoolean(value);
                }
                catch (Exception)
                {
                    return defaultValue;
                }
            }
            else
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Gets the cdp as int.
        /// </summary>
        /// <param name="workbook">The workbook.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns></returns>
        public static int GetCdpAsInt(
            this Microsoft.Office.Interop.Excel._Workbook workbook,
            string propertyName,
            int defaultValue = 0)
        {
            object value = null;
            if (GetCDP(workbook, propertyName, ref value))
            {
                try
                {
                    // Strings that are not whole numbers, or values outside the Int32 range, give
                    // defaultValue; a non-integer double such as 2.5 is rounded to even, giving 2.
                    return Convert.ToInt32(value);
                }
                catch (Exception)
                {
                    return defaultValue;
                }
            }
            else
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Gets the CDP.
        /// </summary>
        /// <param name="wb">The wb.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public static bool GetCDP(
            Microsoft.Office.Interop.Excel._Workbook wb,
            string propertyName,
            ref object value)
        {
            bool result = false;

            try
            {
                if (wb != null)
                {
                    // Any COM failure while reading the collection is swallowed and reported as
                    // not found, so callers fall back to their defaults.
                    result = GetCDP(wb.CustomDocumentProperties, propertyName, ref value);
                }
            }
            catch
            {
            }

            return result;
        }

        /// <summary>
        /// Gets the CDP.
        /// </summary>
        /// <param name="wb">The wb.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public static bool GetCDP(
            Microsoft.Office.Interop.Excel.Workbook wb,
            string propertyName,
            ref object value)
        {
            // The concrete Workbook type is cast to the _Workbook interface so this overload does
            // not call itself.
            return GetCDP((Microsoft.Office.Interop.Excel._Workbook)wb, propertyName, ref value);
        }

        /// <summary>
        /// Gets the CDP.
        /// </summary>
        /// <param name="doc">The doc.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public static bool GetCDP(
            Microsoft.Office.Interop.Word._Document doc,
            string propertyName,
            ref object value)
        {
            bool result = false;

            try
            {
                if (doc != null)
                {
                    result = GetCDP(doc.CustomDocumentProperties, propertyName, ref value);
                }
            }
            catch
            {
            }

            return result;
        }

        /// <summary>
        /// Gets the CDP.
        /// </summary>
        /// <param name="documentProperties">The document properties.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public static bool GetCDP(
            Microsoft.Office.Core.DocumentProperties documentProperties,
            string propertyName,
            ref object value)
        {
            bool result = false;
            try
            {
                if (documentProperties != null)
                {
                    // The match ignores case, and only the first matching property is used because
                    // of the break.
                    foreach (Microsoft.Office.Core.DocumentProperty item in
                        documentProperties.Cast<Microsoft.Office.Core.DocumentProperty>().Where
                            (item => item.Name.Equals(propertyName, StringComparison.OrdinalIgnoreCase)))
                    {
                        value = item.Value;
                        result = true;
                        break;
                    }
                }
            }
            catch
            {
            }
            finally
            {
                // The trace runs in finally, so the lookup is logged whether it found the value,
                // missed, or threw; value is printed as "null" when nothing was found.
                GaldalinTrace.WriteFunctionCall(5, propertyName, value == null ? "null" : value.ToString());
            }

            return result;
        }

        public static void SetCdpIfNotExist(
            Microsoft.Office.Interop.Excel._Workbook workbook,
            string propertyName,
            bool value)
        {
            // The existence check ignores case, so a property that differs only in case counts as
            // existing and is left as it is.
            if (!FindCDP(workbook, propertyName))
            {
                SetCdp(workbook, propertyName, value);
            }
        }

        public static void SetCdpIfNotExist(
            Microsoft.Office.Interop.Excel._Workbook workbook,
            string propertyName,
            int value)
        {
            if (!FindCDP(workbook, propertyName))
            {
                SetCdp(workbook, propertyName, value);
            }
        }

        public static void SetCdpIfNotExist(
            Microsoft.Office.Interop.Excel._Workbook workbook,
            string propertyName,
            string value)
        {
            if (!FindCDP(workbook, propertyName))
            {
                SetCdp(workbook, propertyName, value);
            }
        }

        public static void SetCdp(
            this Microsoft.Office.Interop.Excel._Workbook workbook,
            string propertyName,
            bool value)
        {
            // Unlike the getters, the setters do not check for null, so a null workbook throws
            // here.
            SetCdp(workbook.CustomDocumentProperties, propertyName, value);
        }

        public static void SetCdp(
            this Microsoft.Office.Interop.Excel._Workbook workbook,
            string propertyName,
            int value)
        {
            SetCdp(workbook.CustomDocumentProperties, propertyName, value);
        }

        public static void SetCdp(
            this Microsoft.Office.Interop.Excel._Workbook workbook,
            string propertyName,
            string value)
        {
            SetCdp(workbook.CustomDocumentProperties, propertyName, value);
        }

        /// <summary>
        /// Sets the CDP.
        /// </summary>
        /// <param name="properties">The properties.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="value">The value.</param>
        public static void SetCdp(
            Microsoft.Office.Core.DocumentProperties properties,
            string propertyName,
            bool value)
        {
            // Set document property of the specified name to the value
            if (FindCDP(properties, propertyName))
            {
                // Add with a name that already exists would conflict, so any existing property of
                // that name, in any case, is deleted first; properties[propertyName] must then
                // resolve the same match FindCDP made.
                properties[propertyName].Delete();
            }

            properties.Add(
                propertyName,
                false,
                Microsoft.Office.Core.MsoDocProperties.msoPropertyTypeBoolean,
                value,
                Type.Missing);
        }

        /// <summary>
        /// Sets the CDP.
        /// </summary>
        /// <param name="properties">The properties.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="value">The value.</param>
        public static void SetCdp(
            Microsoft.Office.Core.DocumentProperties properties,
            string propertyName,
            int value)
        {
            // Set document property of the specified name to the value
            if (FindCDP(properties, propertyName))
            {
                properties[propertyName].Delete();
            }

            // The int is stored as a string-typed property, not a number, so GetCdpAsInt relies on
            // Convert.ToInt32 parsing the text back, e.g. "42" gives 42.
            properties.Add(
                propertyName,
                false,
                Microsoft.Office.Core.MsoDocProperties.msoPropertyTypeString,
                value,
                Type.Missing);
        }

        /// <summary>
        /// Sets the CDP.
        /// </summary>
        /// <param name="properties">The properties.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="value">The value.</param>
        public static void SetCdp(
            Microsoft.Office.Core.DocumentProperties properties,
            string propertyName,
            string value)
        {
            // Set document property of the specified name to the value
            if (FindCDP(properties, propertyName))
            {
                properties[propertyName].Delete();
            }

            properties.Add(
                propertyName,
                false,
                Microsoft.Office.Core.MsoDocProperties.msoPropertyTypeString,
                value,
                Type.Missing);
        }

        public static object SetCDPAll(
            Microsoft.Office.Interop.Excel._Workbook WB,
            string sProperty,
            object vValue,
            int iType)
        {
            using (var timer = new FunctionTimer($"{sProperty}={vValue}"))
            {
                Microsoft.Office.Core.DocumentProperties properties = WB.CustomDocumentProperties;
                if (!FindCDP(WB, sProperty))
                {
                    if (WB.HasPassword)
                    {
                        // The workbook is unprotected only around the add, and only when
                        // HasPassword is set; if the add throws, the Protect call below is skipped
                        // and the workbook stays unprotected.
                        WB.Unprotect("NoSystem");
                        properties.Add(sProperty, false, iType, vValue);
                        WB.Protect("NoSystem");
                    }
                    else
                    {
                        properties.Add(sProperty, false, iType, vValue);
                    }
                }
                else
                {
                    // An existing property is deleted and re-added rather than assigned, so the
                    // new type in iType takes effect along with the new value; the existing branch
                    // does not unprotect the workbook.
                    properties[sProperty].Delete();
                    properties.Add(sProperty, false, iType, vValue);
                }

                return null;
            }
        }
        #endregion

        #region Methods: Private

        /// <summary>
        /// Finds the CDP.
        /// </summary>
        /// <param name="wb">The wb.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns></returns>
        private static bool FindCDP(Microsoft.Office.Interop.Excel._Workbook wb, string propertyName)
        {
            bool result = false;

            try
            {
                // Workbooks for which IsFensatiaXLA is true are reported as having no property, so
                // SetCdpIfNotExist will always try to add to them.
                if (wb != null && !GlobalFunctions.IsFensatiaXLA(wb.Name))
                {
                    result = FindCDP((Microsoft.Office.Core.DocumentProperties)wb.CustomDocumentProperties, propertyName);
                }
            }
            catch
            {
            }

            return result;
        }

        /// <summary>
        /// Finds the CDP.
        /// </summary>
        /// <param name="documentProperties">The document properties.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns></returns>
        private static bool FindCDP(Microsoft.Office.Core.DocumentProperties documentProperties, string propertyName)
        {
            bool found = false;

            try
            {
                foreach (Microsoft.Office.Core.DocumentProperty property in documentProperties)
                {
                    try
                    {
                        // Names are compared by upper-casing both sides, so "total" and "TOTAL"
                        // count as the same property; a null propertyName throws here and the
                        // catch reports not found.
                        if (property.Name.ToUpper() == propertyName.ToUpper())
                        {
                            found = true;
                            break;
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }

            return found;
        }

        public static void RemoveAllCustomPropertiesExceptVersion(Microsoft.Office.Interop.Excel._Workbook wb)
        {
            try
            {
                if (wb != null)
                {
                    RemoveAllCustomPropertiesExceptVersion((Microsoft.Office.Core.DocumentProperties)wb.CustomDocumentProperties);
                }
            }
            catch
            {
            }
        }

        public static void RemoveAllCustomPropertiesExceptVersion(Microsoft.Office.Interop.Word._Document doc)
        {
            try
            {
                if (doc != null)
                {
                    RemoveAllCustomPropertiesExceptVersion((Microsoft.Office.Core.DocumentProperties)doc.CustomDocumentProperties);
                }
            }
            catch
            {
            }
        }

        public static void RemoveAllCustomPropertiesExceptVersion(Microsoft.Office.Core.DocumentProperties docProperties)
        {
            try
            {
                // Deletes run from the last index down to 1, because the collection is 1-based and
                // each Delete shifts later items down; counting upward would skip the item after
                // each deleted one.
                for (var i = docProperties.Count; i >= 1; i--)
                {
                    // Each delete is guarded on its own so that one failing property does not stop
                    // the rest from being removed.
                    try
                    {
                        // don't delete Version as this is used to check if an upgrade has already been done
                        if (docProperties[i].Name != "Version")
                        {
                            docProperties[i].Delete();
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Gets the workbook CDP as string.
        /// </summary>
        /// <param name="workbook">The workbook.</param>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        public static string GetWorkbookCDPAsString(this Microsoft.Office.Interop.Excel._Workbook workbook, string name)
        {
            string result = string.Empty;
            try
            {
                if (workbook != null && !GlobalFunctions.IsFensatiaXLA(workbook.Name))
                {
                    var documentProperties = (Microsoft.Office.Core.DocumentProperties)workbook.CustomDocumentProperties;

                    foreach (Microsoft.Office.Core.DocumentProperty property in documentProperties)
                    {
                        try
                        {
                            // Case-insensitive match by upper-casing; a property whose name or
                            // value cannot be read is skipped and the search goes on.
                            if (Convert.ToString(property.Name).ToUpper() == name.ToUpper())
                            {
                                // Returns string.Empty when the workbook is null, excluded, or has
                                // no matching property, so a missing property cannot be told apart
                                // from an empty one.
                                result = Convert.ToString(property.Value);
                                break;
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch
            {
            }

            return result;
        }

        public static bool GetWorkbookCdpAsBool(this Microsoft.Office.Interop.Excel._Workbook workbook, string name)
        {
            try
            {
                // GetCdpAsBool already returns false on failure; this catch also covers anything
                // it throws, so the result is false whenever the property is missing or
                // unreadable.
                return InteropCDPHelper.GetCdpAsBool(workbook, name);
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion
    }
}
