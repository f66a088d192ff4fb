/*
 * Rebuilds a binder's customization tree from saved workpaper XML. The tree runs container, then
 * object collection, then row, then property. ReadList reads the WorkpaperContentType /
 * WorkpaperContentObject / WorkpaperContentObjectProperty layout, and ReadList1 reads the compact
 * oc / o / p layout held in the WorkpaperOtherInfo attribute. Both find or create a Container per
 * binding key, cache each row in a dictionary keyed by collection key plus object key, and place
 * it after its preceding sibling with InsertAtCorrectPlace. Rows whose parent has not been read
 * yet are parked as orphans, which TakeCareOfOrphanRowAndArrangeContent attaches before reordering
 * every touched collection. Each property's value key is then reconciled with the title through
 * list mappings cached per upper-case title key in AllValueKeyMapInfo, which Dispose clears along
 * with the containers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.ContentLibrary;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.DataModel;

namespace Galdalin.KnowledgeCoach.DataObjects
{
    /// <summary>
    /// Created a new class to release memory when dispose 
    /// no memory leak
    /// </summary>
    public class BinderUserCustomizeDataList : UserCustomizeDataList, IDisposable
    {
        #region Constructor/Destructor

        public BinderUserCustomizeDataList()
        {
            // The cache starts empty and is filled lazily by GetListMappingFromCache, which reads
            // it without a null check, so it must exist before any read or value-key replacement
            // runs.
            AllValueKeyMapInfo = new Dictionary<string, XElement>();
        }

        #endregion Constructor/Destructor

        #region Methods/Properties

        /// <summary>
        /// Content details for all the workpapers.
        /// </summary>
        public Dictionary<string, XElement> AllValueKeyMapInfo { get; set; }

        /// <summary>
        /// Method to read the container, object and property from the information that is saved during save.
        /// </summary>
        /// <param name="workPaperNode"></param>
        /// <param name="wpDataStore"></param>
        /// <param name="binderDataStore"></param>
        public void ReadList(XElement workPaperNode, WorkpaperDataStore wpDataStore, BinderDataStore binderDataStore)
        {
            // Any exception anywhere in the read is written to the trace and swallowed. The caller
            // gets no error and keeps whatever containers and rows were built before the failure.
            try
            {
                string titleID = string.Empty;
                string contentType = string.Empty;
                string[] dataArray = null;
                bool isCustom = false;
                bool isDirty = false;
                string oldProgramStepObjCollKey = string.Empty;
                string objectKey = string.Empty;
                string parentKey = string.Empty;
                string prevOrderKey = string.Empty;
                string contentKey = string.Empty;
                string propertyKey = string.Empty;
                string propertyValue = string.Empty;
                string answerList = string.Empty;
                // rowList maps collection key + object key, joined with no separator, to the row
                // built for it; it lets later properties and child rows find that row.
                // orphanRowList maps collection key + parent key + "|" + row key to rows whose
                // parent was not yet read; for collection "STEPS", parent "R1" and row "R2" the
                // key is "STEPSR1|R2", and the part before "|" is later looked up in rowList.
                Dictionary<string, IObject> rowList = new Dictionary<string, IObject>();
                Dictionary<string, IObject> orphanRowList = new Dictionary<string, IObject>();
                Container currentContainer = null;
                IObjectCollection currentContent = null;
                // The first binding info describes the workpaper's own major container; the second
                // is overwritten for every content node and compared against the current container
                // to decide whether to switch.
                DataBindingInfo majorContainerBindingInfo = new DataBindingInfo();
                DataBindingInfo majorContainerBindingInfo2 = new DataBindingInfo();
                IObject tempRow = null;
                IObject tempParentRow = null;
                WrapperUserDataObjectModel newImage = null;
                WrapperUserDataObjectModel oldImage = null;
                WorkpaperState inWpState = WorkpaperState.FRESH;
                string majorContainerOldKey = string.Empty;
                string[] mcData = null;
                string tempTitleID = string.Empty;
                bool isForced = false;
                bool isMCForced = false;
                bool isRowForced = false;
                string orphanRowKey = string.Empty;
                string orphanRowOrigKey = string.Empty;
                titleID = workPaperNode.GetAttribute("TitleVersionID");
                string workpaperGuid = workPaperNode.GetAttribute("WorkpaperGuid");
                string strTempTitleID = workPaperNode.GetAttribute("WorkpaperDefinitionID");
                // Non-numeric text makes Convert.ToInt32 throw a FormatException, which the outer
                // catch logs, ending the whole read.
                majorContainerBindingInfo.DataBindingTypeID = Convert.ToInt32(workPaperNode.GetAttribute("AssociationTypeID"));
                // AssociationName is '|'-separated: part 1 is the binding key, 2 the customized
                // flag, 3 the dirty flag, 6 the major container list and 7 the old title key. For
                // "A|B|true|false|x|y|LIST2|OLD" the key is "B", isCustom is true, the list is
                // "LIST2" and the old key is "OLD". Parts 0, 4 and 5 are not read here.
                dataArray = workPaperNode.GetAttribute("AssociationName").Split('|');
                majorContainerBindingInfo.DataBindingKey = dataArray.Length > 1 ? dataArray[1] : string.Empty;
                // Missing parts fall back to false, and the current flag value is handed to
                // GetBoolSafely as its fallback for unparsable text.
                isCustom = dataArray.Length > 2 ? CommonFunctions.GetBoolSafely(dataArray[2], isCustom) : false;
                isDirty = dataArray.Length > 3 ? CommonFunctions.GetBoolSafely(dataArray[3], isDirty) : false;
                majorContainerBindingInfo.MajorContainerList = dataArray.Length > 6 ? dataArray[6] : "PRIMARYMAJORCONTAINERLIST";
                // With fewer than eight parts there is no old title key, so oldImage stays null
                // and every container created below gets a null OldTitleID.
                majorContainerOldKey = dataArray.Length > 7 ? dataArray[7] : null;

                // The program step collection key exempts that one collection from the
                // hidden-property filter applied to each property further down.
                oldProgramStepObjCollKey = binderDataStore.GetProgramStepObjectCollectionKey(titleID);
                // The saved state text is trimmed and read as an integer, with FRESH as the
                // fallback. This state decides the step-copy forcing below and the map-file pass
                // in ReadPropertyInfoXML.
                inWpState = (WorkpaperState)CommonFunctions.GetIntSafely(workPaperNode.GetAttribute("WorkpaperState").Trim(),(int)WorkpaperState.FRESH);

                // This flag selects which data model image translates content type ids into keys.
                // It also limits which content nodes are read at all.
                bool isNewDataModelWorkpaper = binderDataStore.DoesTitleUseNewDataModel(titleID);
                // The 'as' cast yields null when the title's extension lacks this interface. In
                // that case object, parent, preceding and property keys are used exactly as saved
                // and nothing is forced.
                IKnowledgeCoachTitleExtension6 titleExtension6 = binderDataStore.GetTitleExtensionObject(titleID) as IKnowledgeCoachTitleExtension6;
                newImage = WrapperUserDataObjectModel.GetData(titleID);

                // The old title's image is loaded only when an old title key was saved in
                // AssociationName.
                if (!string.IsNullOrEmpty(majorContainerOldKey))
                {
                    oldImage = WrapperUserDataObjectModel.GetData(majorContainerOldKey);
                }

                // A container already held for this list, key and title is reused; otherwise one
                // is created and added to this list so that later lookups in the same read find
                // it.
                currentContainer = GetContainerFromPersistent(majorContainerBindingInfo.MajorContainerList, majorContainerBindingInfo.DataBindingKey, titleID);
                if (currentContainer == null)
                {
                    currentContainer = new Container(null, null, majorContainerBindingInfo.DataBindingKey, majorContainerBindingInfo.DataBindingKey, majorContainerBindingInfo.DataBindingTypeID, titleID);
                    currentContainer.DataBindingInfo.DataBindingTypeID = majorContainerBindingInfo.DataBindingTypeID;
                    currentContainer.IsCustomized = isCustom;
                    currentContainer.MajorContainerList = majorContainerBindingInfo.MajorContainerList;
                    currentContainer.OldTitleID = majorContainerOldKey;
                    Add(currentContainer);
                }
                // readContainers records every container touched by this read so that only those
                // are arranged at the end. The major container is included even when it receives
                // no content.
                List<Container> readContainers = new List<Container> { currentContainer };
                //Added the condition to check CC node is not null or empty
                IEnumerable<XElement> workpaperContentNodes = workPaperNode.Elements("WorkpaperContentType");
                if (workpaperContentNodes != null && workpaperContentNodes.Any())
                {
                    foreach (XElement workpaperContent in workpaperContentNodes)
                    {
                        contentType = workpaperContent.GetAttribute("ContentTypeIntID");
                        contentKey = string.Empty;

                        // Content type "-1" carries its key as the second comma-separated part of
                        // ContainerCharID, so "X,STEPLIST" gives "STEPLIST". With a single part
                        // the key stays empty and the node is skipped by the check that follows.
                        if (contentType == "-1")
                        {
                            mcData = workpaperContent.GetAttribute("ContainerCharID").Split(',');
                            if (mcData.Length > 1)
                            {
                                contentKey = mcData[1];
                            }
                        }
                        else
                        {
                            // New-model workpapers saved their type ids against the old title, so
                            // those ids are translated through oldImage; older workpapers are
                            // translated through the current title's image. Without oldImage, or
                            // when no key is found, the raw type id becomes the key.
                            if (isNewDataModelWorkpaper)
                            {
                                if (oldImage!= null)
                                {
                                    contentKey = oldImage.GetKeyById(contentType);
                                }
                            }
                            else
                            {
                                contentKey = newImage.GetKeyById(contentType);
                            }

                            if (contentKey == null || contentKey.Trim() == string.Empty)
                            {
                                contentKey = contentType;
                            }
                        }

                        // Nodes lacking a key, the binding information or the character id cannot
                        // be placed in a container and are skipped before any row is built.
                        if ((contentKey == string.Empty) || (workpaperContent.GetAttribute("ContentTypeInfomation") == string.Empty) || (workpaperContent.GetAttribute("ContainerCharID") == string.Empty))
                            continue;

                        // Prevent adding any inactive steps on a step copy from roll-forward
                        if (isNewDataModelWorkpaper)
                        {
                            // For new-model workpapers only "-1" content is read, unless the
                            // target workpaper (wpDataStore.State, not the saved state) is one of
                            // the three step-copy kinds.
                            if (contentType != "-1" && 
                                wpDataStore.State != WorkpaperState.TRANSFERREDSTEPCOPY &&
                                wpDataStore.State != WorkpaperState.GENERATEDSTEPCOPY &&
                                wpDataStore.State != WorkpaperState.REDISTRIBUTESTEPCOPY)
                                continue;
                        }

                        // ContentTypeInfomation is '|'-separated: part 0 is the binding type id, 2
                        // the binding key, 3 and 4 the customized and dirty flags, 5 the major
                        // container list. "3|x|KEY|false|false|LIST" yields type 3, key "KEY" and
                        // list "LIST". Split always returns at least one part, so an empty or
                        // non-numeric part 0 throws and ends the read.
                        dataArray = workpaperContent.GetAttribute("ContentTypeInfomation").Split('|');
                        majorContainerBindingInfo2.DataBindingTypeID = dataArray.Length > 0 ? Convert.ToInt32(dataArray[0]) : 0;
                        majorContainerBindingInfo2.DataBindingKey = dataArray.Length > 2 ? dataArray[2] : string.Empty;
                        isCustom = dataArray.Length > 3 ? CommonFunctions.GetBoolSafely(dataArray[3], isCustom) : false;
                        isDirty = dataArray.Length > 4 ? CommonFunctions.GetBoolSafely(dataArray[4], isDirty) : false;
                        majorContainerBindingInfo2.MajorContainerList = dataArray.Length > 5 ? dataArray[5] : "PRIMARYMAJORCONTAINERLIST";

                        // Type, key and list are compared after trimming and upper-casing, so
                        // "MC1" and "mc1 " count as the same container. Consecutive nodes for one
                        // container therefore reuse it without another lookup.
                        if ((currentContainer.DataBindingInfo.DataBindingTypeID != majorContainerBindingInfo2.DataBindingTypeID ||
                                currentContainer.DataBindingInfo.DataBindingKey.Trim().ToUpper() != majorContainerBindingInfo2.DataBindingKey.Trim().ToUpper()) ||
                                (currentContainer.DataBindingInfo.MajorContainerList.Trim().ToUpper() != majorContainerBindingInfo2.MajorContainerList.Trim().ToUpper()))
                        {
                            currentContainer = GetContainerFromPersistent(majorContainerBindingInfo2.MajorContainerList, majorContainerBindingInfo2.DataBindingKey, titleID);
                            if (currentContainer == null)
                            {
                                currentContainer = new Container(null, null, majorContainerBindingInfo2.DataBindingKey, majorContainerBindingInfo2.DataBindingKey, majorContainerBindingInfo2.DataBindingTypeID, titleID);
                                currentContainer.DataBindingInfo.DataBindingTypeID = majorContainerBindingInfo2.DataBindingTypeID;
                                currentContainer.IsCustomized = isCustom;
                                currentContainer.MajorContainerList = majorContainerBindingInfo2.MajorContainerList;
                                // Every container created during this read records the
                                // workpaper-level old title key, whatever content node created it.
                                currentContainer.OldTitleID = majorContainerOldKey;
                                Add(currentContainer);
                            }
                            // This prevents a container reached again through a later content node
                            // from being listed and arranged twice.
                            if (!readContainers.Contains(currentContainer))
                            {
                                readContainers.Add(currentContainer);
                            }
                        }

                        // Forcing is recomputed per content node. It is set only when the saved
                        // state is a step copy, the workpaper uses the new model, the content is
                        // not "-1" and the old title uses the old model; tempTitleID then carries
                        // the content type id as the title under which old entries are marked.
                        isMCForced = false;
                        tempTitleID = string.Empty;
                        if (inWpState == WorkpaperState.TRANSFERREDSTEPCOPY ||
                            inWpState == WorkpaperState.GENERATEDSTEPCOPY || inWpState == WorkpaperState.REDISTRIBUTESTEPCOPY)
                        {
                            if (isNewDataModelWorkpaper && contentType != "-1")
                            {
                                if(!binderDataStore.DoesTitleUseNewDataModel(majorContainerOldKey))
                                {
                                   tempTitleID = contentType; 
                                   isMCForced = true;
                                }                            
                            }
                        }

                        foreach (XElement objectRow in workpaperContent.Elements("WorkpaperContentObject"))
                        {
                            // Keys are trimmed and upper-cased so that rowList lookups and parent
                            // and sibling matching ignore case and stray spaces.
                            objectKey = objectRow.GetAttribute("ContentObjectName").Trim().ToUpper();
                            parentKey = objectRow.GetAttribute("ParentContentObjectName").Trim().ToUpper();
                            prevOrderKey = objectRow.GetAttribute("PreceedingContentObjectName").Trim().ToUpper();
                            // An object node with an empty key is ignored together with all its
                            // properties.
                            if (!string.IsNullOrEmpty(objectKey))
                            {
                                // orphanRowKey keeps the object key as saved, before remapping.
                                // Comparing it afterwards reveals whether the object itself was
                                // renamed.
                                orphanRowKey = objectKey;
                                isRowForced = false;
                                // Object, parent and preceding keys are all remapped so that
                                // parent and sibling links still resolve after a rename.
                                // isRowForced becomes true if any one of the three had a mapping.
                                if (titleExtension6 != null)
                                {
                                    bool objectKeyFound = false;
                                    objectKey = titleExtension6.GetNewObjectRefTag(objectKey, out objectKeyFound);
                                    if (objectKeyFound)
                                    {
                                        isRowForced = true;
                                    }
                                    
                                    parentKey = titleExtension6.GetNewObjectRefTag(parentKey, out objectKeyFound);
                                    if (objectKeyFound)
                                    {
                                        isRowForced = true;
                                    }
                                    
                                    prevOrderKey = titleExtension6.GetNewObjectRefTag(prevOrderKey, out objectKeyFound);
                                    if (objectKeyFound)
                                    {
                                        isRowForced = true;
                                    }
                                }

                                foreach (XElement cell in objectRow.Elements("WorkpaperContentObjectProperty"))
                                {
                                    propertyKey = cell.GetAttribute("StrKey");
                                    propertyValue = cell.GetAttribute("StrValue");
                                    answerList = cell.GetAttribute("AnswerListInfo");
                                    // The property key as saved is kept so that a renamed property
                                    // can be marked old under its former name.
                                    orphanRowOrigKey = propertyKey;
                                    //Reason: For replaced keys in new titleVersion.
                                    isForced = false;
                                    if (titleExtension6 != null)
                                    {
                                        // Property names are remapped using the workpaper
                                        // definition id and the content key; isForced reports
                                        // whether a mapping applied.
                                        propertyKey = titleExtension6.GetNewPropertyName(strTempTitleID, contentKey, propertyKey, out isForced);
                                    }
                                    // The collection is created lazily on the first property read.
                                    // A content node whose objects carry no properties therefore
                                    // adds no collection and no rows.
                                    currentContainer.ContentList.TryGetValue(contentKey.Trim().ToUpper(), out currentContent);
                                    if (currentContent == null)
                                    {
                                        currentContent = new ObjectCollection(contentKey, currentContainer);
                                        currentContainer.ContentList.Add(contentKey.Trim().ToUpper(), currentContent);

                                        // For forced content the entire collection is forced to
                                        // save and marked old under tempTitleID, once, when the
                                        // collection is first created.
                                        if (isMCForced)
                                        {
                                            ForceEntireObjectCollectionToSave(currentContainer.Key, contentKey);
                                            MarkAsOldObjectCollection(wpDataStore, currentContent.Container.Key, tempTitleID);
                                        }
                                    }

                                    // A VISIBLE property whose value is FALSE or empty is dropped,
                                    // and it does not create a row, except in the program step
                                    // collection. A row whose only property is such a hidden flag
                                    // never appears; one with further properties is created by the
                                    // first property kept.
                                    if (!(!contentKey.IsStringEqual(oldProgramStepObjCollKey) && propertyKey.IsStringEqual("VISIBLE") &&
                                        (propertyValue.IsStringEqual("FALSE") || string.IsNullOrEmpty(propertyValue))))
                                    {
                                        // A row is built by the first kept property of its object;
                                        // later properties of the same object find it in rowList
                                        // and only add cells.
                                        if (!rowList.TryGetValue(contentKey + objectKey, out tempRow))
                                        {
                                            //First time - Build the row structure and add the row object into the parent whether 
                                            //the parent is a row or the main content object. if the parent of the row is missing - orphan it.
                                            tempRow = new ObjectData(currentContent, null);
                                            tempRow.Identifier = objectKey;
                                            tempRow.Key = objectKey;
                                            tempRow.PrevLinkKey = prevOrderKey;
                                            tempRow.ParentKey = parentKey;
                                            // The row is registered before placement so that
                                            // children read later can find it as their parent.
                                            rowList.Add(contentKey + objectKey, tempRow);
                                            if (!string.IsNullOrEmpty(parentKey))
                                            {
                                                // Direct attachment works only when the parent was
                                                // read earlier in the XML; otherwise the row waits
                                                // in orphanRowList until every node has been read.
                                                if (rowList.TryGetValue(contentKey + parentKey, out tempParentRow))
                                                {
                                                    InsertAtCorrectPlace(tempParentRow.ChildObjectList, prevOrderKey, tempRow);
                                                    // The preceding key is set again after insertion so
                                                    // that the ordering passes compare each row's saved
                                                    // preceding key against its actual neighbour.
                                                    tempRow.PrevLinkKey = prevOrderKey;
                                                    tempRow.ParentObjectList = tempParentRow.ChildObjectList;
                                                }
                                                else
                                                {
                                                    orphanRowList.Add(contentKey + parentKey + "|" + tempRow.Key, tempRow);
                                                }
                                            }
                                            else
                                            {
                                                // A row without a parent key goes into the
                                                // collection's top-level list after its preceding
                                                // sibling.
                                                InsertAtCorrectPlace(currentContent.ObjectList, prevOrderKey, tempRow);
                                                tempRow.PrevLinkKey = prevOrderKey;
                                                tempRow.ParentObjectList = currentContent.ObjectList;
                                            }

                                            // A row is marked old only when its own key changed.
                                            // If "R1" maps to "R1NEW", "R1" is marked old under
                                            // the collection's save key and model id, and also
                                            // under the container key and tempTitleID for forced
                                            // content. When only the parent or sibling key was
                                            // remapped nothing is marked, but every cell of the
                                            // row is still forced to save.
                                            if (isRowForced && !orphanRowKey.IsStringEqual(objectKey))
                                            {
                                                if (isMCForced)
                                                {
                                                    MarkAsOldObject(wpDataStore, tempRow.MainObjectCollection.Container.Key, tempTitleID, orphanRowKey);
                                                }
                                                MarkAsOldObject(wpDataStore, tempRow.MainObjectCollection.GetContainerIDSaveKey(), tempRow.MainObjectCollection.UserDataObjectModel.ID, orphanRowKey);
                                            }
                                        }

                                        //Add propertyobject - this part can be same whether row or not.
                                        IObjectProperty currentCell = tempRow.SearchCellsBasedOnKey(propertyKey);
                                        // A property key appears once per row. A repeated property
                                        // node reuses the existing cell and overwrites its value.
                                        if (currentCell == null)
                                        {
                                            currentCell = new ObjectProperty(currentContent, tempRow.PropertyList);
                                            currentCell.Key = propertyKey;
                                            tempRow.PropertyList.Add(currentCell);

                                            // A renamed property has its former key marked old
                                            // under the row key, so the stale entry can be dealt
                                            // with when the workpaper is saved.
                                            if (isForced)
                                            {
                                                if (isMCForced)
                                                {
                                                    MarkAsOldObjectProperty(wpDataStore, currentCell.MainObjectCollection.Container.Key, tempTitleID, currentCell.ParentKey(), orphanRowOrigKey);
                                                }
                                                MarkAsOldObjectProperty(wpDataStore, currentCell.MainObjectCollection.GetContainerIDSaveKey(), currentCell.MainObjectCollection.UserDataObjectModel.ID, currentCell.ParentKey(), orphanRowOrigKey);
                                            }
                                        }
                                        // The value must be set before the two calls below,
                                        // because both map-file replacement and value replacement
                                        // read cell.Value.
                                        currentCell.Value = propertyValue;
                                        //Read PropertyInfoXML
                                        ReadPropertyInfoXML(titleID, majorContainerOldKey, inWpState, currentCell, answerList, binderDataStore);
                                        //Replace value key with new value
                                        ReplaceCellValueWithNewValue(currentCell, binderDataStore, titleID);

                                        // Any remapping at content, row or property level forces
                                        // the property to be saved even though its value was only
                                        // read.
                                        if (isMCForced || isRowForced || isForced)
                                        {
                                            ForcePropertyToSave(currentCell);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Orphans are resolved across all containers first, then every container read
                // here is arranged.
                TakeCareOfOrphanRowAndArrangeContent(orphanRowList, rowList, readContainers);

            }
            catch (Exception ex)
            {
                // Errors end the read silently; rows already placed remain, but orphans and
                // ordering are left unprocessed.
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Reads the compact oc / o / p layout, taking title, old title and binding information
        /// from wpDataStore instead of from workpaper attributes. Unlike ReadList, it applies key
        /// remapping without forcing or marking anything old. It sets cell state, value key and
        /// dynamic list key straight from attributes, and rethrows any error after tracing it.
        /// </summary>
        public void ReadList1(XElement workPaperNode, WorkpaperDataStore wpDataStore, BinderDataStore binderDataStore)
        {
            try
            {
                string titleID = string.Empty;
                string contentType = string.Empty;
                string contentKey = string.Empty;
                string parentKey = string.Empty;
                string prevOrderKey = string.Empty;
                string propertyKey = string.Empty;
                string propertyValue = string.Empty;
                PropertyState propertyState = PropertyState.Fresh;
                string valueKey = string.Empty;
                string dynamicListKey = string.Empty;
                XElement customListNode = null;
                Dictionary<string, IObject> rowList = new Dictionary<string, IObject>();
                Dictionary<string, IObject> orphanRowList = new Dictionary<string, IObject>();
                Container currentContainer = null;
                IObjectCollection currentContent = null;
                IObject tempRow = null;
                IObject tempParentRow = null;
                WorkpaperState inWpState = WorkpaperState.FRESH;
                string oldTitleID = null;
                string oldProgramStepObjCollKey = string.Empty;
                string tempTitleID = string.Empty;
                bool objAdded = false;

                titleID = wpDataStore.TitleID;
                string instanceID = wpDataStore.InstanceID.ToString();
                // The workpaper's reference tag serves as the title id when property names are
                // remapped.
                tempTitleID = wpDataStore.ReferenceTag;
                oldTitleID = wpDataStore.OldTitleID;
                oldProgramStepObjCollKey = binderDataStore.GetProgramStepObjectCollectionKey(titleID);
                inWpState = wpDataStore.State;

                bool isNewDataModelWorkpaper = binderDataStore.DoesTitleUseNewDataModel(titleID);
                //Workpapers are not updated with the new content connections
                IKnowledgeCoachTitleExtension6 titleExtension6 = binderDataStore.GetTitleExtensionObject(titleID) as IKnowledgeCoachTitleExtension6;
                // The attribute holds an XML string that is parsed here. Empty or malformed text
                // throws, and the exception is traced and rethrown. A document without a workpaper
                // element ends the read before any container is created.
                XElement workpaperOtherInfo = XElement.Parse(workPaperNode.GetAttribute("WorkpaperOtherInfo")).Element("workpaper");
                if (workpaperOtherInfo == null)
                    return;

                WrapperUserDataObjectModel newImage = WrapperUserDataObjectModel.GetData(titleID);
                WrapperUserDataObjectModel oldImage = null;

                if (!string.IsNullOrEmpty(oldTitleID))
                {
                    oldImage = WrapperUserDataObjectModel.GetData(oldTitleID);
                }

                // The major container comes from wpDataStore's binding info; unlike ReadList, its
                // customized flag is not set here.
                currentContainer = GetContainerFromPersistent(wpDataStore.DataBindingInfo.MajorContainerList, wpDataStore.DataBindingInfo.DataBindingKey, titleID);
                if (currentContainer == null)
                {
                    currentContainer = new Container(null, null, wpDataStore.DataBindingInfo.DataBindingKey, wpDataStore.DataBindingInfo.DataBindingKey, wpDataStore.DataBindingInfo.DataBindingTypeID, titleID);
                    currentContainer.DataBindingInfo.DataBindingTypeID = wpDataStore.DataBindingInfo.DataBindingTypeID;
                    currentContainer.MajorContainerList = wpDataStore.DataBindingInfo.MajorContainerList;
                    currentContainer.OldTitleID = oldTitleID;
                    Add(currentContainer);
                }
                List<Container> readContainers = new List<Container> { currentContainer };
                //Added the condition to check CC node is not null or empty
                IEnumerable<XElement> containerNodes = workpaperOtherInfo.Elements("oc");
                if (containerNodes != null && containerNodes.Any())
                {
                    foreach (XElement contentNode in containerNodes)
                    {
                        // In this layout "k" on an oc node is already the collection key, so no
                        // type-id translation takes place; nodes without it are skipped.
                        contentType = contentNode.GetAttribute("k");
                        if (contentType == string.Empty)
                            continue;

                        string mCKey = contentNode.GetAttribute("ckey");
                        // A ckey different from the workpaper's own binding key switches to that
                        // container, with the primary list as the default. A later oc node without
                        // ckey, or with the workpaper's key, keeps using whichever container is
                        // current.
                        if (mCKey != string.Empty && !mCKey.IsStringEqual(wpDataStore.DataBindingInfo.DataBindingKey))
                        {
                            //Third level content having a different container - so set the new container.
                            string mCListKey = contentNode.GetAttribute("mckey");
                            if (string.IsNullOrEmpty(mCListKey))
                            {
                                mCListKey = "PRIMARYMAJORCONTAINERLIST";
                            }
                            currentContainer = GetContainerFromPersistent(mCListKey, mCKey, titleID);
                            if (currentContainer == null)
                            {
                                // Containers created from ckey get binding type 0 because this
                                // layout stores no type for them.
                                currentContainer = new Container(null, null, mCKey, mCKey, 0, titleID);
                                currentContainer.MajorContainerList = mCListKey;
                                currentContainer.OldTitleID = oldTitleID;
                                Add(currentContainer);
                            }
                            if (!readContainers.Contains(currentContainer))
                            {
                                readContainers.Add(currentContainer);
                            }
                        }

                        foreach (XElement objectNode in contentNode.Elements("o"))
                        {
                            // Here contentKey holds the object key from the o node, while the
                            // collection key is in contentType; pk and prk are the parent and
                            // preceding keys.
                            contentKey = objectNode.GetAttribute("k").Trim().ToUpper();
                            //Workpapers are not updated with the new content connections
                            parentKey = objectNode.GetAttribute("pk").Trim().ToUpper();
                            prevOrderKey = objectNode.GetAttribute("prk").Trim().ToUpper();
                            if (!string.IsNullOrEmpty(contentKey))
                            {
                                // Keys are remapped for renamed objects, but the found flag is
                                // ignored, so nothing is forced to save in this layout.
                                if (titleExtension6 != null)
                                {
                                    contentKey = titleExtension6.GetNewObjectRefTag(contentKey, out objAdded);
                                    parentKey = titleExtension6.GetNewObjectRefTag(parentKey, out objAdded);
                                    prevOrderKey = titleExtension6.GetNewObjectRefTag(prevOrderKey, out objAdded);
                                }

                                foreach (XElement propNode in objectNode.Elements("p"))
                                {
                                    propertyKey = propNode.GetAttribute("k");
                                    propertyValue = propNode.GetAttribute("v");
                                    // The st attribute holds the numeric property state; a missing
                                    // or unparsable value gives state 0.
                                    propertyState = (PropertyState)(CommonFunctions.GetIntSafely(propNode.GetAttribute("st"), 0));
                                    valueKey = propNode.GetAttribute("vk");
                                    dynamicListKey = propNode.GetAttribute("dlk");
                                    // The optional customlst child is handed to the XElement
                                    // overload of ReadPropertyInfoXML to rebuild the cell's own
                                    // option list.
                                    customListNode = propNode.Element("customlst");

                                    //Reason: For replaced keys in new titleVersion.
                                    if (titleExtension6 != null)
                                    {
                                        propertyKey = titleExtension6.GetNewPropertyName(tempTitleID, contentType, propertyKey, out objAdded);
                                    }
                                    currentContainer.ContentList.TryGetValue(contentType.Trim().ToUpper(), out currentContent);
                                    if (currentContent == null)
                                    {
                                        currentContent = new ObjectCollection(contentType, currentContainer);
                                        currentContainer.ContentList.Add(contentType.Trim().ToUpper(), currentContent);
                                    }
                                    // The same hidden-property filter as in ReadList applies; only
                                    // the program step collection keeps hidden rows.
                                    if (!(!contentType.IsStringEqual(oldProgramStepObjCollKey) && propertyKey.IsStringEqual("VISIBLE") &&
                                        (propertyValue.IsStringEqual("FALSE") || string.IsNullOrEmpty(propertyValue))))
                                    {
                                        // rowList is keyed by collection key plus object key here,
                                        // matching the key format that
                                        // TakeCareOfOrphanRowAndArrangeContent splits on "|".
                                        if (!rowList.TryGetValue(contentType + contentKey, out tempRow))
                                        {
                                            //First time - Build the row structure and add the row object into the parent whether 
                                            //the parent is a row or the main content object. if the parent of the row is missing - orphan it.
                                            tempRow = new ObjectData(currentContent, null);
                                            tempRow.Identifier = contentKey;
                                            tempRow.Key = contentKey;
                                            tempRow.PrevLinkKey = prevOrderKey;
                                            tempRow.ParentKey = parentKey;
                                            rowList.Add(contentType + contentKey, tempRow);
                                            if (!string.IsNullOrEmpty(parentKey))
                                            {
                                                if (rowList.TryGetValue(contentType + parentKey, out tempParentRow))
                                                {
                                                    InsertAtCorrectPlace(tempParentRow.ChildObjectList, prevOrderKey, tempRow);
                                                    tempRow.PrevLinkKey = prevOrderKey;
                                                    tempRow.ParentObjectList = tempParentRow.ChildObjectList;
                                                }
                                                else
                                                {
                                                    orphanRowList.Add(contentType + parentKey + "|" + tempRow.Key, tempRow);
                                                }    
                                            }
                                            else
                                            {
                                                InsertAtCorrectPlace(currentContent.ObjectList, prevOrderKey, tempRow);
                                                tempRow.PrevLinkKey = prevOrderKey;
                                                tempRow.ParentObjectList = currentContent.ObjectList;
                                            }
                                        }

                                        //Add propertyobject - this part can be same whether row or not.
                                        IObjectProperty currentCell = tempRow.SearchCellsBasedOnKey(propertyKey);
                                        if (currentCell == null)
                                        {
                                            currentCell = new ObjectProperty(currentContent, tempRow.PropertyList);
                                            currentCell.Key = propertyKey;
                                            tempRow.PropertyList.Add(currentCell);
                                        }
                                        // State, value key and dynamic list key come straight from
                                        // the saved attributes. ReplaceCellValueWithNewValue
                                        // therefore sees the saved value key and dynamic list key.
                                        currentCell.Value = propertyValue;
                                        currentCell.ValueKey = valueKey;
                                        currentCell.State = propertyState;
                                        currentCell.DynamicListKey = dynamicListKey;
                                        ReadPropertyInfoXML(titleID, oldTitleID, inWpState, currentCell, customListNode, binderDataStore);
                                        //Replace value key with new value
                                        ReplaceCellValueWithNewValue(currentCell, binderDataStore, titleID);
                                    }
                                }
                            }
                        }
                    }
                }
                // Orphans are resolved across all containers and every container read here is
                // arranged, mirroring the end of ReadList.
                TakeCareOfOrphanRowAndArrangeContent(orphanRowList, rowList, readContainers);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                // The exception is traced and then rethrown, so callers of this layout do see the
                // failure.
                throw ex;
            }
        }

        /// <summary>
        /// Attaches the orphan rows to their parents and arranges the content of each container.
        /// </summary>
        /// <param name="orphanRows"></param>
        /// <param name="cachedRows"></param>
        /// <param name="containers"></param>
        private void TakeCareOfOrphanRowAndArrangeContent(Dictionary<string, IObject> orphanRows, Dictionary<string, IObject> cachedRows, List<Container> containers)
        {
            // Errors here are rethrown to the calling read, which logs them (ReadList) or logs and
            // rethrows them (ReadList1).
            try
            {
                IObject tempRow = null;
                string previousRowKey = string.Empty;

                // Orphans are handled in dictionary enumeration order. An orphan whose parent is
                // itself an orphan attaches to that parent's row object even if the parent has not
                // been placed yet.
                if (orphanRows != null && orphanRows.Count > 0)
                {
                    foreach (KeyValuePair<string, IObject> orphanRow in orphanRows)
                    {
                        IObject row = orphanRow.Value;
                        // The part before "|" is collection key plus parent key, the same format
                        // as rowList keys; "STEPSR1|R2" looks up "STEPSR1".
                        string[] keyHierarchy = orphanRow.Key.Split('|');

                        // cachedRows holds only the rows built in the current read, so a parent
                        // present in the tree from an earlier read is not found here.
                        if (cachedRows.TryGetValue(keyHierarchy[0], out tempRow))
                        {
                            // The saved preceding key is kept aside and restored after insertion
                            // so that the later ordering pass works from the saved links.
                            previousRowKey = row.PrevLinkKey;
                            InsertAtCorrectPlace(tempRow.ChildObjectList, row.PrevLinkKey, row);
                            row.PrevLinkKey = previousRowKey;
                            row.ParentObjectList = tempRow.ChildObjectList;
                        }
                        else
                        {
                            //reason: If the row is an orphan 2 scenario i.e the parent row is not coming as the first row in the structure it is putting the row at last.
                            previousRowKey = row.PrevLinkKey;
                            // A row whose parent never appeared is appended to the end of its
                            // collection's top-level list and keeps its saved preceding key.
                            row.MainObjectCollection.ObjectList.Add(row);
                            row.PrevLinkKey = previousRowKey;
                        }
                    }
                }

                // Only the containers touched by this read are reordered. Conflicting preceding
                // keys are resolved first so that the ordering pass sees a single chain of
                // siblings.
                foreach (Container container in containers)
                {
                    if (container != null && container.ContentList != null && container.ContentList.Count > 0)
                    {
                        foreach (KeyValuePair<string, IObjectCollection> collection in container.ContentList)
                        {
                            if (collection.Value.ObjectList != null && collection.Value.ObjectList.Count > 0)
                            {
                                ResolvePreviousKeyConflict(collection.Value.ObjectList);
                                ArrangeContentInCorrectOrder(collection.Value.ObjectList);
                            }
                        }
                    }
                }
            }
            catch
            {
                throw;
            }

        }

        /// <summary>
        /// Applies the saved AnswerListInfo of ReadList to a cell. "&lt;lstdata" text carries a
        /// state and a custom option list; "&lt;info" text carries state, value key, an optional
        /// dynamic list key and an optional nested custom list; a single character is a bare state.
        /// An empty value marks the cell Fresh.
        /// </summary>
        private void ReadPropertyInfoXML(string titleID, string oldTitleID, WorkpaperState wpState, IObjectProperty cell, string cellAnswerList, BinderDataStore binderDataStore)
        {
            try
            {
                if (!string.IsNullOrEmpty(cellAnswerList))
                {
                    // The prefix test ignores case. The state attribute is required: when it is
                    // missing, FirstOrDefault yields null, the access throws and is logged, and
                    // the custom list is not loaded.
                    if (cellAnswerList.Length > 1 && cellAnswerList.ToLower().StartsWith("<lstdata"))
                    {
                        XElement customList = XElement.Parse(cellAnswerList);
                        string propertyState = customList.Attributes("state").FirstOrDefault().Value;
                        cell.State = (PropertyState)Enum.Parse(typeof(PropertyState), propertyState);
                        cell.CustomDataList.DeserializeCustomList(customList);                        
                    }
                    else if (cellAnswerList.Length > 1 && cellAnswerList.ToLower().StartsWith("<info"))
                    {
                        XElement customInfo = XElement.Parse(cellAnswerList);
                        string propertyState = customInfo.Attributes("state").FirstOrDefault().Value;
                        string valueKey = customInfo.Attributes("valuekey").FirstOrDefault().Value;
                        XAttribute dlk = customInfo.Attributes("dynamiclistkey").FirstOrDefault();
                        string dynamiclistkey = dlk != null ? dlk.Value : string.Empty;
                        string info = customInfo.Element("customlst") != null ? customInfo.Element("customlst").ToString() : string.Empty;
                        cell.State = (PropertyState)Enum.Parse(typeof(PropertyState), propertyState);
                        cell.ValueKey = valueKey;
                        cell.DynamicListKey = dynamiclistkey;

                        if (!string.IsNullOrEmpty(info))
                        {
                            cell.CustomDataList.DeserializeCustomList(XElement.Parse(info));
                        }
                    }
                    else if (cellAnswerList.Length <= 1)
                    {
                        cell.State = (PropertyState)Enum.Parse(typeof(PropertyState), cellAnswerList);
                    }

                    // Only step copies moving from a title without the value-key framework to one
                    // with it get their value key rebuilt from the list mapping. This pass follows
                    // the state and list loading above.
                    if (wpState == WorkpaperState.TRANSFERREDSTEPCOPY ||
                        wpState == WorkpaperState.GENERATEDSTEPCOPY || wpState == WorkpaperState.REDISTRIBUTESTEPCOPY)
                    {
                        //Reason: For CC in new workpaper, values are copied from source cc.
                        BaseTitleVersionData newTitleVersion = ContentLibrary.ContentLibrary.GetTitleVersion(titleID);
                        BaseTitleVersionData oldTitleVersion = ContentLibrary.ContentLibrary.GetTitleVersion(oldTitleID);
                        if(newTitleVersion != null && oldTitleVersion != null && !oldTitleVersion.DoesTitleContainValueKeyFramework && newTitleVersion.DoesTitleContainValueKeyFramework)
                        {
                            ReplaceCellValueKeyFromMapFile(binderDataStore, cell);
                        }
                    }
                }
                else
                {
                    cell.State = PropertyState.Fresh;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Applies ReadList1's optional customlst element to a cell. Unlike the string overload, a
        /// missing list leaves the state as already set rather than marking it Fresh; the same
        /// step-copy value-key pass follows either way.
        /// </summary>
        private void ReadPropertyInfoXML(string titleID, string oldTitleID, WorkpaperState wpState, IObjectProperty cell, XElement propertyCustomList, BinderDataStore binderDataStore)
        {
            try
            {
                if (propertyCustomList != null)
                {
                    cell.CustomDataList.DeserializeCustomList(propertyCustomList);

                }
                // The step-copy check runs whether or not a custom list was present, so a cell
                // without one can still get its value key rebuilt.
                if (wpState == WorkpaperState.TRANSFERREDSTEPCOPY ||
                    wpState == WorkpaperState.GENERATEDSTEPCOPY || wpState == WorkpaperState.REDISTRIBUTESTEPCOPY)
                {
                    //Reason: For CC in new workpaper, values are copied from source cc.
                    BaseTitleVersionData newTitleVersion = ContentLibrary.ContentLibrary.GetTitleVersion(titleID);
                    BaseTitleVersionData oldTitleVersion = ContentLibrary.ContentLibrary.GetTitleVersion(oldTitleID);
                    if (newTitleVersion != null && oldTitleVersion != null && !oldTitleVersion.DoesTitleContainValueKeyFramework && newTitleVersion.DoesTitleContainValueKeyFramework)
                    {
                        ReplaceCellValueKeyFromMapFile(binderDataStore, cell);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Replace the cell value with the new value from the new titleVersion.
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="binderDataStore"></param>
        /// <param name="titleID"></param>
        public override void ReplaceCellValueWithNewValue(IObjectProperty cell, IBinderDataStore binderDataStore, string titleID)
        {
            // Only cells without a dynamic list key are resolved here; a dynamic cell that has a
            // value key is flagged with DoNeedValueReplacement for later handling. Errors are
            // traced and leave the cell partly updated.
            try
            {
                if (string.IsNullOrEmpty(cell.DynamicListKey))
                {
                    if (!string.IsNullOrEmpty(cell.ValueKey))
                    {


                        // Value and value key are parallel lists joined by the separator. When
                        // their counts differ, the cell is left untouched; otherwise only the
                        // count of the values is used.
                        string[] cellValueKeys = cell.ValueKey.Split(Constants.FloatieSeparator);
                        string[] cellValues = cell.Value.Split(Constants.FloatieSeparator);

                        if (cellValues.Length == cellValueKeys.Length)
                        {
                            string newValue = string.Empty;
                            string newValueKey = string.Empty;

                            foreach (string cellValueKey in cellValueKeys)
                            {
                                //Exception : Old Child workpapers store value key in Value.
                                if (cell.CustomDataList.FirstOrDefault(pred => pred.TextKey.IsStringEqual(cellValueKey)) == null)
                                {
                                    IDREData newDataValue = binderDataStore.DataReferenceEngine.GetValueForKeyFromGlobalList(titleID, cellValueKey);
                                    if (newDataValue != null)
                                    {
                                        newValue += newDataValue.Value + Constants.FloatieSeparator;
                                        newValueKey += cellValueKey + Constants.FloatieSeparator;
                                    }
                                }
                                else
                                {
                                    newValue += cellValueKey + Constants.FloatieSeparator;
                                    newValueKey += cellValueKey + Constants.FloatieSeparator;
                                }
                            }
                            // TrimEnd removes every trailing separator, including those left
                            // behind by empty trailing entries.
                            newValue = newValue.EndsWith(Constants.FloatieSeparator.ToString()) ? newValue.TrimEnd(Constants.FloatieSeparator) : newValue;
                            newValueKey = newValueKey.EndsWith(Constants.FloatieSeparator.ToString()) ? newValueKey.TrimEnd(Constants.FloatieSeparator) : newValueKey;
                            cell.Value = newValue;
                            cell.ValueKey = newValueKey;
                            //Some mapping were missing in 17.2 (Removed properties and new lists introduced). Hence the cell values were getting loaded wrongly.
                            if (newValueKey == string.Empty)
                            {
                                cell.NeedValueKeyReplacementForDefaultValue = true;
                            }
                        }
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(cell.ValueKey))
                    {
                        cell.DoNeedValueReplacement = true;
                    }
                }

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

        }

        /// <summary>
        /// Builds the value key of the cell from the list mapping of its title version.
        /// </summary>
        /// <param name="binderDataStore"></param>
        /// <param name="cell"></param>
        public override void ReplaceCellValueKeyFromMapFile(IBinderDataStore binderDataStore, IObjectProperty cell)
        {
            try
            {
                // Cells that already have a value key are left as they are, and their path is not
                // recorded.
                if (string.IsNullOrEmpty(cell.ValueKey))
                {
                    string objectCollectionKey = cell.MainObjectCollection.Key;
                    string objectKey = cell.ParentPropertyList.ParentRow.Key;
                    string propertyKey = cell.Key;
                    string newTitleKey = cell.MainObjectCollection.Container.TitleID.Trim().ToUpper();
                    string oldTitleKey = cell.MainObjectCollection.Container.OldTitleID.Trim().ToUpper();
                    string lstDataReference = string.Empty;
                    string lstDataReferenceWithGlobal = string.Empty;
                    bool isDynamic = false;
                    XAttribute dynamicAttribute = null;
                    // The property path is recorded in AllUpdatedCells once a mapping with a
                    // non-empty list reference is applied.
                    string propertyPath = CommonFunctions.GetPropertyPath(cell);

                    // The mapping for the new title drives the lookup; without it the cell keeps
                    // an empty value key.
                    XElement listMappingCache = GetListMappingFromCache(newTitleKey);
                    if (listMappingCache == null)
                        return;
                    // An entry naming this row through objreftag wins over a general entry for the
                    // collection and property. The general entry, one without objreftag, is used
                    // only when no row-specific one exists.
                    XElement listNode = listMappingCache.Element("mapkey").Elements().FirstOrDefault(pred => pred.Attribute("objectcollection").Value.IsStringEqual(objectCollectionKey) &&
                        pred.Attribute("key").Value.IsStringEqual(propertyKey) &&
                        pred.Attribute("objreftag") != null &&
                        pred.Attribute("objreftag").Value.IsStringEqual(objectKey));
                    if (listNode == null)
                    {
                        listNode = listMappingCache.Element("mapkey").Elements().FirstOrDefault(pred => pred.Attribute("objectcollection").Value.IsStringEqual(objectCollectionKey) &&
                       pred.Attribute("key").Value.IsStringEqual(propertyKey) &&
                       pred.Attribute("objreftag") == null);
                    }

                    if (listNode != null)
                    {
                        lstDataReference = listNode.Attribute("lstdre").Value;
                        dynamicAttribute = listNode.Attribute("isdynamic");
                        isDynamic = dynamicAttribute != null ? CommonFunctions.GetBoolSafely(dynamicAttribute.Value, false) : false;
                        if (lstDataReference != string.Empty)
                        {
                            OptionDataList customDataList = null;
                            // Dynamic lists are not resolved now: the list key and mapping node
                            // are stored on the cell and DoNeedValueReplacement asks for
                            // replacement later.
                            if (isDynamic)
                            {
                                cell.DynamicListKey = lstDataReference;
                                cell.FloatieMapInfoForOldTitle = listNode;
                                cell.DoNeedValueReplacement = true;
                            }
                            else
                            {
                                // The "GLOBAL." prefix is removed after upper-casing, so
                                // "Global.Answers" becomes "ANSWERS" for the global list lookup
                                // against the old title. The original text is kept for matching
                                // changedkey and extralookup entries.
                                lstDataReferenceWithGlobal = lstDataReference;
                                lstDataReference = lstDataReference.Trim().ToUpper().Replace("GLOBAL.", string.Empty);


                                customDataList = CommonFunctions.GetFloatieList(binderDataStore.DataReferenceEngine.GetValueForKeyFromGlobalList(oldTitleKey, lstDataReference));

                                // changedkey entries for this list rename option keys from oldkey
                                // to newkey on the options just read. This makes the keys found
                                // below the new title's keys.
                                XElement changedKeyNode = listMappingCache.Element("changedkey");
                                if (changedKeyNode != null)
                                {
                                    IEnumerable<XElement> changedKeyList = changedKeyNode.Elements().Where(pred => pred.Attribute("lstdre").Value.IsStringEqual(lstDataReferenceWithGlobal));
                                    if (changedKeyList != null)
                                    {
                                        if (changedKeyList.Count() > 0)
                                        {
                                            foreach (OptionData optionData in customDataList)
                                            {
                                                XElement changedKeyListNode = changedKeyList.FirstOrDefault(pred => pred.Attribute("oldkey").Value.IsStringEqual(optionData.TextKey));
                                                if (changedKeyListNode != null)
                                                {
                                                    optionData.TextKey = changedKeyListNode.Attribute("newkey").Value;
                                                }
                                            }
                                        }
                                    }
                                }

                                string newkey = string.Empty;
                                // Each separated value is matched by display text: first in the
                                // old title's list, then in the cell's own options, then in
                                // extralookup entries for this list. A value with no match adds
                                // nothing but its separator and sets assigned.
                                string[] values = cell.Value.Split(Constants.FloatieSeparator);
                                bool assigned = false;
                                foreach (string value in values)
                                {
                                    OptionData optionData = customDataList.FirstOrDefault(pred => pred.Text.IsStringEqual(value));

                                    //This is done for scenarios like Signoff, Who and when.
                                    if (optionData == null)
                                    {
                                        optionData = cell.CustomDataList.FirstOrDefault(pred => pred.Text.IsStringEqual(value));
                                    }

                                    if (optionData != null)
                                    {
                                        newkey += optionData.TextKey;
                                    }
                                    else
                                    {
                                        XElement map = null;
                                        XElement extraLookUpNode = listMappingCache.Element("extralookup");
                                        if (extraLookUpNode != null)
                                        {
                                            XElement extraNode = extraLookUpNode.Elements().FirstOrDefault(pred => pred.Attribute("lstdre").Value.IsStringEqual(lstDataReferenceWithGlobal));
                                            if (extraNode != null)
                                            {
                                                map = extraNode.Elements().FirstOrDefault(pred => pred.Attribute("value").Value.IsStringEqual(value));
                                            }
                                        }
                                        if (map != null)
                                        {
                                            newkey += map.Attribute("key").Value;
                                        }
                                        else
                                        {
                                            assigned = true;
                                        }
                                    }
                                    // The separator is appended even for unmatched values. For
                                    // "Yes" and "Maybe" with only "Yes" mapped to "Y", the key is
                                    // "Y" followed by a separator, which the trim below reduces to
                                    // "Y".
                                    newkey += Constants.FloatieSeparator;
                                }
                                newkey = newkey.EndsWith(Constants.FloatieSeparator.ToString()) ? newkey.TrimEnd(Constants.FloatieSeparator) : newkey;
                                cell.ValueKey = newkey;

                                //Some mapping were missing in 17.2 (Removed properties and new lists introduced). Hence the cell values were getting loaded wrongly.
                                if (cell.ValueKey == string.Empty)
                                {
                                    if (values.Length == 1)
                                    {
                                        if (assigned)
                                        {
                                            cell.NeedValueKeyReplacementForDefaultValue = true;
                                        }
                                    }
                                }
                            }

                            // The path is recorded for both dynamic and static lists whenever the
                            // list reference is not empty.
                            AllUpdatedCells.Add(propertyPath); 
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// This is a direct translation from DRE.
        /// </summary>
        /// <param name="objectList"></param>
        private void ArrangeContentInCorrectOrder(ObjectList objectList)
        {
            // Walks the list from the end. A row is out of place when its saved preceding key
            // differs from the key of the row actually before it, or when it sits first yet has a
            // preceding key. Such a row is moved behind its preceding row if that row is in this
            // list. For [B(prev A), A(prev X)] with X absent, A stays, while B is moved after A,
            // giving [A, B]. Errors are traced and end the pass.
            try
            {
                string temp = null;
                IObject current = null;
                bool newObjectMoved = false;
                IObject currentRow = null;
                IObject previousRow = null;
                int breakLimitCounter = 0;

                for (int count = objectList.Count - 1; count >= 0; count--)
                {
                    newObjectMoved = false;
                    currentRow = objectList[count];
                    previousRow = count > 0 ? objectList[count - 1] : null;

                    // Rows whose preceding key names something outside this list stay where they
                    // are. Such rows are left last or first by InsertAtCorrectPlace.
                    if ((count == 0 && !string.IsNullOrEmpty(currentRow.PrevLinkKey)) || (previousRow != null && currentRow.PrevLinkKey.Trim().ToUpper() != ((ICommonObject)previousRow).Key.Trim().ToUpper()))
                    {
                        //Modified to check the object is inside the list only if the preceding key present  or not
                        if (objectList.SearchBasedOnKey(currentRow.PrevLinkKey) != null)
                        {
                            current = currentRow;
                            temp = current.PrevLinkKey;
                            // The row is removed before reinsertion so that InsertAtCorrectPlace
                            // does not reject it as already present.
                            objectList.RemoveAt(count);
                            InsertAtCorrectPlace(objectList, current.PrevLinkKey, current);
                            current.PrevLinkKey = temp;

                            //Reason:  So that same content does not get re arranged.
                            count = objectList.Count - 1;
                            newObjectMoved = true;
                            // The counter bounds the total number of moves to one more than the
                            // list's length. A cycle in the preceding keys would otherwise keep
                            // moving rows forever; the break ends the whole pass.
                            breakLimitCounter++;
                            if (breakLimitCounter > objectList.Count)
                            {
                                break;
                            }
                        }
                    }
                    // Children are arranged recursively only for rows that were not just moved;
                    // rows moved are revisited by the restarted scan.
                    if (!newObjectMoved && currentRow.ChildObjectList != null && currentRow.ChildObjectList.Count > 0)
                    {
                        ArrangeContentInCorrectOrder(currentRow.ChildObjectList);
                    }

                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// This is a direct translation from DRE
        /// Basically Mockup, WL , Legends will not be having the conflict and too much processing time
        /// </summary>
        /// <param name="objectList"></param>
        private void ResolvePreviousKeyConflict(ObjectList objectList)
        {
            // When several rows share the same preceding key, they are chained so that each names
            // a distinct predecessor. For [C(prev P), D(prev P)], D gets C as its predecessor
            // while C keeps P, preserving their current order. Children are processed recursively
            // for every row.
            try
            {
                List<IObject> conflictRows = new List<IObject>();
                for (int count = objectList.Count - 1; count >= 0; count--)
                {
                    conflictRows.Clear();
                    if (count - 1 >= 0)
                    {
                        // The group is collected from the current row backwards, so each member's
                        // successor in the list is the row just before it in the actual order.
                        for (int index = count; index >= 0; index--)
                        {
                            if (objectList[count].PrevLinkKey.IsStringEqual(objectList[index].PrevLinkKey))
                            {
                                conflictRows.Add(objectList[index]);
                            }
                        }

                        // A group of one has no conflict; in larger groups every member but the
                        // earliest is relinked to the row before it.
                        if (conflictRows != null && conflictRows.Count > 1)
                        {
                            for (int i = 0; i < conflictRows.Count; i++)
                            {
                                if (i + 1 <= conflictRows.Count - 1)
                                {
                                    conflictRows[i].PrevLinkKey = conflictRows[i + 1].Key;
                                }
                            }
                        }
                    }
                    // Recursion happens even for the first row, which the conflict check above
                    // skips, so every nested level is visited.
                    if (objectList[count].ChildObjectList != null && objectList[count].ChildObjectList.Count > 0)
                    {
                        ResolvePreviousKeyConflict(objectList[count].ChildObjectList);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }


        /// <summary>
        /// Places a row after the row named by its preceding key, at the end if that key is not in
        /// the list, or at the front if the key is empty. For [A, B]: prev A gives [A, C, B], prev
        /// B or an unknown key gives [A, B, C], and an empty key gives [C, A, B]. Two rows with
        /// empty keys therefore end up in reverse reading order.
        /// </summary>
        public void InsertAtCorrectPlace(ObjectList objectList, string prevRowKey, IObject row)
        {
            try
            {
                // A row whose key is already in the list is not inserted again; only a trace line
                // records it.
                if (objectList.SearchBasedOnKey(row.Key) != null)
                {
                    GaldalinTrace.WriteLine("Content already exists : " + row.Key);
                    return;
                }

                if (!string.IsNullOrEmpty(prevRowKey))
                {
                    IObject previousRow = objectList.SearchBasedOnKey(prevRowKey);
                    if (previousRow != null)
                    {
                        int index = objectList.IndexOf(previousRow);

                        // Inserting after the last row is done with AddAtLast rather than an index
                        // past the end.
                        if (index < objectList.Count - 1)
                        {
                            objectList.InsertAt(index + 1, row);
                        }
                        else
                        {
                            objectList.AddAtLast(row);
                        }
                    }
                    else
                    {
                        objectList.AddAtLast(row);
                    }
                }
                else
                {
                    objectList.InsertAt(0, row);
                }



            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Retrieves the dynamic list details for the given DynamicListInfoName from the mapFilePath.
        /// </summary>
        /// <param name="titleID"></param>
        /// <param name="dynamicListInfoName"></param>
        /// <returns></returns>
        public override XElement GetDynamicListInfoFromMapFile(string titleID, string dynamicListInfoName)
        {
            // Returns the dynamickeyinfo child whose name matches. Without a mapping, or on any
            // error such as a missing dynamickeyinfo element, it returns null.
            try
            {
                XElement mapFile = GetListMappingFromCache(titleID);
                if (mapFile != null)
                {
                    return mapFile.Element("dynamickeyinfo").Elements().FirstOrDefault(pred => pred.Attribute("name").Value.IsStringEqual(dynamicListInfoName));
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// For keeping the map values always in cache.
        /// </summary>
        /// <param name="titleKey"></param>
        /// <returns></returns>
        public XElement GetListMappingFromCache(string titleKey)
        {
            // Mappings are cached under the trimmed upper-case title key, so lookups ignore case.
            // Only successful loads are cached; a title without a mapping is looked up again on
            // every call.
            try
            {
                XElement mapFile = null;
                //reason: If a file has upper case in the titleId it goes off.
                titleKey = titleKey.Trim().ToUpper();
                if (!AllValueKeyMapInfo.TryGetValue(titleKey, out mapFile))
                {
                    BaseTitleVersionData titleVersion = ContentLibrary.ContentLibrary.GetTitleVersion(titleKey);
                    if (titleVersion == null) 
                        return null;

                    // Titles on the older data reference model keep their lists in the value key
                    // map's mapfile root. Newer ones keep them under transfermap/listmap in the
                    // roll-forward map; a map lacking transfermap throws and yields null through
                    // the catch.
                    if (!titleVersion.DoesTitleUseNewDataReferenceModel)
                    {
                        XDocument mapFileDoc = WrapperValueKeyMap.GetData(titleKey);
                        if (mapFileDoc == null) 
                            return null;
                        mapFile = mapFileDoc.Element("mapfile");

                        if (mapFile == null) 
                            return null;

                    }
                    else
                    {
                        XDocument rollFWMap = WrapperRollForwardMap.GetData(titleKey);

                        if (rollFWMap == null) 
                            return null;

                        mapFile = rollFWMap.Element("transfermap").Element("listmap");

                        if (mapFile == null) 
                            return null;
                    }
                    AllValueKeyMapInfo.Add(titleKey, mapFile);
                }
                return mapFile;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return null;
            }
        }

        /// <summary>
        /// Dispose the memory
        /// </summary>
        public void Dispose()
        {
            // Base cleanup runs first, then the audit index list is cleared, each container is
            // disposed before the list is emptied, and finally the mapping cache is cleared. An
            // exception at any step is traced and skips the steps after it.
            try
            {
                //Call UserCustomizeDataList Dispose 
                base.Dispose();

                //clear the audit container index list
                base.auditContainerIndexInfoList.Clear();

                // Clear the container data
                foreach (Container container in this)
                {
                    container.Dispose();
                }
                this.Clear();

                //clear the allvaluekeymapinfo
                AllValueKeyMapInfo.Clear();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion Methods/Properties


    }
}
