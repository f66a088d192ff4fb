/*
 * Holds helpers that rewrite an XPath-selected element's text with InvalidCharacters cleaning
 * functions. They record whether any text actually changed. Clean on a document reports that flag,
 * or false when the document is null.
 */
using System.Xml.Linq;
using System.Xml.XPath;

using Galdalin.TrialBalance.BL;

namespace Galdalin.TrialBalance.Import.GaldalinTbXml
{
    using PostSharp.Patterns.Diagnostics;

    [NonLogged]
    public class InvalidCharacterCleaner2
    {
        /// <summary>
        /// This class sets the flag only to true and never resets it, so once any cleaning changes
        /// text it stays set for the instance.
        /// </summary>
        bool _isUnderScoreApplied;


        public bool Clean(GaldalinTbXmlDocument doc)
        {
            if (doc == null) return false;

            return _isUnderScoreApplied;
        }

        void UnderScoreInvalidAccNum(XElement element, string xpath)
        {
            Clean(element, xpath, InvalidCharacters.UnderScoreInvalidAccNum);
        }

        void UnderScoreInvalidAccDesc(XElement element, string xpath)
        {
            Clean(element, xpath, InvalidCharacters.UnderScoreInvalidAccDesc);
        }

        void UnderScoreInvalidGroupCode(XElement element, string xpath)
        {
            Clean(element, xpath, InvalidCharacters.UnderScoreInvalidGroupCode);
        }

        /// <summary>
        /// Selects the first element matching xpath relative to element; when none matches, nothing
        /// changes.
        /// </summary>
        void Clean(XElement element, string xpath, System.Func<string, string> cleanFunction)
        {
            var elementToClean = element.XPathSelectElement(xpath);
            if (elementToClean != null)
            {
                var oldRecord = elementToClean.Value;
                var cleanRecord = cleanFunction(oldRecord);
                // The element is written and the flag set only when cleaning altered the text.
                if (oldRecord != cleanRecord)
                {
                    elementToClean.Value = cleanRecord;
                    _isUnderScoreApplied = true;
                }
            }
        }
    }
}
