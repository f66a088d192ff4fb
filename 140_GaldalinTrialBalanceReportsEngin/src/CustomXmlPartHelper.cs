/*
 * Finds and deletes custom XML parts in an Excel workbook through the COM interop object model,
 * picking a part by the name of its document's root element. The Workbook lookup passes the
 * workbook's CustomXMLParts collection to the collection lookup, and the delete method uses the
 * Workbook lookup to find its target. Each method traces any exception and rethrows it, so callers
 * still see the failure.
 */
namespace Galdalin.TrialBalance.Reports.Engine.Excel.COM
{
    using Microsoft.Office.Core;
    using Microsoft.Office.Interop.Excel;
    using Galdalin.CommonLibrary.Tracing;
    using System;

    public static class CustomXmlPartHelper
    {
        /// <summary>
        /// A null workBook yields null rather than an exception.
        /// </summary>
        public static CustomXMLPart GetCustomXmlPart(Workbook workBook, string rootElementName)
        {
            try
            {
                if (workBook != null)
                {
                    return GetCustomXmlPart(workBook.CustomXMLParts, rootElementName);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
            return null;
        }

        /// <summary>
        /// The XPath is built by prefixing a slash, so rootElementName "Report" becomes "/Report",
        /// which matches only the document's root element. A null collection or no match yields
        /// null.
        /// </summary>
        public static CustomXMLPart GetCustomXmlPart(CustomXMLParts customXmlParts, string rootElementName)
        {
            try
            {
                if (customXmlParts != null)
                {
                    foreach (CustomXMLPart part in customXmlParts)
                    {
                        // Returns the first part whose document has a root element named rootElementName,
                        // so if several parts match, the later ones are never returned.
                        if (part.SelectSingleNode("/" + rootElementName) != null)
                        {
                            return part;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
            return null;
        }

        /// <summary>
        /// Removes at most one part, the first match, so further parts with the same root name stay
        /// in the workbook.
        /// </summary>
        public static void DeleteCustomXmlPart(Workbook workBook, string rootElementName)
        {
            try
            {
                if (workBook != null)
                {
                    CustomXMLPart customXmlPart = GetCustomXmlPart(workBook, rootElementName);
                    // A missing part is not an error; nothing is deleted.
                    if (customXmlPart != null)
                    {
                        customXmlPart.Delete();
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }
    }
}
