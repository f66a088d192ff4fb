/*
 * Loads each title's user data object models from XML and keeps them in static dictionaries keyed
 * by the trimmed, upper-cased title ID. GetData is the entry point. On a cache miss it calls
 * LoadData, which reads either a local override file or the content library's file. LoadData then
 * builds one UserDataObjectModel per objectcollection element from its attributes, its base type's
 * properties and its own property overrides. While doing so it records save reference tags,
 * registers content parameters for caching and patches three known collections.
 * IsWorkpaperUsedAsRefTag only reads the tag list that loading fills as a side effect. Errors are
 * traced and turned into null, false or empty results.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using System.Linq;

using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.ContentLibrary;

namespace Galdalin.KnowledgeCoach.DataModel
{
    /// <summary>
    /// Maps each collection's trimmed, upper-cased key attribute to its model, so callers must
    /// normalise keys the same way before looking them up.
    /// </summary>
    public class WrapperUserDataObjectModel : Dictionary<string, UserDataObjectModel>
    {
        /// <summary>
        /// Per-title cache of loaded wrappers, created lazily on first GetData; only successful
        /// loads are stored here.
        /// </summary>
        private static Dictionary<string, WrapperUserDataObjectModel> DataList { get; set; }
        /// <summary>
        /// Per-title list of upper-cased "save ref tag + binding key" strings, filled by LoadData
        /// and read by IsWorkpaperUsedAsRefTag.
        /// </summary>
        private static Dictionary<string, List<string>> TitleBasedWorkpaperUsedAsSaveRefTag { get; set; }
        /// <summary>
        /// Per-title content storage lookup read by GetCacheContentStorageForTitle; it is created
        /// lazily there.
        /// </summary>
        private static Dictionary<string, CachedContentStorage> TitleBasedContentStorageList { get; set; }
        /// <summary>
        /// Returns the cached wrapper for a title, loading and caching it on first use. A failed
        /// load is not cached, so the next call tries to load again; a null titleID throws inside
        /// the try and yields null.
        /// </summary>
        public static WrapperUserDataObjectModel GetData(string titleID)
        {
            try
            {
                WrapperUserDataObjectModel retval = null;
                if (DataList == null)
                {
                    DataList = new Dictionary<string, WrapperUserDataObjectModel>();
                }
                // The title ID is trimmed and upper-cased on both lookup and insert, so " abc "
                // and "ABC" share one cache entry.
                DataList.TryGetValue(titleID.Trim().ToUpper(), out retval);
                if (retval == null)
                {
                    retval = LoadData(titleID);

                    if (retval != null)
                    {
                        DataList.Add(titleID.Trim().ToUpper(), retval);

                    }
                    else
                    {
                        // Only a null from LoadData reaches this message; exceptions thrown in
                        // LoadData are already traced there and also arrive here as null.
                        MessageBox.Show("user data Model not found.");
                    }
                }

                return retval;

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }
        /// <summary>
        /// Returns the content storage registered for a title. If none is stored yet, it runs
        /// GetData to make sure the title is loaded and then checks the dictionary a second time.
        /// </summary>
        public static CachedContentStorage GetCacheContentStorageForTitle(string titleID)
        {
            try
            {
                // Normalised once up front so both lookups and the GetData call use the same form
                // of the ID.
                titleID = titleID.Trim().ToUpper();
                if (TitleBasedContentStorageList == null)
                {
                    TitleBasedContentStorageList = new Dictionary<string, CachedContentStorage>();
                }
                if (TitleBasedContentStorageList.ContainsKey(titleID))
                {
                    return TitleBasedContentStorageList[titleID];
                }

                GetData(titleID);
                if (TitleBasedContentStorageList.ContainsKey(titleID))
                {
                    return TitleBasedContentStorageList[titleID];
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }
        /// <summary>
        /// Looks up one collection model by key within a title, loading the title first if needed.
        /// A null or empty key returns null without touching the cache.
        /// </summary>
        public static UserDataObjectModel GetElementForKey(string titleID, string strKey)
        {
            try
            {
                if (strKey != null && strKey != string.Empty)
                {
                    UserDataObjectModel retval = null;
                    WrapperUserDataObjectModel wrapper = WrapperUserDataObjectModel.GetData(titleID);
                    if (null != wrapper)
                    {
                        // Keys are stored trimmed and upper-cased by LoadData, so "programSteps "
                        // finds the entry stored under "PROGRAMSTEPS".
                        strKey = strKey.Trim().ToUpper();
                        wrapper.TryGetValue(strKey, out retval);
                    }
                    return retval;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }
        /// <summary>
        /// Reports whether a workpaper ref tag and binding key pair was declared as a save ref tag
        /// by any collection of the title. It returns false until LoadData has run for that title,
        /// because the list is only filled during loading.
        /// </summary>
        public static bool IsWorkpaperUsedAsRefTag(string titleID, string sWpRefTag, string sBindingKey)
        {
            try
            {
                // The two parts are joined without a separator and then trimmed and upper-cased as
                // a whole, matching how LoadData builds its entries; "WP1" and "Bind" give
                // "WP1BIND".
                string key = sWpRefTag + sBindingKey;
                List<string> lstValues = null;
                if (TitleBasedWorkpaperUsedAsSaveRefTag != null && TitleBasedWorkpaperUsedAsSaveRefTag.TryGetValue(titleID.Trim().ToUpper(), out lstValues))
                {
                    return lstValues.Contains(key.ToUpper().Trim());
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }
        /// <summary>
        /// Builds a fresh wrapper for a title from XML. Each objectcollection element becomes one
        /// model, and any exception, for example a bad enum value or a missing object child, aborts
        /// the whole load and returns null.
        /// </summary>
        private static WrapperUserDataObjectModel LoadData(string titleID)
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    WrapperUserDataObjectModel retval = new WrapperUserDataObjectModel();
                    CachedContentStorage cachedContentStorage = new CachedContentStorage();

                    XmlDocument document = new XmlDocument();

                    XmlElement element = null;
                    UserDataObjectModel newUserDataModalObject = null;

                    ObjectModalType baseType = null;
                    ObjectModalTypeProperty property = null;

                    string key = string.Empty;
                    string propertyName = string.Empty;

                    // A file in the application folder takes precedence over the title's content
                    // library file; the message box tells the user that the override is in use.
                    string strFile = GetFile();
                    if (strFile.Trim() == string.Empty)
                    {
                        strFile = ContentLibrary.ContentLibrary.GetUserDataObjectModelXMLFile(titleID);
                        if (!string.IsNullOrEmpty(strFile))
                        {
                            document.Load(strFile);
                        }
                    }
                    else
                    {
                        MessageBox.Show("User data model is read from application path.", string.Empty, MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
                        document.Load(strFile);
                    }

                    // If neither source gives a file, nothing is loaded, DocumentElement is null
                    // and this line throws, which the catch below turns into a null result.
                    XmlNodeList nodeList = document.DocumentElement.GetElementsByTagName("objectcollection");
                    retval.Clear();
                    // Base types for the title; they are only consulted for collections that name
                    // a basetype.
                    WrapperObjectModelTypes wrapperObjectModelTypes = WrapperObjectModelTypes.GetData(titleID);
                    for (int counter = 0; counter < nodeList.Count; counter++)
                    {
                        element = nodeList[counter] as XmlElement;
                        if (element == null)
                        {
                            continue;
                        }

                        // The first element with a given key wins; later elements with the same
                        // normalised key are only logged as duplicates further down.
                        key = element.GetAttribute("key").Trim().ToUpper();
                        if (!retval.TryGetValue(key, out newUserDataModalObject))
                        {
                            newUserDataModalObject = new UserDataObjectModel();
                            newUserDataModalObject.ID = element.GetAttribute("id");
                            newUserDataModalObject.Key = key;
                            // A missing or blank id becomes "-1", so several collections can share
                            // that ID and GetById or GetKeyById then return the first of them.
                            if (newUserDataModalObject.ID.Trim() == string.Empty)
                            {
                                newUserDataModalObject.ID = "-1";
                            }
                            newUserDataModalObject.OnObjectInsertRule = element.GetAttribute("onobjectinsert");
                            newUserDataModalObject.OnObjectDeleteRule = element.GetAttribute("onobjectdelete");
                            newUserDataModalObject.OnOpenBinderRule = element.GetAttribute("onopenbinder");
                            // The workpaper owner comes from the text of an
                            // associatedworkpaperdefination child element, or is empty when that
                            // child is absent.
                            newUserDataModalObject.WorkpaperOwner = element.SelectSingleNode("associatedworkpaperdefination")
                                                                    != null ? element.SelectSingleNode("associatedworkpaperdefination").InnerText
                                                                    : string.Empty;
                            newUserDataModalObject.DefaultEmptyRow = element.GetAttribute("defaultemptyRow");
                            newUserDataModalObject.ContentSource = element.GetAttribute("contentsource");
                            newUserDataModalObject.ContentParameter = element.GetAttribute("parameter");
                            newUserDataModalObject.PostContentParameter = element.GetAttribute("postparameter");
                            newUserDataModalObject.WorkpaperDataBindingKey = element.GetAttribute("workpaperdatabindingkey");
                            // True exactly when a postparameter attribute is present and
                            // non-empty.
                            newUserDataModalObject.FillContentAfterWorkpaperCreation = string.IsNullOrEmpty(newUserDataModalObject.PostContentParameter) ? false : true;
                            // Parsing is case-insensitive; an absent attribute gives None, while
                            // an unknown name makes Enum.Parse throw and ends the load.
                            newUserDataModalObject.ObjectCollectionType = string.IsNullOrEmpty(element.GetAttribute("objectcollectiontype")) ?
                                                                            ObjectCollectionType.None :
                                                                            (ObjectCollectionType)Enum.Parse(typeof(ObjectCollectionType), element.GetAttribute("objectcollectiontype"), true);
                            newUserDataModalObject.ResetConditionalExpression = !string.IsNullOrEmpty(element.GetAttribute("resetconditionalexpression")) ? element.GetAttribute("resetconditionalexpression") : string.Empty;
                            newUserDataModalObject.SaveWorkpaperRefTag = element.GetAttribute("savewpreftag");
                            newUserDataModalObject.SaveWorkpaperBindingInfo.DataBindingKey = element.GetAttribute("savewpdatabindingkey");
                            // An absent rfretaindata attribute defaults to Retain_Always; other
                            // values are parsed case-insensitively.
                            newUserDataModalObject.RFRetainData = string.IsNullOrEmpty(element.GetAttribute("rfretaindata")) ?
                                                                            RFRetainData.Retain_Always :
                                                                            (RFRetainData)Enum.Parse(typeof(RFRetainData), element.GetAttribute("rfretaindata"), true);
                            newUserDataModalObject.MissingWorkpaperDiagnosticMessage = element.GetAttribute("missingworkpaperdiagnosticmessage");
                            newUserDataModalObject.UnnecessasryWorkpaperDiagnosticMessage = element.GetAttribute("unnecessaryworkpaperdiagnosticmessage");

                            // From here on, element refers to the nested object node, so basetype,
                            // aliasnames, rules, properties and defaultobject are all read from
                            // that child. A collection without an object child throws on the next
                            // line.
                            element = element.SelectSingleNode("object") as XmlElement;

                            newUserDataModalObject.BaseType = element.GetAttribute("basetype");
                            newUserDataModalObject.AliasName = element.GetAttribute("aliasnames");
                            // Keeps the live rules element from this document, so later rule
                            // additions in ProgramStepBackwardCompatibility change this same node
                            // tree.
                            newUserDataModalObject.RuleTemplates = element.SelectSingleNode("rules") != null ? element.SelectSingleNode("rules") as XmlElement : null;

                            // Only collections with a savewpreftag contribute to the per-title tag
                            // list, and each combined tag is stored once.
                            if (!string.IsNullOrEmpty(newUserDataModalObject.SaveWorkpaperRefTag) && newUserDataModalObject.SaveWorkpaperBindingInfo != null)
                            {
                                string sSaveRefTag = newUserDataModalObject.SaveWorkpaperRefTag + newUserDataModalObject.SaveWorkpaperBindingInfo.DataBindingKey;
                                if (TitleBasedWorkpaperUsedAsSaveRefTag == null)
                                {
                                    TitleBasedWorkpaperUsedAsSaveRefTag = new Dictionary<string, List<string>>();
                                }
                                List<string> listWorkpapersUsedAsSaveRefTag = null;
                                if (!TitleBasedWorkpaperUsedAsSaveRefTag.TryGetValue(titleID.Trim().ToUpper(), out listWorkpapersUsedAsSaveRefTag))
                                {
                                    listWorkpapersUsedAsSaveRefTag = new List<string>();
                                    TitleBasedWorkpaperUsedAsSaveRefTag.Add(titleID.Trim().ToUpper(), listWorkpapersUsedAsSaveRefTag);
                                }
                                if (!listWorkpapersUsedAsSaveRefTag.Contains(sSaveRefTag.Trim().ToUpper()))
                                {
                                    listWorkpapersUsedAsSaveRefTag.Add(sSaveRefTag.Trim().ToUpper());
                                }
                            }

                            // Base type properties are copied in first, so that the properties
                            // section below can override their attributes by name.
                            if (newUserDataModalObject.BaseType.Trim() != String.Empty)
                            {
                                wrapperObjectModelTypes.TryGetValue(newUserDataModalObject.BaseType.Trim().ToUpper(), out baseType);
                                if (baseType != null)
                                {
                                    foreach (ObjectModalTypeProperty prop in baseType.Properties)
                                    {
                                        // Each property is cloned and then renamed through the
                                        // model's alias names before being stored; the NAME
                                        // attribute, when present, is updated to the aliased
                                        // upper-case name.
                                        property = prop.Clone();
                                        property.Name = newUserDataModalObject.GetAliasName(property.Name).Trim().ToUpper();
                                        if (property.Attributes != null && property.Attributes.ContainsKey("NAME"))
                                        {
                                            property.Attributes["NAME"] = property.Name;
                                        }
                                        // Dictionary.Add throws if two base properties resolve to
                                        // the same upper-cased name, which ends the load with
                                        // null.
                                        newUserDataModalObject.Add(property.Name.Trim().ToUpper(), property);
                                    }
                                }
                            }

                            //Add properties...
                            if (element.SelectSingleNode("properties") != null)
                            {
                                foreach (XmlElement propertyElement in element.SelectSingleNode("properties").SelectNodes("property"))
                                {
                                    // Property names are normalised to upper case, so "amount" in
                                    // XML matches a base property stored as "AMOUNT".
                                    propertyName = propertyElement.GetAttribute("name").Trim().ToUpper();

                                    // For a property inherited from the base type, each XML
                                    // attribute overwrites or adds an attribute under its
                                    // upper-cased name; for example type="Text" replaces an
                                    // inherited TYPE value. Attributes not given in XML keep their
                                    // inherited values.
                                    if (newUserDataModalObject.TryGetValue(propertyName, out property))
                                    {
                                        foreach (XmlAttribute attribute in propertyElement.Attributes)
                                        {
                                            if (property.Attributes.ContainsKey(attribute.Name.Trim().ToUpper()))
                                            {
                                                property.Attributes[attribute.Name.Trim().ToUpper()] = attribute.Value;
                                            }
                                            else
                                            {
                                                property.Attributes.Add(attribute.Name.Trim().ToUpper(), attribute.Value);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // A property unknown to the base type is created with only
                                        // the attributes written in the XML.
                                        property = new ObjectModalTypeProperty();
                                        property.Name = propertyName;
                                        foreach (XmlAttribute attribute in propertyElement.Attributes)
                                        {
                                            property.Attributes.Add(attribute.Name.Trim().ToUpper(), attribute.Value);
                                        }
                                        newUserDataModalObject.Add(propertyName, property);
                                    }

                                }
                            }
                            // Default object values map each property's name to its defaultvalue
                            // attribute; a repeated name or a missing attribute throws and aborts
                            // the load.
                            if (element.SelectSingleNode("defaultobject") != null)
                            {
                                newUserDataModalObject.DefaultObjectPropertyList = new Dictionary<string, string>();
                                XmlNodeList lstDefaultProperty = element.SelectSingleNode("defaultobject").SelectNodes("property");
                                if (lstDefaultProperty != null && lstDefaultProperty.Count > 0)
                                {
                                    foreach (XmlNode xmlNode in lstDefaultProperty)
                                    {
                                        newUserDataModalObject.DefaultObjectPropertyList.Add(xmlNode.Attributes["name"].InnerText, xmlNode.Attributes["defaultvalue"].InnerText);
                                    }
                                }
                            }

                            // The "_PG|_HD" parameter is rewritten to "OVERALL_PG|OVERALL_HD"
                            // before it is registered for caching below.
                            if (newUserDataModalObject.ContentParameter.IsStringEqual("_PG|_HD"))
                            {
                                newUserDataModalObject.ContentParameter = "OVERALL_PG|OVERALL_HD";
                            }

                            // The model is stored before its content parameter is registered, so
                            // the cache setup uses the final, possibly rewritten parameter.
                            retval.Add(key, newUserDataModalObject);
                            if (!string.IsNullOrEmpty(newUserDataModalObject.ContentParameter))
                            {
                                // Parameters containing any of these placeholder tokens are
                                // registered under the single key "UNRESOLVED" rather than under
                                // their own text; the others are registered under their trimmed,
                                // upper-cased text.
                                if (newUserDataModalObject.ContentParameter.IsStringContainsAny(new string[] { "{CONTAINERKEY}",
                                                                                                "{CONTAINERID}",
                                                                                                "{TITLEID}",
                                                                                                "{WORKPAPERLEVEL2ASSOCIATIONKEY}" }))
                                {
                                    cachedContentStorage.Add("UNRESOLVED", new DataList());
                                }
                                else
                                {
                                    cachedContentStorage.Add(newUserDataModalObject.ContentParameter.Trim().ToUpper(), new DataList());
                                }
                            }
                        }
                        else
                        {
                            GaldalinTrace.WriteLine("!!! Warning , Duplicate object exists. " + key);
                        }
                    }
                    // Called once after all collections are processed, so the content library
                    // receives every parameter key gathered for this title in one storage object.
                    ContentLibrary.ContentLibrary.SetupRequiredCaching(titleID, cachedContentStorage);

                    // The compatibility patches below run after SetupRequiredCaching, so any
                    // content parameter they assign is not part of the storage registered above.
                    UserDataObjectModel userdataModel_PrSt = null;
                    retval.TryGetValue("PROGRAMSTEPS", out userdataModel_PrSt);
                    if (userdataModel_PrSt != null)
                    {
                        ProgramStepBackwardCompatibility(userdataModel_PrSt);
                    }

                    UserDataObjectModel userdataModel_AO = null;
                    retval.TryGetValue("AUDITOBJECTIVE", out userdataModel_AO);
                    if (userdataModel_AO != null)
                    {
                        AuditObjectBackwardCompatibility(userdataModel_AO);
                    }

                    UserDataObjectModel userdataModel_FF = null;
                    retval.TryGetValue("FINDINGSFLOW", out userdataModel_FF);
                    if (userdataModel_FF != null)
                    {
                        FindingsFlowBackwardCompatibility(userdataModel_FF);
                    }

                    return retval;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return null;
            }
        }
        /// <summary>
        /// Searches the models one by one for a case- and space-insensitive ID match and returns
        /// that model's key. It returns an empty string for a null, empty or unmatched ID;
        /// GetKeyById("-1") returns the key of the first model that had no id.
        /// </summary>
        public string GetKeyById(string ID)
        {
            try
            {
                if (!string.IsNullOrEmpty(ID))
                {
                    var result = this.Values.FirstOrDefault(pred => pred.ID.Trim().ToUpper() == ID.Trim().ToUpper());

                    if (null != result)
                    {
                        return result.Key;

                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return string.Empty;
        }
        /// <summary>
        /// Same linear, case-insensitive ID search as GetKeyById, but it returns the model itself,
        /// or null when nothing matches.
        /// </summary>
        public UserDataObjectModel GetById(string ID)
        {
            try
            {
                if (!string.IsNullOrEmpty(ID))
                {
                    return this.Values.FirstOrDefault(pred => pred.ID.Trim().ToUpper() == ID.Trim().ToUpper());
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }
        /// <summary>
        /// Returns the full path of "Userdata Object Model.xml" in the application folder when that
        /// file exists. Otherwise it returns an empty string, which makes LoadData use the content
        /// library file.
        /// </summary>
        private static string GetFile()
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    string strFileName = Path.Combine(CommonFunctions.GetAppPath(), "Userdata Object Model.xml");

                    if (File.Exists(strFileName))
                    {
                        GaldalinTrace.WriteLine("Userdata Object Model : " + strFileName);
                        return strFileName;
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Brings a PROGRAMSTEPS model up to the shape expected elsewhere by filling in defaults
        /// only where they are absent. An exception partway through leaves the steps already done
        /// in place and skips the rest.
        /// </summary>
        [Obsolete]
        private static void ProgramStepBackwardCompatibility(UserDataObjectModel userdataModel)
        {
            try
            {
                bool recommendedCondition = false;
                bool applicableCondition = false;
                bool rowCustomizationUsingStanardNameDiagnostics = false;

                ObjectModalTypeProperty tempProperty = null;
                if ((userdataModel.TryGetValue("ASSERTION", out tempProperty)) && tempProperty != null)
                {
                    string tempValue = string.Empty;
                    if (tempProperty.Attributes.TryGetValue("DEFAULTVALUE", out tempValue))
                    {
                        // A placeholder default of "CHOOSE ALL THAT APPLY" for ASSERTION is
                        // cleared; the comparison ignores case and surrounding spaces.
                        if (tempValue.Trim().ToUpper() == "CHOOSE ALL THAT APPLY")
                        {
                            tempProperty.Attributes["DEFAULTVALUE"] = string.Empty;
                        }
                    }
                }

                //Add general information into the userdata model dictionary about the content Source to be used to retrieve the data instead
                //hitting the storage directly.
                if (userdataModel.ContentSource == string.Empty)
                {
                    // GetAttribute returns an empty string for a missing attribute, so this
                    // default applies whenever contentsource was not given; it also replaces any
                    // content parameter read from the XML.
                    userdataModel.ContentSource = "GetProgramStepList1";
                    userdataModel.ContentParameter = "{titleid},{containerkey}";
                }

                // Both condition properties are created when missing so that the MAPKEY defaults
                // and rule templates below always have properties to refer to.
                if (!userdataModel.ContainsKey("APPLICABLECONDITION"))
                {
                    ObjectModalTypeProperty objectModalTypePropertyFilterField = new ObjectModalTypeProperty();
                    objectModalTypePropertyFilterField.Name = "APPLICABLECONDITION";
                    objectModalTypePropertyFilterField.Attributes.Add("NAME", "APPLICABLECONDITION");
                    userdataModel.Add("APPLICABLECONDITION", objectModalTypePropertyFilterField);
                }

                if (!userdataModel.ContainsKey("RECOMMENDEDCONDITION"))
                {
                    ObjectModalTypeProperty objectModalTypePropertyFilterField = new ObjectModalTypeProperty();
                    objectModalTypePropertyFilterField.Name = "RECOMMENDEDCONDITION";
                    objectModalTypePropertyFilterField.Attributes.Add("NAME", "RECOMMENDEDCONDITION");
                    userdataModel.Add("RECOMMENDEDCONDITION", objectModalTypePropertyFilterField);
                }

                // Each MAPKEY or flag is added only when the property exists and does not already
                // define it, so values from the XML are never overwritten.
                if (userdataModel.ContainsKey("NAME") && !userdataModel["NAME"].Attributes.ContainsKey("MAPKEY"))
                {
                    userdataModel["NAME"].Attributes.Add("MAPKEY", "name");
                }

                if (userdataModel.ContainsKey("DESCRIPTION") && !userdataModel["DESCRIPTION"].Attributes.ContainsKey("MAPKEY"))
                {
                    userdataModel["DESCRIPTION"].Attributes.Add("MAPKEY", "description");
                }

                if (userdataModel.ContainsKey("ASSERTION") && !userdataModel["ASSERTION"].Attributes.ContainsKey("MAPKEY"))
                {
                    userdataModel["ASSERTION"].Attributes.Add("MAPKEY", "Assertion");
                }

                if (userdataModel.ContainsKey("APPLICABLECONDITION") && !userdataModel["APPLICABLECONDITION"].Attributes.ContainsKey("MAPKEY"))
                {
                    userdataModel["APPLICABLECONDITION"].Attributes.Add("MAPKEY", "ApplicableCondition");
                }

                if (userdataModel.ContainsKey("RECOMMENDEDCONDITION") && !userdataModel["RECOMMENDEDCONDITION"].Attributes.ContainsKey("MAPKEY"))
                {
                    userdataModel["RECOMMENDEDCONDITION"].Attributes.Add("MAPKEY", "RecommendedCondition");
                }

                if (userdataModel.ContainsKey("ISAPPLICABLE") && !userdataModel["ISAPPLICABLE"].Attributes.ContainsKey("NOTIFY"))
                {
                    userdataModel["ISAPPLICABLE"].Attributes.Add("NOTIFY", "True");
                }

                if (userdataModel.ContainsKey("ISAPPLICABLE") && !userdataModel["ISAPPLICABLE"].Attributes.ContainsKey("TYPE"))
                {
                    userdataModel["ISAPPLICABLE"].Attributes.Add("TYPE", "None");
                }

                if (userdataModel.ContainsKey("VISIBLE") && !userdataModel["VISIBLE"].Attributes.ContainsKey("MAPKEY"))
                {
                    userdataModel["VISIBLE"].Attributes.Add("MAPKEY", "VisibleDefault");
                }

                if (userdataModel.ContainsKey("RISKS") && !userdataModel["RISKS"].Attributes.ContainsKey("MAPKEY"))
                {
                    userdataModel["RISKS"].Attributes.Add("MAPKEY", "Risk");
                }

                
                // Checks which of the three rule templates the XML already declares, comparing
                // templatekey case-insensitively. Every child of rules must be an element: any
                // other node makes the cast throw, and no missing rules are then added. A
                // collection without a rules element also throws here.
                foreach (XmlNode item in userdataModel.RuleTemplates.ChildNodes)
                {
                    switch (((XmlElement)item).GetAttribute("templatekey").Trim().ToUpper())
                    {
                        case "PROGRAMSTEPISRECOMMENDEDTEMPLATE":
                            recommendedCondition = true;
                            break;

                        case "PROGRAMSTEPISAPPLICABLETEMPLATE":
                            applicableCondition = true;
                            break;

                        case "PROGRAMSTEPHASBEENCUSTOMIZEDDIAGNOSTICS":
                            rowCustomizationUsingStanardNameDiagnostics = true;
                            break;
                    }
                }

                if (!recommendedCondition)
                {
                    // New nodes are created through the rules element's own document, because an
                    // XmlNode can only be appended to a tree owned by the document that created
                    // it.
                    XmlElement xmlElementRule = userdataModel.RuleTemplates.OwnerDocument.CreateElement("rule");
                    xmlElementRule.SetAttribute("templatekey", "PROGRAMSTEPISRECOMMENDEDTEMPLATE");
                    XmlElement xmlElementParams = userdataModel.RuleTemplates.OwnerDocument.CreateElement("params");
                    XmlElement xmlElementCondition = userdataModel.RuleTemplates.OwnerDocument.CreateElement("condition");
                    // The added recommended rule takes a single condition parameter that names the
                    // RecommendedCondition field added above.
                    xmlElementCondition.SetAttribute("param", "RecommendedCondition");
                    xmlElementParams.AppendChild(xmlElementCondition);
                    xmlElementRule.AppendChild(xmlElementParams);
                    userdataModel.RuleTemplates.AppendChild(xmlElementRule);
                }

                if (!applicableCondition)
                {
                    XmlElement xmlElementRule = userdataModel.RuleTemplates.OwnerDocument.CreateElement("rule");
                    xmlElementRule.SetAttribute("templatekey", "PROGRAMSTEPISAPPLICABLETEMPLATE");
                    XmlElement xmlElementParams = userdataModel.RuleTemplates.OwnerDocument.CreateElement("params");
                    XmlElement xmlElementCondition = userdataModel.RuleTemplates.OwnerDocument.CreateElement("condition");
                    // The added applicable rule likewise takes a single condition parameter naming
                    // the ApplicableCondition field.
                    xmlElementCondition.SetAttribute("param", "ApplicableCondition");
                    xmlElementParams.AppendChild(xmlElementCondition);
                    xmlElementRule.AppendChild(xmlElementParams);
                    userdataModel.RuleTemplates.AppendChild(xmlElementRule);
                }

                if (!rowCustomizationUsingStanardNameDiagnostics)
                {
                    XmlElement xmlElementRule = userdataModel.RuleTemplates.OwnerDocument.CreateElement("rule");
                    xmlElementRule.SetAttribute("templatekey", "PROGRAMSTEPHASBEENCUSTOMIZEDDIAGNOSTICS");

                    XmlElement xmlElementParams = userdataModel.RuleTemplates.OwnerDocument.CreateElement("params");

                    XmlElement xmlElementCondition = userdataModel.RuleTemplates.OwnerDocument.CreateElement("condition");
                    // The diagnostics rule gets condition, then and else parameters; only the then
                    // branch appends #Name to the container and row data keys.
                    xmlElementCondition.SetAttribute("param", "{containerkey},{rowdatakey}");
                    xmlElementParams.AppendChild(xmlElementCondition);

                    xmlElementCondition = userdataModel.RuleTemplates.OwnerDocument.CreateElement("then");
                    xmlElementCondition.SetAttribute("param", "{containerkey},{rowdatakey},#Name");
                    xmlElementParams.AppendChild(xmlElementCondition);

                    xmlElementCondition = userdataModel.RuleTemplates.OwnerDocument.CreateElement("else");
                    xmlElementCondition.SetAttribute("param", "{containerkey},{rowdatakey}");
                    xmlElementParams.AppendChild(xmlElementCondition);

                    xmlElementRule.AppendChild(xmlElementParams);
                    userdataModel.RuleTemplates.AppendChild(xmlElementRule);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Sets a default MAPKEY on the ASSERTIONS property of the AUDITOBJECTIVE model. If that
        /// property is missing, the indexer throws KeyNotFoundException, which is traced and leaves
        /// the model unchanged.
        /// </summary>
        [Obsolete]
        private static void AuditObjectBackwardCompatibility(UserDataObjectModel userdataModel)
        {
            try
            {
                if (!userdataModel["ASSERTIONS"].Attributes.ContainsKey("MAPKEY"))
                {
                    userdataModel["ASSERTIONS"].Attributes.Add("MAPKEY", "assertions");
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Resets the TYPE attribute to "None" on DESCRIPTION and FINDINGTYPE, but only where a
        /// TYPE is already set. If DESCRIPTION is missing, the indexer throws, and FINDINGTYPE is
        /// then not processed either.
        /// </summary>
        [Obsolete]
        private static void FindingsFlowBackwardCompatibility(UserDataObjectModel userdataModel)
        {
            try
            {
                if (userdataModel["DESCRIPTION"].Attributes.ContainsKey("TYPE"))
                {
                    userdataModel["DESCRIPTION"].Attributes["TYPE"] = "None";
                }

                if (userdataModel["FINDINGTYPE"].Attributes.ContainsKey("TYPE"))
                {
                    userdataModel["FINDINGTYPE"].Attributes["TYPE"] = "None";
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
    }
}
