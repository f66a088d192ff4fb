/*
 * Loads an XML file of web URLs and reads single URL strings from it by XPath. It selects the
 * element named by the language code and, for "ENU" only, narrows it by a BrandID attribute. The
 * two factories differ only in whether the language code is looked up from a locale via
 * Localization.LookupLanguageCode or passed directly. The constructor resolves the path,
 * defaulting to weburl.xml under CommonRegistryLocalMachine.CommonPath, and throws if the file is
 * missing or cannot be parsed, so a constructed instance holds a loaded document. Each URL
 * property appends a fixed child path to XpathNode and returns an empty string when nothing
 * matches.
 */
using System;
using System.IO;
using System.Xml;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.Engagement.Common;

namespace Galdalin.CommonLibrary
{
    public class WebUrlXmlFile
    {
        private readonly XmlDocument _doc;
        private readonly string _rawBrandId;
        private readonly string _languageCode;

        /// <summary>
        /// Holds the resolved path, including the default when the caller passed none.
        /// </summary>
        public readonly string XmlFilePath;

        public static WebUrlXmlFile CreateFromLocaleAndBrandId(string locale, string brandId, string xmlFilePath = null)
        {
            return new WebUrlXmlFile(Localization.LookupLanguageCode(locale), brandId, xmlFilePath);
        }

        public static WebUrlXmlFile CreateFromLanguageCodeAndBrandId(string languageCode, string brandId, string xmlFilePath = null)
        {
            return new WebUrlXmlFile(languageCode, brandId, xmlFilePath);
        }

        private WebUrlXmlFile(string languageCode, string brandId, string xmlFilePath = null)
        {
            _doc = new XmlDocument();

            try
            {
                // A null or empty path falls back to the default weburl.xml location.
                if (string.IsNullOrEmpty(xmlFilePath))
                {
                    xmlFilePath = Path.Combine(CommonRegistryLocalMachine.CommonPath, "weburl.xml");
                }

                _languageCode = languageCode;
                _rawBrandId = brandId;
                XmlFilePath = xmlFilePath;

                // Checking first gives a FileNotFoundException that names the path, rather than a
                // load error from XmlDocument.
                if (!File.Exists(XmlFilePath))
                    throw new FileNotFoundException("File not found: " + XmlFilePath, XmlFilePath);

                try
                {
                    _doc.Load(xmlFilePath);
                }
                catch (Exception ex)
                {
                    // Any load or parse failure is wrapped with the path in the message and the
                    // original kept as inner exception.
                    throw new ApplicationException($"Unable to load {xmlFilePath}", ex);
                }
            }
            catch (Exception ex)
            {
                _ = ex;
                throw;
            }
        }

        private string XpathNode
        {
            get
            {
                try
                {
                    // The path is relative to the document element. For example, "ENU" with brand
                    // "1" gives ENU[@BrandID='1'], while "DEU" gives plain DEU because BrandId is
                    // empty. An empty language code leaves only the suffix, which then starts with
                    // "/" and is matched from the document root.
                    return LanguageCode + (!string.IsNullOrEmpty(BrandId) ? $"[@BrandID='{BrandId}']" : "");
                }
                catch (Exception ex)
                {
                    _ = ex;
                    throw;
                }
            }
        }

        private string XpathEngagementOrganizerBaseUrl
        {
            get
            {
                try
                {
                    // Example result: ENU[@BrandID='0']/EngagementOrganizer/BaseUrl.
                    return XpathNode + "/EngagementOrganizer/BaseUrl";
                }
                catch (Exception ex)
                {
                    _ = ex;
                    throw;
                }
            }
        }

        private string XpathEngagementOrganizerMarketingUrl
        {
            get
            {
                try
                {
                    return XpathNode + "/EngagementOrganizer/MarketingUrl";
                }
                catch (Exception ex)
                {
                    _ = ex;
                    throw;
                }
            }
        }

        private string XpathAuditAcceleratorBaseUrl
        {
            get
            {
                try
                {
                    // Same node as the Engagement Organizer paths, under the AuditAccelerator
                    // element instead.
                    return XpathNode + "/AuditAccelerator/BaseUrl";
                }
                catch (Exception ex)
                {
                    _ = ex;
                    throw;
                }
            }
        }

        private string XpathAuditAcceleratorMarketingUrl
        {
            get
            {
                try
                {
                    return XpathNode + "/AuditAccelerator/MarketingUrl";
                }
                catch (Exception ex)
                {
                    _ = ex;
                    throw;
                }
            }
        }

        private string XpathPermKeyWebApiBaseUrl
        {
            get
            {
                try
                {
                    return XpathNode + "/PermKeyWebApi/BaseUrl";
                }
                catch (Exception ex)
                {
                    _ = ex;
                    throw;
                }
            }
        }

        public string LanguageCode
        {
            get
            {
                try
                {
                    return _languageCode;
                }
                catch (Exception ex)
                {
                    _ = ex;
                    throw;
                }
            }
        }

        public string BrandId
        {
            get
            {
                try
                {
                    // The brand only matters for "ENU". There a raw "1" stays "1" and any other
                    // value, null included, becomes "0". Every other language returns empty, which
                    // drops the predicate from XpathNode, so only "0" or "1" ever enters the
                    // XPath.
                    return LanguageCode == "ENU" ? _rawBrandId == "1" ? _rawBrandId : "0" : string.Empty;
                }
                catch (Exception ex)
                {
                    _ = ex;
                    throw;
                }
            }
        }

        public string EngagementOrganizerBaseUrl
        {
            get
            {
                try
                {
                    // SelectSingleNode returns the first match in document order. A missing
                    // document element or node yields an empty string rather than null, so callers
                    // cannot tell an absent entry from an empty one.
                    return _doc.DocumentElement?.SelectSingleNode(XpathEngagementOrganizerBaseUrl)?.InnerText ?? string.Empty;
                }
                catch (Exception ex)
                {
                    _ = ex;
                    throw;
                }
            }
        }

        public string EngagementOrganizerMarketingUrl
        {
            get
            {
                try
                {
                    // Same lookup pattern as EngagementOrganizerBaseUrl, using the MarketingUrl
                    // child.
                    return _doc.DocumentElement?.SelectSingleNode(XpathEngagementOrganizerMarketingUrl)?.InnerText ?? string.Empty;
                }
                catch (Exception ex)
                {
                    _ = ex;
                    throw;
                }
            }
        }

        public string AuditAcceleratorBaseUrl
        {
            get
            {
                try
                {
                    // Resolved under the same language and brand element as the Engagement
                    // Organizer URLs.
                    return _doc.DocumentElement?.SelectSingleNode(XpathAuditAcceleratorBaseUrl)?.InnerText ?? string.Empty;
                }
                catch (Exception ex)
                {
                    _ = ex;
                    throw;
                }
            }
        }

        public string AuditAcceleratorMarketingUrl
        {
            get
            {
                try
                {
                    return _doc.DocumentElement?.SelectSingleNode(XpathAuditAcceleratorMarketingUrl)?.InnerText ?? string.Empty;
                }
                catch (Exception ex)
                {
                    _ = ex;
                    throw;
                }
            }
        }

        public string PermKeyWebApiBaseUrl
        {
            get
            {
                try
                {
                    // PermKeyWebApi is read only through BaseUrl. An absent node returns an empty
                    // string like the other URL properties.
                    return _doc.DocumentElement?.SelectSingleNode(XpathPermKeyWebApiBaseUrl)?.InnerText ?? string.Empty;
                }
                catch (Exception ex)
                {
                    _ = ex;
                    throw;
                }
            }
        }
    }
}
