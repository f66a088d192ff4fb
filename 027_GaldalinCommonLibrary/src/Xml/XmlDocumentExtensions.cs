using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.IO;
using Galdalin.CommonLibrary.Logging.Aspects;

namespace Galdalin.CommonLibrary.Xml
{
    /// <summary>
    /// Contains methods that extend the functionality of the <see cref="XmlDocument"/> centric XML classes.
    /// For example:
    /// <see cref="XDocument"/>
    /// <see cref="XmlDocument"/>.
    /// </summary>
    public static class XmlDocumentExtensions
    {
        /// <summary>
        /// Converts an instance of an XmlDocument to an instance of an XDocument.
        /// </summary>
        /// <param name="document">The XmlDocument instance to convert from.</param>
        /// <returns>XDocument instance that represents the XmlDocument parameter.</returns>
        public static XDocument ConvertToXDocument(this XmlDocument document)
        {
            try
            {
                if (document == null)
                    throw new System.ArgumentNullException("document");

                // Convert the document to an XDocument instance while preserving whitespace.
                using (TextReader reader = new StringReader(document.OuterXml))
                {
                    // OuterXml includes any declaration, and PreserveWhitespace keeps whitespace
                    // text nodes, so the result matches the source node for node.
                    return XDocument.Load(reader, LoadOptions.PreserveWhitespace);
                }
            }
            catch (System.Exception e)
            {
                e.WriteToLog("CommonLibrary.Xml.XmlDocumentExtensions", "Error occurred in ConvertToXDocument.");
                throw;
            }
        }

        /// <summary>
        /// Gets the text for a specific node in xml and attempts to cast it to an int.
        /// If the cast fails returns the default value.
        /// </summary>
        /// <param name="document">An <see cref="XmlDocument"/> instance.</param>
        /// <param name="nodeName">A complex node path to the node to get the inner text for.</param>
        /// <param name="defaultValue">The default value to return if the cast to int fails.</param>
        /// <returns>Node inner text as an int or the default value.</returns>
        public static int GetNodeInnerTextAsIntSafely(this XmlDocument document, string nodeName, int defaultValue = 0)
        {
            try
            {
                // A null document gives the default, but an XPath that matches nothing also gives
                // the default, because SelectSingleNode returns null and the node extension
                // handles null. An invalid XPath still throws.
                return document == null ? defaultValue : document.SelectSingleNode(nodeName).GetInnerTextAsIntSafely(defaultValue);
            }
            catch (System.Exception e)
            {
                e.WriteToLog("CommonLibrary.Xml.XmlDocumentExtensions", "Error occurred in GetNodeInnerTextAsIntSafely.");
                throw;
            }
        }

        /// <summary>
        /// Gets the text for a specific node in xml and returns it with nulls handled.
        /// If the node value is null, returns the default value.
        /// </summary>
        /// <param name="document">An <see cref="XmlDocument"/> instance.</param>
        /// <param name="nodeName">A complex node path to the node to get the inner text for.</param>
        /// <param name="defaultValue">The default value to return if the node value is null.</param>
        /// <returns>Node inner text as string or the default value.</returns>
        public static string GetNodeInnerTextAsStringSafely(this XmlDocument document, string nodeName, string defaultValue = "")
        {
            try
            {
                // A missing node gives defaultValue; an empty element gives an empty string, not
                // the default.
                return document == null ? defaultValue : document.SelectSingleNode(nodeName).GetInnerTextAsStringSafely(defaultValue);
            }
            catch (System.Exception e)
            {
                e.WriteToLog("CommonLibrary.Xml.XmlDocumentExtensions", "Error occurred in GetNodeInnerTextAsStringSafely.");
                throw;
            }
        }

        /// <summary>
        /// Sets the text for a specific node in xml.
        /// </summary>
        /// <param name="document">An <see cref="XmlDocument"/> instance.</param>
        /// <param name="nodeName">A complex node path to the node to get the inner text for.</param>
        /// <param name="value">The value to set the node inner text to.</param>
        public static void SetNodeInnerTextSafely(this XmlDocument document, string nodeName, int value)
        {
            try
            {
                if (document != null)
                {
                    // A node that does not exist is silently ignored; nothing is created.
                    document.SelectSingleNode(nodeName).SetInnerTextSafely(value);
                }
            }
            catch (System.Exception e)
            {
                e.WriteToLog("CommonLibrary.Xml.XmlDocumentExtensions", "Error occurred in SetNodeInnerTextSafely.");
                throw;
            }
        }

        /// <summary>
        /// Sets the text for a specific node in xml.
        /// </summary>
        /// <param name="document">An <see cref="XmlDocument"/> instance.</param>
        /// <param name="nodeName">A complex node path to the node to get the inner text for.</param>
        /// <param name="value">The value to set the node inner text to.</param>
        public static void SetNodeInnerTextSafely(this XmlDocument document, string nodeName, string value)
        {
            try
            {
                if (document != null)
                {
                    // As with the int overload, a missing node means no write and no error.
                    document.SelectSingleNode(nodeName).SetInnerTextSafely(value);
                }
            }
            catch (System.Exception e)
            {
                e.WriteToLog("CommonLibrary.Xml.XmlDocumentExtensions", "Error occurred in SetNodeInnerTextSafely.");
                throw;
            }
        }

        /// <summary>
        /// Gets the Xml delcaration for the <see cref="XmlDocument"/>.
        /// </summary>
        /// <param name="document">An <see cref="XmlDocument"/> instance.</param>
        /// <returns>An <see cref="XmlDeclaration"/> if one is declared in the document, otherwise null.</returns>
        public static XmlDeclaration GetXmlDeclaration(this XmlDocument document)
        {
            try
            {
                // Only a declaration that is a direct child of the document counts; null is
                // returned when there is none.
                return document == null ? null : document.ChildNodes.OfType<XmlDeclaration>().FirstOrDefault();
            }
            catch (System.Exception e)
            {
                e.WriteToLog("CommonLibrary.Xml.XmlDocumentExtensions", "Error occurred in GetXmlDeclaration.");
                throw;
            }
        }
    }
}
