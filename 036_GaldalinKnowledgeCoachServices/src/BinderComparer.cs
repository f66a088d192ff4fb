/*
 * Compares two binders and records how their contents differ. Compare loads each binder's XML and
 * workpaper definitions from DataStorage and pulls workpaper names from the host application, then
 * walks both trees level by level: workpapers matched by WorkpaperGuid, content types by
 * ContentTypeIntID, content objects by ContentObjectName and properties by StrKey. At each level
 * matched pairs and one-sided entries go down to the next level, and every leaf comparison ends in
 * AddDifference. AddDifference keeps a Difference only when the two values differ, and files it
 * under the workpaper's display name. GetXML reads those results, so it gives an empty list until
 * Compare has run.
 */
namespace Galdalin.KnowledgeCoach.Services
{
    #region Namespaces
    using Galdalin.CommonLibrary.Tracing;
    using Galdalin.KnowledgeCoach.DataModel;
    using Galdalin.KnowledgeCoach.Interface;
    using Galdalin.KnowledgeCoach.PersistentBDS;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;
    #endregion Namespaces
    /// <summary>
    /// Each private step logs and swallows its own exceptions, so a failure inside one workpaper,
    /// collection or object ends only that branch and keeps the differences already recorded.
    /// </summary>
    public class BinderComparer
    {
        #region Variables
        /// <summary>
        /// Differences grouped by the trimmed, upper-cased workpaper display name built in
        /// AddDifference; workpapers that resolve to the same name share one list.
        /// </summary>
        private Dictionary<string, List<Difference>> m_DifferenceList;
        private string m_SourceBinderID;
        private string m_TargetBinderID;
        private IBinderInfo m_SourceBinderInfo;
        private IBinderInfo m_TargetBinderInfo;
        /// <summary>
        /// Filled by GetWorkpaperInfo from the host application and used only by GetWorkpaperName
        /// to turn a workpaper instance ID into a display name, source list first.
        /// </summary>
        private WorkpaperInformationList m_SourceWpInfoList;
        private WorkpaperInformationList m_TargetWpInfoList;
        /// <summary>
        /// Loaded in Compare and used by GetCollectionName to find the workpaper definition whose
        /// TitleID leads to the collection names.
        /// </summary>
        private BaseWorkpaperDefinitionList m_SourceWorkpapers;
        private BaseWorkpaperDefinitionList m_TargetWorkpapers;
        #endregion
        #region Constructor
        /// <summary>
        /// Only builds the BinderInfo handles for the two IDs; no binder data is read until Compare
        /// is called.
        /// </summary>
        public BinderComparer(string sourceBinderID, string targetBinderID)
        {
            try
            {
                this.m_DifferenceList = new Dictionary<string, List<Difference>>();
                this.m_SourceWpInfoList = new WorkpaperInformationList();
                this.m_TargetWpInfoList = new WorkpaperInformationList();
                this.m_SourceBinderID = sourceBinderID;
                this.m_TargetBinderID = targetBinderID;
                this.m_SourceBinderInfo = new BinderInfo(this.m_SourceBinderID);
                this.m_TargetBinderInfo = new BinderInfo(this.m_TargetBinderID);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw ex;
            }
        }
        #endregion
        #region Public Methods
        /// <summary>
        /// m_DifferenceList is not cleared here, so a second call adds its differences to those of
        /// the first.
        /// </summary>
        public void Compare()
        {
            try
            {
                XElement sourceBinderXML = DataStorage.GetBinderData(this.m_SourceBinderInfo);
                XElement targetBinderXML = DataStorage.GetBinderData(this.m_TargetBinderInfo);

                // The workpaper definitions and the host workpaper info are loaded before any
                // comparison, because AddDifference resolves names through them while the tree is
                // walked.
                this.m_SourceWorkpapers = DataStorage.GetWorkpapersForBinder(this.m_SourceBinderInfo);
                this.m_TargetWorkpapers = DataStorage.GetWorkpapersForBinder(this.m_TargetBinderInfo);

                this.GetWorkpaperInfo();

                // If either binder's XML is missing, nothing is compared and the difference list
                // stays as it was.
                if (sourceBinderXML != null && targetBinderXML != null)
                {
                    this.CompareBinder(sourceBinderXML, targetBinderXML);
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and rethrown, so a failed comparison is not mistaken for one
                // with no differences.
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Flattens every recorded Difference into one "difflist" element, grouped by workpaper; it
        /// returns an empty element when nothing differs, and null only when building the XML
        /// throws.
        /// </summary>
        public XElement GetXML()
        {
            try
            {
                XElement xml = new XElement("difflist");
                foreach (KeyValuePair<string, List<Difference>> keyPair in this.m_DifferenceList)
                {
                    foreach (Difference diff in keyPair.Value)
                    {
                        xml.Add(diff.GetXML());
                    }
                }
                return xml;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return null;
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// An absent host application or an empty answer leaves the lists empty, and
        /// GetWorkpaperName then falls back to the raw instance ID; errors are logged and the
        /// comparison goes on without names.
        /// </summary>
        private void GetWorkpaperInfo()
        {
            try
            {
                var hostApp = Factory.GetHostAppIntefaceObject();
                if (hostApp != null)
                {
                    string sourceBinderXML = hostApp.GetAllWorkpaperInfo(this.m_SourceBinderID);
                    string targetBinderXML = hostApp.GetAllWorkpaperInfo(this.m_TargetBinderID);
                    if (!string.IsNullOrEmpty(sourceBinderXML))
                    {
                        this.m_SourceWpInfoList.DeSerialize(sourceBinderXML);
                    }

                    if (!string.IsNullOrEmpty(targetBinderXML))
                    {
                        this.m_TargetWpInfoList.DeSerialize(targetBinderXML);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Matching uses FirstOrDefault, so when two workpapers share a WorkpaperGuid each source
        /// copy is compared against the first target with that GUID.
        /// </summary>
        private void CompareBinder(XElement sourceBinder, XElement targetBinder)
        {
            try
            {

                IEnumerable<XElement> sourceWorkpapers = sourceBinder.Elements("Workpaper");
                IEnumerable<XElement> targetWorkpapers = targetBinder.Elements("Workpaper");

                #region Binder Tag
                // Every source workpaper is passed on, with null as the target when no target has
                // the same WorkpaperGuid, so removed workpapers are reported too.
                foreach (XElement sourceWorkpaper in sourceWorkpapers)
                {
                    // A workpaper element without a WorkpaperGuid attribute throws here; the catch
                    // below logs it and the remaining workpapers are skipped.
                    XElement targetWorkpaper = targetWorkpapers.FirstOrDefault(pred => pred.Attribute("WorkpaperGuid").Value.IsStringEqual(sourceWorkpaper.Attribute("WorkpaperGuid").Value));

                    this.CompareWorkpaper(sourceWorkpaper, targetWorkpaper);
                }

                // This second pass handles only workpapers that exist in the target alone; pairs
                // found in both were already compared in the first loop, so this check keeps them
                // from being reported twice.
                foreach (XElement targetWorkpaper in targetWorkpapers)
                {
                    XElement sourceWorkpaper = sourceWorkpapers.FirstOrDefault(pred => pred.Attribute("WorkpaperGuid").Value.IsStringEqual(targetWorkpaper.Attribute("WorkpaperGuid").Value));

                    if (sourceWorkpaper == null)
                    {
                        this.CompareWorkpaper(sourceWorkpaper, targetWorkpaper);
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// The three branches are mutually exclusive: both sides present, source only, or target
        /// only; when both are null nothing happens.
        /// </summary>
        private void CompareWorkpaper(XElement sourceWp, XElement targetWp)
        {
            try
            {
                if (sourceWp != null && targetWp != null)
                {
                    // The workpaper GUID travels down as wpKey and is only turned into a display
                    // name in AddDifference, after GetCollectionName has used it as an instance
                    // ID.
                    string wpKey = sourceWp.Attribute("WorkpaperGuid").Value;

                    // Content types without a ContentTypeIntID are filtered out, so the attribute
                    // reads in the matching lambdas below cannot hit a missing attribute.
                    IEnumerable<XElement> sourceWpObjetCollections = sourceWp.Elements("WorkpaperContentType").Where(pred => pred.Attribute("ContentTypeIntID") != null);
                    IEnumerable<XElement> targetWpObjetCollections = targetWp.Elements("WorkpaperContentType").Where(pred => pred.Attribute("ContentTypeIntID") != null);

                    #region Workpaper Tag
                    foreach (XElement sourceCollection in sourceWpObjetCollections)
                    {
                        XElement targetCollection = targetWpObjetCollections.FirstOrDefault(pred => pred.Attribute("ContentTypeIntID").Value.IsStringEqual(sourceCollection.Attribute("ContentTypeIntID").Value));

                        this.CompareWorkpaperCollection(wpKey, sourceCollection, targetCollection);
                    }

                    // Target-only content types get a null source, so their objects are reported
                    // as added rather than compared.
                    foreach (XElement targetCollection in targetWpObjetCollections)
                    {
                        if (sourceWpObjetCollections.FirstOrDefault(pred => pred.Attribute("ContentTypeIntID").Value.IsStringEqual(targetCollection.Attribute("ContentTypeIntID").Value)) == null)
                        {
                            this.CompareWorkpaperCollection(wpKey, null, targetCollection);
                        }
                    }
                    #endregion
                }

                // Source-only workpaper: each of its content types is walked with a null target so
                // every property turns into a TargetDeleted entry.
                if (sourceWp != null && targetWp == null)
                {
                    string wpKey = sourceWp.Attribute("WorkpaperGuid").Value;

                    IEnumerable<XElement> sourceWpObjetCollections = sourceWp.Elements("WorkpaperContentType").Where(pred => pred.Attribute("ContentTypeIntID") != null);
                    foreach (XElement sourceCollection in sourceWpObjetCollections)
                    {
                        this.CompareWorkpaperCollection(wpKey, sourceCollection, null);
                    }
                }


                // Target-only workpaper: the GUID comes from the target element, because there is
                // no source element to read it from.
                if (sourceWp == null && targetWp != null)
                {
                    string wpKey = targetWp.Attribute("WorkpaperGuid").Value;

                    IEnumerable<XElement> targetWpObjetCollections = targetWp.Elements("WorkpaperContentType").Where(pred => pred.Attribute("ContentTypeIntID") != null);
                    foreach (XElement targetCollection in targetWpObjetCollections)
                    {
                        this.CompareWorkpaperCollection(wpKey, null, targetCollection);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// collectionName is the raw ContentTypeIntID here; AddDifference swaps it for a readable
        /// name through GetCollectionName.
        /// </summary>
        private void CompareWorkpaperCollection(string wpKey, XElement sourceWpObjectCollection, XElement targetWpObjectCollection)
        {
            try
            {
                if (sourceWpObjectCollection != null && targetWpObjectCollection != null)
                {
                    string collectionName = sourceWpObjectCollection.Attribute("ContentTypeIntID").Value;
                    // Objects without a ContentObjectName are dropped so the name-based matching
                    // below always has an attribute to read.
                    IEnumerable<XElement> sourceWpObjects = sourceWpObjectCollection.Elements("WorkpaperContentObject").Where(pred => pred.Attribute("ContentObjectName") != null);
                    IEnumerable<XElement> targetWpObjects = targetWpObjectCollection.Elements("WorkpaperContentObject").Where(pred => pred.Attribute("ContentObjectName") != null);
                    #region Object Tag
                    foreach (XElement sourceObject in sourceWpObjects)
                    {
                        XElement targetObject = targetWpObjects.FirstOrDefault(pred => pred.Attribute("ContentObjectName").Value.IsStringEqual(sourceObject.Attribute("ContentObjectName").Value));
                        this.CompareWorkpaperObject(wpKey, collectionName, sourceObject, targetObject);

                    }
                    // Only objects missing from the source are handled here; matched objects were
                    // already compared in the loop above.
                    foreach (XElement targetObject in targetWpObjects)
                    {
                        if (sourceWpObjects.FirstOrDefault(pred => pred.Attribute("ContentObjectName").Value.IsStringEqual(targetObject.Attribute("ContentObjectName").Value)) == null)
                        {
                            this.CompareWorkpaperObject(wpKey, collectionName, null, targetObject);
                        }
                    }

                    #endregion Object Tag
                }

                // A collection present only in the source sends each of its objects down with a
                // null target.
                if (sourceWpObjectCollection != null && targetWpObjectCollection == null)
                {
                    string collectionName = sourceWpObjectCollection.Attribute("ContentTypeIntID").Value;
                    IEnumerable<XElement> sourceWpObjects = sourceWpObjectCollection.Elements("WorkpaperContentObject").Where(pred => pred.Attribute("ContentObjectName") != null);
                    foreach (XElement sourceObject in sourceWpObjects)
                    {
                        this.CompareWorkpaperObject(wpKey, collectionName, sourceObject, null);
                    }
                }


                // A collection present only in the target takes its ID from the target element and
                // sends each object down with a null source.
                if (sourceWpObjectCollection == null && targetWpObjectCollection != null)
                {
                    string collectionName = targetWpObjectCollection.Attribute("ContentTypeIntID").Value;
                    IEnumerable<XElement> targetWpObjects = targetWpObjectCollection.Elements("WorkpaperContentObject").Where(pred => pred.Attribute("ContentObjectName") != null);
                    foreach (XElement targetObject in targetWpObjects)
                    {
                        this.CompareWorkpaperObject(wpKey, collectionName, null, targetObject);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Besides its properties, each object is compared on its parent and preceding object
        /// names, recorded under the keys "Parent" and "Proceeding" as ChangeType.Changed even when
        /// one side is missing; the missing side counts as an empty string.
        /// </summary>
        private void CompareWorkpaperObject(string wpKey, string collectionName, XElement sourceObject, XElement targetObject)
        {
            try
            {
                if (sourceObject != null && targetObject != null)
                {
                    string objectName = sourceObject.Attribute("ContentObjectName").Value;

                    // Check for parent and preceeding content object names

                    this.AddDifference(wpKey, collectionName, sourceObject.Attribute("ContentObjectName").Value, "Parent", sourceObject.Attribute("ParentContentObjectName").Value, targetObject.Attribute("ParentContentObjectName").Value, ChangeType.Changed);
                    // These reads assume both objects carry ParentContentObjectName and
                    // PreceedingContentObjectName; if either is missing, the exception ends this
                    // object's comparison, including its properties.
                    this.AddDifference(wpKey, collectionName, sourceObject.Attribute("ContentObjectName").Value, "Proceeding", sourceObject.Attribute("PreceedingContentObjectName").Value, targetObject.Attribute("PreceedingContentObjectName").Value, ChangeType.Changed);

                    // Only properties with a StrKey take part; matching is by StrKey, with the
                    // first match winning when keys repeat.
                    IEnumerable<XElement> sourceProperties = sourceObject.Elements("WorkpaperContentObjectProperty").Where(pred => pred.Attribute("StrKey") != null);
                    IEnumerable<XElement> targetProperties = targetObject.Elements("WorkpaperContentObjectProperty").Where(pred => pred.Attribute("StrKey") != null);
                    #region Property Tag
                    foreach (XElement sourceProperty in sourceProperties)
                    {
                        XElement targetProperty = targetProperties.FirstOrDefault(pred => pred.Attribute("StrKey").Value.IsStringEqual(sourceProperty.Attribute("StrKey").Value));
                        if (targetProperty != null)
                        {
                            // Both sides have the property, so the values are compared as Changed;
                            // AddDifference drops the pair if CompareText reports them equal.
                            this.AddDifference(wpKey, collectionName, objectName, sourceProperty.Attribute("StrKey").Value, sourceProperty.Attribute("StrValue").Value, targetProperty.Attribute("StrValue").Value, ChangeType.Changed);
                        }
                        else
                        {
                            // Example: source property StrKey "Color" with StrValue "Red" and no
                            // target property of that key gives Color, "Red", empty,
                            // TargetDeleted.
                            this.AddDifference(wpKey, collectionName, objectName, sourceProperty.Attribute("StrKey").Value, sourceProperty.Attribute("StrValue").Value, string.Empty, ChangeType.TargetDeleted);
                        }

                    }

                    // Properties found only in the target are recorded with an empty source value
                    // as SourceDeleted.
                    foreach (XElement targetProperty in targetProperties)
                    {
                        if (sourceProperties.FirstOrDefault(pred => pred.Attribute("StrKey").Value.IsStringEqual(targetProperty.Attribute("StrKey").Value)) == null)
                        {
                            this.AddDifference(wpKey, collectionName, objectName, targetProperty.Attribute("StrKey").Value, string.Empty, targetProperty.Attribute("StrValue").Value, ChangeType.SourceDeleted);
                        }
                    }
                    #endregion Property TAg

                }

                // Source-only object: parent, preceding name and every property are set against
                // empty target values, so each non-empty value turns into a difference.
                if (sourceObject != null && targetObject == null)
                {
                    string objectName = sourceObject.Attribute("ContentObjectName").Value;

                    // Check for parent and preceeding content object names
                    this.AddDifference(wpKey, collectionName, sourceObject.Attribute("ContentObjectName").Value, "Parent", sourceObject.Attribute("ParentContentObjectName").Value, string.Empty, ChangeType.Changed);
                    this.AddDifference(wpKey, collectionName, sourceObject.Attribute("ContentObjectName").Value, "Proceeding", sourceObject.Attribute("PreceedingContentObjectName").Value, string.Empty, ChangeType.Changed);

                    IEnumerable<XElement> sourceProperties = sourceObject.Elements("WorkpaperContentObjectProperty").Where(pred => pred.Attribute("StrKey") != null);
                    foreach (XElement sourceProperty in sourceProperties)
                    {
                        this.AddDifference(wpKey, collectionName, objectName, sourceProperty.Attribute("StrKey").Value, sourceProperty.Attribute("StrValue").Value, string.Empty, ChangeType.TargetDeleted);
                    }
                }

                // Target-only object: the mirror of the case above, with empty source values and
                // target properties marked SourceDeleted.
                if (sourceObject == null && targetObject != null)
                {
                    string objectName = targetObject.Attribute("ContentObjectName").Value;

                    // Check for parent and preceeding content object names
                    this.AddDifference(wpKey, collectionName, targetObject.Attribute("ContentObjectName").Value, "Parent", string.Empty, targetObject.Attribute("ParentContentObjectName").Value, ChangeType.Changed);
                    this.AddDifference(wpKey, collectionName, targetObject.Attribute("ContentObjectName").Value, "Proceeding", string.Empty, targetObject.Attribute("PreceedingContentObjectName").Value, ChangeType.Changed);

                    IEnumerable<XElement> targetProperties = targetObject.Elements("WorkpaperContentObjectProperty").Where(pred => pred.Attribute("StrKey") != null);
                    foreach (XElement targetProperty in targetProperties)
                    {
                        this.AddDifference(wpKey, collectionName, objectName, targetProperty.Attribute("StrKey").Value, string.Empty, targetProperty.Attribute("StrValue").Value, ChangeType.SourceDeleted);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Central sink for all comparisons: it filters, resolves readable names, and files the
        /// Difference under its workpaper.
        /// </summary>
        private void AddDifference(string wpKey, string collectionName, string objectName, string key, string sourceValue, string targetValue, ChangeType type)
        {
            try
            {
                //Ignore changes to worksheet customization status for "NONE"
                if ((key.IsStringEqual("CUSTOMIZATIONSTATUS")) && (targetValue.IsStringEqual("NONE")))
                {
                    return;
                }
                // The comparison runs on the raw values; the conversion through
                // GetActualTextFromOpenXMLFormat happens only on the values stored in the
                // Difference.
                if (!CommonFunctions.CompareText(sourceValue, targetValue))
                {
                    List<Difference> diffList = null;
                    // Order matters: GetCollectionName needs the workpaper instance ID, so it must
                    // run before wpKey is replaced by the display name on the next line.
                    collectionName = this.GetCollectionName(wpKey, collectionName);
                    wpKey = this.GetWorkpaperName(wpKey);
                    
                    Difference diff = new Difference
                    {
                        WorkpaperKey = wpKey,
                        CollectionName = collectionName,
                        ObjectName = objectName,
                        Key = key,
                        SourceValue = CommonFunctions.GetActualTextFromOpenXMLFormat(sourceValue),
                        TargetValue = CommonFunctions.GetActualTextFromOpenXMLFormat(targetValue),
                        Type = type
                    };
                    // The dictionary key is the trimmed, upper-cased display name, so " Cash " and
                    // "cash" land in the same list "CASH".
                    this.m_DifferenceList.TryGetValue(wpKey.Trim().ToUpper(), out diffList);
                    // The first difference for a workpaper creates its list; later ones reuse it.
                    if (diffList == null)
                    {
                        diffList = new List<Difference>();
                        this.m_DifferenceList.Add(wpKey.Trim().ToUpper(), diffList);
                    }

                    diffList.Add(diff);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Looks in the source info list first, then the target; if neither has the instance ID, or
        /// the lookup throws, the ID itself is returned.
        /// </summary>
        private string GetWorkpaperName(string wpKey)
        {
            try
            {
                WorkpaperInformation wpInfo = this.m_SourceWpInfoList.FirstOrDefault(pred => pred.WorkpaperInstanceID.IsStringEqual(wpKey));

                if (wpInfo == null)
                {
                    wpInfo = this.m_TargetWpInfoList.FirstOrDefault(pred => pred.WorkpaperInstanceID.IsStringEqual(wpKey));
                }

                if (wpInfo != null)
                {
                    wpKey = wpInfo.WorkpaperName;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return wpKey;
        }
        /// <summary>
        /// Looks up the workpaper definition by instance ID in each binder, loads the user data
        /// object model for its TitleID, and takes the key of the entry whose ID matches the
        /// collection ID.
        /// </summary>
        private string GetCollectionName(string wpKey, string collectionID)
        {
            try
            {
                // InstanceID is compared as a string, so wpKey must be the same GUID text as in
                // the binder XML, not a display name.
                BaseWorkpaperDefinition sourceWorkpaper = this.m_SourceWorkpapers.FirstOrDefault(pred => pred.InstanceID.ToString().IsStringEqual(wpKey));
                BaseWorkpaperDefinition targetWorkpaper = this.m_TargetWorkpapers.FirstOrDefault(pred => pred.InstanceID.ToString().IsStringEqual(wpKey));

                string sourceCollectionName = string.Empty;
                string targetCollectionName = string.Empty;

                WrapperUserDataObjectModel udo = null;
                if (sourceWorkpaper != null)
                {
                    udo = WrapperUserDataObjectModel.GetData(sourceWorkpaper.TitleID);
                    if (udo != null)
                    {
                        sourceCollectionName = udo.FirstOrDefault(pred => pred.Value.ID.IsStringEqual(collectionID)).Key;
                    }
                }

                if (targetWorkpaper != null)
                {
                    udo = WrapperUserDataObjectModel.GetData(targetWorkpaper.TitleID);
                    if (udo != null)
                    {
                        targetCollectionName = udo.FirstOrDefault(pred => pred.Value.ID.IsStringEqual(collectionID)).Key;
                    }
                }
                // Same name on both sides gives that name; otherwise both are joined, e.g. source
                // "Assets" and target "Liabilities" give "Assets/Liabilities".
                if (sourceCollectionName.IsStringEqual(targetCollectionName))
                {
                    return sourceCollectionName;
                }
                else
                {
                    return sourceCollectionName + "/" + targetCollectionName;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            // Reached only when the lookup throws; the raw collection ID then stands in for the
            // name.
            return collectionID;
        }
        #endregion
    }
}
