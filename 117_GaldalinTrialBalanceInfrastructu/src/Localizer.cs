/*
 * Looks up localized menu, message, tooltip and form text for the installed product, and exposes
 * locale flags, a currency symbol and date patterns. The static constructor runs once per process:
 * it derives the locale flags from the registry locale, computes both date patterns, then loads
 * one XML document per text kind. Lookups build an XPath keyed by the product ID and numeric item
 * IDs. A missing node yields "??", and an exception during lookup yields an empty string.
 */
using System;
using System.Threading;
using System.Xml;
using Galdalin.CommonLibrary;

namespace Galdalin.TrialBalance.Infrastructure
{
    public partial class Localizer : ILocalizer
    {
        #region ResultConstants
        /// <summary>
        /// Returned when the XPath query matches no node, so a missing entry can be told apart from
        /// a failed query, which returns an empty string.
        /// </summary>
        const string UnknownItemResult =              "??";
        #endregion

        /// <summary>
        /// Compared with the current thread culture's LCID to tell French Canada apart from English
        /// Canada.
        /// </summary>
        const int FrenchCanadaLocaleId = 3084;
        static readonly XmlDocument MenuItemsXmlDom;
        static readonly XmlDocument MessagesXmlDom;
        static readonly XmlDocument TooltipsXmlDom;
        static readonly XmlDocument FormsXmlDom;

        const string DefaultUsDateFormat = "MMMM d, yyyy";
        const string DefaultCanadianDateFormat = "MMMM d, yyyy";
        const string DefaultFrenchCanadianDateFomat = "M-d-yy";
        const string DefaultAustralianDateFormat = "dd/MM/yyyy";

        /// <summary>
        /// Flags must be set before the date formats because DefaultLocalDateFormat reads them, and
        /// IsCorpSystem reads IsEnglishUS. An exception from any LoadXmlFile call fails type
        /// initialization, so every later use of Localizer throws.
        /// </summary>
        static Localizer()
        {
            CurrencySymbol = "$";
            IsCanada = Locale == "en-CA";
            IsEnglishAustralia = Locale == "en-AU";
            IsEnglishUS = Locale == "en-US";
            // Both the registry locale and the thread culture must match; a French thread culture
            // with locale "fr-FR" or "en-US" leaves this false.
            IsFrenchCanada = IsCanada && Thread.CurrentThread.CurrentCulture.LCID == FrenchCanadaLocaleId;
            IsCorpSystem = IsEnglishUS && LocalizerRegKeys.HasBrandId;
            DateFormatLong = GetLocalDateFormat(false);
            DateFormatShort = GetLocalDateFormat(true);
            MenuItemsXmlDom = LoadXmlFile("MenuItems");
            MessagesXmlDom = LoadXmlFile("Messages");
            TooltipsXmlDom = LoadXmlFile("Tooltips");
            FormsXmlDom = LoadXmlFile("Forms");
        }

        static String longDateFormatCache;
        public static String DateFormatLong
        {
            get { return longDateFormatCache; }
            private set { longDateFormatCache = value; }
        }
        static String shortDateFormatCache;
        public static String DateFormatShort
        {
            get { return shortDateFormatCache; }
            private set { shortDateFormatCache = value; }
        }

        static bool canadaFlag;
        public static bool IsCanada
        {
            get { return canadaFlag; }
            private set { canadaFlag = value; }
        }

        #region ILocalizer Members

        /// <summary>
        /// The explicit interface member forwards to the static lookup, so instance and static
        /// callers read the same loaded documents.
        /// </summary>
        string ILocalizer.GetMessage(MessageId messageId)
        {
            return GetMessage(messageId);
        }
        #endregion

        static bool corpSystemFlag;
        public static bool IsCorpSystem
        {
            get { return corpSystemFlag; }
            private set { corpSystemFlag = value; }
        }

        static bool englishAustraliaFlag;
        public static bool IsEnglishAustralia
        {
            get { return englishAustraliaFlag; }
            private set { englishAustraliaFlag = value; }
        }

        static bool englishUsFlag;
        public static bool IsEnglishUS
        {
            get { return englishUsFlag; }
            private set { englishUsFlag = value; }
        }

        static bool frenchCanadaFlag;
        public static bool IsFrenchCanada
        {
            get { return frenchCanadaFlag; }
            private set { frenchCanadaFlag = value; }
        }

        static string currencySymbolCache;
        public static String CurrencySymbol
        {
            get { return currencySymbolCache; }
            private set { currencySymbolCache = value; }
        }

        public static String Locale
        {
            get { return LocalizerRegKeys.Locale; }
        }

        public static String ProductId
        {
            get { return LocalizerRegKeys.ProductId; }
        }

        #region ILocalizer Members

        bool ILocalizer.IsCanada
        {
            get { return IsCanada; }
        }

        #endregion

        public static String DefaultLocalDateFormat
        {
            get {
                // The order matters because French Canada also sets IsCanada: for locale "en-CA"
                // with LCID 3084, the result is "M-d-yy", not the Canadian format. Any unmatched
                // locale falls back to the US format.
                return IsEnglishUS    ? DefaultUsDateFormat :
                       IsFrenchCanada ? DefaultFrenchCanadianDateFomat :
                       IsCanada       ? DefaultCanadianDateFormat :
                       IsEnglishAustralia ? DefaultAustralianDateFormat :
                       DefaultUsDateFormat;
            }
        }
        public static String GetFormText(int formId, int itemId)
        {
            try
            {
                string retval = UnknownItemResult;
                XmlNode node = FormsXmlDom.SelectSingleNode(ConstructXquery("Form", formId, "Item", itemId));
                if (node != null) retval = node.InnerText;

                return retval;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        static string GetMenuItemText(int itemId)
        {
            return GetItemValue(MenuItemsXmlDom, "MenuItem", itemId);
        }
        public static String GetMessage(MessageId messageId)
        {
            return(GetItemValue(MessagesXmlDom, "Message", (int)messageId));
        }
        public static String GetTooltipText(int itemId)
        {
            return(GetItemValue(TooltipsXmlDom, "Tooltip", itemId));
        }

        /// <summary>
        /// Shared by menu, message and tooltip lookups. SelectSingleNode returns only the first
        /// match, so a duplicate ID never reaches callers.
        /// </summary>
        static string GetItemValue(XmlDocument xmlDom, string itemElementName, int itemId)
        {
            try
            {
                string retval = UnknownItemResult;
                XmlNode node = xmlDom.SelectSingleNode(ConstructXquery(itemElementName, itemId));
                if (node != null) retval = node.InnerText;

                return retval;
            }
            catch(Exception)
            {
                return(string.Empty);
            }

        }

        static string ConstructXquery(string itemTypeElementName, int itemTypeId, string itemElementName, int itemId)
        {
            // ProductId is read through LocalizerRegKeys on every call instead of being cached
            // like the locale flags.
            return string.Format("/Products/Product[@ID='{0}']/{1}[@ID='{2}']/{3}[@ID='{4}']", ProductId, itemTypeElementName, itemTypeId, itemElementName, itemId);
        }

        static string ConstructXquery(string itemElementName, int itemId)
        {
            return string.Format("/Products/Product[@ID='{0}']/{1}[@ID='{2}']", ProductId, itemElementName, itemId);
        }

        // Load an XML format file
        static string MakeXmlFilePath(string resourcePath, string itemsXml)
        {
            // No separator is inserted, so resourcePath must end with one. For example, "res/",
            // "Messages" and locale "en-US" give "res/resources.Messages.en-US.xml".
            return(string.Format("{0}resources.{1}.{2}.xml", resourcePath, itemsXml, Locale));
        }
        static XmlDocument LoadXmlFile(string items)
        {
            // The directory comes from a registry value named after the text kind. If that value
            // is absent, the empty default leaves a path relative to the working directory.
            string xmlFilePathName = MakeXmlFilePath(RegistryHelper.GetStringSafely(RegKeys.HKLM_WM, items, String.Empty), items);
            // A null resolver stops Load from fetching external DTDs or entities referenced by the
            // file.
            var xmlDom = new XmlDocument { XmlResolver = null };
            xmlDom.Load(xmlFilePathName);

            return(xmlDom);
        }

        #region date format stuff
        static string GetLocalDateFormat(bool bShortDate)
        {
            try
            {
                // Replaces the thread culture with a new CultureInfo built from its own name, and
                // the patterns below are read from that culture. This changes the culture of
                // whichever thread first touches Localizer.
                Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(Thread.CurrentThread.CurrentCulture.ToString());

                var localDateFormat = bShortDate ? System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern :
                    System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.LongDatePattern;

                // An empty pattern falls back to the locale default, which is a long-style pattern
                // for US and Canada even when a short pattern was asked for.
                localDateFormat = string.IsNullOrEmpty(localDateFormat) ? DefaultLocalDateFormat : localDateFormat;

                return localDateFormat;
            }
            catch (Exception)
            {
                // On failure the result is an empty string rather than the locale default, so
                // DateFormatLong or DateFormatShort can end up empty.
                return string.Empty;
            }
        } // GetLocalDateFormat
        #endregion
    } // Localizer
}
