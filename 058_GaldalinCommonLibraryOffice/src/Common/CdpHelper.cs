/*
 * Reads, writes and deletes custom document properties of Office files by picking a
 * format-specific accessor from the file's extension and forwarding each call to it. The read
 * methods first check that the file exists and return null or an empty dictionary when it does
 * not. The write and delete methods pass straight through and leave a missing file to the
 * accessor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Galdalin.CommonLibrary.Office.OpenXml;

namespace Galdalin.CommonLibrary.Office.Common
{
    public class CdpHelper
    {
        /// <summary>
        /// The checks run in this order, so a name that passes the legacy test never reaches the
        /// Open XML tests; a name that matches none of them throws ArgumentException.
        /// </summary>
        private static ICdpAccessor GetCdpAccessor(string fileName)
        {
            if (FileExtensionHelper.IsLegacy(fileName))
                return new LegacyCdpAccessor();

            if (FileExtensionHelper.IsExcelOpenXml(fileName))
                return new ExcelOpenXmlCdpAccessor();

            if (FileExtensionHelper.IsWordOpenXml(fileName))
                return new WordOpenXmlCdpAccessor();

            if (FileExtensionHelper.IsPowerPointOpenXml(fileName))
                return new PowerPointOpenXmlCdpAccessor();

            throw new ArgumentException($"Unsupported file {fileName}.", nameof(fileName));
        }

        public static object GetCustomDocumentProperty(string fileName, string propertyName)
        {
            // Existence is checked first, so a missing file with an unsupported extension yields
            // null instead of the ArgumentException from GetCdpAccessor.
            return !File.Exists(fileName) ? null : GetCdpAccessor(fileName).GetCustomDocumentProperty(fileName, propertyName);
        }

        public static Dictionary<string, object> GetCustomDocumentProperties(string fileName)
        {
            return !File.Exists(fileName) ? new Dictionary<string, object>() : GetCdpAccessor(fileName).GetCustomDocumentProperties(fileName);
        }

        public static void SetCustomDocumentProperty(string fileName, string propertyName, object propertyValue)
        {
            GetCdpAccessor(fileName).SetCustomDocumentProperty(fileName, propertyName, propertyValue);
        }

        public static void SetCustomDocumentProperties(string fileName, Dictionary<string, object> properties)
        {
            GetCdpAccessor(fileName).SetCustomDocumentProperties(fileName, properties);
        }

        public static void DeleteCustomDocumentProperty(string fileName, string propertyName)
        {
            GetCdpAccessor(fileName).DeleteCustomDocumentProperty(fileName, propertyName);
        }

        public static void DeleteCustomDocumentProperties(string fileName, string[] propertyNames)
        {
            GetCdpAccessor(fileName).DeleteCustomDocumentProperties(fileName, propertyNames);
        }
    }
}
