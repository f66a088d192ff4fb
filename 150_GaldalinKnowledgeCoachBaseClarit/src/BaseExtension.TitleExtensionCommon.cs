/*
 * Implements the binder-side title extension hooks for a Knowledge Coach title. Binding types are
 * mapped to binder collections and keys, audit areas are listed and deleted, and a workpaper's
 * cached program steps are exchanged with callers as XML. Steps are also checked before deletion,
 * methods are dispatched by name, and user customizations are carried into the binder during roll
 * forward. Most data is read from and written to the shared BinderDataStore, scoped by TitleID
 * under the "PRIMARYMAJORCONTAINERLIST" container list. Nearly every method catches its
 * exceptions, writes them to GaldalinTrace and returns a fallback value (empty string, null, true
 * or a partial list), so callers never see the failure.
 */
#region Imports

using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;
using System.Windows.Forms;

using Galdalin.KnowledgeCoach.Interface;
using Galdalin.CommonLibrary.Tracing;
#endregion

namespace Galdalin.KnowledgeCoach.Base.Clarity.Extension
{
    public partial class BaseExtension : IKnowledgeCoachTitleExtension4
    {
        #region Title Extension Common Functionalities
        #region ITitleExtension Start Methods
        /// <summary>
        /// Entry hook that seeds default objects; the only default set here is the financial risk
        /// one, and a failure is only traced so the caller carries on.
        /// </summary>
        public virtual void CreateDefaultObjects()
        {
            try
            {
                this.SetDefaultFinancialRisk();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion

        #region ITitleExtension DataBinding callback start and End

        /// <summary>
        /// Binding callback that adds a container only for service organization bindings; every
        /// other binding type, including unlisted ones, falls through and does nothing.
        /// </summary>
        public virtual void CreateContainerBasedOnDataBindingInfo(string bindingName, IDataBindingInfo dataBindingInfo)
        {
            // FunctionTimer wraps the whole body in a using block, so it is disposed even when the
            // catch below swallows an exception.
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    // specify default binding name for Services Binder
                    switch ((TitleDataBindingType)dataBindingInfo.DataBindingTypeID)
                    {
                        case TitleDataBindingType.ServiceOrganization:
                            // Appends a "SERVICEORGANIZATION" custom container to the binding's
                            // major container list, keyed by the binding key and tagged with the
                            // "ServiceOrgInfoSpecific" name.
                            this.AppendCustomContainer("SERVICEORGANIZATION", dataBindingInfo.MajorContainerList,
                                               dataBindingInfo.DataBindingKey, TitleDataBindingType.ServiceOrganization,
                                               "ServiceOrgInfoSpecific");
                            break;
                        case TitleDataBindingType.AuditArea:
                            break;
                        case TitleDataBindingType.OtherAuditors:
                            break;
                        case TitleDataBindingType.AuditorSpecialist:
                            break;
                        default:
                            break;
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }
        #endregion

        #region Get Object based on DataBindingKey
        /// <summary>
        ///  Generic function to Get the BindingName based on the Object from collection
        /// </summary>
        public virtual string GetBindingNameFromSourceCollection(IDataBindingInfo dataBindingInfo)
        {
            // Stays null for binding types with no source collection, so those types skip the
            // lookup below and return an empty string.
            IObjectCollection objCollection = null;
            try
            {
                // Each collection-backed binding type reads its own collection under
                // "PRIMARYMAJORCONTAINERLIST"; the two auto types need no lookup because the key
                // itself is the binding name.
                switch ((TitleDataBindingType)dataBindingInfo.DataBindingTypeID)
                {
                    case TitleDataBindingType.OtherAuditors:
                        objCollection = BinderDataStore.GetCollection(this.TitleID, "PRIMARYMAJORCONTAINERLIST", "SubsidiariesDocument");
                        break;
                    case TitleDataBindingType.ServiceOrganization:
                        objCollection = BinderDataStore.GetCollection(this.TitleID, "PRIMARYMAJORCONTAINERLIST", "RelianceOnOthers");
                        break;
                    case TitleDataBindingType.AuditArea:
                        objCollection = BinderDataStore.GetCollection(this.TitleID, "PRIMARYMAJORCONTAINERLIST", "OverallAuditAreas");
                        break;
                    case TitleDataBindingType.SingleInstanceAuto:
                        return dataBindingInfo.DataBindingKey;
                    case TitleDataBindingType.MutipleInstanceAuto:
                        return dataBindingInfo.DataBindingKey;
                    default:
                        break;
                }
                //Get the binding value from the datastore based on DataBindingKey
                if (objCollection != null)
                {
                    // The binding key is matched against object keys in the chosen collection; a
                    // key with no matching object yields an empty string.
                    IObject bindingObject = objCollection.ObjectList.SearchBasedOnKey(dataBindingInfo.DataBindingKey);
                    if (bindingObject != null)
                    {
                        // The name comes from the object's data entry cell, so an object without
                        // one also falls back to an empty string.
                        IObjectProperty dataEntryProperty = bindingObject.GetDataEntryCellProperty();
                        if (dataEntryProperty != null)
                        {
                            return dataEntryProperty.Value;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            // Reached for unmapped types, missing objects or cells, and any traced exception, so
            // callers cannot tell these cases apart.
            return string.Empty;
        }
        #endregion
        #region Refresh Risk Assesment methods
        /// <summary>
        /// These key getters return fixed collection and property keys, and they are virtual so a
        /// derived extension can point risk refresh at different collections.
        /// </summary>
        public virtual string GetProgramStepObjectCollectionKey()
        {
            return "ProgramSteps";
        }

        public virtual string GetProgramStepLinkRiskPropertyKey()
        {
            return "Risks";
        }

        public virtual string GetAuditAreaSpecificObjectCollectionKey()
        {
            return "AuditAreaSpecific";
        }

        public virtual string GetUpdatedParagraphObjectCollectionKey()
        {
            return "UpdatedParagraphs";
        }

        public virtual string GetBinderOtherInformationObjectCollectionKey()
        {
            return "OtherInformation";
        }

        public virtual string GetAsserionLevelRiskObjectCollectionKey()
        {
            return "AssertionLevelRisk";
        }

        /// <summary>
        /// Used to identify the objectcollection from workpaper which holds the risk
        /// information Example in Clarity: "FinancialLevelRisks"
        /// </summary>
        /// <returns></returns>
        public virtual string GetObjectCollectionKeyToIdentifyRiskWorkpaper()
        {
            return "FinancialLevelRisks";
        }
        /// <summary>
        /// This methods identifies if the object collection is notifiable to risk pane or not 
        /// Risk pane is notified when FL, AL risk objectcollection changes
        /// </summary>
        /// <param name="sKey"></param>
        /// <returns></returns>
        public virtual bool IsRiskPaneNotificationableObjectCollection(string sKey)
        {
            // Both sides are trimmed and upper-cased, so " financiallevelrisks " matches; sKey
            // must not be null, because Trim is called on it outside any try block and the
            // exception would reach the caller.
            return (sKey.Trim().ToUpper() == "FinancialLevelRisks".Trim().ToUpper() ||
                sKey.Trim().ToUpper() == "AssertionLevelRisk".Trim().ToUpper());
        }
        #endregion
        #region AuditArea Functions

        /// <summary>
        /// Delete the Audit Area from Binder
        /// </summary>
        /// <param name="auditArea"></param>
        public virtual void DeleteAuditArea(IAuditArea auditArea)
        {
            try
            {
                // Audit areas live in the "OverallAuditAreas" collection, which is the same one
                // GetAuditAreaList and GetBindingNameFromSourceCollection read.
                IObjectCollection auditAreaCollection = this.BinderDataStore.GetCollection(this.TitleID, "PRIMARYMAJORCONTAINERLIST",
                    "OverallAuditAreas");
                if (auditAreaCollection != null)
                {
                    IObject auditAreaObject = auditAreaCollection.ObjectList.SearchBasedOnKey(auditArea.Key);
                    if (auditAreaObject != null)
                    {
                        // User-entered audit areas are removed outright, while areas supplied with
                        // the title are only soft-deleted so they stay in the list.
                        if (auditAreaObject.IsUserEntry)
                        {
                            #region Reset Workpaper Data

                            // The "AUDITAREA" container keyed by this area holds the area's
                            // workpaper collections, and each one is reset so no data stays behind
                            // once the area is gone.
                            IObjectContainer containers = this.BinderDataStore.GetContainer("PRIMARYMAJORCONTAINERLIST",
                                this.TitleID, "AUDITAREA", auditAreaObject.Key);
                            IList<IObjectCollection> volatileCollections = containers.ContentListToList();
                            foreach (IObjectCollection volatileCollection in volatileCollections)
                            {
                                volatileCollection.ResetObjectCollection();
                            }

                            #endregion
                            // Removal happens after the reset, because the container lookup above
                            // uses the object's key while it is still present.
                            auditAreaCollection.ObjectList.Remove(auditAreaObject);
                        }
                        else
                        {
                            // GetAuditAreaList skips objects with IsDeleted set, so a soft-deleted
                            // area drops out of every listing built from this collection.
                            auditAreaObject.IsDeleted = true;
                            //Set deleted flag also
                            IObjectProperty deletedProperty = auditAreaObject.SearchCellsBasedOnKey("Index");
                            if (deletedProperty != null)
                            {
                                // The Index cell is set to "-1" as a deletion marker;
                                // GetAuditAreaList parses this cell, so a caller that reads Index
                                // sees -1 for a deleted area.
                                deletedProperty.Value = (-1).ToString();
                            }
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
        /// Uses to Get the  AuditArea list from the Binder
        /// </summary>
        /// <returns></returns>
        public virtual List<IAuditArea> GetAuditAreaList()
        {
            // The list is created before the try block, so a failure returns whatever areas were
            // collected up to that point, or an empty list if the collection itself could not be
            // read.
            List<IAuditArea> auditAreaList = new List<IAuditArea>();
            try
            {
                IObjectCollection auditAreaCollection = BinderDataStore.GetCollection(this.TitleID, "PRIMARYMAJORCONTAINERLIST", "OverallAuditAreas");
                BaseAuditArea auditArea = null;
                int intIndex = 0;
                foreach (IObject auditAreaData in auditAreaCollection.ObjectList)
                {
                    // Soft-deleted areas, marked by DeleteAuditArea, are left out of the result.
                    if (!auditAreaData.IsDeleted)
                    {
                        auditArea = new BaseAuditArea();
                        auditArea.Key = auditAreaData.Key;
                        auditArea.Name = auditAreaData.SearchCellsBasedOnKey("Name").Value;
                        // Index is set only when the cell parses as an integer; for example "3"
                        // gives 3, while "" or "abc" leaves Index at the value BaseAuditArea
                        // starts with.
                        if (int.TryParse(auditAreaData.SearchCellsBasedOnKey("Index").Value, out intIndex))
                        {
                            auditArea.Index = intIndex;
                        }
                        auditAreaList.Add(auditArea);
                    }
                }

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return auditAreaList;
        }

        #endregion

        #region RunTimeUpdate
        /// <summary>
        /// Method building run-time changes to the operation of the binder.
        /// </summary>
        public virtual void BeforeRunRuleOnOpenBinder()
        {
            try
            {
                // Runs the backward-compatibility step before rules are run on opening the binder,
                // and any failure is traced instead of stopping the open.
                SupportBackwardCompatibility();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion
        #region Get Compliance list
        /// <summary>
        /// Returns the major program list that selected by binder user.
        /// </summary>
        /// <returns></returns>
        public virtual string GetMajorProgramList()
        {
            //Intentionally leave as null as this method has been overrided in Clarity title extensions.
            return null;
        }

        public virtual void RefreshRisk(string strXML)
        {
        }

        /// <summary>
        /// Returns the audit area list when the user select the major program in IEBC
        /// </summary>
        /// <param name="strMajorProgramList"></param>
        /// <returns></returns>
        public virtual List<IAuditArea> GetComplianceList(string strMajorProgramList)
        {
            // The major program list is ignored here and every non-deleted audit area is returned;
            // a derived class can narrow this by overriding.
            return GetAuditAreaList();
        }
        #endregion
        #region Recommended Program Steps

        /// <summary>
        /// Applies caller-edited selections back onto the cached program steps of one workpaper
        /// instance.
        /// </summary>
        public virtual void SetProgramStepDetails(string wpInstanceID, string psXML)
        {
            try
            {
                // The workpaper store is looked up by instance ID; only audit program containers
                // carry CachedProgramSteps, so any other workpaper is left unchanged.
                WorkpaperDataStore wpStore = this.BinderDataStore.WorkpaperDataStores[wpInstanceID];
                if (wpStore != null)
                {
                    IObjectContainer wpContainer = wpStore.VolatileContainer;
                    if (wpContainer is IObjectAuditProgramContainer)
                    {
                        IObjectCollection psCollection = ((IObjectAuditProgramContainer)wpContainer).CachedProgramSteps;
                        if (psCollection != null)
                        {
                            XmlDocument xmlPS = new XmlDocument();
                            // psXML must be well-formed; a parse error is traced and no step is
                            // updated. Only "programstep" elements directly under the root are
                            // passed on, and deeper levels are handled by recursion in
                            // UpdateProgramStep.
                            xmlPS.LoadXml(psXML);
                            UpdateProgramStep(psCollection, xmlPS.DocumentElement.SelectNodes("programstep"));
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
        /// Serializes the cached program steps of a workpaper into a "programsteps" XML tree;
        /// SetProgramStepDetails accepts the same root-level "programstep" shape back.
        /// </summary>
        public virtual string GetProgramStepDetails(string wpInstanceID)
        {
            try
            {
                // An unknown instance ID throws here, and the traced exception leads to an empty
                // string.
                IObjectContainer wpContainer = this.BinderDataStore.WorkpaperDataStores[wpInstanceID].VolatileContainer;
                XmlDocument xmlPS = new XmlDocument();
                if (wpContainer != null && wpContainer is IObjectAuditProgramContainer)
                {
                    IObjectCollection psCollection = ((IObjectAuditProgramContainer)wpContainer).CachedProgramSteps;
                    if (psCollection != null)
                    {
                        // The ref overload builds the nested tree, appending a child
                        // "programsteps" element to each step for its children.
                        xmlPS.AppendChild(GetProgramStepDetail(ref xmlPS, psCollection.ObjectList));
                    }
                    // When the container is an audit program container but has no cached steps,
                    // the document stays empty and its OuterXml is an empty string.
                    return xmlPS.OuterXml;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return string.Empty;
        }


        /// <summary>
        /// Returns false only when the sign-off check finds a step that must not be deleted; a
        /// missing workpaper, a non-program container, no cached steps or any exception all return
        /// true.
        /// </summary>
        public virtual bool CheckProgramSteps(string workPaperInstanceID, string checkUncheckedSourcePSList, string rowId)
        {
            try
            {
                XmlDocument xmlPS = new XmlDocument();
                Galdalin.KnowledgeCoach.Interface.WorkpaperDataStore workpaperStore = this.BinderDataStore.WorkpaperDataStores[workPaperInstanceID];
                BaseProgramStepDataList checkUncheckedSourceList = null;
                if (workpaperStore != null)
                {
                    IObjectContainer wpContainer = workpaperStore.VolatileContainer;
                    if (wpContainer != null && wpContainer is IObjectAuditProgramContainer)
                    {
                        IObjectCollection psCollection = ((IObjectAuditProgramContainer)wpContainer).CachedProgramSteps;
                        if (psCollection != null)
                        {
                            // An empty list string leaves checkUncheckedSourceList null, which
                            // sends CheckProgramStepsSignOffOnDelete down its single-row path
                            // using rowId.
                            if (!string.IsNullOrEmpty(checkUncheckedSourcePSList))
                            {
                                xmlPS.LoadXml(checkUncheckedSourcePSList);
                                checkUncheckedSourceList = new BaseProgramStepDataList(null);
                                checkUncheckedSourceList.Deserialize(xmlPS);
                            }
                            // A false result is returned at once, so one protected step blocks the
                            // whole operation.
                            if (!CheckProgramStepsSignOffOnDelete(psCollection, checkUncheckedSourceList, rowId))
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return true;
        }

        /// <summary>
        /// Recursively converts an object list into a "programsteps" element, one serialized step
        /// per object with its children nested inside it.
        /// </summary>
        protected virtual XmlElement GetProgramStepDetail(ref XmlDocument xmlDocument, ObjectList objectList)
        {
            XmlElement retElement = xmlDocument.CreateElement("programsteps");
            try
            {
                foreach (IObject objectData in objectList)
                {
                    // Objects whose conversion returns null are skipped, and so are all of their
                    // children.
                    BaseProgramStepData programData = GetProgramStepDetail(ref xmlDocument, objectData);
                    if (programData != null)
                    {
                        XmlElement elProgramStep = programData.Serialize(ref xmlDocument) as XmlElement;
                        // Recursion on ChildObjectList produces the nested "programsteps" element
                        // that UpdateProgramStep later descends into.
                        elProgramStep.AppendChild(GetProgramStepDetail(ref xmlDocument, objectData.ChildObjectList));
                        retElement.AppendChild(elProgramStep);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return retElement;
        }

        /// <summary>
        /// Builds one step's data object from its cells; any exception is traced and null is
        /// returned, which makes the list overload drop the step.
        /// </summary>
        protected virtual BaseProgramStepData GetProgramStepDetail(ref XmlDocument xmlDocument, IObject objectData)
        {
            try
            {
                BaseProgramStepData programStepData = new BaseProgramStepData(null);
                IObjectProperty objectProperty = null;
                IObjectProperty nameProperty = null;
                IObjectProperty descProperty = null;
                string sDefaultValue = string.Empty;
                // User-entered steps are custom steps, and a custom step is always flagged as
                // modified by the checks below.
                if (objectData.IsUserEntry)
                {
                    programStepData.IsCustomStep = true;
                }
                programStepData.ID = objectData.Key;
                nameProperty = objectData.SearchCellsBasedOnKey("Name");
                if (nameProperty != null)
                {
                    //ProcessFormattedTextAndReplaceRefKeyWords is done to get the Program Step Name
                    //with allowed tags. Use case found where User inserts
                    //a step on the custom non-recommended area of recommended step and save it. When saved program steps
                    //are being reloaded from the binderdata.xml then Program Step Name is not displaying with
                    //allowed tags.
                    programStepData.Name = this.BinderDataStore.ProcessFormattedTextAndReplaceRefKeyWords(nameProperty.Value, nameProperty.MainObjectCollection.Container.TitleID);
                }
                // A null default counts as an empty string, so any non-blank name differs from it.
                sDefaultValue = nameProperty.DefaultValue == null ? string.Empty : nameProperty.DefaultValue;
                if (nameProperty != null)
                {
                    // The name comparison trims and ignores case; for example, a default of
                    // "Confirm balances" and a value of "confirm balances " count as unchanged.
                    if (sDefaultValue.Trim().ToUpper() != nameProperty.Value.Trim().ToUpper() || programStepData.IsCustomStep == true)
                    {
                        programStepData.IsStepModified = true;
                    }
                }
                descProperty = objectData.SearchCellsBasedOnKey("Description");
                if (descProperty != null)
                {
                    //ProcessFormattedTextAndReplaceRefKeyWords is done to get the Program Step Description
                    //with allowed tags. Use case found where User inserts
                    //a step on the custom non-recommended area of recommended step and enter steps and then save it.
                    //When saved program steps are being reloaded from the binderdata.xml then Program Step Description
                    //is not displaying with allowed tags.
                    programStepData.Description = this.BinderDataStore.ProcessFormattedTextAndReplaceRefKeyWords(descProperty.Value, descProperty.MainObjectCollection.Container.TitleID);
                }
                sDefaultValue = descProperty.DefaultValue == null ? string.Empty : descProperty.DefaultValue;
                // By C# precedence this reads (description present and different from its default)
                // or custom step, so a custom step is flagged even without a Description cell.
                if (descProperty != null && !CommonFunctions.CompareText(sDefaultValue, descProperty.Value) || programStepData.IsCustomStep == true)
                {
                    programStepData.IsStepModified = true;
                }
                objectProperty = objectData.SearchCellsBasedOnKey("Assertion");
                if (objectProperty != null)
                {
                    programStepData.Assertion = objectProperty.Value;
                    if (!String.IsNullOrEmpty(programStepData.Assertion))
                    {
                        // Line breaks are removed from the assertion text; carriage returns are
                        // not touched.
                        programStepData.Assertion = programStepData.Assertion.Replace("\n", string.Empty);
                    }
                }
                objectProperty = objectData.SearchCellsBasedOnKey("visible");
                if (objectProperty != null)
                {
                    programStepData.IsSelected = Galdalin.KnowledgeCoach.Interface.CommonFunctions.GetBoolSafely(objectProperty.Value, false);
                }
                // A step is shown as unselected if it is marked deleted itself, whatever its
                // "visible" cell says.
                objectProperty = objectData.SearchCellsBasedOnKey("IsDeleted");
                if (objectProperty != null)
                {
                    if (Galdalin.KnowledgeCoach.Interface.CommonFunctions.GetBoolSafely(objectProperty.Value, false))
                    {
                        programStepData.IsSelected = false;
                    }
                    else if (objectData.ParentObjectList != null && objectData.ParentObjectList.ParentRow != null)
                    {
                        // When the step's own IsDeleted cell exists and is false, its parent row's
                        // IsDeleted flag is checked as well, so children of a deleted step also
                        // come out unselected.
                        objectProperty = objectData.ParentObjectList.ParentRow.SearchCellsBasedOnKey("IsDeleted");
                        if ((objectProperty != null) && Galdalin.KnowledgeCoach.Interface.CommonFunctions.GetBoolSafely(objectProperty.Value, false))
                        {
                            programStepData.IsSelected = false;
                        }
                    }
                }
                objectProperty = objectData.SearchCellsBasedOnKey("IsApplicable");
                if (objectProperty != null)
                {
                    programStepData.IsApplicable = Galdalin.KnowledgeCoach.Interface.CommonFunctions.GetBoolSafely(objectProperty.Value, false);
                }
                return programStepData;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Walks the incoming XML tree and applies each element's "selected" attribute to the
        /// matching cached step.
        /// </summary>
        protected virtual void UpdateProgramStep(IObjectCollection psCollection, XmlNodeList xmlProgramSteps)
        {
            try
            {
                foreach (XmlElement xmlProgramStep in xmlProgramSteps)
                {
                    // Steps are matched by the "id" attribute against keys in the same top-level
                    // object list at every depth, because the recursion below always passes the
                    // same collection.
                    IObject psObject = psCollection.ObjectList.SearchBasedOnKey(xmlProgramStep.GetAttribute("id"));
                    if (psObject != null)
                    {
                        // A missing or unparsable "selected" attribute is treated as false, which
                        // hides the step.
                        psObject.IsVisible = Galdalin.KnowledgeCoach.Interface.CommonFunctions.GetBoolSafely(xmlProgramStep.GetAttribute("selected"), false);
                        if (psObject.IsVisible)
                        {
                            IObjectProperty isDeletedProperty = psObject.SearchCellsBasedOnKey("IsDeleted");
                            if (isDeletedProperty != null)
                            {
                                // Reselecting a step clears its IsDeleted cell, so
                                // GetProgramStepDetail stops forcing it to unselected.
                                isDeletedProperty.Value = bool.FalseString;
                            }
                        }
                        else if (psObject.IsUserEntry)
                        {
                            // An unselected user-entered step is removed from its parent list,
                            // while an unselected title step is only hidden and can be selected
                            // again later.
                            psObject.ParentObjectList.Remove(psObject);
                        }
                    }
                    // Child elements are processed even when the parent id matched nothing.
                    if (xmlProgramStep.SelectSingleNode("programsteps") != null)
                    {
                        UpdateProgramStep(psCollection, xmlProgramStep.SelectSingleNode("programsteps").SelectNodes("programstep"));
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Decides whether steps may be deleted: a non-empty XML list checks each unselected entry,
        /// otherwise the single row named by rowId and all of its descendants are checked.
        /// </summary>
        protected virtual bool CheckProgramStepsSignOffOnDelete(IObjectCollection programStepsCollection, BaseProgramStepDataList checkUncheckedSourcePSList, string rowId)
        {
            try
            {
                // The list path wins when both inputs are given, and rowId is then ignored.
                if (checkUncheckedSourcePSList != null && checkUncheckedSourcePSList.Count > 0)
                {
                    if (!CheckProgramstepOnDelete(programStepsCollection, checkUncheckedSourcePSList, false))
                    {
                        return false;
                    }
                }
                else if (!string.IsNullOrEmpty(rowId))
                {
                    // Neither input given, or a rowId with no matching step, leaves the result at
                    // true.
                    IObject psObject = programStepsCollection.ObjectList.SearchBasedOnKey(rowId);
                    if (psObject != null)
                    {
                        if (!CheckProgramstepOnDelete(psObject))
                        {
                            return false;
                        }
                        if (psObject.ChildObjectList != null && psObject.ChildObjectList.Count > 0)
                        {
                            foreach (IObject childObject in psObject.ChildObjectList)
                            {
                                // Each child is checked by recursing with its Identifier as the
                                // row ID, so the first blocked descendant at any depth returns
                                // false.
                                if (!CheckProgramStepsSignOffOnDelete(programStepsCollection, null, childObject.Identifier))
                                {
                                    return false;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return true;
        }

        /// <summary>
        /// Walks a program step data tree and checks the steps whose selection equals checkSelected
        /// against the workpaper collection; entries whose ID matches no cached step are skipped.
        /// </summary>
        protected virtual bool CheckProgramstepOnDelete(IObjectCollection programStepCollection, BaseProgramStepDataList programStepList, bool checkSelected)
        {
            try
            {
                IObject psObject = null;
                bool childObject = true;
                if (programStepCollection != null && programStepCollection.ObjectList.Count > 0)
                {
                    foreach (IProgramStepData psData in programStepList)
                    {
                        BaseProgramStepData psBaseData = (BaseProgramStepData)psData;
                        // With checkSelected true only selected entries are checked, with false
                        // only unselected ones; CheckProgramStepsSignOffOnDelete passes false, so
                        // the steps being unchecked are the ones validated.
                        if (checkSelected && psBaseData.IsSelected)
                        {
                            psObject = programStepCollection.ObjectList.SearchBasedOnKey(psBaseData.ID);
                            if (psObject != null && !CheckProgramstepOnDelete(psObject))
                            {
                                return false;
                            }
                        }
                        else if (!checkSelected && !psBaseData.IsSelected)
                        {
                            psObject = programStepCollection.ObjectList.SearchBasedOnKey(psBaseData.ID);
                            if (psObject != null && !CheckProgramstepOnDelete(psObject))
                            {
                                return false;
                            }
                        }
                        // Children are checked with the same checkSelected value whether or not
                        // the parent entry was checked.
                        if (psBaseData.ChildProgramSteps != null && psBaseData.ChildProgramSteps.Count > 0)
                        {
                            childObject = this.CheckProgramstepOnDelete(programStepCollection, psBaseData.ChildProgramSteps, checkSelected);
                        }
                        if (!childObject)
                        {
                            return false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return true;
        }

        /// <summary>
        /// A step may be deleted only when both its "comment" and "signoff" cells are empty; a null
        /// object counts as deletable.
        /// </summary>
        protected virtual bool CheckProgramstepOnDelete(IObject psObject)
        {
            try
            {
                if (psObject != null)
                {
                    if (!string.IsNullOrEmpty(psObject.SearchCellsBasedOnKey("comment").Value))
                    {
                        return false;
                    }
                    if (!string.IsNullOrEmpty(psObject.SearchCellsBasedOnKey("signoff").Value))
                    {
                        return false;
                    }
                }

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return true;

        }
        #endregion Recommended Program Steps

        #region ITitleExtension Generic ExecuteMethod
        /// <summary>
        /// Executes the method using reflection
        /// </summary>
        /// <param name="methodname"></param>
        /// <param name="arrParameters"></param>
        /// <returns></returns>
        public virtual object ExecuteMethod(string methodname, object[] arrParameters)
        {
            try
            {
                Action<object[]> actionToBeInvoked = null;
                // Rules registered in ExtensionRuleList take priority over reflection; the name is
                // trimmed and upper-cased to match, so the rule list keys are expected in that
                // form.
                if (this.ExtensionRuleList.TryGetValue(methodname.Trim().ToUpper(), out actionToBeInvoked))
                {
                    // A registered rule is invoked for its side effect only, and the method then
                    // returns null.
                    actionToBeInvoked.Invoke(arrParameters);
                }
                else
                {
                    // Otherwise a public instance method of the runtime type is invoked by name,
                    // ignoring case, and its return value is passed back; an unknown name or
                    // argument mismatch is traced and yields null.
                    return this.GetType().InvokeMember(methodname,
                                                        BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod,
                                                        null, this, arrParameters);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }
        #endregion Generic ExecuteMethod

        #region IDisposable interface

        public virtual void Dispose()
        {
            try
            {
                // Only the binder data store reference is dropped; the store itself is not
                // disposed here.
                this.BinderDataStore = null;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion

        #region Common Clarity Title Extension

        #region Custom Mapping During Roll Forward
        /// <summary>
        /// Roll forward runs these transfers in a fixed order; there is no try block here, so an
        /// exception from any step reaches the caller and skips the steps after it.
        /// </summary>
        public virtual void TransferCustomizationDuringRollforward()
        {
            // Each following call passes a map name, and the named map describes which source and
            // target are used for that transfer.
            this.TransferAuditareaRelevantAssertions();
            //AUD Results and Subresults.
            this.TranferAUDResultToProgramStep("TransferCashResultQuestionProgramstep");
            // Each area has a question map and an answer map, and they are applied in pairs,
            // question first.
            this.TranferAUDResultToProgramStep("TransferCashResultAnswerProgramstep");
            this.TranferAUDResultToProgramStep("TransferInvestResultQuestionProgramstep");
            this.TranferAUDResultToProgramStep("TransferInvestResultAnswerProgramstep");
            this.TranferAUDResultToProgramStep("TransferARResultQuestionProgramstep");
            this.TranferAUDResultToProgramStep("TransferARResultAnswerProgramstep");
            this.TranferAUDResultToProgramStep("TransferInventoryResultQuestionProgramstep");
            this.TranferAUDResultToProgramStep("TransferInventoryResultAnswerProgramstep");
            this.TranferAUDResultToProgramStep("TransferPPResultQuestionProgramstep");
            this.TranferAUDResultToProgramStep("TransferPPResultAnswerProgramstep");
            this.TranferAUDResultToProgramStep("TransferIntangResultQuestionProgramstep");
            this.TranferAUDResultToProgramStep("TransferIntangResultAnswerProgramstep");
            this.TranferAUDResultToProgramStep("TransferPPEResultQuestionProgramstep");
            this.TranferAUDResultToProgramStep("TransferPPEResultAnswerProgramstep");
            this.TranferAUDResultToProgramStep("TransferAPResultQuestionProgramstep");
            this.TranferAUDResultToProgramStep("TransferAPResultAnswerProgramstep");
            this.TranferAUDResultToProgramStep("TransferOLResultQuestionProgramstep");
            this.TranferAUDResultToProgramStep("TransferOLResultAnswerProgramstep");
            this.TranferAUDResultToProgramStep("TransferIncTaxResultQuestionProgramstep");
            this.TranferAUDResultToProgramStep("TransferIncTaxResultAnswerProgramstep");
            this.TranferAUDResultToProgramStep("TransferDEBTResultQuestionProgramstep");
            this.TranferAUDResultToProgramStep("TransferDEBTResultAnswerProgramstep");
            this.TranferAUDResultToProgramStep("TransferEquityResultQuestionProgramstep");
            this.TranferAUDResultToProgramStep("TransferEquityResultAnswerProgramstep");
            this.TranferAUDResultToProgramStep("TransferOthRevResultQuestionProgramstep");
            this.TranferAUDResultToProgramStep("TransferOthRevResultAnswerProgramstep");
            this.TranferAUDResultToProgramStep("TransferStockResultQuestionProgramstep");
            this.TranferAUDResultToProgramStep("TransferStockResultAnswerProgramstep");
            this.TranferAUDInherentAssessmentToRelevantAssertion("TransferInherentRiskAssessment");
            this.TransferMappingtoScoping("TransferMappingToScoping");
            this.TransferAffiliateToOtherAuditor();
        }
        #endregion Custom Mapping During Roll Forward
        #endregion Common Clarity Title Extension Methods

        /// <summary>
        /// Copies the user's earlier scoping choices into the "CtrlConTestWp" cell of matching
        /// objects in the target collection named by the transfer map.
        /// </summary>
        protected virtual void TransferMappingtoScoping(string mapName)
        {
            try
            {
                // The map helper resolves the map name into source and target container and
                // collection names for this binder and title.
                ClarityTransferMap transferMap = m_MapHelper.GetClarityTransferMap(mapName, this.BinderDataStore, this.TitleID);

                // The source is read from persisted user customization data, not from the live
                // binder collections.
                IObjectCollection userCustomizeCollection = this.BinderDataStore.UserCustomizeDataList.GetObjectCollectionFromPersistent("PRIMARYMAJORCONTAINERLIST", transferMap.SourceContainer, TitleID, transferMap.SourceCollection);
                // The target is a live binder collection under the "COMMON" container.
                IObjectCollection targetCollection = this.BinderDataStore.GetCollection("PRIMARYMAJORCONTAINERLIST", TitleID, "COMMON", transferMap.TargetContainer, transferMap.TargetCollection);
                if (userCustomizeCollection != null && userCustomizeCollection.ObjectList != null && userCustomizeCollection.ObjectList.Count > 0)
                {
                    foreach (IObject sourceObject in userCustomizeCollection.ObjectList)
                    {
                        // Target objects are matched by the source object's key, and the cell is
                        // taken before any flags are read.
                        IObjectProperty targetObject = targetCollection.ObjectList.SearchBasedOnKey(sourceObject.Key).SearchCellsBasedOnKey("CtrlConTestWp");
                        string sbTemp = string.Empty;
                        // Each property whose value is "YES" appends its code plus a semicolon;
                        // for example, Revenue and Payroll both "YES" gives "KBA-403;KBA-408;".
                        if (sourceObject.IsPropertyValue("Revenue", "YES"))
                        {
                            sbTemp = sbTemp + "KBA-403" + ";";
                        }
                        if (sourceObject.IsPropertyValue("CostOfSales", "YES"))
                        {
                            sbTemp = sbTemp + "KBA-404" + ";";
                        }
                        if (sourceObject.IsPropertyValue("AccountsPayable", "YES"))
                        {
                            sbTemp = sbTemp + "KBA-407" + ";";
                        }
                        if (sourceObject.IsPropertyValue("Payroll", "YES"))
                        {
                            sbTemp = sbTemp + "KBA-408" + ";";
                        }
                        if (sourceObject.IsPropertyValue("Treasury", "YES"))
                        {
                            sbTemp = sbTemp + "KBA-409" + ";";
                        }
                        if (sourceObject.IsPropertyValue("IncomeTaxes", "YES"))
                        {
                            sbTemp = sbTemp + "KBA-410" + ";";
                        }
                        // When no flag is "YES" the existing cell value is left alone, so this
                        // transfer never clears a value.
                        if (!string.IsNullOrEmpty(sbTemp))
                        {
                            targetObject.Value = sbTemp;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion
    }
}
