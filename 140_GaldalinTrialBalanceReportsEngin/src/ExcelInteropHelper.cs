using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.Xml.Linq;
using System.Xml.XPath;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.Reports.Engagement;
using Galdalin.TrialBalance.Reports.Interfaces;
using Galdalin.TrialBalance.Reports.CommonLibrary;
using Galdalin.TrialBalance.Reports.Resources;

namespace Galdalin.TrialBalance.Reports.Engine.Excel.COM
{
    using Excel = Microsoft.Office.Interop.Excel;

    /// <summary>
    /// Contains methods for Excel Workbook Creation/Updation
    /// </summary>
    public static class ExcelInteropHelper
    {
        #region Extension Methods

        /// <summary>
        /// Checks if cells have been merged by evaluating the Range Item[1,1].mergecells property
        /// </summary>
        /// <param name="r">Excel Range object</param>
        /// <returns>true: cells are merged/false: cells are not merged</returns>
        public static bool IsMergeCellsSafely(this Excel.Range r)
        {
            // The range is dereferenced below, so a null is rejected up front instead of failing
            // inside the COM call.
            if (r == null)
                throw new ArgumentNullException("r");
            // Excel returns DBNull for MergeCells when the range mixes merged and unmerged cells;
            // that mixed case is reported as merged.
            if (r.MergeCells != DBNull.Value)
                return r.MergeCells;
            return true;
        }

        #region Custom Document Properties

        /// <summary>
        /// Gets the Excel workbooks custom document property identified by name.
        /// </summary>
        /// <param name="wbDoc">Excel Workbook object</param>
        /// <param name="propertyName">Value of corresponding property string/DateTime/Decimal/Boolean</param>
        /// <returns>returns custom document properties.</returns>
        public static object GetCDP(Excel.Workbook wbDoc, string propertyName)
        {
            try
            {
                object cDPvalue = null;

                //Get the customproperties of the workbook
                dynamic customDocumentProperties = wbDoc.CustomDocumentProperties;

                //loop and find the given property by its name
                foreach (dynamic cdp in customDocumentProperties)
                {
                    // Each item is cast so that Name and Value can be read through the Office Core
                    // interface. An item that fails the cast throws, and the error is traced and
                    // rethrown.
                    Microsoft.Office.Core.DocumentProperty docProp = (Microsoft.Office.Core.DocumentProperty)cdp;
                    // The first property whose name matches wins. When nothing matches, null is
                    // returned, so a property that exists but holds no value looks the same as a
                    // missing one.
                    if (propertyName.IsStringEqual(docProp.Name))
                    {
                        cDPvalue = docProp.Value;
                        break;
                    }
                }
                //return the property
                return cDPvalue;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Sets the Excel workbooks custom document property identified by name with the specified value.        
        /// </summary>
        /// <param name="wbDoc">Excel Workbook object</param>
        /// <param name="propertyName">Value of corresponding property string/DateTime/Decimal/Boolean</param>
        /// <param name="proptype">Enumeration for Document Property Type</param>
        /// <param name="value">Value</param>
        public static void SetCDP(Excel.Workbook wbDoc, string propertyName, Microsoft.Office.Core.MsoDocProperties proptype, object value)
        {
            try
            {
                //Get the customproperties of the workbook
                Microsoft.Office.Core.DocumentProperties customDocumentProperties = wbDoc.CustomDocumentProperties;

                //If the cdp already exists mark it for deletion
                if (GetCDP(wbDoc, propertyName) != null)
                    customDocumentProperties[propertyName].Delete();

                //Reset the value
                customDocumentProperties.Add(propertyName, false, proptype, value, Type.Missing);

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        #endregion

        #region Version information

        /// <summary>
        /// Gets the xml version from the definition XML for the report.
        /// </summary>
        public static void SetVersionInfo(XElement reportParamElement, XElement definitionXML)
        {
            try
            {
                //Copy the version information from definition.xml file to newly created report parameter xml element in the parameter sheet of workbook.
                if (reportParamElement.Attribute(XName.Get("version")) == null)
                {
                    // This throws when the definition has no version attribute, and the parameter
                    // element is then left unchanged.
                    reportParamElement.SetAttributeValue(XName.Get("version"), definitionXML.Attribute(XName.Get("version")).Value);
                }
                else
                {
                    // An existing attribute is overwritten, so the parameter element always ends
                    // up carrying the definition's version.
                    reportParamElement.Attribute(XName.Get("version")).Value = definitionXML.Attribute(XName.Get("version")).Value;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        #endregion Version information
        #region Sheet handling

        /// <summary>
        /// returns the cover sheet object from the given workbook object
        /// </summary>
        /// <param name="workBook">Excel Workbook object</param>
        /// <returns>Excel worksheet object</returns>
        public static Excel._Worksheet GetParameterSheet(Excel._Workbook workBook)
        {
            Excel._Worksheet parameterSheet;
            try
            {
                //get the parameter sheet
                parameterSheet = workBook.Sheets[ResourceHelper.GetString("ParameterSheetName")] as Excel._Worksheet;

                //return the parameter sheet we got from above.
                return parameterSheet;
            }
            catch (Exception)
            {
                // A missing sheet makes the Sheets indexer throw; callers get null instead and
                // must check for it.
                return null;
            }
        }

        #endregion
        #endregion
    }
}
