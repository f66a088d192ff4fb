/*
 * Holds licence state as a set of permission flags plus a map from title ID to whether that title
 * is licensed. Serialize builds a <licence> XML string by hand. Deserialize(string) parses such a
 * string into an XElement and passes it to Deserialize(XElement), which reads the same element
 * names back. Title IDs are trimmed and upper-cased on load, and IsKBATitleLicenceAvailable
 * normalises its argument the same way, so lookups match. Serialize and both Deserialize overloads
 * trace exceptions through GaldalinTrace instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Galdalin.CommonLibrary.Tracing;
using System.Xml;
using System.Xml.Serialization;


namespace Galdalin.KnowledgeCoach.Interface
{
    /// <summary>
    /// Galdalin KnowledgeCoach License
    /// </summary>
    [XmlRoot("License", IsNullable = false)]
    public class KCLicense
    {
        /// <summary>
        /// Every flag starts false and the title map starts empty, so a licence that is never
        /// deserialized grants nothing, and IsKBATitleLicenceAvailable returns false for every
        /// title.
        /// </summary>
        public KCLicense()
        {
            IsKCInstalled = false;
            IsModuleLicence = false;
            IsFirmPurchasedOneLicence = false;
            CanUserSignOff = false;
            CanUserDeleteDiagnostics = false;
            CanUserAcceptReject = false;
            CanUserOverrideRollForwardSettings = false;
            CanUserInsertUnReleased = false;
            CanKeepProgramStepSignOff = false;
            CanUserRemoveAllSignOff = false;
            CanUserCreateWP = false;
            IsKBATitleLicence = new Dictionary<string, bool>();
            IgnoreCECheck = false;
        }

        public bool IsKCInstalled { get; set; }

        public bool IsModuleLicence { get; set; }

        public bool IsFirmPurchasedOneLicence { get; set; }
        public bool CanUserSignOff { get; set; }
        public bool CanUserDeleteDiagnostics { get; set; }
        public bool CanUserAcceptReject { get; set; }
        public bool CanUserOverrideRollForwardSettings { get; set; }
        public bool CanUserInsertUnReleased { get; set; }
        public bool CanKeepProgramStepSignOff { get; set; }
        public bool CanUserCreateWP { get; set; }
        public bool CanUserRemoveAllSignOff { get; set; }
        public bool IgnoreCECheck { get; set; }
 
        /// <summary>
        /// Thois property holds list of titles with true/false if the user has license for the particular title
        /// </summary>
        public Dictionary<string, bool> IsKBATitleLicence { get; set; }

        /// <summary>
        /// Indicates the title license access
        /// </summary>
        /// <param name="titleID">Title ID</param>
        /// <returns>True - If has license, otherwise false</returns>
        public bool IsKBATitleLicenceAvailable(string titleID)
        {
            // Stays false when the map is null, and TryGetValue writes false on a miss, so an
            // unknown title reads as unlicensed.
            bool hasTitleLicence = false;
            if (null != IsKBATitleLicence)
            {
                // The key is trimmed and upper-cased to match how Deserialize stores keys, so "
                // kba01 " finds "KBA01". titleID must not be null, because Trim would throw and
                // this method has no catch.
                IsKBATitleLicence.TryGetValue(titleID.Trim().ToUpper(), out hasTitleLicence);
            }
            return hasTitleLicence;
        }

        /// <summary>
        /// Serialized XML licence
        /// </summary>
        public string Serialize()
        {
            try
            {
                // Only the OuterXml of this in-memory document is returned. The element names
                // written here are the ones Deserialize reads back, so renaming one on either side
                // breaks the round trip. bool.ToString writes "True" or "False".
                XmlDocument xmlDocument = new XmlDocument();
                XmlElement elementLicence = xmlDocument.CreateElement("licence");

                XmlElement element = null;
                XmlElement element2 = null;

                element = xmlDocument.CreateElement("iskcinstalled");
                element.InnerText = this.IsKCInstalled.ToString();
                elementLicence.AppendChild(element);

                element = xmlDocument.CreateElement("ismodulelicence");
                element.InnerText = this.IsModuleLicence.ToString();
                elementLicence.AppendChild(element);

                element = xmlDocument.CreateElement("isfirmpurchaseonelicence");
                element.InnerText = this.IsFirmPurchasedOneLicence.ToString();
                elementLicence.AppendChild(element);

                element = xmlDocument.CreateElement("canusersignoff");
                element.InnerText = this.CanUserSignOff.ToString();
                elementLicence.AppendChild(element);

                element = xmlDocument.CreateElement("canuserremoveallsignoff");
                element.InnerText = this.CanUserRemoveAllSignOff.ToString();
                elementLicence.AppendChild(element);

                element = xmlDocument.CreateElement("canuserdeletediagnostics");
                element.InnerText = this.CanUserDeleteDiagnostics.ToString();
                elementLicence.AppendChild(element);

                element = xmlDocument.CreateElement("canuseracceptreject");
                element.InnerText = this.CanUserAcceptReject.ToString();
                elementLicence.AppendChild(element);

                element = xmlDocument.CreateElement("canuseroverride");
                element.InnerText = this.CanUserOverrideRollForwardSettings.ToString();
                elementLicence.AppendChild(element);

                element = xmlDocument.CreateElement("canuserinsertunreleased");
                element.InnerText = this.CanUserInsertUnReleased.ToString();
                elementLicence.AppendChild(element);

                element = xmlDocument.CreateElement("cankeepprogramstepsignoff");
                element.InnerText = this.CanKeepProgramStepSignOff.ToString();
                elementLicence.AppendChild(element);

                element = xmlDocument.CreateElement("canusercreatewp");
                element.InnerText = this.CanUserCreateWP.ToString();
                elementLicence.AppendChild(element);

                // Each title becomes <title titleid=... haslicence=.../> under <titles>, with the
                // key written exactly as stored; no trimming or upper-casing happens on the way
                // out.
                element = xmlDocument.CreateElement("titles");
                foreach (KeyValuePair<string, bool> kvp in this.IsKBATitleLicence)
                {
                    element2 = xmlDocument.CreateElement("title");
                    element2.SetAttribute("titleid", kvp.Key);
                    element2.SetAttribute("haslicence", kvp.Value.ToString());
                    element.AppendChild(element2);
                }
                elementLicence.AppendChild(element);


                // Deserialize treats ignorececheck and canuserremoveallsignoff as optional, so XML
                // without them still loads.
                element = xmlDocument.CreateElement("ignorececheck");
                element.InnerText = this.IgnoreCECheck.ToString();
                elementLicence.AppendChild(element);

                xmlDocument.AppendChild(elementLicence);

                return xmlDocument.OuterXml;
            }
            catch (Exception ex)
            {
                // Any exception, such as the foreach hitting a null IsKBATitleLicence, is traced
                // and swallowed, and the caller gets string.Empty instead.
                GaldalinTrace.WriteException(ex);
            }

            return string.Empty;
        }

        /// <summary>
        /// Deserializes the given XML string.
        /// </summary>
        /// <param name="xml">Xml raw string.</param>
        public void Deserialize(string xml)
        {
            try
            {
                // Null or empty input leaves every property unchanged.
                if (string.IsNullOrEmpty(xml))
                    return;

                // XElement.Parse throws on malformed XML; the catch below traces it and leaves the
                // object untouched.
                XElement element = XElement.Parse(xml);
                Deserialize(element);
                element = null;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Deserializes the given XML element.
        /// </summary>
        /// <param name="xml">Xml element.</param>
        public void Deserialize(XElement xml)
        {
            try
            {
                if (xml == null)
                    return;

                // Title list, loop and check
                string titleID = string.Empty;
                bool hasTitleLicence = false;
                // item values
                this.IsKCInstalled = ((xml.Element("iskcinstalled").Value).GetBoolSafely(this.IsKCInstalled));
                this.IsModuleLicence = ((xml.Element("ismodulelicence").Value).GetBoolSafely(this.IsModuleLicence));
                this.IsFirmPurchasedOneLicence = ((xml.Element("isfirmpurchaseonelicence").Value).GetBoolSafely(this.IsFirmPurchasedOneLicence));
                this.CanUserSignOff = ((xml.Element("canusersignoff").Value).GetBoolSafely(this.CanUserSignOff));

                this.CanUserDeleteDiagnostics = ((xml.Element("canuserdeletediagnostics").Value).GetBoolSafely(this.CanUserDeleteDiagnostics));
                this.CanUserAcceptReject = ((xml.Element("canuseracceptreject").Value).GetBoolSafely(this.CanUserAcceptReject));
                // These four flags become true when their element is absent and pass true to
                // GetBoolSafely. The constructor sets them false, so XML lacking these elements
                // grants these rights.
                this.CanUserOverrideRollForwardSettings = xml.Element("canuseroverride") == null ? true : (xml.Element("canuseroverride").Value).GetBoolSafely(true);
                this.CanUserInsertUnReleased = xml.Element("canuserinsertunreleased") == null ? true : (xml.Element("canuserinsertunreleased").Value).GetBoolSafely(true);
                this.CanKeepProgramStepSignOff = xml.Element("cankeepprogramstepsignoff") == null ? true : (xml.Element("cankeepprogramstepsignoff").Value).GetBoolSafely(true);
                this.CanUserCreateWP = xml.Element("canusercreatewp") == null ? true : (xml.Element("canusercreatewp").Value).GetBoolSafely(true);
                // When canuserremoveallsignoff is absent, the object keeps whatever value it
                // already had.
                if (xml.Element("canuserremoveallsignoff") != null)
                {
                    this.CanUserRemoveAllSignOff = ((xml.Element("canuserremoveallsignoff").Value).GetBoolSafely(this.CanUserRemoveAllSignOff));
                }

                // titles
                this.IsKBATitleLicence.Clear();
                foreach (XElement titleElement in xml.Element("titles").Elements("title"))
                {
                    // Keys are trimmed and upper-cased. When two entries normalise to the same ID,
                    // for example "kba1" and " KBA1 ", only the first entry's haslicence value is
                    // kept.
                    titleID = titleElement.GetAttribute("titleid").Trim().ToUpper();
                    hasTitleLicence = (titleElement.GetAttribute("haslicence")).GetBoolSafely(false);
                    if (!(this.IsKBATitleLicence.ContainsKey(titleID)))
                    {
                        this.IsKBATitleLicence.Add(titleID, hasTitleLicence);
                    }
                }

                // ignorececheck is optional in the same way as canuserremoveallsignoff.
                if (xml.Element("ignorececheck") != null)
                {
                    this.IgnoreCECheck = ((xml.Element("ignorececheck").Value).GetBoolSafely(this.IgnoreCECheck));
                }
            }
            catch (Exception ex)
            {
                // The exception is traced rather than rethrown, so a caller gets no sign that
                // loading stopped part way.
                GaldalinTrace.WriteException(ex);
            }
        }
    }

}
