/*
 * Finds and deletes a workbook's custom XML part by the name of an element it contains. The two
 * wrapper overloads return null for a null document or workbook part. Otherwise they pass the
 * workbook's custom XML parts to the enumerable overload, which opens each part's XML to look for
 * the element. Deletion reuses that search and removes the part it finds.
 */
namespace Galdalin.TrialBalance.Reports.Engine.Excel
{
    using System.Collections.Generic;
    using System.Collections;
    using System.Xml;
    using DocumentFormat.OpenXml.Packaging;
    using PostSharp.Patterns.Diagnostics;
    using Galdalin.CommonLibrary.Tracing;

    public static class CustomXmlPartHelper
    {
        public static CustomXmlPart GetCustomXmlPart(SpreadsheetDocument openSpreadsheetDoc, string rootElementName)
        {
            if (openSpreadsheetDoc == null)
            {
                return null;
            }

            return GetCustomXmlPart(openSpreadsheetDoc.WorkbookPart, rootElementName);
        }

        public static CustomXmlPart GetCustomXmlPart(WorkbookPart wbPart, string rootElementName)
        {
            if (wbPart == null)
            {
                return null;
            }

            return GetCustomXmlPart(wbPart.CustomXmlParts, rootElementName);
        }

        /// <summary>
        /// Parts are checked in enumeration order, and the first one containing an element named
        /// rootElementName is returned. On a fresh reader that element may be the root or any
        /// element below it.
        /// </summary>
        public static CustomXmlPart GetCustomXmlPart(IEnumerable<CustomXmlPart> customXmlParts, string rootElementName)
        {
            if (customXmlParts != null)
            {
                foreach (CustomXmlPart customXml in customXmlParts)
                {
                    // Disposing the reader closes the part's stream on every iteration, including
                    // the one that returns a match.
                    using (XmlTextReader reader = new XmlTextReader(customXml.GetStream()))
                    {
                        // A DTD in the part is skipped while scanning, not processed.
                        reader.DtdProcessing = DtdProcessing.Ignore;
                        if (reader.ReadToDescendant(rootElementName))
                        {
                            return customXml;
                        }
                    }
                }
            }
            // Reached when customXmlParts is null or when no part contains the element.
            return null;
        }

        /// <summary>
        /// Does nothing when wbPart is null or no part matches. When several parts contain the
        /// element, only the first one found is deleted.
        /// </summary>
        public static void DeleteCustomXmlPart(WorkbookPart wbPart, string rootElementName)
        {
            if (wbPart != null)
            {
                //get the xml part
                CustomXmlPart partToDelete = GetCustomXmlPart(wbPart.CustomXmlParts, rootElementName);
                if (partToDelete != null)
                {
                    using (new FunctionTimer("Deleting...", null))
                    {
                        //then delete it
                        wbPart.DeletePart(partToDelete);
                    }
                }
            }
        }
    }
}
