using System.Xml;
using Galdalin.CommonLibrary.Logging.Aspects;

namespace Galdalin.CommonLibrary.Xml
{
    /// <summary>
    /// Contains methods that extend the XmlNode class. The target use is for the
    /// <see cref="XmlDocument"/> class.
    /// </summary>
    public static class XmlNodeExtensions
    {
        /// <summary>
        /// Gets the InnerText value from an <see cref="XmlNode"/> and safely casts it to an int value.
        /// If the InnerText value of the node cannot be cast, then the method returns the defaultValue parameter.
        /// </summary>
        /// <param name="node">
        /// An <see cref="XmlNode"/> instance to attempt to cast the node value to an int.
        /// </param>
        /// <param name="defaultValue">
        /// The value to default to, if the inner text of the <see cref="XmlNode"/> cannot be cast to an int.
        /// </param>
        /// <returns>
        /// An int value represented by the InnerText value of the <see cref="XmlNode"/>; otherwise the defaultValue.
        /// </returns>
        public static int GetInnerTextAsIntSafely(this XmlNode node, int defaultValue = 0)
        {
            try
            {
                // TryParse sets its out value to 0 on failure, so the default has to be put back
                // afterwards. For example, text "abc" with default 5 gives 5, not 0.
                var result = defaultValue;
                // A null node skips the parse and keeps defaultValue. Whitespace around digits is
                // accepted, so " 42 " gives 42; "4.2" or a value beyond the int range gives the
                // default.
                if (node != null && !int.TryParse(node.InnerText, out result))
                {
                    result = defaultValue;
                }
                return result;
            }
            catch (System.Exception e)
            {
                e.WriteToLog("CommonLibrary.Xml.XmlNodeEtensions", "Error occurred in GetInnerTextAsIntSafely.");
                throw;
            }
        }

        /// <summary>
        /// Gets the InnerText value from an <see cref="XmlNode"/>. This will handle null values for
        /// the InnerText property of the node.
        /// </summary>
        /// <param name="node">
        /// An <see cref="XmlNode"/> instance to return the InnerText value from.
        /// The Value Returned depends on the type of node you are accessing. See the Table in Treating Nodes
        /// purely as nodes///Value in XmlNode for specific Value values.
        /// </param>
        /// <param name="defaultValue">
        /// The value to default to, if the inner text of the <see cref="XmlNode"/> is null.
        /// </param>
        /// <returns>The value of the defaultValue parameter, if the InnerText is null; otherwise the InnerText of the node.</returns>
        public static string GetInnerTextAsStringSafely(this XmlNode node, string defaultValue = "")
        {
            try
            {
                // Only a null node gives the default. InnerText itself is never null, and an empty
                // element gives an empty string.
                return node == null ? defaultValue : node.InnerText;
            }
            catch (System.Exception e)
            {
                e.WriteToLog("CommonLibrary.Xml.XmlNodeEtensions", "Error occurred in GetInnerTextAsStringSafely.");
                throw;
            }
        }

        /// <summary>
        /// Sets the InnerText value for an <see cref="XmlNode"/> with an int is a null safe way.
        /// </summary>
        /// <param name="node">
        /// The <see cref="XmlNode"/> instance to set the InnerText value for.
        /// </param>
        /// <param name="value">
        /// The int value to set as the InnerText of the node.
        /// </param>
        public static void SetInnerTextSafely(this XmlNode node, int value)
        {
            try
            {
                if (node != null)
                {
                    // ToString uses the current culture, so a negative value's sign follows that
                    // culture's format.
                    node.InnerText = value.ToString();
                }
            }
            catch (System.Exception e)
            {
                e.WriteToLog("CommonLibrary.Xml.XmlNodeEtensions", "Error occurred in SetInnerTextSafely(int).");
                throw;
            }
        }

        /// <summary>
        /// Sets the InnerText value for an <see cref="XmlNode"/>.
        /// </summary>
        /// <param name="node">
        /// The <see cref="XmlNode"/> instance to set the InnerText value for.
        /// </param>
        /// <param name="value">
        /// The string value to set as the InnerText of the node.
        /// </param>
        public static void SetInnerTextSafely(this XmlNode node, string value)
        {
            try
            {
                if (node != null)
                {
                    // Setting InnerText replaces all child nodes of the element with a single text
                    // node.
                    node.InnerText = value;
                }
            }
            catch (System.Exception e)
            {
                e.WriteToLog("CommonLibrary.Xml.XmlNodeEtensions", "Error occurred in SetInnerTextSafely(string).");
                throw;
            }
        }
    }
}
