/*
 * Reads, writes and deletes the custom document properties of a spreadsheet file. Each public
 * method opens the workbook package in a using block and hands its custom properties part to the
 * shared helpers of the base class. Reads open the package with false as the second argument,
 * while writes and deletes use true. Writes add the custom properties part, with an empty root,
 * when the file has none. Reads and deletes pass a missing part through as null.
 */
using System.Collections.Generic;
using DocumentFormat.OpenXml.Packaging;

namespace Galdalin.CommonLibrary.Office.OpenXml
{
    /// <summary>
    /// Excel文件自定义文档属性访问器
    /// </summary>
    internal class ExcelOpenXmlCdpAccessor : OpenXmlCdpAccessor
    {
        #region ICdpAccessor实现

        /// <summary>
        /// 获取自定义文档属性
        /// </summary>
        public override object GetCustomDocumentProperty(string fileName, string propertyName)
        {
            using (var spreadsheetDocument = OpenXmlHelper.ExcelOpenAndRepairIfNeeded(fileName, false))
            {
                // A missing part gives null, the same result as an absent property name; a found
                // value comes back as its text.
                return GetPropertyInCustomPropertiesPart(spreadsheetDocument?.CustomFilePropertiesPart, propertyName);
            }
        }

        /// <summary>
        /// 获取所有自定义文档属性
        /// </summary>
        public override Dictionary<string, object> GetCustomDocumentProperties(string fileName)
        {
            using (var spreadsheetDocument = OpenXmlHelper.ExcelOpenAndRepairIfNeeded(fileName, false))
            {
                // Returns an empty dictionary when the file has no custom properties part.
                return GetPropertiesInCustomPropertiesPart(spreadsheetDocument?.CustomFilePropertiesPart);
            }
        }

        /// <summary>
        /// 设置自定义文档属性
        /// </summary>
        public override void SetCustomDocumentProperty(string fileName, string propertyName, object propertyValue)
        {
            using (var spreadsheetDocument = OpenXmlHelper.ExcelOpenAndRepairIfNeeded(fileName, true))
            {
                // 获取或创建CustomFilePropertiesPart
                var customFilePropertiesPart = spreadsheetDocument.CustomFilePropertiesPart;

                // A workbook without custom properties has no such part yet, so it is added with
                // an empty root for the helper to append into.
                if (customFilePropertiesPart == null)
                {
                    customFilePropertiesPart = spreadsheetDocument.AddCustomFilePropertiesPart();
                    customFilePropertiesPart.Properties = new DocumentFormat.OpenXml.CustomProperties.Properties();
                }

                SetPropertyInCustomPropertiesPart(customFilePropertiesPart, propertyName, propertyValue);
            }
        }

        /// <summary>
        /// 批量设置自定义文档属性
        /// </summary>
        public override void SetCustomDocumentProperties(string fileName, Dictionary<string, object> properties)
        {
            using (var spreadsheetDocument = OpenXmlHelper.ExcelOpenAndRepairIfNeeded(fileName, true))
            {
                // 确保CustomFilePropertiesPart存在
                if (spreadsheetDocument.CustomFilePropertiesPart == null)
                {
                    var customFilePropertiesPart = spreadsheetDocument.AddCustomFilePropertiesPart();
                    customFilePropertiesPart.Properties = new DocumentFormat.OpenXml.CustomProperties.Properties();
                }

                // Each entry goes through the single-property helper, so each one replaces any
                // same-named property, renumbers all ids and saves the root. An empty dictionary
                // only makes sure the part exists.
                foreach (var property in properties)
                {
                    SetPropertyInCustomPropertiesPart(spreadsheetDocument.CustomFilePropertiesPart, property.Key, property.Value);
                }
            }
        }

        /// <summary>
        /// 删除自定义文档属性
        /// </summary>
        public override void DeleteCustomDocumentProperty(string fileName, string propertyName)
        {
            using (var spreadsheetDocument = OpenXmlHelper.ExcelOpenAndRepairIfNeeded(fileName, true))
            {
                // A missing properties part, or a file that is no package, is passed through as
                // null and the delete does nothing.
                DeletePropertyInCustomPropertiesPart(spreadsheetDocument?.CustomFilePropertiesPart, propertyName);
            }
        }

        /// <summary>
        /// 批量删除自定义文档属性
        /// </summary>
        public override void DeleteCustomDocumentProperties(string fileName, string[] propertyNames)
        {
            using (var spreadsheetDocument = OpenXmlHelper.ExcelOpenAndRepairIfNeeded(fileName, true))
            {
                // Names are removed one at a time, and a name that is absent is skipped without
                // error while the rest still run.
                foreach (var propertyName in propertyNames)
                {
                    DeletePropertyInCustomPropertiesPart(spreadsheetDocument?.CustomFilePropertiesPart, propertyName);
                }
            }
        }

        #endregion
    }
}
