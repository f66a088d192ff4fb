using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Xml;
using System.Reflection;

using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.Interface.Compiler;
using Galdalin.KnowledgeCoach.Interface.Serializer;

using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Base.Extension
{
    public partial class BaseExtension : IKnowledgeCoachTitleExtension3, IKnowledgeCoachTitleExtension2, IKnowledgeCoachTitleExtension1, IKnowledgeCoachTitleExtension, IKnowledgeCoachTitleRiskExtension, IDisposable
    {
        protected IBinderDataStore m_binderDataStore = null;
        private string m_strTitleID = null;
        private string m_strTargetContentKey = null;
        public IBinderDataStore BinderDataStore
        {
            get { return m_binderDataStore; }
            set { m_binderDataStore = value; }
        }

        public string TargetContentKey
        {
            get { return m_strTargetContentKey; }
            set { m_strTargetContentKey = value; }
        }
        public string TitleID
        {
            get { return m_strTitleID; }
            set { m_strTitleID = value; }
        }

        #region "Public Methods"

        /// <summary>
        /// Adds the data to the specified Key in the Data store.
        /// </summary>
        /// <param name="sourceObjectProperty">DataObject information based on which key value is identified.</param>
        /// <param name="strKey">Key to which data is added</param>

        public virtual void AddUpdateObjectData(IObjectProperty sourceObjectProperty, string strKey, string strOldDataValue)
        {
            // A new row takes the full cell value from the source. An existing row only has
            // occurrences of strOldDataValue replaced inside its current value, for example "A; B"
            // with old "B" and new "C" becomes "A; C". When the old value is null or empty, the
            // existing row is left unchanged.
            string strContentKey = TargetContentKey;
            string strWorkpaperInstanceID = ((IWorkpaperInfo)sourceObjectProperty.MainObjectCollection.Container).TitleID;
            string strSourceDataObjectKey = ((ICommonObject)sourceObjectProperty.ParentPropertyList.ParentRow).Key;
            string strDataValue = ((IDREData)sourceObjectProperty.ParentPropertyList.ParentRow.SearchCellsBasedOnKey(strKey)).Value;
            IObject sourceObject = sourceObjectProperty.ParentPropertyList.ParentRow;

            try
            {
                IObjectCollection objectCollection = m_binderDataStore.GetCollection(strWorkpaperInstanceID, sourceObjectProperty.MainObjectCollection.Container.MajorContainerList, strContentKey);
                if (objectCollection != null && objectCollection.ObjectList != null)
                {
                    IObject dataObject = objectCollection.ObjectList.SearchBasedOnKey(strSourceDataObjectKey);
                    if (dataObject == null)
                    {
                        dataObject = objectCollection.ObjectList.NewRow(strSourceDataObjectKey, strSourceDataObjectKey, true);
                        ((IDREData)dataObject.SearchCellsBasedOnKey(strKey)).Value = strDataValue;
                        objectCollection.ObjectList.Add(dataObject);
                        dataObject.BuildRule();
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(strOldDataValue))
                        {
                            ((IDREData)dataObject.SearchCellsBasedOnKey(strKey)).Value = ((IDREData)dataObject.SearchCellsBasedOnKey(strKey)).Value.Replace(strOldDataValue, strDataValue);
                        }
                    }

                    // The data-flow link is refreshed for both new and existing rows, as long as
                    // the source workpaper store can be found.
                    WorkpaperDataStore wpds = m_binderDataStore.WorkpaperDataStores.GetWorkpaperByContainerKey(((IWorkpaperInfo)sourceObject.MainObjectCollection.Container).TitleID, sourceObject.MainObjectCollection.Container.MajorContainerList, sourceObject.MainObjectCollection.Container.Key);
                    if (wpds != null)
                    {
                        ((IBinderCommands)m_binderDataStore).UpdateSourceDataFlowInformation(dataObject, wpds, sourceObjectProperty, FlowType.DataPaneUpdate);
                    }
                }
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
            }//Eat the exception                
        }

        /// <summary>
        /// Called by Extension Manager to setup Binder Data Store for Extension.
        /// </summary>
        public virtual void SetupBinderDataStore(string titleID, IBinderDataStore binderDataStore)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Both values stay null until this runs, and every data-store method here
                    // depends on them.
                    m_binderDataStore = binderDataStore;
                    m_strTitleID = titleID;
                }
                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                }//Eat the exception
            }
        }

        /// <summary>
        /// Called by Extension Manager to create default object for Workpapers for Extension.
        /// </summary>
        public virtual void CreateDefaultObjects()
        {
            try
            {
                SetDefaultFinancialRisk();
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
            }//Eat the exception
        }
        /// <summary>
        /// Gets the ObjectCollection Key for the Audit Program Container.
        /// </summary>
        
        public virtual string GetProgramStepObjectCollectionKey()
        {
            // Collection keys used to locate data in the binder store. Overrides must return keys
            // that exist in the title's content.
            return "ProgramSteps";
        }
        /// <summary>
        /// Gets the Key for the Collection where Risks are referenced in Program Step.
        /// </summary>
        public virtual string GetProgramStepLinkRiskPropertyKey()
        {
            return "Risks";
        }

        /// <summary>
        /// Gets the Key for the Collection where compliance elements  area added.
        /// </summary>
        public virtual string GetAuditAreaSpecificObjectCollectionKey()
        {
            return "AuditAreaSpecific";
        }

        /// <summary>
        /// Gets the Key for the Collection where all the updated paragraphs in the Binder are added.
        /// </summary>
        public virtual string GetUpdatedParagraphObjectCollectionKey()
        {
            return "UpdatedParagraphs";
        }
        /// <summary>
        /// Gets the Key for the Collection where all the other informationshead in the Binder are added.
        /// </summary>        
        public virtual string GetBinderOtherInformationObjectCollectionKey()
        {
            return "OtherInformation";
        }
        /// <summary>
        /// Gets the Key for the Collection where all the assertion level risks in the Binder are added.
        /// </summary>        

        public virtual string GetAsserionLevelRiskObjectCollectionKey()
        {
            return "AssertionLevelRisk";
        }

        public virtual string GetObjectCollectionKeyToIdentifyRiskWorkpaper()
        {
            return "FinancialLevelRisks";
        }

        /// <summary>
        /// Identifies if the Object Collection requires notification for addition and deletion.
        /// </summary>
        /// <param name="sKey">Key of the Collection.</param>
        public virtual bool IsRiskPaneNotificationableObjectCollection(string sKey)
        {

            // The match is exact after trimming and ignoring case, and covers only the two risk
            // collections. A null key throws.
            if ((sKey.Trim().ToUpper() == "FinancialLevelRisks".Trim().ToUpper())
                    || (sKey.Trim().ToUpper() == "AssertionLevelRisk".Trim().ToUpper()))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Deletes(marks as user deleted) the Audit Area in both the global list and in the Risk Workpapers.
        /// </summary>
        public virtual void DeleteAuditArea(IAuditArea auditArea)
        {
            // User-entered areas are removed outright, after every collection in their AUDITAREA
            // container has been reset. Default areas stay in the list, marked deleted, and their
            // Index is set to -1.
            try
            {
                IObjectCollection auditAreaCollection = m_binderDataStore.GetCollection(m_strTitleID, "PRIMARYMAJORCONTAINERLIST", "OverallAuditAreas");
                if (auditAreaCollection != null)
                {
                    IObject auditAreaObject = auditAreaCollection.ObjectList.SearchBasedOnKey(auditArea.Key);
                    if (auditAreaObject != null)
                    {
                        if (auditAreaObject.IsUserEntry)
                        {
                            IObjectContainer objectContainer = ((IBinderCommands)m_binderDataStore).GetContainer("PRIMARYMAJORCONTAINERLIST", m_strTitleID, "AUDITAREA", ((ICommonObject)auditAreaObject).Key);
                            // objectContainer is not checked for null; a missing container ends
                            // the delete through the logged exception, before the row is removed.
                            foreach (IObjectCollection item in objectContainer.ContentListToList())
                            {
                                item.ResetObjectCollection();
                            }
                            auditAreaCollection.ObjectList.Remove(auditAreaObject);
                        }
                        else
                        {
                            //this delete is needed as once user delete an default item and then save, load, the object get removed from object list &
                            //hence when we open the risk workpaper again, the particular audit area from the list of customizing list becomes !isapplicable.
                            auditAreaObject.IsDeleted = true;
                            IObjectProperty indexProperty = auditAreaObject.SearchCellsBasedOnKey("Index");
                            if (indexProperty != null)
                                ((IDREData)indexProperty).Value = (-1).ToString();
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
            }//Eat the exception
        }

        /// <summary>
        /// Updates the Audit Area in both the global list and in the Risk Workpapers.
        /// </summary>

        public virtual void UpdateAuditArea(IAuditArea auditArea)
        {
            try
            {
                IObjectCollection auditAreaCollection = m_binderDataStore.GetCollection(m_strTitleID, "PRIMARYMAJORCONTAINERLIST", "OverallAuditAreas");
                if (auditAreaCollection != null)
                {
                    string strMajorContainerList = ((IWorkpaperInfo)auditAreaCollection.Container).DataBindingInfo.MajorContainerList;
                    IObject auditAreaObject = auditAreaCollection.ObjectList.SearchBasedOnKey(auditArea.Key);
                    // An area key that is not yet in the global list is added as a new row, so
                    // this method both adds and updates.
                    if (auditAreaObject == null)
                    {
                        auditAreaObject = auditAreaCollection.ObjectList.NewRow(auditArea.Key, auditArea.Key, true);
                        auditAreaCollection.ObjectList.Add(auditAreaObject);
                    }

                    IObjectProperty updatePropertyHolderOA = auditAreaObject.SearchCellsBasedOnKey("Name");
                    if (updatePropertyHolderOA != null)
                    {
                        ((IDREData)updatePropertyHolderOA).Value = auditArea.Name;
                    }
                    updatePropertyHolderOA = auditAreaObject.SearchCellsBasedOnKey("Index");
                    if (updatePropertyHolderOA != null)
                    {
                        ((IDREData)updatePropertyHolderOA).Value = auditArea.Index.ToString();
                    }
                    updatePropertyHolderOA = auditAreaObject.SearchCellsBasedOnKey("Key");
                    if (updatePropertyHolderOA != null)
                    {
                        ((IDREData)updatePropertyHolderOA).Value = auditArea.Key.ToString();
                    }


                    // Step 1: Identify the Default RISK object that matches this audit area, and Get Specify Data
                    if (auditArea.IsCustomized)
                    {
                        IObjectCollection riskCollection = m_binderDataStore.GetCollection(m_strTitleID, "PRIMARYMAJORCONTAINERLIST", "FinancialLevelRisks");
                        WorkpaperDataStore wpdsRisk = m_binderDataStore.WorkpaperDataStores.GetWorkPaperByObjectCollection(riskCollection);

                        foreach (IObject riskObject in riskCollection.ObjectList)
                        {
                            if (riskObject.IsDefault)
                            {
                                // Step 2: Create a new Primary AA Object for this  RISK ...				
                                IObjectCollection specificRiskCollection = m_binderDataStore.GetCollection(auditAreaCollection.Container.MajorContainerList, ((IWorkpaperInfo)auditAreaCollection.Container).TitleID, "AUDITAREA", ((ICommonObject)auditAreaObject).Key, "AuditFinancialLevelRisks");
                                IObject specificRiskObject = specificRiskCollection.ObjectList.SearchBasedOnKey(((ICommonObject)riskObject).Key);
                                if (specificRiskObject == null)
                                {
                                    specificRiskObject = specificRiskCollection.NewObject(((ICommonObject)riskObject).Key, ((ICommonObject)riskObject).Key);
                                    // The copy is marked as a user entry so it is distinguished
                                    // from rows that came with the area's own defaults.
                                    specificRiskObject.IsUserEntry = true;
                                    specificRiskCollection.ObjectList.Add(specificRiskObject);
                                }

                                FlowRiskData(riskObject.SearchCellsBasedOnKey("riskname"), specificRiskObject.SearchCellsBasedOnKey("riskname"), wpdsRisk);
                                FlowRiskData(riskObject.SearchCellsBasedOnKey("type"), specificRiskObject.SearchCellsBasedOnKey("type"), wpdsRisk);
                                FlowRiskData(riskObject.SearchCellsBasedOnKey("plannedauditapproach"), specificRiskObject.SearchCellsBasedOnKey("plannedauditapproach"), wpdsRisk);
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
            }//Eat the exception
        }

        /// <summary>
        /// Returns the list of Nodes from Master List for the selected major program
        /// </summary>

        public virtual List<IAuditArea> GetAuditAreaList()
        {
            List<IAuditArea> auditAreaList = new List<IAuditArea>();
            try
            {
                IObjectCollection objCol = m_binderDataStore.GetCollection(m_strTitleID, "PRIMARYMAJORCONTAINERLIST", "OverallAuditAreas");
                BaseAuditArea auditArea = null;
                int index = 0;
                // Rows marked deleted, such as default areas removed through DeleteAuditArea, are
                // left out. If Index cannot be parsed, the area's Index is not assigned, but the
                // area is still listed.
                foreach (IObject row in objCol.ObjectList)
                {
                    if (row.IsDeleted == false)
                    {
                        auditArea = new BaseAuditArea();
                        auditArea.Key = ((ICommonObject)row).Key;
                        auditArea.Name = ((IDREData)row.SearchCellsBasedOnKey("Name")).Value;

                        if (int.TryParse(((IDREData)row.SearchCellsBasedOnKey("Index")).Value, out index))
                        {
                            auditArea.Index = index;
                        }
                        auditAreaList.Add(auditArea);
                    }
                }
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
            }
            return auditAreaList;
        }
        /// <summary>
        /// Called just before initializing the default rules when Opening a existing binder
        /// </summary>
        public virtual void BeforeRunRuleOnOpenBinder()
        {
            try
            {
                SupportBackwardCompatibility();
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
            }//Eat the exception
        }

        /// <summary>
        /// Gets major programs list.
        /// </summary>
        /// <returns>returns list of major program list</returns>

        public virtual string GetMajorProgramList()
        {
            return null;
        }

        /// <summary>
        /// Refresh/Update Risk details.
        /// </summary>
        /// <param name="strXML">Program steps.</param>
        public virtual void RefreshRisk(string strXML)
        {
        }

        /// <summary>
        /// Gets compliance list from master db.
        /// </summary>
        /// <param name="strMajorProgramList">List of Program Key.</param>
        /// <returns>Returns list of compliance.</returns>

        public virtual List<IAuditArea> GetComplianceList(string strMajorProgramList)
        {
            return GetAuditAreaList();
        }

        /// <summary>
        /// Gets the program step xml and set the program step data store.
        /// </summary>
        /// <param name="wpInstanceID">Instance id of working paper.</param>
        /// <param name="psXML">Programs xml string.</param>

        public virtual void SetProgramStepDetails(string wpInstanceID, string psXML)
        {
            try
            {
                WorkpaperDataStore wpds = m_binderDataStore.WorkpaperDataStores[wpInstanceID];
                if (wpds != null)
                {
                    IObjectContainer objContainer = wpds.VolatileContainer;
                    if (objContainer is IObjectAuditProgramContainer)
                    {
                        IObjectCollection psCollection = (objContainer as IObjectAuditProgramContainer).CachedProgramSteps;
                        if (psCollection != null)
                        {
                            XmlDocument doc = new XmlDocument();
                            // Only the direct "programstep" children of the root element are
                            // passed in. Deeper levels are reached through the recursion in
                            // UpdateProgramStep. Malformed XML is logged and nothing is changed.
                            doc.LoadXml(psXML);
                            UpdateProgramStep(psCollection, doc.DocumentElement.SelectNodes("programstep"));
                        }

                    }
                }
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
            }//Eat the exception
        }

        /// <summary>
        /// Gets the  program step xml.
        /// </summary>
        /// <param name="wpInstanceID">Instance id of working paper.</param>
        /// <returns>Returns program step string.</returns>

        public virtual string GetProgramStepDetails(string wpInstanceID)
        {
            try
            {
                // Returns string.Empty when the container is not an audit program container or
                // when any exception occurs. When it is a program container without cached steps,
                // the empty document's OuterXml is returned instead.
                IObjectContainer objContainer = m_binderDataStore.WorkpaperDataStores[wpInstanceID].VolatileContainer;
                XmlDocument doc = new XmlDocument();
                if (objContainer != null && objContainer is IObjectAuditProgramContainer)
                {
                    IObjectCollection psCollection = (objContainer as IObjectAuditProgramContainer).CachedProgramSteps;
                    if (psCollection != null)
                    {
                        doc.AppendChild(GetProgramStepDetail(ref doc, psCollection.ObjectList));
                    }

                    return doc.OuterXml;
                }
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
            }//Eat the exception
            return string.Empty;
        }

        /// <summary>
        /// Check whether the program steps already signed off.
        /// </summary>
        /// <param name="workPaperInstanceID">Instance id of working paper</param>
        /// <param name="checkUncheckedSourcePSList">List of program steps</param>
        /// <param name="rowId">Program step id(in case of parent delete).</param>
        /// <returns>Returns true if any of the program step is not signed off</returns>

        public virtual bool CheckProgramSteps(string workPaperInstanceID, string checkUncheckedSourcePSList, string rowId)
        {
            // Returns true when the workpaper, its audit program container or its cached steps are
            // missing, or when the XML fails to load. Callers therefore get "allowed" in every
            // case that could not be checked.
            try
            {
                XmlDocument doc = new XmlDocument();
                WorkpaperDataStore wpds = m_binderDataStore.WorkpaperDataStores[workPaperInstanceID];
                BaseProgramStepDataList psDataList = null;
                if (wpds != null)
                {
                    IObjectContainer objContainer = wpds.VolatileContainer;
                    if (objContainer != null && objContainer is IObjectAuditProgramContainer)
                    {
                        IObjectCollection psCollection = (objContainer as IObjectAuditProgramContainer).CachedProgramSteps;
                        if (psCollection != null)
                        {
                            // An empty list string leaves psDataList null, so the check falls back
                            // to the single rowId subtree.
                            if (!string.IsNullOrEmpty(checkUncheckedSourcePSList))
                            {
                                doc.LoadXml(checkUncheckedSourcePSList);
                                psDataList = new BaseProgramStepDataList((IProgramStepData)null);
                                psDataList.Deserialize(doc);
                            }
                            if (!CheckProgramStepsSignOffOnDelete(psCollection, psDataList, rowId))
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
            }//Eat the exception
            return true;
        }

        #endregion

        #region "Protected Methods"

        /// <summary>
        /// Called by extension to get the program detail.
        /// </summary>
        /// <param name="xmlDocument">xml dom.</param>
        /// <param name="objectList">list of objects from data store.</param>
        /// <returns>Returns program steps in xml format.</returns>

        protected virtual XmlElement GetProgramStepDetail(ref XmlDocument xmlDocument, ObjectList objectList)
        {
            // The output mirrors the object tree: each programstep element holds its own nested
            // programsteps element, which can be empty. Rows whose detail could not be built,
            // because of an exception, are left out instead of stopping the whole list.
            XmlElement xmlele = xmlDocument.CreateElement("programsteps");

            try
            {
                foreach (IObject objectData in objectList)
                {
                    BaseProgramStepData prgmStepData = GetProgramStepDetail(ref xmlDocument, objectData);
                    if (prgmStepData != null)
                    {
                        XmlElement progStepTag = prgmStepData.Serialize(ref xmlDocument) as XmlElement;
                        progStepTag.AppendChild(GetProgramStepDetail(ref xmlDocument, objectData.ChildObjectList));
                        xmlele.AppendChild(progStepTag);
                    }
                }
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
            }//Eat the exception
            return xmlele;
        }

        /// <summary>
        /// Called by extension to get the program detail.
        /// </summary>
        /// <param name="xmlDocument">xml dom.</param>
        /// <param name="objectData">row item in the object list.</param>
        /// <returns>Program step data in xml format.</returns>

        protected virtual BaseProgramStepData GetProgramStepDetail(ref XmlDocument xmlDocument, IObject objectData)
        {
            // Returns null when any exception occurs while reading the row, and the caller then
            // drops that step from the XML.
            try
            {
                BaseProgramStepData prgmStepData = new BaseProgramStepData((BaseProgramStepDataList)null);
                IObjectProperty property = null, defaultValue = null, textProperty = null;
                string strDefaultValue = string.Empty;
                if (objectData.IsUserEntry)
                {
                    prgmStepData.IsCustomStep = true;
                }
                prgmStepData.ID = ((ICommonObject)objectData).Key;
                defaultValue = objectData.SearchCellsBasedOnKey("Name");
                if (defaultValue != null)
                {
                    prgmStepData.Name = m_binderDataStore.ProcessFormattedTextAndReplaceRefKeyWords(((IDREData)defaultValue).Value, ((IWorkpaperInfo)defaultValue.MainObjectCollection.Container).TitleID);
                }
                strDefaultValue = defaultValue.DefaultValue == null ? string.Empty : defaultValue.DefaultValue;
                if (defaultValue != null)
                {
                    // A step counts as modified when its text differs from the default after
                    // trimming and ignoring case, or whenever it is a custom step. For example, a
                    // default "Test cash " against the value "test cash" is not modified.
                    if (strDefaultValue.Trim().ToUpper() != ((IDREData)defaultValue).Value.Trim().ToUpper() || prgmStepData.IsCustomStep)
                    {
                        prgmStepData.IsStepModified = true;
                    }
                }
                textProperty = objectData.SearchCellsBasedOnKey("Description");
                if (textProperty != null)
                {
                    prgmStepData.Description = m_binderDataStore.ProcessFormattedTextAndReplaceRefKeyWords(((IDREData)textProperty).Value, ((IWorkpaperInfo)textProperty.MainObjectCollection.Container).TitleID);
                }
                strDefaultValue = textProperty.DefaultValue == null ? string.Empty : textProperty.DefaultValue;
                if (textProperty != null)
                {
                    if (strDefaultValue.Trim().ToUpper() != ((IDREData)textProperty).Value.Trim().ToUpper() || prgmStepData.IsCustomStep)
                    {
                        prgmStepData.IsStepModified = true;
                    }
                }
                property = objectData.SearchCellsBasedOnKey("Assertion");
                if (property != null)
                {
                    prgmStepData.Assertion = ((IDREData)property).Value;
                    if (!string.IsNullOrEmpty(prgmStepData.Assertion))
                    {
                        // Newlines are stripped from the assertion text, so "A\nB" is written as
                        // "AB".
                        prgmStepData.Assertion = prgmStepData.Assertion.Replace("\n", string.Empty);
                    }
                }
                property = objectData.SearchCellsBasedOnKey("visible");
                if (property != null)
                {
                    prgmStepData.IsSelected = CommonFunctions.GetBoolSafely(((IDREData)property).Value, false);
                }
                // This check runs after the "visible" check so that a deleted step, or a step
                // under a deleted parent, is always reported as unselected, even if its visible
                // cell says true.
                property = objectData.SearchCellsBasedOnKey("IsDeleted");
                if (property != null)
                {
                    if (CommonFunctions.GetBoolSafely(((IDREData)property).Value, false))
                    {
                        prgmStepData.IsSelected = false;
                    }
                    else if (objectData.ParentObjectList != null)
                    {
                        // Only the immediate parent row is checked; a deleted grandparent does not
                        // change this step.
                        if (objectData.ParentObjectList.ParentRow != null)
                        {
                            //check if the parent row is deleted
                            property = objectData.ParentObjectList.ParentRow.SearchCellsBasedOnKey("IsDeleted");
                            if (property != null)
                            {
                                if (CommonFunctions.GetBoolSafely(((IDREData)property).Value, false))
                                {
                                    prgmStepData.IsSelected = false;
                                }
                            }

                        }
                    }

                }
                property = objectData.SearchCellsBasedOnKey("IsApplicable");
                if (property != null)
                {
                    prgmStepData.IsApplicable = CommonFunctions.GetBoolSafely(((IDREData)property).Value, false);
                }
                return prgmStepData;
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
            }//Eat the exception
            return null;
        }



        /// <summary>
        /// Update whether the step is visible or not.
        /// </summary>
        /// <param name="psCollection">program steps collection in data store.</param>
        /// <param name="xmlProgramSteps">list of program steps.</param>

        protected virtual void UpdateProgramStep(IObjectCollection psCollection, XmlNodeList xmlProgramSteps)
        {
            // Walks the posted XML recursively, one nested "programsteps" element per level. Each
            // id is looked up only in the top-level ObjectList of psCollection, and ids that are
            // not found are skipped, but their nested steps are still processed.
            try
            {
                foreach (XmlElement progStep in xmlProgramSteps)
                {
                    IObject objectData = psCollection.ObjectList.SearchBasedOnKey(progStep.GetAttribute("id"));
                    if (objectData != null)
                    {
                        objectData.IsVisible = CommonFunctions.GetBoolSafely(progStep.GetAttribute("selected"), false);
                        // Re-selecting a step clears its IsDeleted cell, so GetProgramStepDetail
                        // no longer forces it to unselected.
                        if (objectData.IsVisible)
                        {
                            IObjectProperty objProperty = objectData.SearchCellsBasedOnKey("IsDeleted");
                            if (objProperty != null)
                                ((IDREData)objProperty).Value = bool.FalseString;
                        }
                        else if (objectData.IsUserEntry)
                        {
                            //Delete custom step.
                            objectData.ParentObjectList.Remove(objectData);
                        }
                    }
                    // Children are processed after the parent, so a removed custom parent's nested
                    // steps are still searched by id. A step that was removed with its parent is
                    // not found and is skipped.
                    if (progStep.SelectSingleNode("programsteps") != null)
                    {
                        UpdateProgramStep(psCollection, progStep.SelectSingleNode("programsteps").SelectNodes("programstep"));
                    }
                }
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
            }//Eat the exception
        }

        /// <summary>
        /// To check whether any of the program step is already signed off.
        /// </summary>
        /// <param name="programStepsCollection">Program steps collection.</param>
        /// <param name="checkUncheckedSourcePSList">steps which were checked or unchecked by user.</param>
        /// <param name="rowId">Program step id(in case of parent delete).</param>
        /// <returns>returns true if any of the checked step is signed off.</returns>

        protected virtual bool CheckProgramStepsSignOffOnDelete(IObjectCollection programStepsCollection, BaseProgramStepDataList checkUncheckedSourcePSList, string rowId)
        {
            // Returns false as soon as any step that would be removed has a comment or sign-off,
            // and true otherwise, including when an exception is logged. The returned value means
            // "removal allowed", not "signed off". A non-empty list takes precedence, and rowId is
            // only used when the list is null or empty.
            try
            {
                if (checkUncheckedSourcePSList != null && checkUncheckedSourcePSList.Count > 0)
                {
                    if (!CheckProgramstepOnDelete(programStepsCollection, checkUncheckedSourcePSList, false))
                    {
                        return false;
                    }
                }
                else if (!string.IsNullOrEmpty(rowId))
                {
                    IObject objectData = null;
                    objectData = programStepsCollection.ObjectList.SearchBasedOnKey(rowId);
                    if (objectData != null)
                    {
                        // The row itself is checked before its children, so a locked parent stops
                        // the walk without visiting descendants.
                        if (!CheckProgramstepOnDelete(objectData))
                        {
                            return false;
                        }
                        if (objectData.ChildObjectList != null && objectData.ChildObjectList.Count > 0)
                        {
                            foreach (IObject childObject in objectData.ChildObjectList)
                            {
                                // Children are looked up again by Identifier through the top-level
                                // ObjectList. A child that this lookup does not find is skipped,
                                // so it is treated as removable.
                                if (!CheckProgramStepsSignOffOnDelete(programStepsCollection, null, ((ICommonObject)childObject).Identifier))
                                {
                                    return false;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
            }//Eat the exception
            return true;
        }

        /// <summary>
        /// To check whether the program step already signed off marked as comission.
        /// </summary>
        /// <param name="programStepCollection">program step collection.</param>
        /// <param name="programStepList">list of program steps.</param>
        /// <param name="checkSelected">true to check whether all the selected steps have been signed off.</param>
        /// <returns>true if any one of the step is signed off.</returns>

        protected virtual bool CheckProgramstepOnDelete(IObjectCollection programStepCollection, BaseProgramStepDataList programStepList, bool checkSelected)
        {
            // With checkSelected false, only steps the user unchecked are checked, because those
            // are the ones about to be removed. Child lists are always walked, whatever the
            // parent's selection state. An empty or null collection returns true without looking
            // at the list.
            try
            {
                IObject currentObject = null;
                bool retVal = true;
                if (programStepCollection != null && programStepCollection.ObjectList.Count > 0)
                {
                    foreach (BaseProgramStepData currentPSData in programStepList)
                    {
                        if (checkSelected)
                        {
                            if (currentPSData.IsSelected)
                            {
                                currentObject = programStepCollection.ObjectList.SearchBasedOnKey(currentPSData.ID);
                                if (currentObject != null)
                                {
                                    if (!CheckProgramstepOnDelete(currentObject))
                                    {
                                        return false;
                                    }
                                }
                            }

                        }
                        else
                        {
                            if (!currentPSData.IsSelected)
                            {
                                currentObject = programStepCollection.ObjectList.SearchBasedOnKey(currentPSData.ID);
                                if (currentObject != null)
                                {
                                    if (!CheckProgramstepOnDelete(currentObject))
                                    {
                                        return false;
                                    }
                                }
                            }
                        }
                        if (currentPSData.ChildProgramSteps != null && currentPSData.ChildProgramSteps.Count > 0)
                        {
                            // retVal is only reassigned for steps that have children, so a false
                            // result from a child list ends the whole walk.
                            retVal = CheckProgramstepOnDelete(programStepCollection, currentPSData.ChildProgramSteps, checkSelected);
                        }
                        if (!retVal)
                        {
                            return false;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
            }//Eat the exception            
            return true;
        }

        /// <summary>
        /// To check whether the program step already signed off marked as comission.
        /// </summary>
        /// <param name="psObject">program step.</param>
        /// <returns>true if the step is signed off.</returns>

        protected virtual bool CheckProgramstepOnDelete(IObject psObject)
        {
            try
            {
                if (psObject != null)
                {
                    if (!string.IsNullOrEmpty(((IDREData)psObject.SearchCellsBasedOnKey("comment")).Value))
                    {
                        return false;
                    }
                    if (!string.IsNullOrEmpty(((IDREData)psObject.SearchCellsBasedOnKey("signoff")).Value))
                    {
                        return false;
                    }
                }
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
            }//Eat the exception
            return true;
        }

        /// <summary>
        /// Rules registered in ExtensionRuleList are looked up by their trimmed, upper-cased name,
        /// and calling one always returns null. Any other name is invoked by reflection as a public
        /// instance method, matched without regard to case. Any failure is logged and null is
        /// returned.
        /// </summary>
        public virtual object ExecuteMethod(string methodname, object[] arrParameters)
        {
            try
            {
                Action<object[]> action = null;
                if (ExtensionRuleList.TryGetValue((methodname.Trim().ToUpper()), out action))
                {
                    action(arrParameters);
                }
                else
                {
                    return this.GetType().InvokeMember(methodname, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod, null, this, arrParameters);
                }
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
            }
            return null;
        }

        public virtual void Dispose()
        {
            try
            {
                // Only the reference is dropped; the store itself is not disposed here.
                m_binderDataStore = null;
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
            }//Eat the exception
        }
        #endregion
    }
}
