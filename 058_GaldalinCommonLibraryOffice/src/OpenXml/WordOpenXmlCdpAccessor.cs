/*
 * Reads, writes and deletes custom document properties of Word files through the Open XML SDK.
 * Each method opens the file through the helper for the whole operation: read-only for reads,
 * writable otherwise. It hands the custom properties part to an inherited method that does the
 * property work. A missing part is passed as null on reads and deletes, and is added on writes.
 */
using System.Collections.Generic;
using PostSharp;
using PostSharp.Aspects;
using DocumentFormat.OpenXml.CustomProperties;
using DocumentFormat.OpenXml.Packaging;

namespace Galdalin.CommonLibrary.Office.OpenXml
{
    [Log]
    [MethodExceptionLog]
    internal class WordOpenXmlCdpAccessor : OpenXmlCdpAccessor
    {
        public override object GetCustomDocumentProperty(string fileName, string propertyName)
        {
            using (var doc = OpenXmlHelper.WordOpenAndRepairIfNeeded(fileName, false))
            {
                // The null-conditional passes a null part when the helper returns no document, so
                // the inherited method decides the result.
                return this.GetPropertyInCustomPropertiesPart(doc?.CustomFilePropertiesPart, propertyName);
            }
        }

        public override Dictionary<string, object> GetCustomDocumentProperties(string fileName)
        {
            using (var doc = OpenXmlHelper.WordOpenAndRepairIfNeeded(fileName, false))
            {
                return this.GetPropertiesInCustomPropertiesPart(doc?.CustomFilePropertiesPart);
            }
        }

        public override void SetCustomDocumentProperty(string fileName, string propertyName, object propertyValue)
        {
            using (var doc = OpenXmlHelper.WordOpenAndRepairIfNeeded(fileName, true))
            {
                // When the file has no part, one is added and passed on as it is, without a
                // Properties root being set here.
                CustomFilePropertiesPart cfpPart = doc.CustomFilePropertiesPart ?? doc.AddCustomFilePropertiesPart();
                this.SetPropertyInCustomPropertiesPart(cfpPart, propertyName, propertyValue);
            }
        }

        public override void SetCustomDocumentProperties(string fileName, Dictionary<string, object> properties)
        {
            using (var doc = OpenXmlHelper.WordOpenAndRepairIfNeeded(fileName, true))
            {
                // The part is added, with an empty Properties root, only when missing. Every pair
                // in the loop is then written into that one part, and an empty dictionary still
                // leaves an empty part behind.
                if (doc.CustomFilePropertiesPart == null)
                {
                    doc.AddCustomFilePropertiesPart().Properties = new DocumentFormat.OpenXml.CustomProperties.Properties();
                }

                foreach (KeyValuePair<string, object> prop in properties)
                {
                    this.SetPropertyInCustomPropertiesPart(doc.CustomFilePropertiesPart, prop.Key, prop.Value);
                }
            }
        }

        public override void DeleteCustomDocumentProperty(string fileName, string propertyName)
        {
            using (var doc = OpenXmlHelper.WordOpenAndRepairIfNeeded(fileName, true))
            {
                this.DeletePropertyInCustomPropertiesPart(doc?.CustomFilePropertiesPart, propertyName);
            }
        }

        public override void DeleteCustomDocumentProperties(string fileName, string[] propertyNames)
        {
            // A single writable open covers every name in propertyNames. An empty array opens the
            // file but changes nothing.
            using (var doc = OpenXmlHelper.WordOpenAndRepairIfNeeded(fileName, true))
            {
                foreach (string propName in propertyNames)
                {
                    // The part may be null when the document has no custom properties or the file
                    // is no package; that case is handled by the base accessor.
                    this.DeletePropertyInCustomPropertiesPart(doc?.CustomFilePropertiesPart, propName);
                }
            }
        }
    }
}
