/*
 * Reads, writes and deletes custom document properties of PowerPoint files through the Open XML
 * SDK. Each method opens the file through the helper and keeps it open for the whole operation:
 * read-only for reads, writable for writes and deletes. It passes the document's custom properties
 * part to an inherited method that does the property work. Reads and deletes pass a null document
 * or part straight on. Writes first add a part with an empty Properties root when the file has
 * none.
 */
using System.Collections.Generic;
using PostSharp;
using PostSharp.Aspects;
using DocumentFormat.OpenXml.CustomProperties;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Presentation;

namespace Galdalin.CommonLibrary.Office.OpenXml
{
    [Log]
    [MethodExceptionLog]
    internal class PowerPointOpenXmlCdpAccessor : OpenXmlCdpAccessor
    {
        /// <summary>
        /// The file is opened read-only; if the custom properties part is null, or the file is no
        /// package and opens as null, the base accessor decides what is returned.
        /// </summary>
        public override object GetCustomDocumentProperty(string fileName, string propertyName)
        {
            using (var doc = OpenXmlHelper.PowerPointOpenAndRepairIfNeeded(fileName, false))
            {
                return this.GetPropertyInCustomPropertiesPart(doc?.CustomFilePropertiesPart, propertyName);
            }
        }

        public override Dictionary<string, object> GetCustomDocumentProperties(string fileName)
        {
            // All properties are collected during a single open of the file rather than one open
            // per property.
            using (var doc = OpenXmlHelper.PowerPointOpenAndRepairIfNeeded(fileName, false))
            {
                return this.GetPropertiesInCustomPropertiesPart(doc?.CustomFilePropertiesPart);
            }
        }

        public override void SetCustomDocumentProperty(string fileName, string propertyName, object propertyValue)
        {
            using (var doc = OpenXmlHelper.PowerPointOpenAndRepairIfNeeded(fileName, true))
            {
                CustomFilePropertiesPart cfpPart = doc.CustomFilePropertiesPart;
                if (cfpPart == null)
                {
                    // A newly added part has no root element. An empty Properties element is set
                    // before any property is written into it.
                    cfpPart = doc.AddCustomFilePropertiesPart();
                    cfpPart.Properties = new DocumentFormat.OpenXml.CustomProperties.Properties();
                }
                this.SetPropertyInCustomPropertiesPart(cfpPart, propertyName, propertyValue);
            }
        }

        public override void SetCustomDocumentProperties(string fileName, Dictionary<string, object> properties)
        {
            using (var doc = OpenXmlHelper.PowerPointOpenAndRepairIfNeeded(fileName, true))
            {
                // The part is created at most once, before the loop, so every pair goes into the
                // same part. An empty dictionary still adds an empty part when none existed.
                if (doc.CustomFilePropertiesPart == null)
                {
                    doc.AddCustomFilePropertiesPart().Properties = new DocumentFormat.OpenXml.CustomProperties.Properties();
                }

                foreach (KeyValuePair<string, object> prop in properties)
                {
                    // The part is read from the document again on each pass. After the add above,
                    // this returns the part that was just created.
                    this.SetPropertyInCustomPropertiesPart(doc.CustomFilePropertiesPart, prop.Key, prop.Value);
                }
            }
        }

        public override void DeleteCustomDocumentProperty(string fileName, string propertyName)
        {
            using (var doc = OpenXmlHelper.PowerPointOpenAndRepairIfNeeded(fileName, true))
            {
                // The part may be null here when the document has no custom properties or the file
                // is no package; that case is handled by the base accessor.
                this.DeletePropertyInCustomPropertiesPart(doc?.CustomFilePropertiesPart, propertyName);
            }
        }

        public override void DeleteCustomDocumentProperties(string fileName, string[] propertyNames)
        {
            using (var doc = OpenXmlHelper.PowerPointOpenAndRepairIfNeeded(fileName, true))
            {
                // Every name is deleted during one writable open of the file. An empty array opens
                // the file but deletes nothing.
                foreach (string propName in propertyNames)
                {
                    this.DeletePropertyInCustomPropertiesPart(doc?.CustomFilePropertiesPart, propName);
                }
            }
        }
    }
}
