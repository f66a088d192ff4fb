/*
 * Reads support notices and their shared defaults from an XML document, keeping only entries whose
 * begin/end version attributes cover the given program version. The constructor selects each
 * supportNotice element, filters it with IsVersionInRange and builds a SupportNotice with
 * CreateSupportNoticeFromXml, dropping any that lack a key. It then gathers the version-filtered
 * children of the defaults element into a name-to-text dictionary and hands it to
 * SupportNoticeFactory.CreateFromDictionary. Missing elements or attributes become null or empty
 * values rather than errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Xml.Linq;
using System.Xml.XPath;

namespace Galdalin.CommonLibrary.Support
{
    public class SupportXml
    {
        private readonly List<SupportNotice> _supportNotices;
        public const string UnexpectedErrorKey = "UnexpectedError";

        public SupportXml(XDocument document, Version programVersion)
        {
            // Rejects both a null document and a document with no root element before any XPath
            // query runs.
            if (document?.Root == null)
            {
                throw new ArgumentNullException();
            }

            _supportNotices = document.XPathSelectElements("/engagementSupport/supportNotices/supportNotice")
                        .Where(element => IsVersionInRange(element, programVersion))
                        .Select(CreateSupportNoticeFromXml)
                        .Where(sn => sn != null)
                        .ToList();

            if (document.Root == null) return;
            // Filtering is done per child element, so one setting can appear several times with
            // disjoint version ranges. If two children with the same name both pass,
            // PopulateStringDictionary throws on the duplicate key.
            var dictionary = PopulateStringDictionary(document.Root.XPathSelectElements("/engagementSupport/supportNotices/defaults/*").Where(el => IsVersionInRange(el, programVersion)));
            SupportNoticeDefaults = SupportNoticeFactory.CreateFromDictionary("defaults", dictionary);

        }

        public List<SupportNotice> SupportNotices => _supportNotices;

        public SupportNotice SupportNoticeDefaults { get; set; }

        public class XPath
        {
            public const string SupportNoticeElements = "/engagementSupport/supportNotices/supportNotice";
            public const string SupportNoticeDefaults = "/engagementSupport/supportNotices/defaults";
        }

        public class Attributes
        {
            public const string Begin = "begin";
            public const string End = "end";
            public const string Key = "key";
            public const string Icon = "icon";
        }

        public class Elements
        {
            public const string Summary = "summary";
            public const string Details = "details";
            public const string ContactUsPrompt = "contactUsPrompt";
            public const string ContactUsUrl = "contactUsUrl";
            public const string ContactUsDetails = "contactUsDetails";
            public const string ReadMoreParams = "readMoreParams";
            public const string ReadMorePrompt = "readMorePrompt";
            public const string ReadMoreUrl = "readMoreUrl";
            public const string SubmitButtonText = "submitButtonText";
            public const string SubmitButtonToolTip = "submitButtonToolTip";
            public const string SupportCodePrefix = "supportCodePrefix";
            public const string SupportCode = "supportCode";
        }

        /// <summary>
        /// A missing key attribute reads as empty, and a blank key returns null, which the
        /// constructor filters out. Each text field is the trimmed text of the first matching
        /// descendant, or null when there is none.
        /// </summary>
        public static SupportNotice CreateSupportNoticeFromXml(XElement element)
        {
            var key = GetValueSafely(element.Attribute(Attributes.Key));
            if (string.IsNullOrWhiteSpace(key)) return null;
            return new SupportNotice(key)
            {
                Summary = GetFirstDescendantValueSafely(element, Elements.Summary),
                Details = GetFirstDescendantValueSafely(element, Elements.Details),
                ContactUsDetails = GetFirstDescendantValueSafely(element, Elements.ContactUsDetails),
                ContactUsPrompt = GetFirstDescendantValueSafely(element, Elements.ContactUsPrompt),
                ContactUsUrl = GetFirstDescendantValueSafely(element, Elements.ContactUsUrl),
                ReadMoreParams = GetFirstDescendantValueSafely(element, Elements.ReadMoreParams),
                ReadMorePrompt = GetFirstDescendantValueSafely(element, Elements.ReadMorePrompt),
                ReadMoreUrl = GetFirstDescendantValueSafely(element, Elements.ReadMoreUrl),
                SubmitButtonText = GetFirstDescendantValueSafely(element, Elements.SubmitButtonText),
                SubmitButtonToolTip = GetFirstDescendantValueSafely(element, Elements.SubmitButtonToolTip),
                SupportCode = GetFirstDescendantValueSafely(element, Elements.SupportCode),
                SupportCodePrefix = GetFirstDescendantValueSafely(element, Elements.SupportCodePrefix),
                Icon = GetIcon(element)
            };
        }

        /// <summary>
        /// Enum.TryParse is called without ignoreCase, so the first letter is raised before
        /// parsing; for example, "warning" becomes "Warning". A missing or unrecognised icon falls
        /// back to SupportNoticeIcon.Error.
        /// </summary>
        private static SupportNoticeIcon GetIcon(XElement element)
        {
            SupportNoticeIcon icon;
            if (!Enum.TryParse(CapitalizeFirstLetter(GetValueSafely(element.Attribute(Attributes.Icon))), out icon))
            {
                icon = SupportNoticeIcon.Error;
            }

            return icon;
        }

        private static string CapitalizeFirstLetter(string icon)
        {
            // Empty and one-character strings come back unchanged, so a single lowercase letter is
            // not capitalized.
            if (icon.Length <= 1) return icon;
            var firstLetter = icon.First();
            return firstLetter.ToString().ToUpper() + icon.Substring(1);
        }

        /// <summary>
        /// Descendants searches at any depth, and Value joins all nested text, so a matching
        /// element nested deeper inside the notice still counts.
        /// </summary>
        private static string GetFirstDescendantValueSafely(XElement element, string elementName)
        {
            try
            {
                var firstOrDefault = element.Descendants(elementName).FirstOrDefault();
                return firstOrDefault == null ? null : firstOrDefault.Value.Trim();
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static bool IsVersionInRange(XElement element, Version version)
        {
            var beginVersion = GetVersionFromAttribute(element.Attribute(Attributes.Begin));
            if(beginVersion != null && version.CompareTo(beginVersion) < 0) return false;
            var endVersion = GetVersionFromAttribute(element.Attribute(Attributes.End));
            return endVersion == null || version.CompareTo(endVersion) <= 0;
        }

        private static Version GetVersionFromAttribute(XAttribute versionAttribute)
        {
            Version version;
            return !Version.TryParse(GetValueSafely(versionAttribute), out version) ? null : version;
        }

        private static string GetValueSafely(XAttribute attr)
        {
            // Returns empty rather than null for a missing attribute; callers then reject it
            // through IsNullOrWhiteSpace or a failed parse.
            return attr == null ? string.Empty : attr.Value;
        }

        private static Dictionary<string, string> PopulateStringDictionary(IEnumerable<XElement> elements)
        {
            var dictionary = new Dictionary<string, string>();
            // Keys are local names, so any namespace is dropped, and the text is kept untrimmed,
            // unlike notice fields.
            foreach (var pair in elements.Select(el => new { Name = el.Name.LocalName, Text = el.Value }))
            {
                dictionary.Add(pair.Name, pair.Text);
            }
            return dictionary;
        }
    }
}
