/*
 * Supplies the shared base for a Knowledge Coach title extension. Subclasses implement the
 * abstract risk and rollforward members, and this class provides default behaviour built on the
 * IBinderDataStore passed to SetupBinderDataStore, which must run before any method that reads
 * BinderDataStore or TitleID. The program-step methods turn a workpaper's volatile program-step
 * collection into nested XML for a selection window, apply the returned selections back, and check
 * for comments or sign-offs before steps are dropped. ExecuteMethod dispatches by name, first to
 * actions registered in ExtensionRuleList and then by reflection, so any public instance method
 * here can be called by name. The rollforward helpers translate floatie values to value keys and
 * back, and map old property names and ref tags through a map document cached in
 * RollForwardMapXML; most methods trace and swallow exceptions and return a neutral value such as
 * null, an empty string or true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Windows.Forms;
using Galdalin.CommonLibrary.Tracing;


namespace Galdalin.KnowledgeCoach.Interface
{
    /// <summary>
    /// Abstract base that implements both title-extension interfaces. It keeps the binder data
    /// store, the title ID, a name-to-action rule table and a lazily loaded rollforward map, and
    /// every concrete title inherits the virtual defaults below and may override them.
    /// </summary>
    public abstract class ApplicationBaseExtension : IKnowledgeCoachTitleExtension7, IKnowledgeCoachTitleRiskExtension
    {
        /// <summary>
        /// Saves rollforward mapping data and returns value 
        /// befor execution.
        /// </summary>
        protected XDocument RollForwardMapXML;
        #region Risk element
        /// <summary>
        /// None of the abstract risk members in this group is called from inside this class, so
        /// their contracts come from the host that calls them through the interfaces.
        /// </summary>
        public abstract void RefreshRisk(IRiskDetails riskDetails);        
        public abstract string IsRiskLinkedInProgramSteps(string riskID);        
        public abstract bool IsDuplicateRiskName(string riskID , string riskName);
        public abstract IRiskDetails GetRiskDetail(string riskID);
        public abstract void DeleteRisk(string riskID);
        public abstract bool IsDefaultRisk(string riskID);
        public abstract ICollectedRiskDetailList GetCollectedRisk();
        #endregion Risk element

        #region Extension Changes for rolloforward

        /// <summary>
        /// Of the abstract members in this group, only GetProgramStepObjectCollectionKey is used
        /// here: it names the collection in a workpaper's volatile container that every
        /// program-step method reads, so a subclass returning a wrong key makes those methods find
        /// nothing and fall back to their empty or true results.
        /// </summary>
        public abstract void CreateDefaultObjects();
        public abstract string GetProgramStepObjectCollectionKey();
        public abstract string GetProgramStepLinkRiskPropertyKey();
        public abstract string GetAuditAreaSpecificObjectCollectionKey();
        public abstract string GetUpdatedParagraphObjectCollectionKey();
        public abstract string GetBinderOtherInformationObjectCollectionKey();
        public abstract string GetAsserionLevelRiskObjectCollectionKey();
        public abstract string GetObjectCollectionKeyToIdentifyRiskWorkpaper();
        public abstract bool IsRiskPaneNotificationableObjectCollection(string sKey);
        public abstract void DeleteAuditArea(IAuditArea auditArea);
        public abstract void UpdateAuditArea(IAuditArea auditArea);
        public abstract List<IAuditArea> GetAuditAreaList();
        public abstract void BeforeRunRuleOnOpenBinder();

        #endregion Extension Changes for rolloforward

        #region Member Variables

        /// <summary>
        /// Maps rule names to actions for ExecuteMethod. ExecuteMethod looks names up after Trim
        /// and ToUpper, so an entry is only found when its key is stored trimmed and upper-case,
        /// for example "REFRESHTABLE" and not "RefreshTable". The action's own result is not
        /// returned; ExecuteMethod returns null after running it.
        /// </summary>
        protected Dictionary<string, Action<object[]>> m_ExtensionRuleList = new Dictionary<string, Action<object[]>>();

        #endregion

        #region KC INTERFACE & MISCELLANOUS FUNCTIONS

        /// <summary>
        /// Gets the binder data store.
        /// </summary>
        /// <value>The binder data store.</value>
        public IBinderDataStore BinderDataStore
        {
            // Assigned by SetupBinderDataStore. Nearly every method below dereferences it, so when
            // it is unset those methods end in their catch blocks and return their fallback
            // values.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the title ID.
        /// </summary>
        /// <value>The title ID.</value>
        public string TitleID
        {
            // Passed as the title argument to the GetCollection, GetRollforwardMapData and
            // dynamic-list lookups below, so it must identify the same title the binder data store
            // was set up for.
            get;
            set;
        }

        /// <summary>
        /// Gets the extension rule list.
        /// </summary>
        /// <value>The extension rule list.</value>
        public Dictionary<string, Action<object[]>> ExtensionRuleList
        {
            get
            {
                // Returns the same dictionary instance, not a copy, so entries a caller adds here
                // are the ones ExecuteMethod later finds.
                return m_ExtensionRuleList;
            }
        }

        /// <summary>
        /// Setups the binder data store.
        /// </summary>
        /// <param name="titleID">The title ID.</param>
        /// <param name="binderDataStore">The binder data store.</param>
        public virtual void SetupBinderDataStore(string titleID, IBinderDataStore binderDataStore)
        {
            // The FunctionTimer is disposed when the using block ends, after both assignments. An
            // exception here is traced and not rethrown, so the caller cannot tell whether setup
            // succeeded.
            using (FunctionTimer timer = new FunctionTimer())
            {
                try
                {
                    this.BinderDataStore = binderDataStore;
                    this.TitleID = titleID;
                }
                catch (Exception exp)
                {
                    GaldalinTrace.WriteException(exp);
                }
            }
        }     

        /// <summary>
        /// Gets the major program list.
        /// </summary>
        /// <returns>Major Program List</returns>
        public virtual string GetMajorProgramList()
        {
            // Default with no major programs; a title that has them overrides this, and
            // GetComplianceList receives the string this returns.
            return string.Empty;
        }

        /// <summary>
        /// Refreshes the risk.
        /// </summary>
        /// <param name="strXML">The string XML.</param>
        public virtual void RefreshRisk(string strXML)
        {
        }

        /// <summary>
        /// Gets the compliance list.
        /// </summary>
        /// <param name="strMajorProgramList">The string major program list.</param>
        /// <returns>Compliance list</returns>
        public virtual List<IAuditArea> GetComplianceList(string strMajorProgramList)
        {
            // A new empty list is returned on each call, so a caller may add to it without
            // affecting later calls.
            return new List<IAuditArea>();
        }

        #endregion

        #region PROGRAM STEPS

        /// <summary>
        /// Updates the program step details on close of program step window based on the user selections.
        /// </summary>
        /// <param name="wpInstanceID">Instance ID of the workpaper.</param>
        /// <param name="psXML">Formatted program step details XML string.</param>        
        public virtual void SetProgramStepDetails(string wpInstanceID, string psXML)
        {
            ///Updates the program step details with informations about added steps and visibility before saving.
            try
            {
                // Writes the program-step window's result back into the workpaper's live data. The
                // key comes from the subclass, and the workpaper is found in BinderDataStore by
                // instance ID; a missing workpaper, container or collection makes the method do
                // nothing.
                string sPsCollectionKey = this.GetProgramStepObjectCollectionKey();
                WorkpaperDataStore wpDataStore = this.BinderDataStore.WorkpaperDataStores[wpInstanceID];
                if (wpDataStore != null)
                {
                    IObjectContainer volatileContainer = wpDataStore.VolatileContainer;

                    if (volatileContainer != null)
                    {
                        IObjectCollection psCollection = volatileContainer.GetContent(sPsCollectionKey);

                        if (psCollection != null)
                        {
                            // psXML must be well-formed; a parse error is caught below and leaves
                            // every step unchanged. Only the programstep children of the root are
                            // passed on, and UpdateProgramStep itself walks any nested
                            // programsteps levels.
                            XmlDocument xmlDocument = new XmlDocument();
                            xmlDocument.LoadXml(psXML);
                            UpdateProgramStep(psCollection, xmlDocument.DocumentElement.SelectNodes("programstep"));
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
                        
        }
        /// <summary>
        /// Gets the program step details on opening program steps window based on the workpaper instance id
        /// </summary>
        /// <param name="wpInstanceID">Instance ID of the workpaper.</param>
        /// <returns>Xml formatted program step details.</returns>
        public virtual string GetProgramStepDetails(string wpInstanceID)
        {
            try
            {
                // Builds the XML the program-step window opens with. Unlike SetProgramStepDetails,
                // the workpaper lookup result is dereferenced directly, so an unknown instance ID
                // ends in the catch and returns an empty string.
                IObjectContainer volatileContainer = this.BinderDataStore.WorkpaperDataStores[wpInstanceID].VolatileContainer;
                XmlDocument xmlDocument= new XmlDocument();

                string psCollectionKey = this.GetProgramStepObjectCollectionKey();
                if (volatileContainer != null)
                {
                    IObjectCollection psCollection = volatileContainer.GetContent(psCollectionKey);
                    if (psCollection != null)
                    {
                        // GetProgramStepDetail builds the root programsteps element recursively
                        // over the whole step tree; it is appended as the document's root, so the
                        // output has the shape <programsteps> with one serialized element per
                        // step, each holding its own nested programsteps element.
                        xmlDocument.AppendChild(GetProgramStepDetail(ref xmlDocument, psCollection.ObjectList));
                    }
                    // When the container exists but the collection does not, the document has no
                    // root and OuterXml is an empty string, the same result as the failure path
                    // below.
                    return xmlDocument.OuterXml;
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
            // Reached when the container is null or an exception was traced.
            return string.Empty;
        }

       /// <summary>
        /// Check whether the program step has sing off and user comment or not.
        /// </summary>
        /// <param name="workPaperInstanceID">Instance Id of the workpaper having program steps.</param>
        /// <param name="checkUncheckedSourcePSList">The check unchecked source ps list.</param>
        /// <param name="rowId">The row id.</param>
        /// <returns>
        /// Can have user comments or sign off - yes/no.
        /// </returns>
        public virtual bool CheckProgramSteps(string workPaperInstanceID, string checkUncheckedSourcePSList, string rowId)
        {
            try
            {
                // Answers whether steps may be dropped: it returns false only when a step about to
                // be unchecked or deleted still has a comment or a sign-off. Every failure path,
                // including a missing workpaper or bad XML, returns true.
                XmlDocument XmlDoc = new XmlDocument();

                // get program steps collection
                WorkpaperDataStore WorkpaperDataStore = this.BinderDataStore.WorkpaperDataStores[workPaperInstanceID];

                BaseProgramStepDataList checkUncheckedSourcePSCollection = null;

                string PsCollectionKey = this.GetProgramStepObjectCollectionKey();

                if (WorkpaperDataStore != null)
                {
                    IObjectContainer VolatileContainer = WorkpaperDataStore.VolatileContainer;

                    if (VolatileContainer != null)
                    {
                        IObjectCollection programStepsCollection = VolatileContainer.GetContent(PsCollectionKey);
                        if (programStepsCollection != null)
                        {
                            // When a selection list is supplied it is deserialized into a
                            // BaseProgramStepDataList and takes priority over rowId inside
                            // CheckProgramStepsSignOffOnDelete; with an empty list string, only
                            // rowId is checked.
                            if (!string.IsNullOrEmpty(checkUncheckedSourcePSList))
                            {
                                XmlDoc.LoadXml(checkUncheckedSourcePSList);
                                checkUncheckedSourcePSCollection = new BaseProgramStepDataList(null);
                                checkUncheckedSourcePSCollection.Deserialize(XmlDoc);
                            }

                            // An early false return stops the check at the first blocking step;
                            // any other outcome reaches the final true.
                            if (!CheckProgramStepsSignOffOnDelete(programStepsCollection, checkUncheckedSourcePSCollection, rowId)) return false;
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }

            // Also reached after an exception, so a failed check lets the deletion proceed.
            return true;
        }

       
        /// <summary>
        /// Gets the program step detail.
        /// </summary>
        /// <param name="xmlDocument">The XML document.</param>
        /// <param name="objectList">The object list.</param>
        /// <returns>XmlElement which generates the programsteps.</returns>
        protected virtual XmlElement GetProgramStepDetail(ref XmlDocument xmlDocument, ObjectList objectList)
        {
            // Serializes one level of steps and recurses through each step's ChildObjectList, so a
            // tree of depth n produces n nested programsteps elements. The root element is created
            // first so a partial tree is still returned if an exception stops the loop.
            XmlElement mainelem = xmlDocument.CreateElement("programsteps");
            try
            {
                foreach (IObject objectData in objectList)
                {
                    //Generate the individual program step xml node
                    BaseProgramStepData programStep = GetProgramStepDetail(ref xmlDocument, objectData);

                    if (programStep != null)
                    {
                        // The step is serialized into the shared document, and its children's
                        // programsteps element is appended inside it before the step element is
                        // added to the parent, which gives the nesting UpdateProgramStep reads
                        // back.
                        XmlElement elem = programStep.Serialize(ref xmlDocument) as XmlElement;
                        //Append the child program step details to the current individual program step note.
                        elem.AppendChild(GetProgramStepDetail(ref xmlDocument, objectData.ChildObjectList));
                        mainelem.AppendChild(elem);
                    }
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
            // An object whose conversion returned null is skipped, along with its whole subtree.
            return mainelem;
        }

        /// <summary>
        /// Gets the program step detail.
        /// </summary>
        /// <param name="xmlDocument">The XML document.</param>
        /// <param name="objectData">The object data.</param>
        /// <returns>Formatted program step details.</returns>
        protected virtual BaseProgramStepData GetProgramStepDetail(ref XmlDocument xmlDocument, IObject objectData)
        {
            try
            {
                // Maps one object row to a BaseProgramStepData, reading cells by key in a fixed
                // order: Name, Description, Assertion, visible, IsDeleted, IsApplicable and TMA.
                // The order matters because the IsDeleted check runs after visible and can
                // override IsSelected to false.
                BaseProgramStepData programStep = new BaseProgramStepData(null);

                IObjectProperty property = null;

                IObjectProperty propName = null;

                IObjectProperty propDescription = null;

                string defaultValue = string.Empty;

                //State.inserted means it is user entry added program step
                if (objectData.IsUserEntry)
                {
                    // IsCustomStep is set before the Name and Description comparisons because a
                    // custom step is always marked modified, whatever its text.
                    programStep.IsCustomStep = true;
                }

                //id attribute
                programStep.ID = objectData.Key;

                //Name
                propName = objectData.SearchCellsBasedOnKey("Name");
                if (propName != null)
                {
                    // Name and Description are passed through
                    // ProcessFormattedTextAndReplaceRefKeyWords with the title of the cell's own
                    // container, so the window shows the processed text, while the modified checks
                    // below compare the raw Value.
                    programStep.Name = this.BinderDataStore.ProcessFormattedTextAndReplaceRefKeyWords(propName.Value, propName.MainObjectCollection.Container.TitleID);

                }

                // A missing default counts as empty, so any non-blank Name on a step without a
                // default marks it modified.
                defaultValue = (propName == null || propName.DefaultValue == null) ? string.Empty : propName.DefaultValue;

                if (propName != null)
                {
                    // The Name comparison trims and upper-cases both sides: with default "Review"
                    // and value " review ", both become "REVIEW" and the step is not marked
                    // modified.
                    if ((defaultValue.Trim().ToUpper() != propName.Value.Trim().ToUpper()) || (programStep.IsCustomStep))
                    {
                        programStep.IsStepModified = true;
                    }
                }

                //Description
                propDescription = objectData.SearchCellsBasedOnKey("Description");
                if (propDescription != null)
                {
                    programStep.Description = this.BinderDataStore.ProcessFormattedTextAndReplaceRefKeyWords(propDescription.Value, propDescription.MainObjectCollection.Container.TitleID);

                }

                // Description uses CommonFunctions.CompareText instead of the trim-and-upper
                // comparison used for Name; either check alone can set IsStepModified, and neither
                // clears it.
                defaultValue = (propDescription == null || propDescription.DefaultValue == null) ? string.Empty : propDescription.DefaultValue;

                if ((propDescription != null))
                {
                    if ((!CommonFunctions.CompareText(defaultValue, propDescription.Value)) || (programStep.IsCustomStep))
                    {
                        programStep.IsStepModified = true;

                    }
                }

                //Assertion
                property = objectData.SearchCellsBasedOnKey("Assertion");
                if (property != null)
                {
                    // Assertion is copied raw and then stripped of line feeds, so "AB\nC" is sent
                    // to the window as "ABC".
                    programStep.Assertion = property.Value;

                    //KC_NL_NY
                    if (!string.IsNullOrEmpty(programStep.Assertion))
                    {
                        programStep.Assertion = programStep.Assertion.Replace("\n", string.Empty);

                    }

                }

                //Visible property
                property = objectData.SearchCellsBasedOnKey("visible");
                if (property != null)
                {
                    // GetBoolSafely with a false fallback means a missing or unparsable visible
                    // value leaves the step unselected.
                    programStep.IsSelected = CommonFunctions.GetBoolSafely(property.Value, false);
                }

                //IsDeleted property
                property = objectData.SearchCellsBasedOnKey("IsDeleted");
                if (property != null)
                {
                    // A row flagged IsDeleted is never shown as selected, even when visible is
                    // true. If the row itself is not deleted, only its immediate parent row is
                    // checked, so a deleted parent also forces the child unselected, but
                    // grandparents are not consulted.
                    if (CommonFunctions.GetBoolSafely(property.Value, false))
                    {
                        programStep.IsSelected = false;
                    }
                    else//Check parent row deleted or not 
                    {
                        if ((objectData.ParentObjectList != null) && (objectData.ParentObjectList.ParentRow != null))
                        {
                            property = objectData.ParentObjectList.ParentRow.SearchCellsBasedOnKey("IsDeleted");
                            if ((property != null) && (CommonFunctions.GetBoolSafely(property.Value, false)))
                            {
                                programStep.IsSelected = false;
                            }
                        }
                    }
                }

                //IsApplicable

                property = objectData.SearchCellsBasedOnKey("IsApplicable");

                if (property != null)
                {
                    // Unparsable IsApplicable values read as false.
                    programStep.IsApplicable = CommonFunctions.GetBoolSafely(property.Value, false);
                }

                //TMA (print flag)
                property = objectData.SearchCellsBasedOnKey("TMA");
                if (property != null)
                {
                    programStep.TMA = property.Value;                
                }
                // TMA is copied as the raw string without parsing.
                return programStep;
            }

            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
            // Returned after any exception, which makes the list builder skip this row and its
            // subtree.
            return null;
        }

        /// <summary>
        /// Updates the program step.
        /// </summary>
        /// <param name="psCollection">The ps collection.</param>
        /// <param name="xmlProgramSteps">The XML program steps.</param>
        protected virtual void UpdateProgramStep(IObjectCollection psCollection, XmlNodeList xmlProgramSteps)
        {
            try
            {
                foreach (XmlElement xmlProgramStep in xmlProgramSteps)
                {
                    // Each programstep element is matched to a row by its id attribute. An id with
                    // no row gives null, which MarkProgramStepVisible ignores, so unknown ids are
                    // skipped without error.
                    IObject objectData = psCollection.ObjectList.SearchBasedOnKey(xmlProgramStep.GetAttribute("id"));
                    // The selected attribute becomes the row's visibility; a missing or unparsable
                    // attribute counts as false and hides the step.
                    MarkProgramStepVisible(CommonFunctions.GetBoolSafely(xmlProgramStep.GetAttribute("selected"), false), objectData);

                    // Nested steps are searched in the same flat psCollection by id, so children
                    // are found as long as SearchBasedOnKey covers them; the recursion follows the
                    // XML depth.
                    if (xmlProgramStep.SelectSingleNode("programsteps") != null)
                        UpdateProgramStep(psCollection, xmlProgramStep.SelectSingleNode("programsteps").SelectNodes("programstep"));
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
        }

        /// <summary>
        /// Checks the program steps sign off on delete.
        /// </summary>
        /// <param name="programStepsCollection">The program steps collection.</param>
        /// <param name="checkUncheckedSourcePSList">The check unchecked source program step list.</param>
        /// <param name="rowId">The row id.</param>
        /// <returns>Signd Off Exists or Not</returns>
        protected virtual bool CheckProgramStepsSignOffOnDelete(IObjectCollection programStepsCollection, BaseProgramStepDataList checkUncheckedSourcePSList, string rowId)
        {
            try
            {
                // Two modes: with a non-empty selection list, only the steps it marks unselected
                // are checked, and rowId is ignored; otherwise the row with key rowId and all its
                // descendants are checked. With neither, the method returns true.
                if ((checkUncheckedSourcePSList != null) && (checkUncheckedSourcePSList.Count > 0))
                {
                    if (!CheckProgramstepOnDelete(programStepsCollection, checkUncheckedSourcePSList, false))
                    {
                        return false;
                    }
                }
                else if (!string.IsNullOrEmpty(rowId))
                {
                    //Check out current row on delete
                    IObject programStep = programStepsCollection.ObjectList.SearchBasedOnKey(rowId);

                    // A rowId that matches no row passes the check.
                    if (programStep != null)
                    {
                        if (!CheckProgramstepOnDelete(programStep))
                        {
                            return false;
                        }
                        else
                        {
                            // The row itself is checked before its children, and the first
                            // blocking descendant returns false at once.
                            if ((programStep.ChildObjectList != null) && (programStep.ChildObjectList.Count > 0))
                            {
                                foreach (IObject childRow in programStep.ChildObjectList)
                                {
                                    // Children are passed back in by their Identifier and looked
                                    // up again with SearchBasedOnKey, so this recursion relies on
                                    // a child's Identifier also being a key its collection can
                                    // find.
                                    if (!CheckProgramStepsSignOffOnDelete(programStepsCollection, null, childRow.Identifier))
                                        return false;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }

            // Also reached after an exception, so errors never block a deletion.
            return true;
        }

        /// <summary>
        /// Checks the user by entered programsteps and unchecked programsteps are havingsign of,comments of not,Going to used for program step selection
        /// </summary>
        /// <param name="programStepCollection">The program step collection.</param>
        /// <param name="programStepList">The program step list.</param>
        /// <param name="checkSelected">if set to <c>true</c> [check selected].</param>
        /// <returns>Yes/no.</returns>
        protected virtual bool CheckProgramstepOnDelete(IObjectCollection programStepCollection, BaseProgramStepDataList programStepList, bool checkSelected)
        {
            try
            {
                IObject objectData = null;

                bool checkProgramStepResult = true;

                // An empty or null collection skips the whole walk and returns true.
                if ((programStepCollection != null) && (programStepCollection.ObjectList.Count > 0))
                {
                    // checkSelected picks which steps are inspected: true inspects the steps
                    // marked selected, false the ones marked unselected.
                    // CheckProgramStepsSignOffOnDelete always passes false, meaning steps the user
                    // just unchecked. Steps whose ID has no row are skipped.
                    foreach (BaseProgramStepData programStep in programStepList)
                    {
                        if (checkSelected && programStep.IsSelected)
                        {
                            objectData = programStepCollection.ObjectList.SearchBasedOnKey(programStep.ID);
                            if ((objectData != null) && !CheckProgramstepOnDelete(objectData))
                            {
                                return false;
                            }
                        }
                        else if (!checkSelected && !programStep.IsSelected)
                        {
                            objectData = programStepCollection.ObjectList.SearchBasedOnKey(programStep.ID);
                            if ((objectData != null) && !CheckProgramstepOnDelete(objectData))
                            {
                                return false;
                            }
                        }

                        // Child steps in the list are checked recursively with the same mode,
                        // whether or not the parent was inspected.
                        if ((programStep.ChildProgramSteps != null) && (programStep.ChildProgramSteps.Count > 0))
                        {
                            checkProgramStepResult = CheckProgramstepOnDelete(programStepCollection, programStep.ChildProgramSteps, checkSelected);
                        }

                        // checkProgramStepResult keeps the last recursion's value across loop
                        // turns, and a false from a child list stops the walk.
                        if (!checkProgramStepResult)
                        {
                            return false;
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
            return true;
        }

        /// <summary>
        /// Checks the user by entered programsteps and unchecked programsteps are havingsign of,comments of not,Going to used for row deletion
        /// </summary>
        /// <param name="psObject">The package specific object.</param>
        /// <returns>Yes/no</returns>
        protected virtual bool CheckProgramstepOnDelete(IObject psObject)
        {
            try
            {
                // A null object passes. Any non-empty comment or signoff cell value blocks the
                // deletion; comment is checked first, and either alone is enough.
                if (psObject != null)
                {
                    //Comment
                    if (!string.IsNullOrEmpty(psObject.SearchCellsBasedOnKey("comment").Value))
                    {
                        return false;
                    }

                    //Signoff
                    if (!string.IsNullOrEmpty(psObject.SearchCellsBasedOnKey("signoff").Value))
                    {
                        return false;
                    }
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }

            return true;
        }
        #endregion

        #region EXTENSION METHODS

        public virtual object ExecuteMethod(string methodname, params object[] arrParameters)
        {
            try
            {
                Action<object[]> action;
                // Registered actions win over reflection. The name is trimmed and upper-cased only
                // for this lookup: " refreshrisk" becomes "REFRESHRISK" here, while reflection
                // below receives the name as given.
                if (ExtensionRuleList.TryGetValue(methodname.Trim().ToUpper(), out action))
                {
                    // The action receives the parameter array as passed and ExecuteMethod returns
                    // null, so registered rules cannot return a value to the caller.
                    action(arrParameters);
                    return null;
                }

                // Falls back to calling a public instance method of the runtime type by name with
                // IgnoreCase, so "getmajorprogramlist" reaches GetMajorProgramList. The default
                // binder matches overloads against the argument array, and a missing method or
                // argument mismatch throws into the catch below.
                return GetType().InvokeMember(methodname,
                                       System.Reflection.BindingFlags.IgnoreCase |
                                       System.Reflection.BindingFlags.Instance |
                                       System.Reflection.BindingFlags.Public |
                                       System.Reflection.BindingFlags.InvokeMethod,
                                       null, this, arrParameters);
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                // Besides tracing, a failure shows a message box on the calling thread, and the
                // call then returns null like a successful void call.
                MessageBox.Show("EXECUTE METHOD : " + e.Message);
            }

            return null;
        }

        #region Roll Forward

        /// <summary>
        /// Transfers the customization during roll forward.
        /// </summary>
        public virtual void TransferCustomizationDuringRollforward()
        {

        }

        /// <summary>
        /// Fills the required customization after create workpaper.
        /// </summary>
        /// <param name="wpDataStore">The wp data store.</param>
        public virtual void FillRequiredCustomizationAfterCreateWorkpaper(WorkpaperDataStore wpDataStore)
        {

        }

        /// <summary>
        /// Determines whether [is reset answer] [the specified object property].
        /// </summary>
        /// <param name="objectProperty">The object property.</param>
        /// <returns>
        /// 	<c>true</c> if [is reset answer] [the specified object property]; otherwise, <c>false</c>.
        /// </returns>
        public virtual bool IsResetAnswer(IObjectProperty objectProperty)
        {
            // Returns false, meaning do not reset, only when the property's parent row has a hide
            // condition with exactly one term whose left side is an object property that is at its
            // default (by key or by value) or lives in the TEMPORARYVARIABLES collection. Every
            // other case, including a null property or a row without a hide condition, returns
            // true.
            if ((objectProperty != null) && (objectProperty.ParentPropertyList != null) && (objectProperty.ParentPropertyList.ParentRow != null) &&
                (objectProperty != null) && (!string.IsNullOrEmpty(objectProperty.ParentPropertyList.ParentRow.HideCondition)) &&
                (objectProperty.ParentPropertyList.ParentRow.FirstHideConditionLHS != null) &&
                (objectProperty.ParentPropertyList.ParentRow.FirstHideConditionLHS is IObjectProperty) &&
                (objectProperty.ParentPropertyList.ParentRow.NumberOfConditionCountInHideCondition == 1))
            {
                IObjectProperty tempHideConditionLHSCell = (objectProperty.ParentPropertyList.ParentRow.FirstHideConditionLHS) as IObjectProperty;

                // Properties whose default is given as a key are compared by ValueKey against
                // DefaultValueKey; the others are compared by Value against DefaultValue. Only the
                // first default slot is considered here, unlike CompareDefaultValue.
                if (tempHideConditionLHSCell.IsDefaultValueSpecifiedAsKey)
                {
                    if (tempHideConditionLHSCell.ValueKey.IsStringEqual(tempHideConditionLHSCell.DefaultValueKey))
                    {
                        return false;
                    }
                }
                else if (tempHideConditionLHSCell.Value.IsStringEqual(tempHideConditionLHSCell.DefaultValue))
                {
                    return false;
                }

                // This check runs only after the default comparisons did not return, so a
                // non-default temporary variable also yields false.
                if (tempHideConditionLHSCell.MainObjectCollection.Key.IsStringEqual("TEMPORARYVARIABLES"))
                {
                    return false;
                } 
            }

            return true;
        }

        public virtual void SetValueKeyForDynamicPropertyFromOldBinder(IWorkpaperInfo wpInfo, IObjectProperty customizedProperty)
        {
            try
            {
                // Converts an old binder's display value into value keys. Value is split on the
                // floatie separator, and each text becomes a key either from the live dynamic list
                // or from GetValueKey. The keys are joined with the same separator and written to
                // ValueKey.
                string[] multiSelectArray = customizedProperty.Value.Split(Constants.FloatieSeparator);
                string strResultValueKeys = string.Empty;

                XAttribute dynamicKeyInfoXML = customizedProperty.FloatieMapInfoForOldTitle.Attribute("dynamickeyinfo");

                XAttribute paramDynamicListCustomContent = null;
                XAttribute paramCustomValueProperty = null;
                XAttribute paramCustomValuekeyProperty = null;

                IObjectCollection customContent = null;

                XElement dynamicListInfoList = null;

                if (dynamicKeyInfoXML != null)
                {
                    // The property's dynamickeyinfo attribute names an entry in the title's map
                    // file. That entry supplies the value-to-key elements used by GetValueKey and
                    // the names of a custom collection and of its value and key properties.
                    dynamicListInfoList = this.BinderDataStore.UserCustomizeDataList.GetDynamicListInfoFromMapFile(this.TitleID,
                                                                                                                    dynamicKeyInfoXML.Value);
                    if (dynamicListInfoList != null)
                    {
                        paramDynamicListCustomContent = dynamicListInfoList.Attribute("customcollectionkey");
                        paramCustomValueProperty = dynamicListInfoList.Attribute("customvaluepropertyname");
                        paramCustomValuekeyProperty = dynamicListInfoList.Attribute("customkeypropertyname");

                        customContent = null;

                        if ((paramDynamicListCustomContent != null) && (paramCustomValuekeyProperty != null) && (paramCustomValueProperty != null))
                        {
                            // Takes the first user-customize container whose ContentList holds the
                            // collection key trimmed and upper-cased. TryGetValue resets
                            // customContent to null on each miss, so it stays null when no
                            // container has the collection.
                            foreach (IObjectContainer objectContainer in this.BinderDataStore.UserCustomizeDataList)
                            {
                                if (objectContainer.ContentList.TryGetValue(paramDynamicListCustomContent.Value.Trim().ToUpper(),out customContent))
                                        break;
                            }
                        }
                    }
                }

                string resultValueKey = string.Empty;

                // With a dynamic list key, each text is first matched by Text against the cached
                // floatie options for this workpaper; without one, every text goes straight to
                // GetValueKey.
                if (!string.IsNullOrEmpty(customizedProperty.DynamicListKey))
                {

                    IDREData drePropertyReferenceData = this.BinderDataStore.DataReferenceEngine.GetCachedDREData(customizedProperty.DynamicListKey,
                                                                                                                    wpInfo);
                    if (drePropertyReferenceData != null)
                    {
                        OptionDataList floatieList = CommonFunctions.GetFloatieList(drePropertyReferenceData);

                        foreach (string value in multiSelectArray)
                        {
                            //Check any matching value exists in dynamiclist, if exists retain it
                            OptionData selectedOption = floatieList.FirstOrDefault(pred => pred.Text.IsStringEqual(value));

                            // A matching option contributes its TextKey. For texts "A" and "B"
                            // where only "A" matches an option with key K1 and GetValueKey finds
                            // nothing for "B", the buffer becomes K1, separator, empty, separator.
                            if (selectedOption != null)
                            {
                                //dynamiclist property value & valuekey
                                strResultValueKeys = strResultValueKeys + selectedOption.TextKey + Constants.FloatieSeparator;
                            }
                            else
                            {
                                // Unmatched texts fall back to the map file and the custom
                                // collection; GetValueKey returns an empty string when neither
                                // knows the text, and the empty key is still followed by a
                                // separator.
                                resultValueKey = this.GetValueKey(customizedProperty, value, dynamicListInfoList, wpInfo, customContent,
                                                                paramCustomValueProperty != null ? paramCustomValueProperty.Value : string.Empty,
                                                                paramCustomValuekeyProperty != null ? paramCustomValuekeyProperty.Value : string.Empty);
                                strResultValueKeys = strResultValueKeys + resultValueKey + Constants.FloatieSeparator;
                            }
                        }
                    }
                }
                else
                {
                    // Without a dynamic list key, every text is resolved through GetValueKey.
                    foreach (string value in multiSelectArray)
                    {
                        //If Floatie value itself modified manually check in custom collection.
                        resultValueKey = this.GetValueKey(customizedProperty, value, dynamicListInfoList, wpInfo, customContent,
                                                        paramCustomValueProperty != null ? paramCustomValueProperty.Value : string.Empty,
                                                        paramCustomValuekeyProperty != null ? paramCustomValuekeyProperty.Value : string.Empty);
                        strResultValueKeys = strResultValueKeys + resultValueKey + Constants.FloatieSeparator;

                    }
                }
                // TrimEnd removes every trailing separator, not just one, so the example buffer
                // above ends as just K1 and trailing empty keys disappear; empty keys in the
                // middle keep their separators.
                customizedProperty.ValueKey = strResultValueKeys.EndsWith(Constants.FloatieSeparator.ToString()) ? strResultValueKeys.TrimEnd(Constants.FloatieSeparator) : strResultValueKeys;

                // When a single text resolved to nothing, ValueKey is empty and
                // NeedValueKeyReplacementForDefaultValue is raised. A multi-value property whose
                // keys all come out empty does not raise it.
                if (multiSelectArray.Length == 1 && customizedProperty.ValueKey == string.Empty)
                {
                    customizedProperty.NeedValueKeyReplacementForDefaultValue = true;
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
        }

        /// <summary>
        /// Gets the value key.
        /// </summary>
        /// <param name="customizedProperty">The customized property.</param>
        /// <param name="value">The value.</param>
        /// <param name="dynamicListInfoList">The dynamic list info list.</param>
        /// <param name="wpInfo">The wp info.</param>
        /// <param name="customCollection">The custom collection.</param>
        /// <param name="customCollectionValuePropertyName">Name of the custom collection value property.</param>
        /// <param name="customCollectionKeyPropertyName">Name of the custom collection key property.</param>
        /// <returns>Value Key.</returns>
        protected virtual string GetValueKey(IObjectProperty customizedProperty, string value, XElement dynamicListInfoList, IWorkpaperInfo wpInfo,
            IObjectCollection customCollection, string customCollectionValuePropertyName, string customCollectionKeyPropertyName)
        {
            string strValueKey = string.Empty;

            try
            {
                XElement dynamickeyinfoxml = null;
                IEnumerable<XElement> matchedXMLList = null;
                // Looks for the text among the map entry's child elements by their value
                // attribute. dynamicListInfoList must be non-null: a null one, or a child lacking
                // the value attribute, ends in the catch and yields an empty key without trying
                // the custom collection.
                matchedXMLList = dynamicListInfoList.Elements().Where(pred => pred.Attribute("value").Value.IsStringEqual(value));
                // With several elements for the same text, the one whose databindingkey equals the
                // workpaper's data binding key wins, and otherwise the first in document order.
                // For two "Yes" elements bound to keys X and Y and a workpaper bound to Y, the
                // second is used.
                if (matchedXMLList.Count() > 1)
                {
                    foreach (XElement lxml in matchedXMLList)
                    {
                        if ((lxml.Attribute("databindingkey") != null) && (lxml.Attribute("databindingkey").Value.IsStringEqual(wpInfo.DataBindingInfo.DataBindingKey)))
                        {
                            dynamickeyinfoxml = lxml;
                            break;
                        }
                    }
                    if (dynamickeyinfoxml == null)
                        dynamickeyinfoxml = matchedXMLList.FirstOrDefault();
                }
                else if (matchedXMLList.Count() == 1)
                    dynamickeyinfoxml = matchedXMLList.FirstOrDefault();

                if (dynamickeyinfoxml != null)
                {
                    // The chosen element's key attribute is the result.
                    strValueKey = dynamickeyinfoxml.Attribute("key").Value;
                }
                else
                {
                    string strCustomActionTime = string.Empty;

                    // Otherwise the first custom-collection row whose value property equals the
                    // text supplies its key property. A matching row without that key property
                    // stops the search with no key.
                    if (customCollection != null)
                    {
                        foreach (IObject customActionData in customCollection.ObjectList)
                        {
                            if (customActionData.SearchCellsBasedOnKey(customCollectionValuePropertyName).Value.IsStringEqual(value))
                            {
                                IObjectProperty customActionTimeProperty = customActionData.SearchCellsBasedOnKey(customCollectionKeyPropertyName);
                                if (customActionTimeProperty == null)
                                    break;
                                strCustomActionTime = customActionTimeProperty.Value;
                                break;
                            }
                        }
                    }

                    if (!string.IsNullOrEmpty(strCustomActionTime))
                    {
                        strValueKey = strCustomActionTime;
                    }
                    else
                    {
                        //Handling new added value , which don't see in custom collection
                        OptionData selectedOption = customizedProperty.CustomDataList.FirstOrDefault(pred => pred.Text.IsStringEqual(value));

                        if (selectedOption != null)
                        {
                            // Last resort: an option in the property's own CustomDataList with the
                            // same text supplies its Text, not its TextKey, as the key. So a
                            // user-added value maps to itself, and ReplaceDynamicPropertyValue
                            // later finds it again by TextKey only if that option's TextKey equals
                            // its Text.
                            strValueKey = selectedOption.Text;
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }

            return strValueKey;
        }

        /// <summary>
        /// Replaces the dynamic property value in binder upgrade scenario before rollforward assessments.
        /// </summary>
        /// <param name="wpInfo">The wp info.</param>
        /// <param name="customizedProperty">The customized property.</param>
        public virtual void ReplaceDynamicPropertyValue(IWorkpaperInfo wpInfo, IObjectProperty customizedProperty)
        {
            try
            {
                // Inverse of SetValueKeyForDynamicPropertyFromOldBinder: it rebuilds the display
                // Value from ValueKey. It acts only when both a dynamic list key and a value key
                // are present and the cached list for this workpaper exists.
                if (!string.IsNullOrEmpty(customizedProperty.DynamicListKey) && !string.IsNullOrEmpty(customizedProperty.ValueKey))
                {
                    IDREData drePropertyReferenceData = this.BinderDataStore.DataReferenceEngine.GetCachedDREData(customizedProperty.DynamicListKey, wpInfo);
                    if (drePropertyReferenceData != null)
                    {
                        OptionDataList floatieList = CommonFunctions.GetFloatieList(drePropertyReferenceData);

                        // Each key is looked up by TextKey, first in the live floatie list and
                        // then in the property's CustomDataList, and a match contributes its Text
                        // followed by a separator.
                        string[] multiSelectArray = customizedProperty.ValueKey.Split(Constants.FloatieSeparator);

                        string propertyValue = string.Empty;

                        foreach (string valueKey in multiSelectArray)
                        {
                            OptionData selectedOption = floatieList.FirstOrDefault(pred => pred.TextKey.IsStringEqual(valueKey));
                            if (selectedOption == null)
                            {
                                selectedOption = customizedProperty.CustomDataList.FirstOrDefault(pred => pred.TextKey.IsStringEqual(valueKey));
                            }

                            if (selectedOption != null)
                            {
                                propertyValue = propertyValue + selectedOption.Text + Constants.FloatieSeparator;
                            }
                            else// Value Key is a Reference value key
                            {
                                // A key found in neither list is resolved through the title's
                                // global list, and its value is appended without a separator.
                                // Several such keys in a row are therefore run together in the
                                // result.
                                IDREData refJumpData = this.BinderDataStore.DataReferenceEngine.GetValueForKeyFromGlobalList(this.TitleID, valueKey);

                                if (refJumpData != null)
                                {
                                    propertyValue = propertyValue + refJumpData.Value;
                                }
                            }
                        }
                        // Trailing separators are removed as in the forward conversion: texts
                        // "Yes" and "No" become Yes, separator, No.
                        propertyValue = propertyValue.EndsWith(Constants.FloatieSeparator.ToString()) ? propertyValue.TrimEnd(Constants.FloatieSeparator) : propertyValue;
                        // If no key resolved, ValueKey is cleared and
                        // NeedValueKeyReplacementForDefaultValue is raised instead of writing an
                        // empty value.
                        if (string.IsNullOrEmpty(propertyValue))
                        {
                            customizedProperty.ValueKey = string.Empty;
                            customizedProperty.NeedValueKeyReplacementForDefaultValue = true;
                        }
                        else
                        {
                            // Written through SetObjectPropertyValue, so SetState runs after the
                            // new Value is set.
                            SetObjectPropertyValue(customizedProperty, propertyValue);
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
        }

        /// <summary>
        /// Runs the delete rule for rows from content.
        /// </summary>
        /// <param name="objectData">The object data.</param>
        public virtual void RunDeleteRuleForRowsFromContent(IObject objectData)
        {
            try
            {
                // Rows without an OnObjectDeleteRule are skipped. The rule runs on the data
                // reference engine of the row's own binder data store, which may differ from
                // this.BinderDataStore, with the row's container as context and the row as the
                // only parameter.
                if (!string.IsNullOrEmpty(objectData.OnObjectDeleteRule))
                {
                    object[] parameters = { objectData };

                    objectData.MainObjectCollection.Container.BinderDataStore.DataReferenceEngine.ExecuteDRE(objectData.OnObjectDeleteRule,
                                                                                                 objectData.MainObjectCollection.Container,
                                                                                                 parameters);
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
        }

        /// <summary>
        /// Can evaluate reset object collection condition during undo.
        /// </summary>
        /// <param name="objProperty">The object property.</param>
        /// <returns></returns>
        public virtual bool CanEvaluateResetObjectCollectionConditionDuringUndo(IObjectProperty objProperty)
        {
            // Only a property that is a BaseDREData with RunRuleBlocked set returns false; null or
            // any other property returns true.
            if ((objProperty != null) && (objProperty is BaseDREData) && ((objProperty as BaseDREData).RunRuleBlocked))
                return false;
            return true;
        }

        /// <summary>
        /// Inserts all custom program steps.
        /// </summary>
        /// <param name="wpInstanceID">The wp instance ID.</param>
        /// <param name="customProgramStepsXML">The custom program steps XML.</param>
        public virtual void InsertAllCustomProgramSteps(string wpInstanceID, string customProgramStepsXML)
        {
        }

        /// <summary>
        /// Gets all custom program steps.
        /// </summary>
        /// <param name="wpInstanceID">The wp instance ID.</param>
        /// <returns></returns>
        public virtual XElement GetAllCustomProgramSteps(string wpInstanceID)
        {
            // Default with no custom program steps; callers must handle the null.
            return null;
        }

        /// <summary>
        /// Appends the content through extension code.
        /// </summary>
        /// <param name="collection">The collection.</param>
        public virtual void AppendContentThroughExtensionCode(IObjectCollection collection, IObjectCollection userCustomizationList)
        {
        }

        /// <summary>
        /// Runs the rule after apply roll forward settings.
        /// </summary>
        public virtual void RunRuleAfterApplyRFSettings()
        {
        }


        #endregion

        public virtual void LookUpSourceAndRefreshTarget(string majorContainerList, string titleID, string containerKey, string collectionKey, int dataBindingTypeID, string sourceContentKey, string sourceLookupValue)
        {
            try
            {
                // The IBinderCommands overload is chosen by whether a source content key was
                // given; an empty key uses the form without it. The cast throws into the catch
                // when the data store does not implement IBinderCommands.
                if (string.IsNullOrEmpty(sourceContentKey))
                {
                    ((IBinderCommands)this.BinderDataStore).LookUpSourceAndRefreshTarget(majorContainerList, titleID, containerKey, collectionKey, dataBindingTypeID, sourceLookupValue);
                }
                else
                {
                    ((IBinderCommands)this.BinderDataStore).LookUpSourceAndRefreshTarget(majorContainerList, titleID, containerKey, collectionKey, dataBindingTypeID, sourceContentKey, sourceLookupValue);
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }

        }

        public virtual IObject GetObjectData(IObjectCollection objectCollection, string objectKey)
        {
            IObject objectData = null;
            try
            {
                // A null collection, a null list or an empty list gives null without searching.
                if ((objectCollection != null) && (objectCollection.ObjectList != null) && (objectCollection.ObjectList.Count > 0))
                {
                    objectData = objectCollection.ObjectList.SearchBasedOnKey(objectKey);
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
            return objectData;
        }
        public virtual IObjectProperty GetObjectProperty(IObject objectData, string objectPropertyName)
        {
            IObjectProperty objectProperty = null;
            try
            {
                // A null row or an empty property name gives null.
                if ((objectData != null) && (!string.IsNullOrEmpty(objectPropertyName)))
                {
                    objectProperty = objectData.SearchCellsBasedOnKey(objectPropertyName);
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }

            return objectProperty;
        }

        public virtual string GetObjectPropertyValue(IObject objectData, string objectPropertyName)
        {
            IObjectProperty objectProperty = null;
            string strResult = string.Empty;
            try
            {
                if ((objectData != null) && (!string.IsNullOrEmpty(objectPropertyName)))
                {
                    objectProperty = objectData.SearchCellsBasedOnKey(objectPropertyName);
                }

                // A missing row or cell yields an empty string, which callers cannot tell apart
                // from a cell that is empty.
                if (objectProperty != null)
                {
                    strResult = objectProperty.Value;
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }

            return strResult;
        }

        public virtual void SetObjectPropertyValue(IObjectProperty objectProperty, string propertyValue)
        {
            try
            {
                // Value is assigned before SetState, so SetState sees the new value. A null
                // property is ignored.
                if (objectProperty != null)
                {
                    objectProperty.Value = propertyValue;
                    objectProperty.SetState();
                }

            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        public virtual void SetObjectPropertyValue(IObject objectData, string propertyName, string propertyValue)
        {
            try
            {
                // Resolves the cell by name and delegates to the property overload, so SetState
                // also runs here; a missing cell does nothing.
                if ((objectData != null) && (!string.IsNullOrEmpty(propertyName)))
                {
                    IObjectProperty objectProperty = objectData.SearchCellsBasedOnKey(propertyName);
                    this.SetObjectPropertyValue(objectProperty, propertyValue);
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        public virtual void SetObjectPropertyValueKey(IObjectProperty objectProperty, string propertyValueKey)
        {
            try
            {
                if (objectProperty != null)
                {
                    // Sets the value key with an empty dynamic list key; the three-argument
                    // overload below lets a caller pass one.
                    objectProperty.SetValueAndValueKey(propertyValueKey, string.Empty);
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }


        public virtual void SetObjectPropertyValueKey(IObjectProperty objectProperty, string propertyValueKey, string dynamicListKey)
        {
            try
            {
                if (objectProperty != null)
                {
                    objectProperty.SetValueAndValueKey(propertyValueKey, dynamicListKey);
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }


        public virtual void SetObjectPropertyValueKey(IObject objectData, string propertyName, string propertyValueKey)
        {
            try
            {
                if ((objectData != null) && (!string.IsNullOrEmpty(propertyName)))
                {
                    IObjectProperty objectProperty = objectData.SearchCellsBasedOnKey(propertyName);
                    this.SetObjectPropertyValueKey(objectProperty, propertyValueKey);
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }
        /// <summary>
        /// Recursive funciton to collect objecjt collection whoes child has no, yes , yesno-na objects.
        /// </summary>
        /// <param name="childObjectList">Child Collection.</param>
        /// <param name="propToMakeNA">Object Property Key.</param>
        protected virtual void SetDefaultValueIncludingChild(ObjectList childObjectList, string propToMakeDefault)
        {
            try
            {
                // Walks the whole subtree under childObjectList. Each row whose cell equals "N/A"
                // is reset through SetDefaultValueAndValueKey, and recursion continues into
                // children whether or not the parent was reset.
                if ((childObjectList != null) && (childObjectList.Count > 0))
                {
                    IObjectProperty property = null;
                    foreach (IObject childObject in childObjectList)
                    {
                        property = childObject.SearchCellsBasedOnKey(propToMakeDefault);

                        if ( (property != null) && (property.Value.IsStringEqual("N/A")))
                        {
                            property.SetDefaultValueAndValueKey();
                        }

                        if ((childObject.ChildObjectList != null) && (childObject.ChildObjectList.Count > 0))
                        {
                            this.SetDefaultValueIncludingChild(childObject.ChildObjectList, propToMakeDefault);
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
        }

        public bool IsDefaultValueOrEmpty(IObjectProperty objProp1)
        {
            // A null property counts as default. Otherwise an empty Value or a match against
            // either default by CompareDefaultValue returns true.
            if (objProp1 != null)
            {
                if (objProp1.Value.IsStringEqual(string.Empty) || CompareDefaultValue(objProp1))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return true;
        }
        public virtual bool IsNumber(string str)
        {
            // An empty string returns true because the loop never runs. Char.IsNumber accepts any
            // Unicode numeric character, not only 0 to 9, and rejects signs and decimal points, so
            // "-12" and "1.5" return false.
            for (int i = 0; i < str.Length; i++)
            {
                if (!Char.IsNumber(str[i]))
                {
                    return false;
                }
            }
            return true;
        }

        public virtual bool CompareDefaultValue(IObject objectName, string propName)
        {
            if (objectName != null)
            {
                // A missing cell becomes null, which the property overload turns into false.
                IObjectProperty prop = objectName.SearchCellsBasedOnKey(propName);
                return this.CompareDefaultValue(prop);
            }
            return false;
        }

        public virtual bool CompareDefaultValue(IObjectProperty prop)
        {
            if (prop != null)
            {
                // The comparison mode follows the property: key-based defaults compare ValueKey
                // and the others compare Value. Both default slots are tried in either mode.
                if (prop.IsDefaultValueSpecifiedAsKey)
                {
                    return this.CompareDefaultValueKey(prop, prop.ValueKey);
                }

                return this.CompareDefaultValue(prop, prop.Value);
            }
            return false;
        }

        public virtual bool CompareDefaultValue(IObjectProperty sourceproperty, IObjectProperty targetProperty)
        {
            if (sourceproperty != null && targetProperty != null)
            {
                // Keys are compared only when both properties use key-based defaults; otherwise
                // the source's Value is checked against the target's two default values. So a
                // key-based target paired with a value-based source is judged by its DefaultValue
                // and DefaultValue2 texts.
                if (sourceproperty.IsDefaultValueSpecifiedAsKey && targetProperty.IsDefaultValueSpecifiedAsKey)
                {
                    return this.CompareDefaultValueKey(targetProperty, sourceproperty.ValueKey);
                }

                return this.CompareDefaultValue(targetProperty, sourceproperty.Value);
            }

            return false;
        }

        public virtual bool CompareDefaultValue(IObjectProperty prop, string value)
        {
            if (prop != null)
            {
                // True when value matches either DefaultValue or DefaultValue2; a null property
                // gives false.
                if (value.IsStringEqual(prop.DefaultValue) || value.IsStringEqual(prop.DefaultValue2))
                {
                    return true;
                }
            }
            return false;
        }
        public virtual bool CompareDefaultValueKey(IObjectProperty prop, string valuekey)
        {
            if (prop != null)
            {
                // Key counterpart of the value comparison: either DefaultValueKey or
                // DefaultValueKey2 matches.
                if (valuekey.IsStringEqual(prop.DefaultValueKey) || valuekey.IsStringEqual(prop.DefaultValueKey2))
                {
                    return true;
                }
            }
            return false;
        }

        public virtual bool IsDefaultAnsKeyOrResetAnsKey(IObject objectName, string propName)
        {
            if (objectName != null)
            {
                IObjectProperty prop = objectName.SearchCellsBasedOnKey(propName);

                if (prop != null)
                {
                    // Only these four literal value keys count; a cell at its default under any
                    // other key returns false here.
                    if (prop.ValueKey.IsStringEqual("defaultcheckbox") || prop.ValueKey.IsStringEqual("defaultanswer") ||
                        prop.ValueKey.IsStringEqual("resetcheckbox") || prop.ValueKey.IsStringEqual("resetanswer"))
                    {
                        return true;
                    }
                }
            }

            return false;
        }
        /// <summary>
        /// Recursive funciton to collect objecjt collection whoes child has no, yes , yesno-na objects.
        /// </summary>
        /// <param name="childObjectList">Child Collection.</param>
        /// <param name="propToMakeNA">Object Property Key.</param>
        public virtual void MarkNAforChild(ObjectList childObjectList, string propToMakeNA)
        {
            try
            {
                if ((childObjectList != null) && (childObjectList.Count > 0))
                {
                    IObjectProperty property = null;
                    foreach (IObject childObject in childObjectList)
                    {
                        property = childObject.SearchCellsBasedOnKey(propToMakeNA);

                        // Only child cells still at their default are marked N/A, through the
                        // value key "Yesnona-na". Cells the user already answered keep their
                        // answer.
                        if ((property != null) && (this.CompareDefaultValue(property)))
                        {
                            // State is forced to User right after the value-key change so the N/A
                            // is kept as a user answer instead of being seen as a default, as the
                            // note below explains.
                            this.SetObjectPropertyValueKey(property, "Yesnona-na");

                            // We dont want to see chnage the property to Default , 
                            // so that when we N/A the row and then expand it, 
                            // we should see child marked as N/A and not default

                            property.State = PropertyState.User;
                        }

                        // Recursion goes below a child only when its cell now reads "N/A", either
                        // newly set through the value key above or already answered that way. A
                        // child left with another answer shields its whole subtree.
                        if ((property != null) && property.Value.IsStringEqual("N/A") && (childObject.ChildObjectList != null) && (childObject.ChildObjectList.Count > 0))
                        {
                            this.MarkNAforChild(childObject.ChildObjectList, propToMakeNA);
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
        }

        /// <summary>
        /// Flows data from one object property to another and mark the data state Flow, if this data is modified in target then it mark 
        /// that automatic flow to stop.
        /// </summary>
        /// <param name="objectProperty">The object property.</param>
        /// <param name="getCollection">The get collection.</param>
        /// <param name="getWorkPaperDataStore">The get work paper data store.</param>
        /// <param name="checkCondition">The check condition.</param>
        /// <param name="rowId">The row id.</param>
        /// <param name="rowKey">The row key.</param>
        /// <param name="value">The value.</param>
        /// <param name="updateSource">The update source.</param>
        public virtual void FlowData(IObjectProperty objectProperty, Func<IObjectCollection> getCollection, Func<WorkpaperDataStore> getWorkPaperDataStore, bool? checkCondition, string rowId, string rowKey, string value, Action<IBinderDataStore, IObject, WorkpaperDataStore> updateSource)
        {
            // Same as the full overload with the property key fixed to "description".
            this.FlowData(objectProperty, getCollection, getWorkPaperDataStore, checkCondition, rowId, rowKey, value, updateSource, "description");
        }

        /// <summary>
        /// Flows the data.
        /// </summary>
        /// <param name="objectProperty">The object property.</param>
        /// <param name="getCollection">The get collection.</param>
        /// <param name="getWorkPaperDataStore">The get work paper data store.</param>
        /// <param name="checkCondition">The check condition.</param>
        /// <param name="rowId">The row id.</param>
        /// <param name="rowKey">The row key.</param>
        /// <param name="value">The value.</param>
        /// <param name="updateSource">The update source.</param>
        /// <param name="propertyKey">The property key.</param>
        public virtual void FlowData(IObjectProperty objectProperty, Func<IObjectCollection> getCollection, Func<WorkpaperDataStore> getWorkPaperDataStore, bool? checkCondition, string rowId, string rowKey, string value, Action<IBinderDataStore, IObject, WorkpaperDataStore> updateSource, string propertyKey)
        {
            try
            {
                // Both providers are invoked first, even when the collection turns out null; they
                // must be non-null or the call ends in the catch.
                IObjectCollection collection = getCollection.Invoke();

                WorkpaperDataStore workPaperDataStore = getWorkPaperDataStore.Invoke();

                IObject objectData = null;

                if (collection != null)
                {
                    objectData = collection.ObjectList.SearchBasedOnKey(rowKey);

                    // A null checkCondition counts as true, so the row is created or updated.
                    // false removes the row with key rowKey if it exists, and nothing else is
                    // done.
                    if (checkCondition ?? true)
                    {
                        if (objectData == null)
                        {
                            // A missing row is created with rowId and rowKey, marked as user entry
                            // so RemoveObjectFromCollection later removes it instead of flagging
                            // it, and added to the list before BuildRule is called on it.
                            objectData = collection.NewObject(rowId, rowKey);

                            objectData.IsUserEntry = true;

                            collection.ObjectList.Add(objectData);

                            objectData.BuildRule();
                        }

                        // Key is set again even on an existing row found by that key;
                        // UpdateRowData below also sets Key, Identifier and the ID cell.
                        objectData.Key = rowKey;

                        // The flowed value is written through SetObjectPropertyValue, so a row
                        // without a cell named propertyKey is left unchanged while the rest of the
                        // flow still runs.
                        SetObjectPropertyValue(objectData, propertyKey, value);

                        this.UpdateRowData(rowId, rowKey, objectData);

                        if (updateSource != null)
                        {
                            // The source-update callback runs last, with this binder data store,
                            // the target row and the workpaper captured at the start;
                            // GetUpdateSource builds such callbacks.
                            updateSource(this.BinderDataStore, objectData, workPaperDataStore);
                        }
                    }
                    else
                    {
                        if (objectData != null)
                        {
                            collection.ObjectList.Remove(objectData);
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
        }

        /// <summary>
        /// Gets the update data source.
        /// </summary>
        /// <param name="op">The op.</param>
        /// <param name="ft">The ft.</param>
        /// <returns></returns>
        public virtual Action<IBinderDataStore, IObject, WorkpaperDataStore> GetUpdateSource(IObjectProperty op, FlowType ft)
        {
            // The returned callback captures op and ft. The binder data store it is called with
            // must implement IBinderCommands, or the cast yields null and the call throws inside
            // the caller's try block.
            return (x, y, z) => (x as IBinderCommands).UpdateSourceDataFlowInformation(y, z, op, ft);
        }

        /// <summary>
        /// Gets the work paper DS.
        /// </summary>
        /// <param name="c">The c.</param>
        /// <returns></returns>
        public virtual Func<WorkpaperDataStore> GetWorkPaperDS(IObjectCollection c)
        {
            // The lookup is deferred until FlowData invokes the function, so it finds the
            // workpaper that holds the collection at that moment.
            return () => BinderDataStore.WorkpaperDataStores.GetWorkPaperByObjectCollection(c);
        }

        /// <summary>
        /// Checks the condition.
        /// </summary>
        /// <param name="s">The s.</param>
        /// <param name="v">The v.</param>
        /// <returns></returns>
        public virtual bool CheckCondition(string s, string v)
        {
            // Argument order is passed straight through to IsStringEqual.
            return s.IsStringEqual(v);
        }

        /// <summary>
        /// Gets the update source.
        /// </summary>
        /// <param name="s1">The s1.</param>
        /// <param name="op">The op.</param>
        /// <param name="s2">The s2.</param>
        /// <param name="ft">The ft.</param>
        /// <param name="b">if set to <c>true</c> [b].</param>
        /// <returns></returns>
        public virtual Action<IBinderDataStore, IObject, WorkpaperDataStore> GetUpdateSource(string s1, IObjectProperty op, string s2, FlowType ft, bool b)
        {
            // Like the two-argument overload, but it forwards all five captured values to the
            // longer UpdateSourceDataFlowInformation overload.
            return (x, y, z) => (x as IBinderCommands).UpdateSourceDataFlowInformation(y, s1, z, op, s2, ft, b);
        }

        /// <summary>
        /// Flows to multiple instance data.
        /// </summary>
        /// <param name="strContainerKey">The container key.</param>
        /// <param name="strTargetCollection">The target collection.</param>
        /// <param name="strFlowCell">The flow cell.</param>
        /// <param name="flowType">Type of the flow.</param>
        /// <param name="bDeleteTargetIfSourceEmpty">if set to <c>true</c> [delete target if source empty].</param>
        /// <param name="arrParameters">The arr parameters.</param>
        /// <returns></returns>
        public virtual IObject FlowToMultipleInstanceData(string strContainerKey, string strTargetCollection,
            string strFlowCell, FlowType flowType, bool bDeleteTargetIfSourceEmpty, params object[] arrParameters)
        {
            IObjectProperty sourceObjectProperty = null;
            string strOldValue = string.Empty;
            IObjectCollection targetObjectCollection = null;

            try
            {
                // arrParameters must hold the changed source property first and its old value
                // second; with fewer than two, the source is null and the method returns null.
                this.GetObjectPropertyFromParams(out sourceObjectProperty, out strOldValue, arrParameters);

                if (sourceObjectProperty != null)
                {
                    string strMajorContainerListKey = string.Empty;
                    strMajorContainerListKey = sourceObjectProperty.MainObjectCollection.Container.DataBindingInfo.MajorContainerList;

                    // An empty container key means the target collection is looked up in the
                    // source property's own container.
                    if (string.IsNullOrEmpty(strContainerKey))
                        strContainerKey = sourceObjectProperty.MainObjectCollection.Container.Key;

                    // The target is searched under the source container's major container list,
                    // not a fixed one.
                    targetObjectCollection = this.BinderDataStore.GetCollection(this.TitleID, strMajorContainerListKey,
                                                                                strContainerKey, strTargetCollection);

                    // The row returned by FlowDataToTarget is passed back to the caller; the
                    // trailing false, empty string and true are fixed arguments of that call.
                    return ((IBinderCommands)this.BinderDataStore).FlowDataToTarget(strMajorContainerListKey, sourceObjectProperty, targetObjectCollection, strFlowCell,
                                         flowType, bDeleteTargetIfSourceEmpty, false, string.Empty, true);
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }

            return null;
        }

        /// <summary>
        /// Calculations the results.
        /// </summary>
        /// <param name="text1">The TEXT1.</param>
        /// <param name="text2">The TEXT2.</param>
        /// <param name="text3">The TEXT3.</param>
        /// <param name="text4">The TEXT4.</param>
        /// <param name="text5">The TEXT5.</param>
        /// <returns></returns>
        public virtual string CalculationResults(decimal text1, decimal text2, decimal text3, decimal text4, decimal text5)
        {
            Decimal dResult = new Decimal();
            // Adds the five amounts and formats them as currency with no decimals for the current
            // culture: 1 + 2 + 3 + 4 + 5.6 = 15.6, which shows as $16 under en-US. None of the
            // calculation methods catches exceptions, so a decimal overflow reaches the caller, or
            // ExecuteMethod's catch when called by name.
            dResult = text1 + text2 + text3 + text4 + text5;
            return dResult.ToString("C0");
        }

        /// <summary>
        /// Calculations the results.
        /// </summary>
        /// <param name="text1">The TEXT1.</param>
        /// <param name="text2">The TEXT2.</param>
        /// <param name="text3">The TEXT3.</param>
        /// <param name="text4">The TEXT4.</param>
        /// <param name="text5">The TEXT5.</param>
        /// <param name="typeOfOperation">The type of operation.</param>
        /// <returns></returns>
        public virtual string CalculationResults(decimal text1, decimal text2, decimal text3, decimal text4, decimal text5, string typeOfOperation)
        {
            Decimal dResult = new Decimal();
            dResult = text1 + text2 + text3 + text4 + text5;
            // "Units" switches to a plain number with group separators and no decimals, so 1000 +
            // 234 + 0 + 0 + 0 shows as 1,234 under en-US instead of $1,234.
            if (typeOfOperation.IsStringEqual("Units"))
                return dResult.ToString("N0");
            return dResult.ToString("C0");
        }

        /// <summary>
        /// Calculations the percentage.
        /// </summary>
        /// <param name="text1">The TEXT1.</param>
        /// <param name="text2">The TEXT2.</param>
        /// <returns></returns>
        public virtual string CalculationPercentage(decimal text1, decimal text2)
        {
            Decimal dResult = new Decimal();
            // text2 is a percent: 200 and 15 give 200 × 0.15 = 30, shown as $30. No zero check is
            // needed because nothing is divided by a variable.
            dResult = text1 * (text2 / 100);
            return dResult.ToString("C0");
        }

        /// <summary>
        /// Calculations the division.
        /// </summary>
        /// <param name="text1">The TEXT1.</param>
        /// <param name="text2">The TEXT2.</param>
        /// <returns></returns>
        public virtual string CalculationDivision(decimal text1, decimal text2)
        {
            Decimal dResult = new Decimal();
            // A zero divisor returns the literal "#DIV/0" instead of throwing
            // DivideByZeroException.
            if (text2 == 0)
            {
                return "#DIV/0";
            }

            dResult = text1 / text2;

            return dResult.ToString("C0");
        }

        /// <summary>
        /// Calculations the division.
        /// </summary>
        /// <param name="text1">The TEXT1.</param>
        /// <param name="text2">The TEXT2.</param>
        /// <param name="typeOper">The type oper.</param>
        /// <returns></returns>
        public virtual string CalculationDivision(decimal text1, decimal text2, string typeOper)
        {
            Decimal dResult = new Decimal();
            if (text2 == 0)
            {
                return "#DIV/0";
            }
            dResult = text1 / text2;

            // "Units" keeps three decimals: 10 / 3 shows as 3.333, while the default path shows a
            // whole currency amount such as $3.
            if (typeOper.IsStringEqual("Units"))
                return dResult.ToString("N3");

            return dResult.ToString("C0");
        }

        /// <summary>
        /// Calculations the multiplication.
        /// </summary>
        /// <param name="text1">The TEXT1.</param>
        /// <param name="text2">The TEXT2.</param>
        /// <param name="typeOfOperation">The type of operation.</param>
        /// <returns></returns>
        public virtual string CalculationMultiplication(decimal text1, decimal text2, string typeOfOperation)
        {
            Decimal dResult = new Decimal();
            dResult = text1 * text2;
            // Same format switch as CalculationResults: 1234 × 2 with "Units" shows as 2,468,
            // otherwise as $2,468 under en-US.
            if (typeOfOperation.IsStringEqual("Units"))
                return dResult.ToString("N0");

            return dResult.ToString("C0");
        }

        /// <summary>
        /// Calculations the division and return in percentage.
        /// </summary>
        /// <param name="text1">The TEXT1.</param>
        /// <param name="text2">The TEXT2.</param>
        /// <returns></returns>
        public virtual string CalculationDivisionAndReturnInPercentage(decimal text1, decimal text2)
        {
            Decimal dResult = new Decimal();
            if (text2 == 0)
            {
                return "#DIV/0";
            }
            dResult = text1 / text2;

            // The quotient is shown as a whole percentage for the current culture: 1 / 4 = 0.25
            // shows as 25 percent.
            return dResult.ToString("P0");
        }

        /// <summary>
        /// Calculations the substraction.
        /// </summary>
        /// <param name="text1">The TEXT1.</param>
        /// <param name="text2">The TEXT2.</param>
        /// <returns></returns>
        public virtual string CalculationSubstraction(decimal text1, decimal text2)
        {
            Decimal dResult = new Decimal();
            // A negative difference such as 5 − 8 = −3 is shown in the culture's negative currency
            // pattern.
            dResult = text1 - text2;
            return dResult.ToString("C0");
        }

        /// <summary>
        /// Calculations the substraction.
        /// </summary>
        /// <param name="text1">The TEXT1.</param>
        /// <param name="text2">The TEXT2.</param>
        /// <param name="typeOfOperation">The type of operation.</param>
        /// <returns></returns>
        public virtual string CalculationSubstraction(decimal text1, decimal text2, string typeOfOperation)
        {
            Decimal dResult = new Decimal();
            dResult = text1 - text2;
            // "Units" shows 5 − 8 as -3 instead of negative currency.
            if (typeOfOperation.IsStringEqual("Units"))
                return dResult.ToString("N0");
            return dResult.ToString("C0");
        }

        /// <summary>
        /// Inserts the content of the sample entry in user from table 
        /// </summary>
        /// <param name="arrParameters">Name of the content who get effected.</param>
        public virtual void InsertFromUserEntryRow(params object[] arrParameters)
        {
            try
            {
                // Expects positional parameters: container key, major container list, table
                // content key, workpaper data store, table, row and cell at indexes 0 to 6. Fewer
                // than seven, or a null in 0 to 2, ends in the catch; the last four may be null
                // because they are read with as.
                string containerKey = arrParameters[0].ToString();
                string majorContainerList = arrParameters[1].ToString();
                string tblContentKey = arrParameters[2].ToString();
                WorkpaperDataStore workpaperDataStore = arrParameters[3] as WorkpaperDataStore;
                IWorkpaperTable workpaperTable = arrParameters[4] as IWorkpaperTable;
                IRowData rowData = arrParameters[5] as IRowData;
                ICellData cellData = arrParameters[6] as ICellData;

                // An eighth parameter, when present, is passed on as the serialized block of data;
                // otherwise an empty string is sent.
                string serializedBlockOfData = arrParameters.Length >= 8 ?
                                               arrParameters[7].ToString() : string.Empty;

                ((IBinderCommands)this.BinderDataStore).InsertFromUserEntryRow(containerKey, majorContainerList, tblContentKey, workpaperDataStore,
                                                            workpaperTable, rowData, cellData, serializedBlockOfData);
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>
        /// Flows to single row to multiple instance data.
        /// </summary>
        /// <param name="strContentKey">The content key.</param>
        /// <param name="strFlowCell">The flow cell.</param>
        /// <param name="flowType">Type of the flow.</param>
        /// <param name="arrParameters">The arr parameters.</param>
        public virtual void FlowToSingleRowToMultipleInstanceData(string strContentKey, string strFlowCell, FlowType flowType, params object[] arrParameters)
        {
            IObjectProperty sourceObjectProperty = null;
            string strOldValue = string.Empty;
            string mainContainerKey = string.Empty;
            WorkpaperDataStore workPaperDataStore = null;

            try
            {
                this.GetObjectPropertyFromParams(out sourceObjectProperty, out strOldValue, arrParameters);

                if (sourceObjectProperty != null)
                {
                    // The container key is the key of the source property's parent row, and the
                    // target is always searched in PRIMARYMAJORCONTAINERLIST under that key.
                    mainContainerKey = sourceObjectProperty.ParentPropertyList.ParentRow.Key;

                    IObjectCollection targetProceduresCollection = this.BinderDataStore.GetCollection(this.TitleID, "PRIMARYMAJORCONTAINERLIST",
                                                                                                                   mainContainerKey, strContentKey);

                    workPaperDataStore = this.BinderDataStore.WorkpaperDataStores.GetWorkPaperByObjectCollection(sourceObjectProperty.MainObjectCollection);

                    if ((targetProceduresCollection != null) && (targetProceduresCollection.ObjectList != null) && (targetProceduresCollection.ObjectList.Count > 0))
                    {
                        // Only the first row of the target collection receives the value; later
                        // rows are not touched. A missing strFlowCell on that row ends in the
                        // catch before the flow information is updated.
                        IObject targetObject = targetProceduresCollection.ObjectList[0];
                        targetObject.PropertyList.SearchBasedOnKey(strFlowCell).Value = sourceObjectProperty.Value;
                        ((IBinderCommands)this.BinderDataStore).UpdateSourceDataFlowInformation(targetObject, workPaperDataStore, sourceObjectProperty, flowType);
                    }

                    // The diagnostic pane is notified even when no target row was written; a
                    // source collection that belongs to no workpaper makes this line throw into
                    // the catch.
                    workPaperDataStore.NotificationDispatcher.NotifyDiagnosticPane();
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
        }

        /// <summary>
        /// Contains all value in floatie.
        /// </summary>
        /// <param name="strTextLHS">The string text LHS.</param>
        /// <param name="strTextRHS">The string text RHS.</param>
        /// <returns></returns>
        public virtual bool ContainsAllValueinFloatie(IObjectProperty property, string strTextLHS, string strTextRHS)
        {
            try
            {
                string[] lhsValues = strTextLHS.Split(Constants.FloatieSeparator);
                string[] rhsValues = strTextRHS.Split(Constants.FloatieSeparator);

                foreach (string strText in lhsValues)
                {
                    // Any left-hand text that appears in the property's CustomDataList makes the
                    // whole check true at once, before the right-hand values are looked at.
                    if (property.CustomDataList.FirstOrDefault(pred => pred.Text.IsStringEqual(strText)) != null)
                    {
                        return true;
                    }
                }

                // Otherwise every right-hand value must occur among the left-hand values: with a
                // left side holding A and B, a right side of B gives true and a right side of C
                // gives false.
                foreach (string value in rhsValues)
                {
                    if (!ContainsValue(value, lhsValues))
                    {
                        return false;
                    }
                }
                return true;
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
            return false;
        }

        /// <summary>
        /// Contains the value.
        /// </summary>
        /// <param name="strData">The string data.</param>
        /// <param name="arrValue">The array value.</param>
        /// <returns></returns>
        public virtual bool ContainsValue(string strData, string[] arrValue)
        {
            try
            {
                if (arrValue != null)
                {
                    if (!string.IsNullOrEmpty(strData))
                    {
                        // strData is trimmed and upper-cased before comparing, while the array
                        // elements are compared as they are; nulls in the array are skipped and a
                        // null array returns false.
                        strData = strData.Trim().ToUpper();
                    }

                    foreach (string separateValue in arrValue)
                    {
                        // Return true if the value string contains floatie value
                        if ((separateValue != null) && (separateValue.IsStringEqual(strData)))
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
            return false;
        }

        /// <summary>
        /// Gets the object property from params.
        /// </summary>
        /// <param name="objectProperty">The object property.</param>
        /// <param name="oldValue">The old value.</param>
        /// <param name="arrParams">The arr params.</param>
        public virtual void GetObjectPropertyFromParams(out IObjectProperty objectProperty, out string oldValue, params object[] arrParams)
        {
            objectProperty = null;
            oldValue = string.Empty;
            try
            {
                // Both outputs are reset first, so fewer than two parameters yields a null
                // property and an empty old value. A non-property first parameter gives null, and
                // a null second one throws after the property was already set, leaving it set.
                if ((arrParams != null) && (arrParams.Length > 1))
                {
                    objectProperty = arrParams[0] as IObjectProperty;
                    oldValue = arrParams[1].ToString();
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }

        }

        /// <summary>
        /// Updates the row data.
        /// </summary>
        /// <param name="strRowID">The string row ID.</param>
        /// <param name="strRowKey">The string row key.</param>
        /// <param name="objectData">The object data.</param>
        public virtual void UpdateRowData(string strRowID, string strRowKey, IObject objectData)
        {
            try
            {
                if (objectData != null)
                {
                    // Keeps the row's Key, Identifier and its ID cell in step; the ID cell is
                    // written through SetObjectPropertyValue, so SetState runs and a row without
                    // that cell is left as is.
                    objectData.Key = strRowKey;
                    objectData.Identifier = strRowID;
                    this.SetObjectPropertyValue(objectData, "ID", strRowID);
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
        }

        /// <summary>
        /// Removes the entry from table.
        /// </summary>
        /// <param name="objectData">The object data.</param>
        /// <param name="contentKey">The content key.</param>
        /// <param name="bLookInSameContainer">if set to <c>true</c> [b look in same container].</param>
        /// <param name="objectKey">The object key.</param>
        public virtual void RemoveEntryFromTable(IObject objectData, string contentKey, bool bLookInSameContainer, string objectKey)
        {
            try
            {
                if (objectData != null)
                {
                    IObjectCollection objectCollection = this.GetObjectCollection(objectData, contentKey, bLookInSameContainer);
                    if (objectCollection != null)
                    {
                        this.RemoveObjectFromCollection(objectCollection, objectKey);
                    }
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
        }

        /// <summary>
        /// Gets the object collection.
        /// </summary>
        /// <param name="objectData">The object data.</param>
        /// <param name="contentKey">The content key.</param>
        /// <param name="bLookInObjectDataContainer">if set to <c>true</c> [b look in object data container].</param>
        /// <returns></returns>
        public virtual IObjectCollection GetObjectCollection(IObject objectData, string contentKey, bool bLookInObjectDataContainer)
        {
            IObjectCollection objectCollection = null;

            try
            {
                string containerKey = string.Empty;

                // true searches the content in the row's own container; false calls the
                // GetCollection overload that takes no container key. Both use
                // PRIMARYMAJORCONTAINERLIST.
                if (bLookInObjectDataContainer)
                {
                    containerKey = objectData.MainObjectCollection.Container.Key;
                    objectCollection = this.BinderDataStore.GetCollection(this.TitleID, "PRIMARYMAJORCONTAINERLIST", containerKey, contentKey);
                }
                else
                {
                    objectCollection = this.BinderDataStore.GetCollection(this.TitleID, "PRIMARYMAJORCONTAINERLIST", contentKey);
                }

            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }

            return objectCollection;
        }

        /// <summary>
        /// Removes the object from collection.
        /// </summary>
        /// <param name="objectCollection">The object collection.</param>
        /// <param name="objectKey">The object key.</param>
        public virtual void RemoveObjectFromCollection(IObjectCollection objectCollection, string objectKey)
        {
            try
            {
                if ((objectCollection != null) && (objectCollection.ObjectList != null) && (objectCollection.ObjectList.Count > 0) && (!string.IsNullOrEmpty(objectKey)))
                {
                    IObject objectData = this.GetObjectData(objectCollection, objectKey);
                    if (objectData != null)
                    {
                        // Rows the user added are removed from the list; other rows stay and are
                        // only flagged IsDeleted, which GetProgramStepDetail reads to show a step
                        // as unselected.
                        if (objectData.IsUserEntry)
                        {
                            objectCollection.ObjectList.Remove(objectData);
                        }
                        else
                        {
                            objectData.IsDeleted = true;
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
        }

        /// <summary>
        /// Sets the visible property.
        /// </summary>
        /// <param name="objectCollection">The object collection.</param>
        /// <param name="objectKey">The object key.</param>
        /// <param name="visibilityValue">The visibility value.</param>
        public virtual void SetVisibleProperty(IObjectCollection objectCollection, string objectKey, string visibilityValue)
        {
            try
            {
                if ((objectCollection != null) && (objectCollection.ObjectList != null) && (objectCollection.ObjectList.Count > 0) && (!string.IsNullOrEmpty(objectKey)))
                {
                    IObject objectData = this.GetObjectData(objectCollection, objectKey);
                    if (objectData != null)
                    {
                        // Works only on rows that have a visible cell; the string is stored as
                        // given, and readers such as GetProgramStepDetail parse it with
                        // GetBoolSafely, so unparsable text reads as false there.
                        IObjectProperty property = this.GetObjectProperty(objectData, "visible");
                        if (property != null)
                        {
                            // "visible" is set to the visibilityValue argument.
                            this.SetObjectPropertyValue(property, visibilityValue);
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
        }

        /// <summary>
        /// Deletes the flown data row.
        /// </summary>
        /// <param name="objectData">The object data.</param>
        /// <param name="contentKey">The content key.</param>
        /// <param name="objectKey">The object key.</param>
        public virtual void DeleteFlownDataRow(IObject objectData, string contentKey, string objectKey)
        {
            try
            {
                if (objectData != null)
                {
                    // Title and major container come from the row's own container, not from this
                    // extension's TitleID.
                    string titleID = objectData.MainObjectCollection.Container.TitleID;
                    string majorContainer = objectData.MainObjectCollection.Container.MajorContainerList;

                    this.BinderDataStore.DeleteFlownDataRow(titleID, majorContainer, contentKey, objectKey);
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
        }

        /// <summary>
        /// Gets the object data from params.
        /// </summary>
        /// <param name="arrParameters">The arr parameters.</param>
        /// <returns></returns>
        public virtual IObject GetObjectDataFromParams(params object[] arrParameters)
        {
            IObject objectData = null;

            try
            {
                if ((arrParameters != null) && (arrParameters.Length > 0))
                {
                    // A first parameter that is not an IObject gives null.
                    objectData = arrParameters[0] as IObject;

                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }

            return objectData;
        }

        /// <summary>
        /// Gets the param values.
        /// </summary>
        /// <param name="containerKey">The container key.</param>
        /// <param name="collectionKey">The collection key.</param>
        /// <param name="dataBindingInfo">The data binding info.</param>
        /// <param name="arrParams">The arr params.</param>
        public virtual void GetParamValues(out string containerKey, out string collectionKey, out IDataBindingInfo dataBindingInfo, params object[] arrParams)
        {
            containerKey = string.Empty;
            collectionKey = string.Empty;
            dataBindingInfo = null;
            try
            {
                // Expects container key, collection key and data binding info at indexes 0 to 2.
                // The check only proves one element exists; with fewer than three, the
                // out-of-range read is traced and the outputs already assigned keep their values.
                if ((arrParams != null) && (arrParams.Length > 0))
                {
                    containerKey = arrParams[0].ToString();
                    collectionKey = arrParams[1].ToString();
                    dataBindingInfo = arrParams[2] as IDataBindingInfo;
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
        }

        /// <summary>
        /// Sets the temporary value.
        /// </summary>
        /// <param name="majorContainerListKey">The major container list key.</param>
        /// <param name="containerKey">The container key.</param>
        /// <param name="temporaryVariableName">Name of the temporary variable.</param>
        /// <param name="value">The value.</param>
        public virtual void SetTempoararyValue(string majorContainerListKey, string containerKey, string temporaryVariableName, string value)
        {
            try
            {
                // Temporary variables are rows of the container's TemporaryVariables collection,
                // one row per variable name, with the value in the Value cell.
                IObjectCollection collection = this.BinderDataStore.GetCollection(this.TitleID, majorContainerListKey, containerKey, "TemporaryVariables");

                if (collection != null)
                {
                    IObject temporaryVariableData = collection.ObjectList.SearchBasedOnKey(temporaryVariableName);

                    if (temporaryVariableData == null)
                    {

                        // A missing variable is created with the name as both row ID and key,
                        // added and marked as user entry, so setting a new name creates it.
                        temporaryVariableData = collection.ObjectList.NewRow(temporaryVariableName, temporaryVariableName);
                        if (temporaryVariableData != null)
                        {
                            collection.ObjectList.Add(temporaryVariableData);
                            temporaryVariableData.IsUserEntry = true;
                        }
                    }

                    if (temporaryVariableData != null)
                    {
                        IObjectProperty property = temporaryVariableData.SearchCellsBasedOnKey("Value");

                        if (property != null)
                        {
                            // The Value cell is assigned directly, without SetState.
                            property.Value = value;
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
        }

        /// <summary>
        /// Gets the temporary value.
        /// </summary>
        /// <param name="majorContainerListKey">The major container list key.</param>
        /// <param name="containerKey">The container key.</param>
        /// <param name="temporaryVariableName">Name of the temporary variable.</param>
        /// <returns></returns>
        public virtual string GetTemporaryValue(string majorContainerListKey, string containerKey, string temporaryVariableName)
        {
            try
            {
                // Unlike the setter and GetTemporaryValueProperty, this never creates the
                // variable; a missing collection, row or cell returns an empty string.
                IObjectCollection collection = this.BinderDataStore.GetCollection(this.TitleID, majorContainerListKey, containerKey, "TemporaryVariables");

                if (collection != null)
                {
                    IObject temporaryVariableData = collection.ObjectList.SearchBasedOnKey(temporaryVariableName);
                    if (temporaryVariableData != null)
                    {
                        IObjectProperty property = temporaryVariableData.SearchCellsBasedOnKey("Value");

                        if (property != null)
                        {
                            return property.Value;
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }

            return string.Empty;
        }

        /// <summary>
        /// Gets the temporary value property.
        /// </summary>
        /// <param name="majorContainerListKey">The major container list key.</param>
        /// <param name="containerKey">The container key.</param>
        /// <param name="temporaryVariableName">Name of the temporary variable.</param>
        /// <returns></returns>
        public virtual IObjectProperty GetTemporaryValueProperty(string majorContainerListKey, string containerKey, string temporaryVariableName)
        {
            try
            {
                IObjectCollection collection = this.BinderDataStore.GetCollection(this.TitleID, majorContainerListKey, containerKey, "TemporaryVariables");

                if (collection != null)
                {
                    IObject temporaryVariableData = collection.ObjectList.SearchBasedOnKey(temporaryVariableName);

                    if (temporaryVariableData == null)
                    {

                        // Creates a missing variable the same way SetTempoararyValue does, so
                        // asking for the property of a new name adds a row.
                        temporaryVariableData = collection.ObjectList.NewRow(temporaryVariableName, temporaryVariableName);
                        if (temporaryVariableData != null)
                        {
                            collection.ObjectList.Add(temporaryVariableData);
                            temporaryVariableData.IsUserEntry = true;
                        }
                    }

                    if (temporaryVariableData != null)
                    {
                        // The live cell is returned, so a caller can assign to it directly; it is
                        // null when the new row has no Value cell.
                        return temporaryVariableData.SearchCellsBasedOnKey("Value");
                    }
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }

            return null;
        }

        /// <summary>
        /// Copies the the property value and value key.
        /// </summary>
        /// <param name="sourceProperty">The source property.</param>
        /// <param name="targetProperty">The target property.</param>
        public virtual void CopyPropertyValueAndKey(IObjectProperty sourceProperty, IObjectProperty targetProperty)
        {
            // Copies value, value key, state and dynamic list key in that order; both properties
            // must be non-null or a NullReferenceException reaches the caller, since there is no
            // try block.
            targetProperty.Value = sourceProperty.Value;
            targetProperty.ValueKey = sourceProperty.ValueKey;
            targetProperty.State = sourceProperty.State;
            targetProperty.DynamicListKey = sourceProperty.DynamicListKey;
        }

        /// <summary>
        /// Copies the the property value and value with key.
        /// </summary>
        /// <param name="sourceObject">The source object.</param>
        /// <param name="targetObject">The target object.</param>
        /// <param name="propertyName">Name of the property.</param>
        public virtual void CopyPropertyValueAndKey(IObject sourceObject, IObject targetObject, string propertyName)
        {
            IObjectProperty targetProperty = targetObject.SearchCellsBasedOnKey(propertyName);
            // Nothing is copied unless both rows have the named cell.
            if (targetProperty == null)
                return;
            IObjectProperty sourceProperty = sourceObject.SearchCellsBasedOnKey(propertyName);
            if (sourceProperty == null)
                return;

            targetProperty.Value = sourceProperty.Value;
            targetProperty.ValueKey = sourceProperty.ValueKey;
            targetProperty.State = sourceProperty.State;
            targetProperty.DynamicListKey = sourceProperty.DynamicListKey;
        }
        #endregion

        #region Table Level and Empty Table Diagnostics

        /// <summary>
        /// Generates the empty form table unanswered diagnostics on visibility.
        /// </summary>
        /// <param name="diagnosticList">The diagnostic list.</param>
        /// <param name="dataStore">The data store.</param>
        /// <param name="containerListKey">The container list key.</param>
        /// <param name="strContainer">The string container.</param>
        /// <param name="strContentkey">The string contentkey.</param>
        /// <param name="HideConditionalRule">The hide conditional rule.</param>
        protected virtual void GenerateEmptyFormTableUnansweredDiagnosticsOnVisibility(DiagnosticDataList diagnosticList, WorkpaperDataStore dataStore,
            string containerListKey, Container strContainer, string strContentkey, IRuleInfo HideConditionalRule)
        {
            bool hideResult = false;
            try
            {
                // The table collection is looked up in PRIMARYMAJORCONTAINERLIST under the
                // container's key; containerListKey is not used for the lookup.
                IObjectCollection tableCollection = this.BinderDataStore.GetCollection(this.TitleID, "PRIMARYMAJORCONTAINERLIST",
                                                                                       strContainer.Key, strContentkey);

                //Check table is hide or not
                if (HideConditionalRule != null)
                {
                    // A hide rule that evaluates true suppresses the diagnostic; without a rule
                    // the table counts as visible.
                    hideResult = HideConditionalRule.EvaluateCondition(this.BinderDataStore.DataReferenceEngine,
                                                                       dataStore);
                }

                //Found empty table.
                if ((tableCollection.ObjectList.Count == 0) && (!hideResult))
                {
                    // One unanswered-question diagnostic is added per empty visible table, with
                    // the content key as its ID so FormTableDiagnosticsOnVisibility can find it on
                    // the next run; description and type come from resources.
                    DiagnosticData data = new DiagnosticData();
                    data.ID = strContentkey;
                    data.Description = ResourceHelper.GetString("Const_DiagDesc_TableLevel");
                    data.Type = ResourceHelper.GetString("Const_Diag_UnansweredQuestion");
                    diagnosticList.Add(data);
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
        }

        /// <summary>
        /// Generates the table diagnostics.
        /// </summary>
        /// <param name="arrparameters">The arrparameters.</param>
        public virtual void GenerateTableDiagnostics(params object[] arrparameters)
        {
            try
            {
                Container container = null;
                string containerListKey = string.Empty;

                if (arrparameters.Length > 0)
                {
                    // The first parameter is the container. When it is not a Container, the list
                    // key falls back to "COMMON"; with no parameters it stays empty.
                    container = arrparameters[0] as Container;
                    containerListKey = container != null ? container.ParentContainerList.Key : "COMMON";
                }

                // The content key is always the last parameter, whatever the count.
                string strContentkey = GetExtensionParameter(arrparameters);

                //Generate diagnostics on visible of the table.
                this.FormTableDiagnosticsOnVisibility(containerListKey, strContentkey, arrparameters);
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }

        }

        /// <summary>
        /// Forms the table diagnostics on visibility.
        /// </summary>
        /// <param name="containerListKey">The container list key.</param>
        /// <param name="strContentkey">The string contentkey.</param>
        /// <param name="arrParameters">The arr parameters.</param>
        protected virtual void FormTableDiagnosticsOnVisibility(string containerListKey, string strContentkey,
            object[] arrParameters)
        {
            IObjectContainer container = null;
            WorkpaperDataStore dataStore = null;
            DiagnosticDataList diagnosticList = null;

            try
            {
                // 0 - IObjectContainer
                container = arrParameters[0] as IObjectContainer;

                // 1- DiagnosticDataList
                diagnosticList = arrParameters[1] as DiagnosticDataList;

                // 2 - Hide condition rule
                object hideCondition = arrParameters.ElementAtOrDefault(2);
                IRuleInfo hideConditionalRule = null;
                // Index 2 is used as the hide rule only when it is an IRuleInfo. With the
                // parameters container, list and "TBL", index 2 is the content key string, so no
                // rule applies; with container, list, rule and "TBL", the rule is used.
                if ((hideCondition != null) && (hideCondition is IRuleInfo))
                {
                    hideConditionalRule = hideCondition as IRuleInfo;
                }

                // The workpaper is found from the container's title, major container list and key;
                // without one no diagnostics change.
                dataStore = this.BinderDataStore.WorkpaperDataStores.GetWorkpaperByContainerKey(container.TitleID,
                                                                     container.MajorContainerList, container.Key);

                if (dataStore == null)
                    return;

                bool slicerIsDeleted = false;

                if ((diagnosticList != null) && (diagnosticList.Count > 0))
                {
                    // A diagnostic with this table's ID that is flagged IsDeleted stops both the
                    // clean-up and the regeneration.
                    DiagnosticData lrtDiagnosticData = diagnosticList.FirstOrDefault(p => p.ID.IsStringEqual(strContentkey));

                    if (lrtDiagnosticData != null)
                        slicerIsDeleted = lrtDiagnosticData.IsDeleted;

                    // Otherwise every unanswered-question diagnostic in the list is removed, not
                    // just this table's, and this table's entry is regenerated below.
                    if (!slicerIsDeleted)
                        diagnosticList.RemoveByType(ResourceHelper.GetString("Const_Diag_UnansweredQuestion"));
                }

                // Regeneration also runs when the list was empty or null. A null list with an
                // empty visible table ends in the catch when Add is called.
                if (!slicerIsDeleted)
                    this.GenerateEmptyFormTableUnansweredDiagnosticsOnVisibility(diagnosticList, dataStore, containerListKey, container as Container, strContentkey, hideConditionalRule);
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
        }

        /// <summary>
        /// Forces the object to save.
        /// </summary>
        /// <param name="objectData">The object data.</param>
        protected virtual void ForceObjectToSave(IObject objectData)
        {
            // Delegates to the user-customize data list; there is no try block, so exceptions
            // reach the caller.
            this.BinderDataStore.UserCustomizeDataList.ForceObjectToSave(objectData);
        }
        /// <summary>
        /// Forces the property to save.
        /// </summary>
        /// <param name="property">The property.</param>
        protected virtual void ForcePropertyToSave(IObjectProperty property)
        {
            try
            {
                // The property's path is recorded in AllUpdatedCells of the user-customize data
                // list.
                string path = CommonFunctions.GetPropertyPath(property);
                this.BinderDataStore.UserCustomizeDataList.AllUpdatedCells.Add(path);
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
        }
        /// <summary>
        /// Forces the entire object collection to save.
        /// </summary>
        /// <param name="collection">The collection.</param>
        protected virtual void ForceEntireObjectCollectionToSave(IObjectCollection collection)
        {
            try
            {
                // The collection's path is recorded in AllUpdatedObjectCollections.
                string path = CommonFunctions.GetObjectCollectionPath(collection);
                this.BinderDataStore.UserCustomizeDataList.AllUpdatedObjectCollections.Add(path);
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
        }
        /// <summary>
        /// Gets the extension parameter.
        /// </summary>
        /// <param name="arrParameters">The arr parameters.</param>
        /// <returns></returns>
        protected virtual string GetExtensionParameter(object[] arrParameters)
        {
            try
            {
                // An empty array indexes at −1 and ends in the catch, giving an empty string; a
                // null last element does the same.
                return arrParameters[arrParameters.Count() - 1].ToString();
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
            return string.Empty;
        }

        /// <summary>
        /// Gets the name of the new property.
        /// </summary>
        /// <param name="workpaperRefTag">The workpaper ref tag.</param>
        /// <param name="collectionName">Name of the collection.</param>
        /// <param name="oldPropertyName">Old name of the property.</param>
        /// <param name="bChanged">if set to <c>true</c> [b changed].</param>
        /// <returns></returns>
        public virtual string GetNewPropertyName(string workpaperRefTag, string collectionName, string oldPropertyName, out bool bChanged)
        {
            bChanged = false;
            // Any empty argument returns the old name unchanged with bChanged false, and so does
            // every failed lookup step below; bChanged becomes true only when a new name is
            // returned.
            if (string.IsNullOrEmpty(workpaperRefTag) || string.IsNullOrEmpty(collectionName) || string.IsNullOrEmpty(oldPropertyName))
            {
                return oldPropertyName;
            }

            /* <propertymap>
            <workpaper reftag="A-210D">
                <collection id="COMPLETIONPROCEDURES">
                  <property oldproperty="Type" newproperty="Category"/>
                </collection>
              </workpaper>
            </propertymap>
            */
            try
            {
                // The map document is loaded once per instance and cached for GetNewObjectRefTag
                // too; while the store returns null it is requested again on every call.
                if (RollForwardMapXML == null)
                {
                    RollForwardMapXML = this.BinderDataStore.GetRollforwardMapData(this.TitleID);
                }

                // A missing document, propertymap, workpaper, collection or property element all
                // fall back to the old name.
                if (RollForwardMapXML == null)
                {
                    return oldPropertyName;
                }

                XElement xPropertyMap = RollForwardMapXML.Root.Element("propertymap");

                if (xPropertyMap == null)
                {
                    return oldPropertyName;
                }

                // The first workpaper element whose reftag matches wins, then the first matching
                // collection id, then the first property whose oldproperty matches; later
                // duplicates are ignored.
                XElement xWorkpaperNode = xPropertyMap.Elements("workpaper").FirstOrDefault(pred => pred.GetAttribute("reftag").IsStringEqual(workpaperRefTag));

                if (xWorkpaperNode == null)
                {
                    return oldPropertyName;
                }

                XElement xCollectionNode = xWorkpaperNode.Elements("collection").FirstOrDefault(pred => pred.GetAttribute("id").IsStringEqual(collectionName));

                if (xCollectionNode == null)
                {
                    return oldPropertyName;
                }

                XElement xPropertyNode = xCollectionNode.Elements("property").FirstOrDefault(pred => pred.GetAttribute("oldproperty").IsStringEqual(oldPropertyName));

                if (xPropertyNode == null)
                {
                    return oldPropertyName;
                }

                // An empty newproperty attribute counts as no mapping. For a workpaper element
                // with reftag "W1" holding a collection "C1" that maps oldproperty "Old" to
                // newproperty "New", asking for W1, C1 and Old returns "New" with bChanged true.
                string strNewPropertyName = xPropertyNode.GetAttribute("newproperty");

                if (string.IsNullOrEmpty(strNewPropertyName))
                {
                    return oldPropertyName;
                }

                bChanged = true;

                return strNewPropertyName;
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }

            return oldPropertyName;
        }

        /// <summary>
        /// Gets the new object ref tag.
        /// </summary>
        /// <param name="oldObjectRefTag">The old object ref tag.</param>
        /// <param name="bChanged">if set to <c>true</c> [b changed].</param>
        /// <returns></returns>
        public virtual string GetNewObjectRefTag(string oldObjectRefTag, out bool bChanged)
        {
            bChanged = false;
            if (string.IsNullOrEmpty(oldObjectRefTag))
            {
                return oldObjectRefTag;
            }

            /* <objectmap>
              <map source="A210-1.1" target="A210-1.2"/>
            </objectmap>
            */
            try
            {
                // Shares the cached map document with GetNewPropertyName, loading it on first use.
                if (RollForwardMapXML == null)
                {
                    RollForwardMapXML = this.BinderDataStore.GetRollforwardMapData(this.TitleID);
                }

                if (RollForwardMapXML == null)
                {
                    return oldObjectRefTag;
                }

                XElement xPropertyMap = RollForwardMapXML.Root.Element("objectmap");

                if (xPropertyMap == null)
                {
                    return oldObjectRefTag;
                }

                // The first map element whose source equals the old tag supplies its target; a
                // missing or empty target keeps the old tag with bChanged false.
                XElement xWorkpaperNode = xPropertyMap.Elements("map").FirstOrDefault(pred => pred.GetAttribute("source").IsStringEqual(oldObjectRefTag));

                if (xWorkpaperNode == null)
                {
                    return oldObjectRefTag;
                }

                string strNewObjectRefTag = xWorkpaperNode.GetAttribute("target");

                if (string.IsNullOrEmpty(strNewObjectRefTag))
                {
                    return oldObjectRefTag;
                }

                bChanged = true;

                return strNewObjectRefTag;
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }

            return oldObjectRefTag;
        }

        /// <summary>
        /// Marks the program step visible.
        /// </summary>
        /// <param name="visibleState">if set to <c>true</c> [visible state].</param>
        /// <param name="psObject">The ps object.</param>
        public virtual void MarkProgramStepVisible(bool visibleState, IObject psObject)
        {
            if (psObject != null)
            {
                //Update isvisible property with program step details visible property(checked/unchecked)                               
                string programStepName = psObject.SearchCellsBasedOnKey("Name").Value;
                // Name, Description and Assertion are read before IsVisible changes, and a missing
                // one of these cells ends in a NullReferenceException that reaches the caller,
                // since there is no try block.
                string programStepDesc = psObject.SearchCellsBasedOnKey("Description").Value;
                string programStepAssertion = psObject.SearchCellsBasedOnKey("Assertion").Value;

                // A null row is ignored by the check above; otherwise the new visibility is
                // applied first.
                psObject.IsVisible = visibleState;

                // Making a step visible also writes "False" to its IsDeleted cell, if any, so a
                // previously deleted step is restored.
                if (psObject.IsVisible == true)
                {
                    IObjectProperty objectProperty = psObject.SearchCellsBasedOnKey("IsDeleted");
                    if (objectProperty != null)
                        this.SetObjectPropertyValue(objectProperty, bool.FalseString);
                }
                else if (psObject.IsUserEntry)
                {
                    // Hiding a user-added step writes back the three values captured above through
                    // SetObjectPropertyValue, so SetState runs on each cell. Hiding a non-user
                    // step changes only IsVisible.
                    this.SetObjectPropertyValue(psObject, "Name", programStepName);
                    this.SetObjectPropertyValue(psObject, "Description", programStepDesc);
                    this.SetObjectPropertyValue(psObject, "Assertion", programStepAssertion);
                }
            }
        }

        /// <summary>
        /// Deletes the object if all values are in reset state.
        /// </summary>
        /// <param name="collection">The collection.</param>
        /// <param name="properties">The properties.</param>
        public virtual void DeleteObjectIfAllValuesAreInResetState(IObjectCollection collection, List<string> properties)
        {
            // A null collection does nothing. The top-level rows themselves are not tested here;
            // each of their children is passed to the per-object overload, which handles that
            // child and its descendants.
            if (collection == null) return;

            //since we know we are going to modify the collection when loop run, we need to convert to list.
            foreach (var obj in collection.ObjectList.ToList())
            {
                // ToList snapshots the children so the per-object overload can remove a child from
                // the list while this loop runs.
                foreach (var childObject in obj.ChildObjectList.ToList())
                {
                    DeleteObjectIfAllValuesAreInResetState(childObject, properties);
                }
            }
        }

        /// <summary>
        /// Deletes the object if all values are in reset state.
        /// </summary>
        /// <param name="objectData">The object data.</param>
        /// <param name="properties">The properties.</param>
        public virtual void DeleteObjectIfAllValuesAreInResetState(IObject objectData, List<string> properties)
        {
            // A row counts as reset only when every listed property is in reset state; an empty
            // list makes any row count as reset. The && stops calling IsPropertyInResetState after
            // the first false.
            bool bAllValuesAreInDefaultState = true;
            foreach (var property in properties)
                bAllValuesAreInDefaultState = bAllValuesAreInDefaultState && this.IsPropertyInResetState(objectData, property);

            if (bAllValuesAreInDefaultState)
            {
                // The row is removed from the list that holds it.
                objectData.ParentObjectList.Remove(objectData);
            }
            
            // The children are walked after the parent check and snapshotted with ToList, so
            // removals among them do not disturb the loop.
            foreach (var childObject in objectData.ChildObjectList.ToList())
                DeleteObjectIfAllValuesAreInResetState(childObject, properties);
        }

        /// <summary>
        /// Determine whether the object is in Reset State (Default or Defaut2)
        /// </summary>
        /// <param name="objectData">The object data.</param>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        public virtual bool IsPropertyInResetState(IObject objectData, string key)
        {
            //just doing property evaluation
            IObjectProperty property = objectData.SearchCellsBasedOnKey(key);

            if (property != null)
            {
                // Only Answer and Comment properties can be in reset state; a cell of any other
                // type, or a missing cell, returns false.
                if (property.Type == ObjectPropertyType.Answer || property.Type == ObjectPropertyType.Comment)
                {
                    // Key-based properties are compared by ValueKey against both default keys, the
                    // others by Value against both default values, so a value equal to
                    // DefaultValue2 also counts as reset.
                    if (property.IsDefaultValueSpecifiedAsKey)
                    {
                        if (property.ValueKey.IsStringEqual(property.DefaultValueKey2) || property.ValueKey.IsStringEqual(property.DefaultValueKey))
                            return true;
                    }
                    else
                    {
                        //ABC is not Reset. ABC is expected to be written as $ABC% if ABC is an EParam.
                        if (property.Value.IsStringEqual(property.DefaultValue2) || property.Value.IsStringEqual(property.DefaultValue))
                            return true;
                    }
                }
            }

            // Reached for missing cells, other property types and values matching neither default.
            return false;
        }
        #endregion
    }
}
