using System;
using System.Xml.Serialization;
using Galdalin.CommonLibrary.Instrumentation;


namespace Galdalin.CommonLibrary.Support
{
    /// <summary>
    /// Product support details
    /// </summary>
    [Serializable]
    [XmlType("supportNotice")]
    public class SupportNotice : ISupportNotice
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        [Trace(Verbosity.Debug)]
        public SupportNotice()
        {
            // A fresh GUID gives every notice a distinct key by default. XmlSerializer uses this
            // constructor and then overwrites the key from the "key" attribute when one is
            // present.
            Key = Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Constructor with key...
        /// </summary>
        /// <param name="key"></param>
        [Trace(Verbosity.Debug)]
        public SupportNotice(string key)
        {
            // The key is stored as given, including null. Equals treats two notices with null keys
            // as matching on that field.
            Key = key;
        }

        string key;
        /// <summary>
        /// Unique identifier of this support notice relative to the others...
        /// </summary>
        [XmlAttribute("key")]
        public string Key { get { return key; } set { key = value; } }

        SupportNoticeIcon icon;
        /// <summary>
        /// The "ToolTipIcon" icon to use when rendering
        /// </summary>
        [XmlAttribute("icon")]
        public SupportNoticeIcon Icon { get { return icon; } set { icon = value; } }

        string summary;
        /// <summary>
        /// The ToolTip title to use when rendering
        /// </summary>
        [XmlElement("summary")]
        public string Summary { get { return summary; } set { summary = value; } }

        string details;
        /// <summary>
        /// The ToolTip description to use when rendering
        /// </summary>
        [XmlElement("details")]
        public string Details { get { return details; } set { details = value; } }

        string contactUsDetails;
        /// <summary>
        /// The contact us details...
        /// </summary>
        [XmlElement("contactUsDetails")]
        public string ContactUsDetails { get { return contactUsDetails; } set { contactUsDetails = value; } }

        string contactUsPrompt;
        /// <summary>
        /// The context-sensitive contact us prompt
        /// </summary>
        [XmlElement("contactUsPrompt")]
        public string ContactUsPrompt { get { return contactUsPrompt; } set { contactUsPrompt = value; } }

        string contactUsUrl;
        /// <summary>
        /// The context-sensitive contact us url
        /// </summary>
        [XmlElement("contactUsUrl")]
        public string ContactUsUrl { get { return contactUsUrl; } set { contactUsUrl = value; } }

        string readMoreParams;
        /// <summary>
        /// The read more params
        /// </summary>
        [XmlElement("readMoreParams")]
        public string ReadMoreParams { get { return readMoreParams; } set { readMoreParams = value; } }

        string readMorePrompt;
        /// <summary>
        /// The context-sensitive read more prompt
        /// </summary>
        [XmlElement("readMorePrompt")]
        public string ReadMorePrompt { get { return readMorePrompt; } set { readMorePrompt = value; } }

        string readMoreUrl;
        /// <summary>
        /// The context-sensitive read more url
        /// </summary>
        [XmlElement("readMoreUrl")]
        public string ReadMoreUrl { get { return readMoreUrl; } set { readMoreUrl = value; } }

        string submitButtonText;
        /// <summary>
        /// The submit button text
        /// </summary>
        [XmlElement("submitButtonText")]
        public string SubmitButtonText { get { return submitButtonText; } set { submitButtonText = value; } }

        string submitButtonToolTip;
        /// <summary>
        /// The submit button tool tip
        /// </summary>
        [XmlElement("submitButtonToolTip")]
        public string SubmitButtonToolTip { get { return submitButtonToolTip; } set { submitButtonToolTip = value; } }

        string supportCodePrefix;
        /// <summary>
        /// The support code prefix
        /// </summary>
        [XmlElement("supportCodePrefix")]
        public string SupportCodePrefix { get { return supportCodePrefix; } set { supportCodePrefix = value; } }

        string supportCode;
        /// <summary>
        /// Support Code
        /// </summary>
        [XmlElement("supportCode")]
        public string SupportCode { get { return supportCode; } set { supportCode = value; } }

        /// <summary>
        /// To string
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Null parts concatenate as empty strings. For example, a key of "k1" with null
            // summary and details gives "k1 :  : ".
            return Key + " : " + Summary + " : " + Details;
        }

        /// <summary>
        /// To hash code
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            return Key == null ? 0 : Key.GetHashCode();
        }

        /// <summary>
        /// Equals
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public override bool Equals(object o)
        {
            // Null or any object that is not a SupportNotice yields false. A subclass instance is
            // compared on these base fields only.
            var other = o as SupportNotice;
            if (other != null)
            {
                // Every field must match. Strings are compared with ordinal, case-sensitive
                // string.Equals, and two nulls count as equal. Icon is compared by value.
                if (((Key == null && other.Key == null) || (Key != null && Key.Equals(other.Key))) &&
                    (Icon.Equals(other.Icon)) &&
                    ((Summary == null && other.Summary == null) || (Summary != null && Summary.Equals(other.Summary))) &&
                    ((Details == null && other.Details == null) || (Details != null && Details.Equals(other.Details))) &&
                    ((ContactUsDetails == null && other.ContactUsDetails == null) || (ContactUsDetails != null && ContactUsDetails.Equals(other.ContactUsDetails))) &&
                    ((ContactUsPrompt == null && other.ContactUsPrompt == null) || (ContactUsPrompt != null && ContactUsPrompt.Equals(other.ContactUsPrompt))) &&
                    ((ContactUsUrl == null && other.ContactUsUrl == null) || (ContactUsUrl != null && ContactUsUrl.Equals(other.ContactUsUrl))) &&
                    ((ReadMoreParams == null && other.ReadMoreParams == null) || (ReadMoreParams != null && ReadMoreParams.Equals(other.ReadMoreParams))) &&
                    ((ReadMorePrompt == null && other.ReadMorePrompt == null) || (ReadMorePrompt != null && ReadMorePrompt.Equals(other.ReadMorePrompt))) &&
                    ((ReadMoreUrl == null && other.ReadMoreUrl == null) || (ReadMoreUrl != null && ReadMoreUrl.Equals(other.ReadMoreUrl))) &&
                    ((ReadMoreParams == null && other.ReadMoreParams == null) || (ReadMoreParams != null && ReadMoreParams.Equals(other.ReadMoreParams))) &&
                    ((SubmitButtonText == null && other.SubmitButtonText == null) || (SubmitButtonText != null && SubmitButtonText.Equals(other.SubmitButtonText))) &&
                    ((SubmitButtonToolTip == null && other.SubmitButtonToolTip == null) || (SubmitButtonToolTip != null && SubmitButtonToolTip.Equals(other.SubmitButtonToolTip))) &&
                    ((SupportCodePrefix == null && other.SupportCodePrefix == null) || (SupportCodePrefix != null && SupportCodePrefix.Equals(other.SupportCodePrefix))) &&
                    ((SupportCode == null && other.SupportCode == null) || (SupportCode != null && SupportCode.Equals(other.SupportCode)))
                    )
                    return true;
            }
            // Reached for null, a different type, or any field mismatch.
            return false;
        }
    }
}
