/*
 * Reads a title's miscellaneous configuration from XML into one OtherInfoMap and caches it per
 * title in the public static DataList. GetData normalises the title ID and calls LoadData on a
 * miss. LoadData takes "Other Info.xml" from the application path when GetFile finds it, otherwise
 * the content library's file, then hands named sections of the document to the OtherInfoMap Read
 * methods. Those methods fill tables that map binding types and container list types to object
 * collection keys, plus single keys, assertion texts and workpaper reference-tag tables. Each Read
 * method traces and swallows its own errors, so one malformed section leaves the others loaded.
 */
using Galdalin.KnowledgeCoach.ContentLibrary;
using Galdalin.KnowledgeCoach.Interface;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.DataModel
{
    public class WrapperOtherInfoMap
    {
        #region Properties
        public static Dictionary<string, OtherInfoMap> DataList { get; set; }
        #endregion

        #region Public Methods
        /// <summary>
        /// A title with no XML gets an empty OtherInfoMap, and that map is cached. Only an
        /// exception inside LoadData yields null; that result is not cached, so the next call
        /// reloads.
        /// </summary>
        public static OtherInfoMap GetData(string titleID)
        {
            try
            {
                OtherInfoMap model = null;
                if (DataList == null) { DataList = new Dictionary<string, OtherInfoMap>(); }

                DataList.TryGetValue(titleID.ToUpper().Trim(), out model);
                if (model == null)
                {
                    model = LoadData(titleID);

                    if (model != null) { DataList.Add(titleID.Trim().ToUpper(), model); }
                }
                return model;
            }
            catch (Exception Ex)
            {
                GaldalinTrace.WriteException(Ex);
            }
            return null;
        }

        /// <summary>
        /// Public, so a fresh map can be built directly without going through the cache.
        /// </summary>
        public static OtherInfoMap LoadData(string titleID)
        {
            try
            {
                OtherInfoMap otherInfoMap = new OtherInfoMap();

                XmlDocument otherInfos = new XmlDocument();

                string otherInfoFile = GetFile();
                if (otherInfoFile.Trim() == string.Empty)
                {
                    otherInfoFile = ContentLibrary.ContentLibrary.GetOtherInfoXMLFile(titleID);
                    if (!string.IsNullOrEmpty(otherInfoFile)) 
                    { 
                        otherInfos.Load(otherInfoFile);
                    }
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("Other Info is read from application path.", string.Empty, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                    otherInfos.Load(otherInfoFile);
                }

                if (otherInfos != null &&  otherInfos.DocumentElement != null)
                {
                    // The whole document is also kept as an XElement in OtherInfos. It must be set
                    // before ReadWorkpaperRefTagChange and ReadWorkpaperNameForAssociation run,
                    // because they read their sections from OtherInfos rather than from the
                    // XmlDocument.
                    otherInfoMap.OtherInfos = System.Xml.Linq.XElement.Parse(otherInfos.OuterXml);

                    // Each section is the document element's direct child of that name.
                    // SelectSingleNode returns null for an absent child, and the map readers treat
                    // null as nothing to read.
                    otherInfoMap.ReadDataBindingTypeAndContainerKeyMap(otherInfos.DocumentElement.SelectSingleNode("mapdatabindingtypecontainerlistkey") as System.Xml.XmlElement, titleID);
                    otherInfoMap.ReadDataBindingTypeAndObjectCollectionMap(otherInfos.DocumentElement.SelectSingleNode("mapdatabindingtypeobjectcollectionkey") as System.Xml.XmlElement);
                    otherInfoMap.ReadMajorContainerListTypeAndObjectCollectionMap(otherInfos.DocumentElement.SelectSingleNode("mapmajorcontainerlistypeobjectcollectionkey") as System.Xml.XmlElement);

                        // An absent section reaches ReadRiskRelatedInfo and
                        // ReadWorkpaperRelatedInfo as null. The resulting exception is caught and
                        // traced inside each, leaving their properties at the constructor
                        // defaults.
                        otherInfoMap.ReadRiskRelatedInfo(otherInfos.DocumentElement.SelectSingleNode("riskrelatedinfo") as System.Xml.XmlElement);
                       
                    otherInfoMap.ReadWorkpaperRelatedInfo(otherInfos.DocumentElement.SelectSingleNode("workpaperrelatedinfo") as System.Xml.XmlElement);
                    otherInfoMap.ReadAssertionDescriptions(otherInfos.DocumentElement.SelectSingleNode("assertiondescription") as System.Xml.XmlElement);

                    otherInfoMap.ReadWorkpaperRefTagChange();
                    otherInfoMap.ReadWorkpaperNameForAssociation();
                }

                return otherInfoMap;
            }
            catch (Exception Ex)
            {
                GaldalinTrace.WriteException(Ex);
            }
            return null;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Returns the override path only if the file exists, otherwise an empty string, which
        /// sends LoadData to the content library.
        /// </summary>
        private static string GetFile()
        {
            try
            {
                string assemblyFilePath = System.IO.Path.Combine(CommonFunctions.GetAppPath(), "Other Info.xml");

                if (System.IO.File.Exists(assemblyFilePath))
                {
                    GaldalinTrace.WriteLine("Other Info : " + assemblyFilePath);
                    return assemblyFilePath;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return string.Empty;
        }
        #endregion
    }

    /// <summary>
    /// Holds the lookup tables and keys read from one title's Other Info XML. Integer keys are
    /// binding type or major container list type IDs; string keys written by the Read methods are
    /// trimmed and upper-cased where noted.
    /// </summary>
    public class OtherInfoMap
    {
        /// <summary>
        /// Every collection and string starts empty, so consumers can look values up or compare
        /// them without null checks. ObjectCollectionKeyToIdentifyAssertionLevelRisk is not set
        /// here and stays null until ReadRiskRelatedInfo assigns it.
        /// </summary>
        public OtherInfoMap()
        {
            DataBindingTypeAndContainerMapKey = new Dictionary<int, string>();
            DataBindingTypeAndSourceObjectCollectionMap = new Dictionary<int, string>();
            DataBindingTypeAndSourceObjectCollectionPropertyMap = new Dictionary<string, string>();

            MajorContainerListTypeAndSourceObjectCollectionMap = new Dictionary<int, string>();
            MajorContainerListTypeAndSourceObjectCollectionPropertyMap = new Dictionary<string, string>();

            WorkpaperDeleteHandler = string.Empty;
            ObjectCollectionKeyToIdentifyProgramStep = string.Empty;
            ObjectCollectionKeyToIdentifyAuditAreaSpecific = string.Empty;

            ObjectCollectionKeyToIdentifyUpdateParagraph = string.Empty;
            ObjectCollectionKeyToIdentifyBinderOtherInformation = string.Empty;
            ObjectCollectionKeyToIdentifyBinderOtherInformation = string.Empty;

            ObjectCollectionKeyToIdentifyRiskWorkpaper = string.Empty;

            PropertyKeyToIdentifyLinkToRiskInProgramStep = string.Empty;
            AssociationNameForMajorContainerList = string.Empty;
            AsssociationNameForContainer = string.Empty;
            ObjectCollectionKeysToNotifyRiskPane = new List<string>();

            ObjectCollectionKeyToIdentifyEntityInfo = string.Empty;
            WorkpaperReferenceTagToIdentifyEntityInfo = string.Empty;
            PropertyKeyToIdentifyEntityName = string.Empty;

            AssertionDescriptions = new Dictionary<string, string>();
            WorkpaperRefTagChanges = new Dictionary<string, KeyValuePair<string, string>>();
            WorkpaperNamesForAssociation = new Dictionary<string, KeyValuePair<string, string>>();

            VisibilityRuleTemplate = string.Empty;
        }

        #region Properties
        /// <summary>
        /// Maps a binding type ID to a container list key, after the version-specific remapping in
        /// ReadDataBindingTypeAndContainerKeyMap.
        /// </summary>
        public Dictionary<int, string> DataBindingTypeAndContainerMapKey { get; set; }
        public Dictionary<int, string> DataBindingTypeAndSourceObjectCollectionMap { get; set; }
        /// <summary>
        /// Maps an upper-cased object collection key to an upper-cased property key; filled only
        /// for map entries that have both.
        /// </summary>
        public Dictionary<string, string> DataBindingTypeAndSourceObjectCollectionPropertyMap { get; set; }

        public Dictionary<int, string> MajorContainerListTypeAndSourceObjectCollectionMap { get; set; }
        public Dictionary<string, string> MajorContainerListTypeAndSourceObjectCollectionPropertyMap { get; set; }

        /// <summary>
        /// Maps an upper-cased old assertion value to its replacement text.
        /// </summary>
        public Dictionary<string, string> AssertionDescriptions { get; set; }
        /// <summary>
        /// Maps an upper-cased old reference tag to a pair of (binding key, new reference tag).
        /// </summary>
        public Dictionary<string, KeyValuePair<string, string>> WorkpaperRefTagChanges { get; set; }
        /// <summary>
        /// Maps an upper-cased reference tag to a pair of (index, name), both kept as the raw
        /// attribute text.
        /// </summary>
        public Dictionary<string, KeyValuePair<string, string>> WorkpaperNamesForAssociation { get; set; }

        public string WorkpaperDeleteHandler { get; set; }
        public string ObjectCollectionKeyToIdentifyProgramStep { get; set; }
        public string PropertyKeyToIdentifyLinkToRiskInProgramStep { get; set; }
        public string ObjectCollectionKeyToIdentifyAuditAreaSpecific { get; set; }
        public string ObjectCollectionKeyToIdentifyUpdateParagraph { get; set; }
        public string ObjectCollectionKeyToIdentifyBinderOtherInformation { get; set; }
        public string ObjectCollectionKeyToIdentifyAssertionLevelRisk { get; set; }
        public string ObjectCollectionKeyToIdentifyRiskWorkpaper { get; set; }

        public string ObjectCollectionKeyToIdentifyEntityInfo { get; set; }
        public string WorkpaperReferenceTagToIdentifyEntityInfo { get; set; }
        public string PropertyKeyToIdentifyEntityName { get; set; }

        public string AssociationNameForMajorContainerList { get; set; }
        public string AsssociationNameForContainer { get; set; }

        public string VisibilityRuleTemplate { get; set; }
        public List<string> ObjectCollectionKeysToNotifyRiskPane { get; set; }

        /// <summary>
        /// Root of the whole Other Info document, set by LoadData before the workpaper tag readers
        /// run.
        /// </summary>
        public System.Xml.Linq.XElement OtherInfos { get; set; }
        #endregion

        #region Public Methods
        /// <summary>
        /// Reads map children into DataBindingTypeAndContainerMapKey. The title version is fetched
        /// once before the loop because it decides, for every entry, whether the container key is
        /// remapped.
        /// </summary>
        public void ReadDataBindingTypeAndContainerKeyMap(XmlElement xmlElement, string titleID)
        {
            try
            {
                if (xmlElement == null) { return; }

                XmlNodeList mapChildElementList = xmlElement.SelectNodes("map");

                int databindingTypeID = 0;
                string containerKey = string.Empty;

                BaseTitleVersionData titleVersion = ContentLibrary.ContentLibrary.GetTitleVersion(titleID);

                foreach (XmlElement mapElement in mapChildElementList)
                {
                    databindingTypeID = CommonFunctions.GetIntSafely(mapElement.GetAttribute("databindingtype"), 0);
                    containerKey = mapElement.GetAttribute("containerlistkey");

                    // For a Commercial title whose KCVersionApp equals "6.11", expert and
                    // specialist container keys are folded into "COMMON". For example, a map with
                    // the ExpertContainer binding type and containerlistkey "MSEXPERT" is stored
                    // as COMMON. The "KBA International" title gets only the expert remap, so its
                    // SPECIALIST key is kept.
                    if (titleVersion != null
                        && titleVersion.KCVersionApp.IsStringEqual("6.11")
                        && titleVersion.Type == TitleType.Commercial)
                    {
                        
                        if (!(titleVersion.MainTitleName.IsStringEqual("KBA International")))
                        {
                            if (databindingTypeID == (int)DataBindingType.ExpertContainer
                                    && containerKey.IsStringEqual("MSEXPERT")) { containerKey = "COMMON"; }
                            else if (databindingTypeID == (int)DataBindingType.SpecialistContainer
                                && containerKey.IsStringEqual("SPECIALIST")) { containerKey = "COMMON"; }
                        }
                        else
                        {
                            if (databindingTypeID == (int)DataBindingType.ExpertContainer
                                    && containerKey.IsStringEqual("MSEXPERT")) { containerKey = "COMMON"; }
                        }
                    }

                    // The key is the binding type parsed again from the same attribute, so it
                    // equals databindingTypeID. A repeated binding type makes Add throw; the catch
                    // then ends the loop, keeping the entries added before it.
                    DataBindingTypeAndContainerMapKey.Add(CommonFunctions.GetIntSafely(mapElement.GetAttribute("databindingtype"), 0), containerKey);
                }
            }
            catch (Exception Ex)
            {
                GaldalinTrace.WriteException(Ex);
            }
        }

        /// <summary>
        /// Fills DataBindingTypeAndSourceObjectCollectionMap from map children, with both keys
        /// trimmed and upper-cased. For example, objectcollectionkey " risk " with
        /// objectcollectionpropertykey "name" stores "RISK" under the parsed binding type and
        /// "NAME" under "RISK".
        /// </summary>
        public void ReadDataBindingTypeAndObjectCollectionMap(XmlElement xmlElement)
        {
            try
            {
                if (xmlElement == null) { return; }

                XmlNodeList mapChildElementList = xmlElement.SelectNodes("map");

                foreach (XmlElement mapElement in mapChildElementList)
                {
                    string objectCollectionKeyValue = mapElement.GetAttribute("objectcollectionkey").Trim().ToUpper();
                    string propertyKeyValue = mapElement.GetAttribute("objectcollectionpropertykey").Trim().ToUpper();
                    int databindingTypeid = CommonFunctions.GetIntSafely(mapElement.GetAttribute("databindingtype"), 0);

                    // Added even when the collection key is empty. A duplicate binding type throws
                    // here, and through the catch that ends reading of this section.
                    DataBindingTypeAndSourceObjectCollectionMap.Add(databindingTypeid, objectCollectionKeyValue);

                    // The property map keeps the first property key seen for a collection key and
                    // skips entries where either key is empty.
                    if (!string.IsNullOrEmpty(objectCollectionKeyValue)
                        && !string.IsNullOrEmpty(propertyKeyValue) && !DataBindingTypeAndSourceObjectCollectionPropertyMap.ContainsKey(objectCollectionKeyValue))
                    {
                        DataBindingTypeAndSourceObjectCollectionPropertyMap.Add(objectCollectionKeyValue, propertyKeyValue);
                    }
                }
            }
            catch (Exception Ex)
            {
                GaldalinTrace.WriteException(Ex);
            }
        }

        /// <summary>
        /// Same scheme as ReadDataBindingTypeAndObjectCollectionMap, but keyed by
        /// majorcontainerlisttypeid and writing the two MajorContainerListType maps. A repeated
        /// type ID likewise stops the section at that entry.
        /// </summary>
        public void ReadMajorContainerListTypeAndObjectCollectionMap(XmlElement xmlElement)
        {
            try
            {
                if (xmlElement == null) { return; }

                XmlNodeList mapChildElementList = xmlElement.SelectNodes("map");

                foreach (XmlElement mapElement in mapChildElementList)
                {
                    int majorContainerListType = CommonFunctions.GetIntSafely(mapElement.GetAttribute("majorcontainerlisttypeid"), 0);
                    string objectCollectionKeyValue = mapElement.GetAttribute("objectcollectionkey").Trim().ToUpper();
                    string propertyKeyValue = mapElement.GetAttribute("objectcollectionpropertykey").Trim().ToUpper();

                    MajorContainerListTypeAndSourceObjectCollectionMap.Add(majorContainerListType, objectCollectionKeyValue);

                    if (!string.IsNullOrEmpty(objectCollectionKeyValue)
                        && !string.IsNullOrEmpty(propertyKeyValue) && !MajorContainerListTypeAndSourceObjectCollectionPropertyMap.ContainsKey(objectCollectionKeyValue))
                    {
                        MajorContainerListTypeAndSourceObjectCollectionPropertyMap.Add(objectCollectionKeyValue, propertyKeyValue);
                    }
                }
            }
            catch (Exception Ex)
            {
                GaldalinTrace.WriteException(Ex);
            }
        }

        /// <summary>
        /// Copies the element's "hanler" attribute into WorkpaperDeleteHandler. An absent attribute
        /// gives an empty string, and a null element is traced instead of thrown.
        /// </summary>
        public void ReadWorkpaperDeleteHandler(XmlElement xmlElement)
        {
            try { WorkpaperDeleteHandler = xmlElement.GetAttribute("hanler"); }
            catch (Exception Ex)
            {
                GaldalinTrace.WriteException(Ex);
            }
        }

        /// <summary>
        /// All three children are required: a missing one throws, the catch traces it, and any
        /// assignment made before the failure is kept. Collection keys are appended upper-cased, so
        /// calling this twice would list each key twice.
        /// </summary>
        public void ReadRiskRelatedInfo(XmlElement xmlElement)
        {
            try
            {
                ObjectCollectionKeyToIdentifyRiskWorkpaper = xmlElement.SelectSingleNode("objectcollectiontoidentifyriskworkpaper").InnerText;
                ObjectCollectionKeyToIdentifyAssertionLevelRisk = xmlElement.SelectSingleNode("objectcollectiontoidentifyassertionrisk").InnerText;

                XmlNodeList objectCollectionToNotifyRiskPaneNodeList = xmlElement.SelectSingleNode("riskpanenotificationobjectcollection").SelectNodes("objectcollection");

                foreach (XmlElement objectCollectionToNotifyRiskPaneElement in objectCollectionToNotifyRiskPaneNodeList)
                {
                    ObjectCollectionKeysToNotifyRiskPane.Add(objectCollectionToNotifyRiskPaneElement.GetAttribute("key").ToUpper().Trim());
                }
            }
            catch (Exception Ex)
            {
                GaldalinTrace.WriteException(Ex);
            }
        }

        /// <summary>
        /// Every child is optional and overwrites its property with its inner text only when
        /// present. When xmlElement itself is null the first line throws, so the association-name
        /// defaults below are never applied and both names stay empty.
        /// </summary>
        public void ReadWorkpaperRelatedInfo(XmlElement xmlElement)
        {
            try
            {
                if (xmlElement.SelectSingleNode("objectcollectionkeytoidentifyprogramsteps") != null) { ObjectCollectionKeyToIdentifyProgramStep = xmlElement.SelectSingleNode("objectcollectionkeytoidentifyprogramsteps").InnerText; }
                if (xmlElement.SelectSingleNode("objectcollectionkeytoidentifyauditareaspecifics") != null) { ObjectCollectionKeyToIdentifyAuditAreaSpecific = xmlElement.SelectSingleNode("objectcollectionkeytoidentifyauditareaspecifics").InnerText; }
                if (xmlElement.SelectSingleNode("objectcollectionkeytoidentifyupdateparagraph") != null) { ObjectCollectionKeyToIdentifyUpdateParagraph = xmlElement.SelectSingleNode("objectcollectionkeytoidentifyupdateparagraph").InnerText; }
                if (xmlElement.SelectSingleNode("objectcollectionkeytoidentifybinderotherinformation") != null) { ObjectCollectionKeyToIdentifyBinderOtherInformation = xmlElement.SelectSingleNode("objectcollectionkeytoidentifybinderotherinformation").InnerText; }

                if (xmlElement.SelectSingleNode("objectcollectionkeytoidentifyentityinfo") != null) { ObjectCollectionKeyToIdentifyEntityInfo = xmlElement.SelectSingleNode("objectcollectionkeytoidentifyentityinfo").InnerText; }
                if (xmlElement.SelectSingleNode("workpaperreferencetagtoidentifyentityinfo") != null) { WorkpaperReferenceTagToIdentifyEntityInfo = xmlElement.SelectSingleNode("workpaperreferencetagtoidentifyentityinfo").InnerText; }
                if (xmlElement.SelectSingleNode("propertykeytoidentifyentityname") != null) { PropertyKeyToIdentifyEntityName = xmlElement.SelectSingleNode("propertykeytoidentifyentityname").InnerText; }

                if (xmlElement.SelectSingleNode("propertykeytoidentifylinktorisk") != null) { PropertyKeyToIdentifyLinkToRiskInProgramStep = xmlElement.SelectSingleNode("propertykeytoidentifylinktorisk").InnerText; }
                if (xmlElement.SelectSingleNode("associationnameformajorcontainerlist") != null) { AssociationNameForMajorContainerList = xmlElement.SelectSingleNode("associationnameformajorcontainerlist").InnerText; }
                if (xmlElement.SelectSingleNode("associationnameforcontainerkey") != null) { AsssociationNameForContainer = xmlElement.SelectSingleNode("associationnameforcontainerkey").InnerText; }

                // These defaults apply when the child is missing or has empty text, since both
                // cases leave the property empty at this point.
                if (string.IsNullOrEmpty(AsssociationNameForContainer)) { AsssociationNameForContainer = "(Custom)"; }
                if (string.IsNullOrEmpty(AssociationNameForMajorContainerList)) { AssociationNameForMajorContainerList = "(Major Program)"; }

                if (xmlElement.SelectSingleNode("visibilityruletemplate") != null) { VisibilityRuleTemplate = xmlElement.SelectSingleNode("visibilityruletemplate").InnerText; }
            }
            catch (Exception Ex)
            {
                GaldalinTrace.WriteException(Ex);
            }
        }

        /// <summary>
        /// A later assertion element with the same normalised oldvalue replaces an earlier one. For
        /// example, oldvalue "Ex"/newvalue "A" followed by " ex "/"B" leaves ["EX"] = "B". Only the
        /// key is normalised; the newvalue text is stored unchanged.
        /// </summary>
        public void ReadAssertionDescriptions(XmlElement xmlElement)
        {
            try
            {
                if (xmlElement == null) { return; }

                XmlNodeList assertionElementList = xmlElement.SelectNodes("assertion");

                string oldValue = string.Empty;
                foreach (XmlElement assertionElement in assertionElementList)
                {
                    oldValue = assertionElement.GetAttribute("oldvalue").Trim().ToUpper();
                    if (AssertionDescriptions.ContainsKey(oldValue)) { AssertionDescriptions.Remove(oldValue); }

                    AssertionDescriptions.Add(oldValue, assertionElement.GetAttribute("newvalue"));
                }
            }
            catch (Exception Ex)
            {
                GaldalinTrace.WriteException(Ex);
            }
        }

        /// <summary>
        /// Reads item children of workpaperreftagchanges under the OtherInfos root, so OtherInfos
        /// must be set first; a null OtherInfos is traced. The first item for a normalised
        /// oldreftag wins. An item missing oldreftag, bindingkey or newreftag throws on Value,
        /// which stops the remaining items.
        /// </summary>
        public void ReadWorkpaperRefTagChange()
        {
            try
            {
                System.Xml.Linq.XElement workpaperRefTagChanges = OtherInfos.Element("workpaperreftagchanges");

                if ( workpaperRefTagChanges != null)
                {
                    foreach (System.Xml.Linq.XElement itemElement in workpaperRefTagChanges.Elements("item"))
                    {
                        if (!WorkpaperRefTagChanges.ContainsKey(itemElement.Attribute("oldreftag").Value.Trim().ToUpper()))
                        {
                            WorkpaperRefTagChanges.Add(itemElement.Attribute("oldreftag").Value.Trim().ToUpper(), new KeyValuePair<string,string>(itemElement.Attribute("bindingkey").Value, itemElement.Attribute("newreftag").Value));
                        }
                    }

                }
            }
            catch (Exception Ex)
            {
                GaldalinTrace.WriteException(Ex);
            }
        }

        /// <summary>
        /// Same pattern as ReadWorkpaperRefTagChange, but for workpapernameforassociation: keyed by
        /// normalised reftag and storing the index and name attributes. The first item per tag
        /// wins, and an item missing any of the three attributes stops the rest.
        /// </summary>
        public void ReadWorkpaperNameForAssociation()
        {
            try
            {
                System.Xml.Linq.XElement workpaperNamesForAssociation = OtherInfos.Element("workpapernameforassociation");

                if (workpaperNamesForAssociation != null)
                {
                    foreach (System.Xml.Linq.XElement itemElement in workpaperNamesForAssociation.Elements("item"))
                    {
                        if (!WorkpaperNamesForAssociation.ContainsKey(itemElement.Attribute("reftag").Value.Trim().ToUpper()))
                        {
                            WorkpaperNamesForAssociation.Add(itemElement.Attribute("reftag").Value.Trim().ToUpper(), new KeyValuePair<string, string>(itemElement.Attribute("index").Value, itemElement.Attribute("name").Value));
                        }
                    }

                }
            }
            catch (Exception Ex)
            {
                GaldalinTrace.WriteException(Ex);
            }
        }
        #endregion
    }
}
