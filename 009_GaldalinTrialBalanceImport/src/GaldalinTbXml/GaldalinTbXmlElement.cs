/*
 * Base for the typed wrappers over trial balance XML elements. The constructor passes the source
 * element to XElement's copy constructor, so cleaning edits change this copy rather than the
 * caller's tree. Subclasses read child text through the XPath helpers, where a missing child reads
 * as an empty string. They call the protected cleaning methods to rewrite child values in place,
 * and should do so before reading those values.
 */
using System;
using System.Xml.Linq;
using System.Xml.XPath;
using Galdalin.TrialBalance.Import.GaldalinTbXml;
using Galdalin.TrialBalance.Import;

namespace Galdalin.TrialBalance.Import.GaldalinTbXml
{
    /// <summary>
    /// Wrapper for XElement with convenience functions for the GALDALIN import function
    /// </summary>
    public abstract class GaldalinTbXmlElement : XElement, IGaldalinTbXmlElement
    {
        private bool _cleaned;

        protected GaldalinTbXmlElement(XElement element)
            : base(element)
        {
        }

        public GaldalinTbElementType ElementType
        {
            get
            {
                // Matches the local name against the enum case-insensitively, so an element named
                // uadjbl yields Uadjbl; any unrecognized name yields Undefined.
                var type = GetNodeType(Name.LocalName);
                return type;
            }
        }

        public string InnerText
        {
            get
            {
                // XElement.Value concatenates all descendant text; setting it replaces every child
                // node with a single text node.
                return Value;
            }

            set
            {
                Value = value;
            }
        }

        public string SelectSingleNodeInnerText(string xpath)
        {
            var element = SelectSingleNode(xpath);
            // A missing node gives an empty string, never null, which lets callers test the result
            // with IsNullOrEmpty.
            return element != null ? element.Value : string.Empty;
        }

        public XElement SelectSingleNode(string xpath)
        {
            var element = this.XPathSelectElement(xpath);

            return element;
        }

        private GaldalinTbElementType GetNodeType(string name)
        {
            GaldalinTbElementType tbType;
            var type = Enum.TryParse(name, true, out tbType) ? tbType : GaldalinTbElementType.Undefined;

            return type;
        }

        protected void UnderScoreInvalidAccNum(string xpath)
        {
            Clean(xpath, BL.InvalidCharacters.UnderScoreInvalidAccNum);
        }

        protected void UnderScoreInvalidAccDesc(string xpath)
        {
            Clean(xpath, BL.InvalidCharacters.UnderScoreInvalidAccDesc);
        }

        protected void UnderScoreInvalidGroupCode(string xpath)
        {
            Clean(xpath, BL.InvalidCharacters.UnderScoreInvalidGroupCode);
        }

        /// <summary>
        /// Applies cleanFunction to the first element the xpath matches and writes the result back
        /// only when the text actually changed; when nothing matches, the call does nothing.
        /// </summary>
        private void Clean(string xpath, System.Func<string, string> cleanFunction)
        {
            var element = this.XPathSelectElement(xpath);
            if (element != null)
            {
                var originalValue = element.Value;
                var newValue = cleanFunction(originalValue);

                if (originalValue != newValue)
                {
                    element.Value = newValue;
                    _cleaned = true;
                }
            }
        }
    }
}
