/*
 * Deletes workpaper table rows, builds binding and audit-area choice lists, checks whether a
 * workpaper already exists in the binder, and either reloads a workpaper from stored XML or
 * removes it. Most list builders mark an item as used when some store in the shared
 * WorkpaperDataStores collection matches it on title ID and binding key, compared with
 * IsStringEqual. Title-specific behaviour comes from the object returned by
 * GetTitleExtensionObject, which is tested against extended interfaces before their methods are
 * called. DeleteRow, GetAllAppendedAuditArea and UpdateWorkpaperFromPersistentToVolatile log and
 * rethrow errors. GetBindingInfoList, GetBindingInfoList1, GetMajorContainerBindingInfoList and
 * IsWorkpaperAvailable log and return what they have so far, or false.
 */
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.ContentLibrary;
using Galdalin.KnowledgeCoach.DataModel;
using Galdalin.KnowledgeCoach.DataReferenceEngine;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.PersistentBDS;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Galdalin.KnowledgeCoach.DataObjects
{
    /// <summary>
    /// This is the BinderDataStore object.
    /// </summary>
    public partial class BinderDataStore : BaseDREDataStore, IBinderDataStore
    {
        #region Public Members

        /// <summary>
        /// Handles the two kinds of row differently. A row that came from content is kept in its
        /// list and only flagged deleted, so the title's delete rule can still act on it. A row the
        /// user entered is detached from its parent list. A table ID that is not a WorkpaperTable,
        /// or a row ID with no bound object, leaves everything unchanged.
        /// </summary>
        public void DeleteRow(WorkpaperDataStore wpDataStore, string tableId, string selectedRowID)
        {
            try
            {
                WorkpaperTable wpTable = null;

                // Precondition: wpDataStore must be a BinderWorkpaperDataStore. Any other store
                // type makes the cast yield null, and the element lookup then throws inside the
                // try.
                wpTable = (wpDataStore as BinderWorkpaperDataStore).WorkpaperElementList[tableId] as WorkpaperTable;


                if (wpTable != null)
                {
                    IObject rowObject = wpTable.GetBindedObject(selectedRowID);
                    if (rowObject != null)
                    {
                        if (!rowObject.IsUserEntry)
                        {
                            rowObject.IsDeleted = true;
                            // The delete rule runs only when the title extension implements
                            // IKnowledgeCoachTitleExtension5. Otherwise the row just stays flagged
                            // IsDeleted.
                            IKnowledgeCoachTitleExtension5 titleObject = GetTitleExtensionObject(wpDataStore.TitleID) as IKnowledgeCoachTitleExtension5;
                            if (titleObject != null)
                            {
                                titleObject.RunDeleteRuleForRowsFromContent(rowObject);
                            }
                        }
                        else
                        {
                            rowObject.ParentObjectList.Remove(rowObject);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                // A bare throw rethrows the same exception with its original stack trace after it
                // has been traced.
                throw;
            }
        }
        /// <summary>
        /// Gets the audit area data list.
        /// </summary>
        /// <param name="majorContainerList">The major container list.</param>
        /// <param name="titleID">The title ID.</param>
        /// <returns></returns>
        public AuditAreaDataList GetAllAppendedAuditArea(string majorContainerList, string titleID)
        {
            AuditAreaDataList auditAreaData = new AuditAreaDataList();
            AuditAreaData data = null;
            List<IAuditArea> complianceList = null;
            try
            {
                // Titles implementing IKnowledgeCoachTitleExtension1 return a compliance list
                // filtered by majorContainerList. Other titles return their full audit area list,
                // and majorContainerList is ignored. When there is no title extension, an empty
                // list is returned.
                IKnowledgeCoachTitleExtension titleObject = GetTitleExtensionObject(titleID);
                if (titleObject != null)
                {
                    if (titleObject is IKnowledgeCoachTitleExtension1)
                    {
                        complianceList = (titleObject as IKnowledgeCoachTitleExtension1).GetComplianceList(majorContainerList);
                    }
                    else
                    {
                        complianceList = titleObject.GetAuditAreaList();
                    }
                    foreach (var auditArea in complianceList)
                    {
                        data = new AuditAreaData();
                        data.Name = auditArea.Name;
                        data.Key = auditArea.Key;
                        data.Index = auditArea.Index;
                        Guid dummy;
                        // A key that parses as a GUID counts as customized. For example
                        // "3f2504e0-4f89-11d3-9a0c-0305e82c3301" gives true and "AA01" gives
                        // false.
                        data.IsCustomized = Guid.TryParse(auditArea.Key, out dummy);
                        data.Industry = titleID;
                        // The area counts as used when any workpaper of this title in the binder
                        // is bound to a key equal to the area's key.
                        data.IsUsed = WorkpaperDataStores.Exists(pred => (pred.TitleID.IsStringEqual(titleID) && pred.DataBindingInfo.DataBindingKey.IsStringEqual(auditArea.Key)));
                        auditAreaData.Add(data);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
            // The result is ordered by each entry's Index rather than by the order the title
            // extension returned.
            return auditAreaData.SortBasedOnIndex();
        }
        /// <summary>
        /// Gets the binding info list.
        /// </summary>
        /// <param name="majorContainerList">The major container list.</param>
        /// <param name="titleID">The title ID.</param>
        /// <param name="wpRefTag">The wp ref tag.</param>
        /// <returns></returns>
        public WorkpaperDataBindingInfoList GetBindingInfoList(string majorContainerList, string titleID, string wpRefTag)
        {
            WorkpaperDataBindingInfoList dataBindingForUI = new WorkpaperDataBindingInfoList();
            try
            {
                // Titles on the new data model build the list from the objects of the source
                // collection. Other titles are delegated wholesale to
                // GetBindingInfoListInOlderWay, whose result is returned unchanged.
                if (DoesTitleUseNewDataModel(titleID))
                {
                    IObjectCollection sourceCollection = GetSourceCollectionForAssociatedWorkpaper(titleID, wpRefTag, majorContainerList) as IObjectCollection;

                    // The map is optional. It only supplies display names for workpapers, and a
                    // null map just leaves WorkpaperName unset.
                    OtherInfoMap otherInfoMap = WrapperOtherInfoMap.GetData(titleID);


                    if (sourceCollection != null)
                    {
                        foreach (IObject objectData in sourceCollection.ObjectList)
                        {
                            DataBindingInfoForUI info = new DataBindingInfoForUI();
                            // A binding is used when an existing workpaper of the same title is
                            // already bound to this object's key.
                            info.IsBindingUsed = WorkpaperDataStores.Exists(pred => (pred.TitleID.IsStringEqual(titleID) && (pred.DataBindingInfo.DataBindingKey.IsStringEqual(objectData.Key))));
                            info.DataBindingKey = objectData.Key;
                            info.IsCustomized = objectData.IsUserEntry;
                            IObjectProperty cellValue = objectData.GetDataEntryCellProperty();
                            if (cellValue != null)
                            {
                                info.DataBindingName = cellValue.Value;
                            }
                            if (otherInfoMap != null)
                            {
                                // Keys are trimmed and upper-cased before lookup, so an object key
                                // " ab1 " matches a map entry stored as "AB1".
                                if (otherInfoMap.WorkpaperNamesForAssociation.ContainsKey(objectData.Key.Trim().ToUpper()))
                                {
                                    KeyValuePair<string, string> noteData = otherInfoMap.WorkpaperNamesForAssociation[objectData.Key.Trim().ToUpper()];
                                    info.WorkpaperName = CommonFunctions.GetWorkpaperaName(noteData.Key, noteData.Value);
                                }
                            }
                            dataBindingForUI.Add(info);

                        }
                    }
                }
                else
                {
                    return GetBindingInfoListInOlderWay(majorContainerList, titleID, wpRefTag);
                }
            }
            catch (Exception ex)
            {
                // Errors are swallowed here, so the caller receives whatever items were added
                // before the failure.
                GaldalinTrace.WriteException(ex);
            }
            return dataBindingForUI;
        }
        /// <summary>
        /// Static variant that reads only the title's stored XML info and no binder state. Because
        /// of that, every item it returns has IsBindingUsed and IsCustomized set to false.
        /// </summary>
        public static WorkpaperDataBindingInfoList GetBindingInfoList1(string majorContainerList, string titleID, string wpRefTag)
        {
            WorkpaperDataBindingInfoList dataBindingForUI = new WorkpaperDataBindingInfoList();
            OtherInfoMap otherInfoMap;
            try
            {
                otherInfoMap = WrapperOtherInfoMap.GetData(titleID);
                // With no map, or no XML behind it, an empty list is returned.
                if (otherInfoMap == null || otherInfoMap.OtherInfos == null)
                {
                    return dataBindingForUI;
                }

                XElement allWPXmls = otherInfoMap.OtherInfos.Element("workpapernameforassociation");
                bool newAttributeMissing = false;
                // Only the first item element is checked for a newreftag attribute. That single
                // result decides which of the two XML sections the whole list is built from.
                if (allWPXmls != null && allWPXmls.Element("item").Attribute("newreftag") == null)
                {
                    newAttributeMissing = true;
                }

                if (newAttributeMissing) //Workpapers which were previously associated with data set were associated with RefTag´s, since beta 2, we are adding RefTag on title load, but not writing it to file
                {
                    XElement ook = otherInfoMap.OtherInfos.Element("workpaperreftagchanges");
                    if (ook == null)
                    {
                        return dataBindingForUI;
                    }
                    // Only items whose reftag differs from their newreftag are listed. For example
                    // reftag "A1" with newreftag "A1" is skipped, while "A1" with "B1" is kept.
                    foreach (var item in ook.Elements("item").Where(a => a.Attribute("reftag").Value != a.Attribute("newreftag").Value))
                    {
                        DataBindingInfoForUI info = new DataBindingInfoForUI();
                        info.IsBindingUsed = false;
                        // In this branch the key comes from the bindingkey attribute, and the
                        // display name is looked up in the map using that key normalized by trim
                        // and upper-case.
                        info.DataBindingKey = item.GetAttribute("bindingkey") ;
                        info.IsCustomized = false;

                        if (otherInfoMap != null)
                        {
                            if (otherInfoMap.WorkpaperNamesForAssociation.ContainsKey(info.DataBindingKey.Trim().ToUpper()))
                            {
                                KeyValuePair<string, string> noteData = otherInfoMap.WorkpaperNamesForAssociation[info.DataBindingKey.Trim().ToUpper()];
                                info.WorkpaperName = CommonFunctions.GetWorkpaperaName(noteData.Key, noteData.Value);
                            }
                        }
                        dataBindingForUI.Add(info);


                    }
                }
                else
                {
                    //Getting the note referenced workpapers
                    //Need to present only those in the list whose workpaper name is not already associated.
                    IEnumerable<XElement> retVal = allWPXmls.Elements("item").Where(a => a.Attribute("reftag").Value != a.Attribute("newreftag").Value);
                    string name = string.Empty;
                    string instanceID = string.Empty;
                    foreach (var item in retVal)
                    {
                        DataBindingInfoForUI info = new DataBindingInfoForUI();
                        info.IsBindingUsed = false;
                        // Unlike the other branch, the reftag attribute itself becomes the binding
                        // key. The display name is built directly from the item's index and name
                        // attributes rather than through the map.
                        info.DataBindingKey = item.GetAttribute("reftag");
                        name = item.GetAttribute("name");
                        instanceID = item.GetAttribute("index");
                        info.WorkpaperName = CommonFunctions.GetWorkpaperaName(instanceID, name);

                        info.IsCustomized = false;
                        dataBindingForUI.Add(info);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are swallowed, and the items collected so far are returned.
                GaldalinTrace.WriteException(ex);
            }
            return dataBindingForUI;
        }
        /// <summary>
        /// Gets the major container binding info list.
        /// </summary>
        /// <param name="titleID">The title ID.</param>
        /// <param name="wpRefTag">The wp ref tag.</param>
        /// <param name="majorContainerListKey">The major container list key.</param>
        /// <returns></returns>
        
        public WorkpaperDataBindingInfoList GetMajorContainerBindingInfoList(string titleID, string wpRefTag, string majorContainerListKey)
        {
            WorkpaperDataBindingInfoList dataBindingForUI = new WorkpaperDataBindingInfoList();
            try
            {
                // The ref tag may carry a binding key after a pipe. For example "WP10|KEY7" gives
                // ref tag "WP10" and key "KEY7", "WP10" gives an empty key, and any third segment
                // is ignored.
                string[] splitData = wpRefTag.Split('|');
                wpRefTag = splitData[0];
                string dataBindingKey = splitData.Length > 1 ? splitData[1] : string.Empty;

                // Each object in this collection is offered as a major container choice. Its key
                // becomes the MajorContainerList of the returned item.
                IObjectCollection sourceCollection = GetSourceCollectionForMajorProgramAssociatedWorkpaper(titleID, wpRefTag, majorContainerListKey) as IObjectCollection;
                if (sourceCollection != null)
                {
                    foreach (IObject objectData in sourceCollection.ObjectList)
                    {
                        DataBindingInfoForUI info = new DataBindingInfoForUI();
                        // Without a binding key, a choice is used when any workpaper with the same
                        // title and ref tag sits in that major container. With a key, that
                        // workpaper's binding key must also match.
                        if (string.IsNullOrEmpty(dataBindingKey))
                        {
                            info.IsBindingUsed = WorkpaperDataStores.Exists(pred => (pred.TitleID.IsStringEqual(titleID) && (pred.ReferenceTag.IsStringEqual(wpRefTag)) && pred.DataBindingInfo.MajorContainerList.IsStringEqual(objectData.Key)));
                        }
                        else
                        {
                            info.IsBindingUsed = WorkpaperDataStores.Exists(pred => (pred.TitleID.IsStringEqual(titleID) && (pred.ReferenceTag.IsStringEqual(wpRefTag)) && pred.DataBindingInfo.MajorContainerList.IsStringEqual(objectData.Key) && pred.DataBindingInfo.DataBindingKey.IsStringEqual(dataBindingKey)));
                        }
                        info.MajorContainerList = objectData.Key;
                        IObjectProperty cellValue = objectData.GetDataEntryCellProperty();
                        if (cellValue != null)
                        {
                            info.DataBindingName = cellValue.Value;
                        }
                        dataBindingForUI.Add(info);
                    }

                }
            }
            catch (Exception ex)
            {
                // Errors are swallowed, and the items collected so far are returned.
                GaldalinTrace.WriteException(ex);
            }
            return dataBindingForUI;
        }

        /// <summary>
        /// Determines whether the workpaperdefination is available.
        /// </summary>
        /// <param name="workpaperdefinition">Workpaper Definition.</param>
        /// <returns>
        ///   <c>true</c> if [is workpaper available] [the specified workpaperdefinition]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsWorkpaperAvailable(BaseWorkpaperDefinition workpaperdefinition)
        {
            try
            {
                bool isWPAvailable = false;

                // The foreach casts every store to BinderWorkpaperDataStore. A store of another
                // type throws InvalidCastException, which ends in the catch and returns false.
                foreach (BinderWorkpaperDataStore wpDataStore in WorkpaperDataStores)
                {
                    // A match on instance ID alone is enough. Otherwise all five identity fields
                    // checked next must match: title, ref tag, binding key, binding type ID and
                    // major container list.
                    if (wpDataStore.InstanceID.Equals(workpaperdefinition.InstanceID))
                    {
                        isWPAvailable = true;
                        break;
                    }

                    if (wpDataStore.TitleID.IsStringEqual(workpaperdefinition.TitleID) &&
                                    wpDataStore.ReferenceTag.IsStringEqual(workpaperdefinition.ReferenceTag) &&
                                    wpDataStore.DataBindingInfo.DataBindingKey.IsStringEqual(workpaperdefinition.DataBindingInfo.DataBindingKey) &&
                                    wpDataStore.DataBindingInfo.DataBindingTypeID == workpaperdefinition.DataBindingInfo.DataBindingTypeID &&
                                    wpDataStore.DataBindingInfo.MajorContainerList.IsStringEqual(workpaperdefinition.DataBindingInfo.MajorContainerList))
                    {
                        isWPAvailable = true;
                        break;
                    }

                }
                return isWPAvailable;
            }
            catch (Exception ex)
            {
                // Any error is traced and reported as not available.
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }

        /// <summary>
        /// Updates the workpaper from persistent to volatile.
        /// </summary>
        /// <param name="workPaperInstanceID">Instance ID of the work paper.</param>
        /// 
        public void UpdateWorkpaperFromPersistentToVolatile(string workPaperInstanceID)
        {
            try
            {
                // A null or empty ID does nothing.
                if (string.IsNullOrEmpty(workPaperInstanceID))
                {
                    return;
                }
                // A string that is not a GUID throws FormatException here, which is traced and
                // rethrown.
                Guid instanceID = new Guid(workPaperInstanceID);

                // The store may be missing from the binder. Whether the stored data still has a
                // Workpaper element then decides between rebuilding the store and removing it.
                BinderWorkpaperDataStore wpDataStore = WorkpaperDataStores[instanceID] as BinderWorkpaperDataStore;

                bool isWpVersionChanged = false;

                string titleVersionID = String.Empty;
                XElement workpaperElement = DataStorage.GetWorkpaperData(this, instanceID);
                XElement workpaper = workpaperElement != null ? workpaperElement.Element("Workpaper") : null;

                IObjectContainer oldCustomizedContainer = null;
                IObjectContainer newVolatileContainer = null;

                if (workpaper != null)
                {
                    // When the stored data exists but the binder has no store for it, a new store
                    // is created and registered before reading.
                    if (wpDataStore == null)
                    {
                        wpDataStore = new BinderWorkpaperDataStore(this);
                        WorkpaperDataStores.Add(wpDataStore);
                    }
                    string titleID = wpDataStore.TitleID;
                    titleVersionID = workpaper.GetAttribute("TitleVersionID");
                    // The version counts as changed when the store's title ID and the XML's
                    // TitleVersionID differ after trimming and upper-casing. For example "Title1 "
                    // and "TITLE1" count as unchanged.
                    isWpVersionChanged = titleID.Trim().ToUpper() != titleVersionID.Trim().ToUpper() ? true : false;

                    // The persisted container is looked up with the binding info the store holds
                    // before Read. For a freshly created store, that is whatever its constructor
                    // set.
                    oldCustomizedContainer = (UserCustomizeDataList).GetContainerFromPersistent(wpDataStore.DataBindingInfo.MajorContainerList, wpDataStore.DataBindingInfo.DataBindingKey, wpDataStore.TitleID);//This has the userdata which is stored persistantly.


                    // Read replaces the store's volatile container, so VolatileContainer is
                    // captured only afterwards.
                    wpDataStore.Read(workpaper);  //a new volatile container is created and read into it again

                    newVolatileContainer = wpDataStore.VolatileContainer;//this is the new volatile container which is created
                    // The old persisted container is dropped before the user-customized lists are
                    // read back from the XML. The new-format or old-format reader is chosen by the
                    // store's IsSaveInNewFormat.
                    if (oldCustomizedContainer != null)
                    {
                        (UserCustomizeDataList).Remove(oldCustomizedContainer);//Removing it
                    }
                    if (wpDataStore.IsSaveInNewFormat)
                    {
                        (UserCustomizeDataList as BinderUserCustomizeDataList).ReadList1(workpaper, wpDataStore, this);

                    }
                    else
                    {
                        (UserCustomizeDataList as BinderUserCustomizeDataList).ReadList(workpaper, wpDataStore, this);

                    }

                    // The returned extension is discarded here. The call is made only for whatever
                    // effect loading the extension for this title version has.
                    GetTitleExtensionObject(titleVersionID);

                    if (newVolatileContainer != null)
                    {
                        // The new container is retagged with the title version from the XML before
                        // its content is updated.
                        newVolatileContainer.TitleID = titleVersionID;
                        newVolatileContainer.UpdateContent();
                    }

                    // The single & evaluates both operands without short-circuiting. Both flags
                    // are cleared only when data was created and the title version changed.
                    if ((wpDataStore.HasCreateDataOccurred & isWpVersionChanged))
                    {
                        wpDataStore.HasCreateDataOccurred = false;
                        wpDataStore.HasRefreshOccuredOnce = false;

                    }
                    // Saved with true here, while the removal branch below saves with false.
                    SaveWorkpaperChanges(instanceID, true);

                }
                else
                {
                    //Now this may happen when one workpaper data was converted to volatile and then provider returned it was not meant to be persisted, in this case we should remove the workpaper data from Binder.

                    if (WorkpaperDataStores.Contains(wpDataStore))
                    {
                        // The short definition is fetched up front because its OnDeleteWorkpaper
                        // hook is needed after the containers are reset.
                        BaseWorkpaperDefinition wpd = ContentLibrary.ContentLibrary.GetShortWorkpaperDefination(wpDataStore.ReferenceTag, wpDataStore.TitleID);
                        oldCustomizedContainer = (UserCustomizeDataList as BinderUserCustomizeDataList).GetContainerFromPersistent(wpDataStore.DataBindingInfo.MajorContainerList, wpDataStore.DataBindingInfo.DataBindingKey, wpDataStore.TitleID);//This has the userdata which is stored persistantly.
                        newVolatileContainer = wpDataStore.VolatileContainer;//this is the new volatile container which is created
                        if (oldCustomizedContainer != null)
                        {
                            (UserCustomizeDataList).Remove(oldCustomizedContainer);//Removing it
                        }
                        if (newVolatileContainer != null && newVolatileContainer != null && newVolatileContainer.ContentList != null && newVolatileContainer.ContentList.Count > 0)
                        {
                            List<IObjectCollection> collection = newVolatileContainer.ContentListToList();

                            foreach (var colContent in collection)
                            {
                                //This case is when in container data has been created by a workpaper being associated, which is removed.
                                if (colContent.UserDataObjectModel == null || string.IsNullOrEmpty(colContent.UserDataObjectModel.SaveWorkpaperRefTag) || colContent.UserDataObjectModel.SaveWorkpaperRefTag.Trim().ToUpper() == wpDataStore.DataBindingInfo.DataBindingKey.Trim().ToUpper())
                                {
                                    colContent.ResetObjectCollection();
                                }
                            }
                            if (newVolatileContainer.IsCustomized)
                            {
                                //This case is when you are removing an associated workpaper, some objects were added initially and then cleared.
                                foreach (IObjectCollection colContent in collection)
                                {
                                    // In a customized container, collections filled after
                                    // workpaper creation are emptied together with both lookup
                                    // dictionaries, so the list and its indexes stay consistent.
                                    // The content-library flag is cleared so they read as not yet
                                    // loaded.
                                    if (colContent != null && colContent.UserDataObjectModel != null && colContent.UserDataObjectModel.FillContentAfterWorkpaperCreation)
                                    {
                                        colContent.ObjectList.Clear();
                                        colContent.SearchByIDDictonary.Clear();
                                        colContent.SearchByKeyDictonary.Clear();
                                        colContent.HasDataReadFromContentLibrary = false;
                                    }
                                }
                            }
                        }
                        #region //Updating added Associated Workpapers
                        //Updating Associations for other workpapers if any
                        if (WrapperUserDataObjectModel.IsWorkpaperUsedAsRefTag(wpDataStore.TitleID, wpDataStore.ReferenceTag, wpDataStore.DataBindingInfo.DataBindingKey))
                        {
                            // Each level is iterated over a ToList copy rather than the live
                            // collection.
                            foreach (BinderDataObjects binderDataObjects in (DataObjectsList).ToList())
                            {
                                foreach (ContainerList containerList in binderDataObjects.ToList())
                                {
                                    foreach (IObjectContainer objectContainer in containerList.ToList())
                                    {
                                        if (objectContainer.TitleID.IsStringEqual(wpDataStore.TitleID))
                                        {
                                            foreach (IObjectCollection container in objectContainer.ContentListToList())
                                            {
                                                //Removing the data from other containers sharing same content
                                                if (container.UserDataObjectModel != null && !string.IsNullOrEmpty(container.UserDataObjectModel.SaveWorkpaperRefTag) && container.UserDataObjectModel.SaveWorkpaperBindingInfo != null)
                                                {
                                                    // For the primary major container list, matching ref
                                                    // tag and binding key is enough. For any other list,
                                                    // the collection's container must also sit in the
                                                    // same major container list.
                                                    if (wpDataStore.DataBindingInfo.MajorContainerList.IsStringEqual("PRIMARYMAJORCONTAINERLIST"))
                                                    {


                                                        if (wpDataStore.ReferenceTag.IsStringEqual(container.UserDataObjectModel.SaveWorkpaperRefTag) && wpDataStore.DataBindingInfo.DataBindingKey.IsStringEqual(container.UserDataObjectModel.SaveWorkpaperBindingInfo.DataBindingKey))
                                                        {
                                                            container.ResetObjectCollection();
                                                        }
                                                    }
                                                    else if (wpDataStore.ReferenceTag.IsStringEqual(container.UserDataObjectModel.SaveWorkpaperRefTag) && wpDataStore.DataBindingInfo.DataBindingKey.IsStringEqual(container.UserDataObjectModel.SaveWorkpaperBindingInfo.DataBindingKey) && wpDataStore.DataBindingInfo.MajorContainerList.IsStringEqual(container.Container.DataBindingInfo.MajorContainerList))
                                                    {
                                                        container.ResetObjectCollection();
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        #endregion #Updating added Associated Workpaper
                        // The title's delete hook is invoked by name, with the store as its only
                        // argument. It is skipped when there is no definition, no hook name or no
                        // title extension.
                        if ((wpd != null) && !string.IsNullOrEmpty(wpd.OnDeleteWorkpaper))
                        {
                            IKnowledgeCoachTitleExtension title = GetTitleExtensionObject(wpDataStore.TitleID);
                            object[] parameters1 = { wpDataStore };
                            if (title != null)
                            {
                                CommonFunctions.ExecuteMethod(title, wpd.OnDeleteWorkpaper, parameters1);
                            }
                        }
                        SaveWorkpaperChanges(instanceID, false);
                        // After saving with false, the binder's available-workpaper info is
                        // updated for this store with false.
                        UpdateAvailableWorkpaperInfo(wpDataStore, false);

                        IObjectCollection updatedParagraphCollection = wpDataStore.VolatileContainer.GetContent(GetUpdatedParagraphObjectCollectionKey(wpDataStore.TitleID));
                        if (updatedParagraphCollection != null)
                        {
                            // Removing from the last index down keeps the indexes of the items not
                            // yet removed valid during the loop.
                            for (int count = updatedParagraphCollection.ObjectList.Count - 1; count >= 0; count--)
                            {
                                updatedParagraphCollection.ObjectList.Remove(updatedParagraphCollection.ObjectList[count]);
                            }
                        }
                        // The store is removed from the binder last, because every step above
                        // still reads its title, ref tag, binding info or volatile container.
                        WorkpaperDataStores.Remove(wpDataStore);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                // Errors are traced and rethrown to the caller.
                throw;
            }
        }

        #endregion Public Members
    }
}
