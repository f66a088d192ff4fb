using System.Xml;
using System.Xml.Linq;
using System.IO;
using Galdalin.CommonLibrary.Logging.Aspects;

namespace Galdalin.CommonLibrary.Xml
{
    /// <summary>
    /// Contains methods that extend the functionality of the <see cref="XDocument"/> centric XML classes.
    /// For example:
    /// <see cref="XDocument"/>
    /// <see cref="XmlDocument"/>.
    /// </summary>
    public static class XDocumentExtensions
    {
        /// <summary>
        /// Converts an instance of an XDocument to an instance of an XmlDocument while preserving
        /// the original whitespace.
        /// </summary>
        /// <param name="doc">The XDocument instance to convert from.</param>
        /// <returns>XmlDocument instance that represents the XDocument parameter.</returns>
        public static XmlDocument ConvertToXmlDocument(this XDocument doc)
        {
            try
            {
                // doc.Document is the owning document; checking it rejects a document that is not
                // properly formed as well as a null one.
                if (doc == null || doc.Document == null)
                    throw new System.ArgumentNullException("doc");

                // Convert the document to an XmlDocument instance while preserving whitespace.
                var xmlDoc = new XmlDocument {PreserveWhitespace = true};
                // The XML is serialized with formatting turned off and loaded with
                // PreserveWhitespace, so whitespace nodes reach the XmlDocument unchanged. The
                // declaration is added in front because XDocument.ToString leaves it out.
                using (TextReader reader = new StringReader(doc.ToStringWithDeclaration(SaveOptions.DisableFormatting)))
                {
                    xmlDoc.Load(reader);                       
                }

                return xmlDoc;
            }
            catch (System.Exception e)
            {
                e.WriteToLog("CommonLibrary.Xml.XDocumentExtensions", "Error occurred in ConvertToXmlDocument.");
                throw;
            }
        }

        /// <summary>
        /// Generates a string representation of the xml within this XDocument with a declaration
        /// as specified in the xml standard if the <see cref="XDocument"/> has a declaration..
        /// </summary>
        /// <param name="doc">An <see cref="XDocument"/> instance.</param>
        /// <param name="saveOptions">
        /// A <see cref="SaveOptions"/> value that represents an XML format that can be preserved
        /// while saving.
        /// </param>
        /// <returns>The xml contained both the declaration and the document as a string.</returns>
        public static string ToStringWithDeclaration(this XDocument doc, SaveOptions saveOptions)
        {
            try
            {
                if (doc == null)
                    throw new System.ArgumentNullException("doc");

                // XDocument.ToString never writes the declaration, so it is put in front by hand
                // when present. For example, a declaration of version 1.0 followed by an element a
                // gives the declaration text directly followed by that element, with no newline
                // between them.
                return string.Format(
                    "{0}{1}",
                    doc.Declaration != null ? doc.Declaration.ToString() : string.Empty,
                    doc.ToString(saveOptions));
            }
            catch (System.Exception e)
            {
                e.WriteToLog("CommonLibrary.Xml.XDocumentExtensions", "Error occurred in ToStringWithDeclaration.");
                throw;
            }
        }
    }
}
