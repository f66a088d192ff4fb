/*
 * Keeps related grids in step when a user edits a cell. Each public handler receives the edited
 * cell as the first element of a params array and then moves findings between the significant
 * matter and control deficiency tables, flows values into other collections through
 * BinderDataStore, resets cells to their defaults, or validates a change of finding type. The
 * handlers share the BinderDataStore and this extension's TitleID. The protected UpdateRowData
 * overloads stamp a flowed row with its source row's key and identifier, and AddUpdateObjectData
 * creates or patches a row in a target table. Every public handler catches its own exceptions and
 * traces them, so a failure never reaches the caller.
 */
namespace Galdalin.KnowledgeCoach.Base.Extension
{
    #region Namespaces
    using System;
    using System.Collections.Generic;
    using Galdalin.CommonLibrary.Tracing;
    using Galdalin.KnowledgeCoach.Interface;
    #endregion

    /// <summary>
    /// This class is inherited by different Solution packs. Each Solution Pack must construct the methdos that are required by it only 
    /// </summary>
    public partial class BaseExtension : IKnowledgeCoachTitleExtension3, IKnowledgeCoachTitleRiskExtension
    {
        /// <summary>
        /// Moves a finding between the significant matter and control deficiency lists when its type changes
        /// </summary>
        /// <param name="arrParameters">ParentObject and value</param>
        public virtual void ChangeTypeOfFindings(params object[] arrParameters)
        {
            IObjectProperty activePropertyInChange = null;
            string strOldDataValue = string.Empty;
            string strActiveDataValue = string.Empty;            
            IObjectProperty objProperty = null;

            try
            {
                // Fills the edited cell and a second out value, which this method treats as the
                // value the cell held before the edit; together with the cell's current Value it
                // decides which table the finding leaves and which it joins.
                GetObjectPropertyFromParams(out activePropertyInChange, out strOldDataValue, arrParameters);
                // Edits in a container whose key, trimmed and upper-cased, equals "KBA202" are
                // ignored, so " kba202 " is skipped as well.
                if (activePropertyInChange != null && activePropertyInChange.MainObjectCollection.Container.Key.Trim().ToUpper() != "KBA202")
                {
                    strActiveDataValue = activePropertyInChange.Value;
                    string strList = activePropertyInChange.MainObjectCollection.Container.DataBindingInfo.MajorContainerList;

                    // When the type text did not really change, nothing is removed or re-added, so
                    // the finding keeps its existing table entry.
                    if (strOldDataValue.IsStringEqual(strActiveDataValue))
                    {
                        return;
                    }

                    string strContainerListKey = activePropertyInChange.MainObjectCollection.Container.Key;

                    // Only rows that are part of the collection's ObjectList are processed; any
                    // other row is left alone.
                    if (activePropertyInChange.MainObjectCollection != null &&
                        activePropertyInChange.MainObjectCollection.ObjectList.Contains(activePropertyInChange.ParentPropertyList.ParentRow))
                    {
                        // The Description cell is read here because its Value becomes the text of
                        // the entry added to the new type's table further down.
                        objProperty = GetObjectProperty(activePropertyInChange.ParentPropertyList.ParentRow, "Description");
                        // The old type's entry is removed first, keyed by the row key, so the
                        // finding is taken out of one table before it goes into the other. For
                        // example, going from "Significant Matter" to "Control Deficiency" removes
                        // the row from SigFlowfindingsUserEntry and then adds it to
                        // IntCtrlFlowfindingsUserEntry.
                        if (strOldDataValue.IsStringEqual("Significant Matter"))
                        {
                            BinderDataStore.RemoveEntryFromTable(activePropertyInChange.MainObjectCollection.Container.TitleID, activePropertyInChange.MainObjectCollection.Container.MajorContainerList, "SigFlowfindingsUserEntry", activePropertyInChange.ParentPropertyList.ParentRow.Key);
                        }
                        else if (strOldDataValue.IsStringEqual("Control Deficiency"))
                        {
                            BinderDataStore.RemoveEntryFromTable(activePropertyInChange.MainObjectCollection.Container.TitleID, activePropertyInChange.MainObjectCollection.Container.MajorContainerList, "IntCtrlFlowfindingsUserEntry", activePropertyInChange.ParentPropertyList.ParentRow.Key);
                        }

                        // A new type other than the two listed only removes the old entry and adds
                        // none. AddUpdateObjectData creates a row holding the description when no
                        // row has this key; when a row already exists, it replaces the old type
                        // text inside that row's Description.
                        if (strActiveDataValue.IsStringEqual("Significant Matter"))
                        {
                            AddUpdateObjectData(activePropertyInChange.MainObjectCollection.Container.TitleID, "SigFlowfindingsUserEntry", activePropertyInChange.ParentPropertyList.ParentRow.Key, "Description", strOldDataValue, objProperty.Value, activePropertyInChange.ParentPropertyList.ParentRow, activePropertyInChange);
                        }
                        else if (strActiveDataValue.IsStringEqual("Control Deficiency"))
                        {
                            AddUpdateObjectData(activePropertyInChange.MainObjectCollection.Container.TitleID, "IntCtrlFlowfindingsUserEntry", activePropertyInChange.ParentPropertyList.ParentRow.Key, "Description", strOldDataValue, objProperty.Value, activePropertyInChange.ParentPropertyList.ParentRow, activePropertyInChange);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is traced and not rethrown, so a removal that already happened
                // stays in place if the add step fails.
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Updates the description of a finding in the significant matter or control deficiency list
        /// </summary>
        /// <param name="arrParameters">ParentObject and value</param>
        public virtual void ChangeDescriptionOfFindings(params object[] arrParameters)
        {
            IObjectCollection objCollection = null;
            IObjectProperty activePropertyInChange = null;
            string strDataValue = null;
            string strFindingType = null;
            string strOldDataValue = string.Empty;
            string strActiveDataValue = string.Empty;
            IObject objData = null;

            try
            {
                // Gets the edited cell and its prior value in the same way as
                // ChangeTypeOfFindings.
                GetObjectPropertyFromParams(out activePropertyInChange, out strOldDataValue, arrParameters);
                // Edits from the container keyed "KBA202" (compared trimmed and upper-cased) are
                // skipped here too.
                if (activePropertyInChange != null && activePropertyInChange.MainObjectCollection.Container.Key.Trim().ToUpper() != "KBA202")
                {
                    string strKey = activePropertyInChange.ParentPropertyList.ParentRow.Key;
                    strActiveDataValue = activePropertyInChange.Value;
                    // An edit that leaves the value unchanged does not touch the findings tables.
                    if (strOldDataValue.IsStringEqual(strActiveDataValue))
                    {
                        return;
                    }

                    if (activePropertyInChange.MainObjectCollection != null &&
                        activePropertyInChange.MainObjectCollection.ObjectList.Contains(activePropertyInChange.ParentPropertyList.ParentRow))
                    {
                        // Description and FindingType are read back from the row rather than from
                        // the edited cell, so the stored entry receives the row's current
                        // description.
                        strDataValue = GetObjectPropertyValue(activePropertyInChange.ParentPropertyList.ParentRow, "Description");
                        strFindingType = GetObjectPropertyValue(activePropertyInChange.ParentPropertyList.ParentRow, "FindingType");

                        // FindingType picks the table to update. For any other type objCollection
                        // stays null and is passed to GetObjectData as null.
                        if (strFindingType.IsStringEqual("Significant Matter"))
                        {
                            objCollection = BinderDataStore.GetCollection(activePropertyInChange.MainObjectCollection.Container.TitleID, activePropertyInChange.MainObjectCollection.Container.MajorContainerList, "SigFlowfindingsUserEntry");
                        }
                        else if (strFindingType.IsStringEqual("Control Deficiency"))
                        {
                            objCollection = BinderDataStore.GetCollection(activePropertyInChange.MainObjectCollection.Container.TitleID, activePropertyInChange.MainObjectCollection.Container.MajorContainerList, "IntCtrlFlowfindingsUserEntry");
                        }

                        // The entry is looked up by the source row's key, which is the same key
                        // ChangeTypeOfFindings used when it created the entry.
                        objData = GetObjectData(objCollection, activePropertyInChange.ParentPropertyList.ParentRow.Key);

                        // Only an existing entry is updated; this method never creates one, so a
                        // finding that was never moved into a table keeps no copy there.
                        if (objData != null)
                        {
                            SetObjectPropertyValue(objData, "Description", strDataValue);                            
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure is traced and the edit itself is left in place.
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Reset default values in the Inherent Risk Assessment Grid
        /// </summary>
        /// <param name="arrParameters">ParentObject and PropertyCheck</param>
        public virtual void ResetValuesInInherentRiskAssessment1(params object[] arrParameters)
        {
            // Second entry point that passes the same parameters straight to
            // ResetValuesInInherentRiskAssessment.
            this.ResetValuesInInherentRiskAssessment(arrParameters);
        }

        /// <summary>
        /// Set values in the Inherent Risk Assessment Grid based on check boxes
        /// </summary>
        /// <param name="arrParameters">ParentObject and PropertyCheck</param>
        public virtual void ResetValuesInInherentRiskAssessment(params object[] arrParameters)
        {
            IObjectProperty activePropertyInChange = null;

            try
            {
                // At least two parameters are required, but only the first, the edited check-box
                // cell, is read.
                if (arrParameters != null && arrParameters.Length > 1)
                {
                    // If the first parameter is not an IObjectProperty, activePropertyInChange is
                    // null and neither reset branch below runs, although the loops are still
                    // walked.
                    activePropertyInChange = arrParameters[0] as IObjectProperty;
                    
                    IObjectProperty propertyInChange = null;
                    // Walks the containers of the primary container list and acts only on those
                    // whose TitleID matches this extension's TitleID.
                    List<IObjectContainer> containerList = BinderDataStore.GetAuditProgramContainerList("PRIMARYMAJORCONTAINERLIST");
                    
                    foreach (Container objContainer in containerList)
                    {
                        if (objContainer.TitleID.IsStringEqual(this.TitleID))
                        {
                            // Every row of each matching container's InherentRiskAssessment
                            // content is reset, not just the row that holds the edited cell.
                            foreach (IObject objRow in objContainer.GetContent("InherentRiskAssessment").ObjectList)
                            {
                                // The check is trimmed and case-insensitive, so "yes" and " Yes "
                                // both count. A "YES" answer restores seven assessment cells to
                                // their DefaultValue, and a cell missing from a row is skipped.
                                if ((activePropertyInChange != null) && activePropertyInChange.Value.Trim().ToUpper() == "YES")
                                {
                                    propertyInChange = objRow.SearchCellsBasedOnKey("environment");
                                    if (propertyInChange != null)
                                    {
                                        propertyInChange.Value = propertyInChange.DefaultValue;
                                    }

                                    propertyInChange = objRow.SearchCellsBasedOnKey("externalfactor");
                                    if (propertyInChange != null)
                                    {
                                        propertyInChange.Value = propertyInChange.DefaultValue;
                                    }

                                    propertyInChange = objRow.SearchCellsBasedOnKey("complexity");
                                    if (propertyInChange != null)
                                    {
                                        propertyInChange.Value = propertyInChange.DefaultValue;
                                    }

                                    propertyInChange = objRow.SearchCellsBasedOnKey("susceptiblity");
                                    if (propertyInChange != null)
                                    {
                                        propertyInChange.Value = propertyInChange.DefaultValue;
                                    }

                                    propertyInChange = objRow.SearchCellsBasedOnKey("degreeofjudgement");
                                    if (propertyInChange != null)
                                    {
                                        propertyInChange.Value = propertyInChange.DefaultValue;
                                    }

                                    propertyInChange = objRow.SearchCellsBasedOnKey("competenceofclient");
                                    if (propertyInChange != null)
                                    {
                                        propertyInChange.Value = propertyInChange.DefaultValue;
                                    }

                                    propertyInChange = objRow.SearchCellsBasedOnKey("misstatements");
                                    if (propertyInChange != null)
                                    {
                                        propertyInChange.Value = propertyInChange.DefaultValue;
                                    }
                                }

                                // This condition is the exact opposite of the one above, so each
                                // row gets one branch only. For example, a value of "No" resets
                                // only the wpreference cell.
                                if ((activePropertyInChange != null) && activePropertyInChange.Value.Trim().ToUpper() != "YES")
                                {
                                    propertyInChange = objRow.SearchCellsBasedOnKey("wpreference");
                                    if (propertyInChange != null)
                                    {
                                        propertyInChange.Value = propertyInChange.DefaultValue;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while resetting is traced. Rows reset before the failure keep their
                // default values.
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Validate Data for Specific Risk and FS Level Risk
        /// </summary>
        /// <param name="arrParameters">Under Collection and New Data for Under Collection</param>
        /// <returns>Returns the error information, or null when the data is valid</returns>
        public ErrorInfo ValidateData(params object[] arrParameters)
        {
            try
            {
                IObjectProperty activeObjectProperty = null;
                string newDataValue = string.Empty;
                
                // Expects the edited cell first and the proposed new value second; with fewer
                // parameters the data is reported as valid.
                if (arrParameters != null && arrParameters.Length > 1)
                {
                    activeObjectProperty = arrParameters[0] as IObjectProperty;

                    // A null second parameter is treated as an empty string, so clearing a cell is
                    // compared against "" rather than null.
                    if (arrParameters[1] != null)
                    {
                        newDataValue = arrParameters[1] as string;
                    }
                    else
                    {
                        newDataValue = string.Empty;
                    }

                    // Validation runs only when the proposed value differs from the cell's current
                    // Value, which means Value still holds the old data at this point.
                    if (activeObjectProperty != null && !activeObjectProperty.Value.IsStringEqual(newDataValue))
                    {
                        // Only cells in the findingsUserEntry collection are validated. Edits in
                        // any other collection return null, meaning no error.
                        if (activeObjectProperty.MainObjectCollection.Key.IsStringEqual("findingsUserEntry"))
                        {
                            return this.ValidateFindingData(arrParameters);
                        }
                    }
                }

                return null;
            }
            catch (Exception ex)
            {
                // A failure during validation is traced and reported as null, the same result as
                // valid data.
                GaldalinTrace.WriteException(ex);
                return null;
            }
        }

        /// <summary>
        /// This function would be implemented by interested titles
        /// </summary>
        /// <param name="arrParameters">First Object would be IObjectProperty </param>
        public virtual void ResultResetValues(params object[] arrParameters)
        {
            IObjectProperty activeObjectProperty = null;            
            string strMinorContainerKey = string.Empty;

            try
            {
                // Gets the edited cell; the second out value is filled but plays no part in the
                // reset.
                GetObjectPropertyFromParams(out activeObjectProperty, out strMinorContainerKey, arrParameters);

                IObjectCollection objectCollection = activeObjectProperty.MainObjectCollection;
                // Finds the workpaper that owns the edited cell's collection, because the reset
                // depends on that workpaper's refresh state.
                WorkpaperDataStore workPaperDataStore = BinderDataStore.WorkpaperDataStores.GetWorkPaperByObjectCollection(activeObjectProperty.MainObjectCollection);

                // Nothing is reset while RefreshingFirstTimeAfterOpen is set, so the two cells
                // return to their defaults only for edits made after that first refresh.
                if (!workPaperDataStore.RefreshingFirstTimeAfterOpen)
                {
                    // Only the first row of the collection is touched. Its PerformedBy and
                    // Wpreference cells are both set back to their DefaultValue.
                    IObjectProperty prpPerformedBy = GetObjectProperty(objectCollection.ObjectList[0], "PerformedBy");
                    IObjectProperty prpWPRef = GetObjectProperty(objectCollection.ObjectList[0], "Wpreference");
                    prpPerformedBy.Value = prpPerformedBy.DefaultValue;
                    prpWPRef.Value = prpWPRef.DefaultValue;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Flow 'ApplicationName' to IT Control
        /// </summary>
        /// <param name="arrParameters">First object Would be IObjectProperty</param>
        public virtual void FlowApplicationName(params object[] arrParameters)
        {
            try
            {
                // This overload returns only the edited cell, or null when the parameters do not
                // carry one.
                IObjectProperty iObjectProperty = GetObjectPropertyFromParams(arrParameters);

                if (iObjectProperty != null)
                {
                    // The major container list key comes from the container's data binding
                    // information and tells FlowData where the flow targets live.
                    string strMajorContainerKey = iObjectProperty.MainObjectCollection.Container.DataBindingInfo.MajorContainerList;
                    // Flows the edited cell's value from source to target under the
                    // "BasicITcontrolsFlow" content and the "AppName" cell key; the row it
                    // returns, if any, is the target row.
                    IObject objParentRow = BinderDataStore.FlowData(
                        strMajorContainerKey,
                        "BasicITcontrolsFlow",
                        "AppName",
                        FlowType.FlowDataFromSourceToTarget,
                        true,
                        iObjectProperty,
                        string.Empty,
                        false);

                    if (objParentRow != null)
                    {
                        // Copies the source row's Key and Identifier onto the target row so that
                        // the target stays paired with the row that fed it.
                        UpdateRowData(objParentRow, arrParameters);

                        // The matching row in IntCtrlFlowBasicITcontrols, found by the same key,
                        // gets the same identifier and key, so the rows in both collections carry
                        // the source row's key.
                        IObjectCollection iCollection = BinderDataStore.GetCollection(objParentRow.MainObjectCollection.Container.TitleID, objParentRow.MainObjectCollection.Container.MajorContainerList, "IntCtrlFlowBasicITcontrols");
                        IObject iRow = GetObjectData(iCollection, objParentRow.Key);
                        if (iRow != null)
                        {
                            UpdateRowData(objParentRow.Identifier, objParentRow.Key, iRow);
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
        /// Update the diagnostics to reflect the latest user edits.
        /// </summary>
        /// <param name="arrParameters">First object Would be IObjectProperty</param>
        public virtual void BussinussDREforDiagnosticsNotificationDispatcher(params object[] arrParameters)
        {
            try
            {
                IObjectProperty iObjectProperty = GetObjectPropertyFromParams(arrParameters);

                if (iObjectProperty != null)
                {
                    // Finds the workpaper owning the edited cell's collection and asks its
                    // dispatcher to refresh the diagnostics pane; no data is changed.
                    BinderDataStore.WorkpaperDataStores.GetWorkPaperByObjectCollection(iObjectProperty.MainObjectCollection).NotificationDispatcher.NotifyDiagnosticPane();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        
        /// <summary>
        /// Flow 'Description Of Control Deficiencies' in Control Activities Conclusions
        /// </summary>
        /// <param name="arrParameters">First Object would be IObjectProperty</param>
        public virtual void FlowControlDeficienciesDescription(params object[] arrParameters)
        {
            try
            {
                IObjectProperty iObjectProperty = GetObjectPropertyFromParams(arrParameters);
                
                // Only rows that belong to the edited cell's collection trigger the flow.
                if (iObjectProperty != null && iObjectProperty.MainObjectCollection.ObjectList.Contains(iObjectProperty.ParentPropertyList.ParentRow))
                {
                    string strMajorContainerKey = iObjectProperty.MainObjectCollection.Container.DataBindingInfo.MajorContainerList;
                    // Flows the description in the target-to-source direction for the
                    // IntCtrlFlowControldeficienciescompensating content; the returned row is not
                    // used.
                    BinderDataStore.FlowData(
                        strMajorContainerKey,
                        "IntCtrlFlowControldeficienciescompensating",
                        "description",
                        FlowType.FlowDataFromTargetToSource,
                        false,
                        iObjectProperty,
                        string.Empty,
                        false);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        
        /// <summary>
        /// Flow 'Entity Controls' to 'Control Deficiency'
        /// </summary>
        /// <param name="arrParameters">First object would be IObjectProperty</param>
        public virtual void FlowEntityControlsToControlDeficiency(params object[] arrParameters)
        {
            try
            {
                IObjectProperty iObjectProperty = GetObjectPropertyFromParams(arrParameters);
                
                // Like FlowControlDeficienciesDescription, this runs only for rows present in the
                // collection.
                if (iObjectProperty != null && iObjectProperty.MainObjectCollection.ObjectList.Contains(iObjectProperty.ParentPropertyList.ParentRow))
                {
                    string strMajorContainerKey = iObjectProperty.MainObjectCollection.Container.DataBindingInfo.MajorContainerList;
                    // Uses the same call shape as the other description flows, with
                    // IntCtrlFlowimplementEntLevelctrl as the content key.
                    BinderDataStore.FlowData(
                        strMajorContainerKey,
                        "IntCtrlFlowimplementEntLevelctrl",
                        "description",
                        FlowType.FlowDataFromTargetToSource,
                        false,
                        iObjectProperty,
                        string.Empty,
                        false);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Flow 'IT Controls' to 'Control Deficiency'
        /// </summary>
        /// <param name="arrParameters">First object would be IObjectProperty</param>
        public virtual void FlowControlDeficiency(params object[] arrParameters)
        {
            try
            {
                IObjectProperty iObjectProperty = GetObjectPropertyFromParams(arrParameters);
                
                // Runs only for rows present in the edited cell's collection.
                if (iObjectProperty != null && iObjectProperty.MainObjectCollection.ObjectList.Contains(iObjectProperty.ParentPropertyList.ParentRow))
                {
                    string strMajorContainerKey = iObjectProperty.MainObjectCollection.Container.DataBindingInfo.MajorContainerList;
                    // Uses the same call shape, this time with IntCtrlFlowimplementITcontrols as
                    // the content key.
                    BinderDataStore.FlowData(
                        strMajorContainerKey,
                        "IntCtrlFlowimplementITcontrols",
                        "description",
                        FlowType.FlowDataFromTargetToSource,
                        false,
                        iObjectProperty,
                        string.Empty,
                        false);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Flow 'Knowledge Required' TO 'reference' cell
        /// </summary>
        /// <param name="arrParameters">First object would be IObjectProperty</param>
        public virtual void FlowKnowledgeRequiredRef(params object[] arrParameters)
        {
            try
            {
                IObjectProperty iObjectProperty = GetObjectPropertyFromParams(arrParameters);

                if (iObjectProperty != null)
                {
                    string strMajorContainerKey = iObjectProperty.MainObjectCollection.Container.DataBindingInfo.MajorContainerList;
                    // The target is the SpecialistInfo collection of the same title and major
                    // container list as the edited cell, and it is passed to FlowDataToTarget
                    // below as an explicit collection.
                    IObjectCollection objTargetContent = BinderDataStore.GetCollection(iObjectProperty.MainObjectCollection.Container.TitleID, iObjectProperty.MainObjectCollection.Container.MajorContainerList, "SpecialistInfo");

                    // For Flow we get target collection key as row key in UpdatedCollection instance. So we pass the key to cell 
                    // By Default Cell Key = Generated Object Key so it wont matter for other collections
                    
                    IObject objParentRow = BinderDataStore.FlowDataToTarget(strMajorContainerKey, iObjectProperty, objTargetContent, "text1", FlowType.FlowDataFromSourceToTarget, true, false, iObjectProperty.Key, true);

                    // When a target row comes back, it is stamped with the source row's key and
                    // identifier, just as in FlowApplicationName.
                    if (objParentRow != null)
                    {
                        UpdateRowData(objParentRow, arrParameters);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        
        /// <summary>
        /// Set Default value only if it is empty
        /// </summary>
        /// <param name="arrParameters">First Param would be IObjectProperty</param>
        public virtual void SetDefaultValueForAssertion(params object[] arrParameters)
        {
            try
            {
                IObjectProperty cell = GetObjectPropertyFromParams(arrParameters);
                if (cell != null)
                {
                    // The default is filled only while it is empty. The current Value becomes both
                    // DefaultValue and LastSavedValue, so later calls leave it unchanged. For
                    // example, with DefaultValue "" and Value "High", both become "High"; a later
                    // call when Value is "Low" changes nothing.
                    if (string.IsNullOrEmpty(cell.DefaultValue))
                    {
                        cell.DefaultValue = cell.LastSavedValue = cell.Value;
                    }
                }
            }
            catch (Exception ex)                                                                     
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Flow 'Significant Fraud Risk' Description 
        /// </summary>
        /// <param name="arrParameters">First object Would be IObjectProperty</param>
        public virtual void FlowSignificantFraudRiskDescription(params object[] arrParameters)
        {
            try
            {
                IObjectProperty iObjectProperty = GetObjectPropertyFromParams(arrParameters);
                
                // Only rows that are part of the edited cell's collection are processed.
                if (iObjectProperty != null && iObjectProperty.MainObjectCollection.ObjectList.Contains(iObjectProperty.ParentPropertyList.ParentRow))
                {
                    // The target is the IntCtrlFlowriskrelatedcontrols collection for the edited
                    // cell's own title and major container list.
                    IObjectCollection objCollectionRiskRelatedControls = this.BinderDataStore.GetCollection(iObjectProperty.TitleID(), iObjectProperty.MainObjectCollection.Container.MajorContainerList, "IntCtrlFlowriskrelatedcontrols");

                    IObjectCollection objScopingCollection = this.BinderDataStore.GetCollection(this.TitleID, "PRIMARYMAJORCONTAINERLIST", "Scoping");
                    this.BinderDataStore.WorkpaperDataStores.GetWorkPaperByObjectCollection(objScopingCollection);

                    // The target entry's key is built from the row key and the index of the
                    // controlsimplemented cell within the row's property list. For example, row
                    // key "R1" with that cell at index 4 gives "R1-4" before TrimId is applied.
                    IObjectProperty controlsImplemented = GetObjectProperty(iObjectProperty.ParentPropertyList.ParentRow, "controlsimplemented");

                    string key = CommonFunctions.TrimId(iObjectProperty.ParentPropertyList.ParentRow.Key + "-" + iObjectProperty.ParentPropertyList.IndexOf(controlsImplemented).ToString(), true);
                    IObject objRiskRelatedOverviewData = this.GetObjectData(objCollectionRiskRelatedControls, key);

                    // When that entry exists, its Description becomes the fixed "designed, but not
                    // implemented" sentence followed by the value of the row's internalcontrols
                    // cell.
                    if (objRiskRelatedOverviewData != null)
                    {
                        this.SetObjectPropertyValue(objRiskRelatedOverviewData, "Description",
                            "The following control has been designed, but not implemented: " + iObjectProperty.Sibling("internalcontrols"));
                    }

                    // A second entry, keyed the same way but using the controlsdesignedeffectively
                    // cell's index, receives only the internalcontrols value. Both entries are
                    // refreshed on every call, and a missing entry is simply skipped.
                    IObjectProperty controlsDesignedEffectively = GetObjectProperty(iObjectProperty.ParentPropertyList.ParentRow, "controlsdesignedeffectively");

                    key = CommonFunctions.TrimId(iObjectProperty.ParentPropertyList.ParentRow.Key + "-" + iObjectProperty.ParentPropertyList.IndexOf(controlsDesignedEffectively).ToString(), true);
                    objRiskRelatedOverviewData = this.GetObjectData(objCollectionRiskRelatedControls, key);

                    if (objRiskRelatedOverviewData != null)
                    {
                        this.SetObjectPropertyValue(objRiskRelatedOverviewData, "Description", iObjectProperty.Sibling("internalcontrols"));
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// This method is used to flow the Overall Response from Risk to Key Assertions Grid
        /// </summary>
        /// <param name="arrParameters">objective that is more accurate picklist container would return the type as IObjectCollection and less accurate type is returned as object</param>
        public virtual void FlowInherentRiskOverAllResponse(params object[] arrParameters)
        {
            string strNewValue = string.Empty;
            string strRowKey = string.Empty;
            IObjectCollection objCollection = null;
            string strMajorContainerKey = string.Empty;

            try
            {
                IObjectProperty objParent = this.GetObjectPropertyFromParams(arrParameters);
                WorkpaperDataStore wPFirst = null;

                if (objParent != null)
                {
                    // Get the IR cell of the Overall Response Section
                    strRowKey = objParent.ParentPropertyList.ParentRow.Key;
                    // The edited cell's new value is what will be copied into the IR cell of the
                    // matching assertion row.
                    strNewValue = objParent.Value;
                    strMajorContainerKey = objParent.MainObjectCollection.Container.DataBindingInfo.MajorContainerList;
                    // Looks up the RelevantAssertion collection under "AUDITAREA" for the edited
                    // cell's container key, using the five-argument GetCollection overload.
                    objCollection = this.BinderDataStore.GetCollection(strMajorContainerKey, this.TitleID, "AUDITAREA", objParent.MainObjectCollection.Container.Key, "RelevantAssertion");
                    if (objCollection != null)
                    {
                        // The assertion row is matched by the source row's key, so only a row
                        // created with that same key is updated.
                        IObject objObject = this.GetObjectData(objCollection, strRowKey);
                        if (objObject != null)
                        {
                            // The IR cell receives the new value first. Its flow information is
                            // then recorded against the source workpaper and cell, which fills
                            // SourceData for the steps that follow.
                            this.SetObjectPropertyValue(objObject, "IR", strNewValue);
                            wPFirst = this.BinderDataStore.WorkpaperDataStores.GetWorkPaperByObjectCollection(objParent.MainObjectCollection);
                            this.BinderDataStore.UpdateSourceDataFlowInformation(objObject, "IR", wPFirst, objParent, objParent.Key, FlowType.FlowDataFromSourceToTarget, true);

                            // This must run after UpdateSourceDataFlowInformation, because it
                            // reads and patches the SourceData that call just wrote.
                            IObjectProperty objProp = objObject.SearchCellsBasedOnKey("IR");
                            if (!string.IsNullOrEmpty(objProp.SourceData))
                            {
                                DataFlowInformationList objDataFlowInformationList = new DataFlowInformationList();

                                // Only the first deserialized entry is changed: it is pointed at
                                // the AuditareaRelevantAssertions workpaper instance and the
                                // "AUDITAREA" container list, and then the list is serialized back
                                // into the cell.
                                objDataFlowInformationList.DeSerialize(objProp.SourceData);
                                if (objDataFlowInformationList.Count > 0)
                                {
                                    objDataFlowInformationList[0].SourceData.WorkpaperInstanceID = this.BinderDataStore.GetWorkPaperInstanceID(objParent.MainObjectCollection.Container.TitleID, objParent.MainObjectCollection.Container.MajorContainerList, "AuditareaRelevantAssertions");
                                    objDataFlowInformationList[0].SourceData.ContainerListKey = "AUDITAREA";
                                    objProp.SourceData = objDataFlowInformationList.Serialize();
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
        }
        #region Protected Methods
        
        /// <summary>
        /// Update the RowID and Key in the resultant object.
        /// </summary>
        /// <param name="strRowID">ID Base of the Source Object</param>
        /// <param name="strRowKey">Key of the Source Object</param>
        /// <param name="objectData">Result Object as Object.</param>
        protected virtual void UpdateRowData(string strRowID, string strRowKey, IObject objectData)
        {
            try
            {
                // A null target row is ignored.
                if (objectData != null)
                {
                    // Key, Identifier and the ID cell are all set together so the row's identity
                    // and its visible ID agree.
                    objectData.Key = strRowKey;
                    objectData.Identifier = strRowID;
                    SetObjectPropertyValue(objectData, "ID", strRowID);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Update the RowID and Key in the resultant object.
        /// </summary>
        /// <param name="objectData">Result Object as Object.</param>
        /// <param name="arrParameters">Source Property as IObjectProperty</param>
        protected virtual void UpdateRowData(IObject objectData, params object[] arrParameters)
        {
            try
            {
                if (objectData != null)
                {
                    string strRowId = string.Empty;
                    string strRowKey = string.Empty;
                    // The source row is taken from the edited cell in the parameters. Without one,
                    // the target row is left unchanged.
                    IObjectProperty activePropertyInChange = this.GetObjectPropertyFromParams(arrParameters);

                    if (activePropertyInChange != null)
                    {
                        strRowId = activePropertyInChange.ParentPropertyList.ParentRow.Identifier;
                        strRowKey = activePropertyInChange.ParentPropertyList.ParentRow.Key;

                        this.UpdateRowData(strRowId, strRowKey, objectData);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Updates the object data into a collection
        /// </summary>
        /// <param name="titleID">Title ID that contains the collection</param>
        /// <param name="contentKey">Collection Key</param>
        /// <param name="rowID">The Row ID with which the data will be added</param>
        /// <param name="strKey">Key of the property where the data has changed</param>
        /// <param name="strOldDataValue">The old data will which will be replaced with the new data</param>
        /// <param name="strDataValue">The new data</param>
        /// <param name="sourceObjectData">Source Object</param>
        /// <param name="sourceObjectProperty">Source Object Property</param>
        protected virtual void AddUpdateObjectData(
            string titleID,
            string contentKey,
            string rowID,
            string strKey,
            string strOldDataValue,
            string strDataValue,
            IObject sourceObjectData,
            IObjectProperty sourceObjectProperty)
        {
            try
            {
                // The collection is found by the given titleID and content key, but the major
                // container list is taken from the source property's container.
                IObjectCollection objCollection = this.BinderDataStore.GetCollection(titleID, sourceObjectProperty.MainObjectCollection.Container.MajorContainerList, contentKey);
                if (objCollection != null && objCollection.ObjectList != null)
                {
                    // An existing row is looked up by rowID, which is the source row's key, so
                    // each source row maps to at most one row here.
                    IObject iNoteData = objCollection.ObjectList.SearchBasedOnKey(rowID);
                    if (iNoteData == null)
                    {
                        // A missing row is created and its strKey cell filled before it is added
                        // to the list; BuildRule runs only after the add.
                        iNoteData = objCollection.ObjectList.NewRow(rowID, rowID, true);
                        (iNoteData.SearchCellsBasedOnKey(strKey)).Value = strDataValue;
                        objCollection.ObjectList.Add(iNoteData);
                        iNoteData.BuildRule();
                    }
                    else
                    {
                        // An existing row is patched rather than overwritten: every occurrence of
                        // the old text in the strKey cell is replaced with the new text. For
                        // example, "abc old def" with old "old" and new "new" becomes "abc new
                        // def". An empty old value leaves the row unchanged.
                        if (!string.IsNullOrEmpty(strOldDataValue))
                        {
                            (iNoteData.SearchCellsBasedOnKey(strKey)).Value = (iNoteData.SearchCellsBasedOnKey(strKey)).Value.Replace(strOldDataValue, strDataValue);
                        }
                    }
                    // Finds the workpaper of the source row's container. When none is found, the
                    // row is still added or patched, but no flow link is recorded.
                    WorkpaperDataStore wpDataStore = this.BinderDataStore.WorkpaperDataStores.GetWorkpaperByContainerKey(sourceObjectData.MainObjectCollection.Container.TitleID, sourceObjectData.MainObjectCollection.Container.MajorContainerList, sourceObjectData.MainObjectCollection.Container.Key);

                    // The internal source-to-target link from the source property is recorded for
                    // both new and existing rows.
                    if (wpDataStore != null)
                    {
                        // Updating Source Data into the DRE
                        BinderDataStore.UpdateSourceDataFlowInformation(iNoteData, wpDataStore, sourceObjectProperty, FlowType.InternalFlowFromSourceToTarget);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
    
        /// <summary>
        /// Validate Data for Finding Collection 
        /// </summary>
        /// <param name="arrParameters">Under Collection and New Data for Under Collection</param>
        /// <returns>Returns the error information, or null when the data is valid</returns>
        protected virtual ErrorInfo ValidateFindingData(params object[] arrParameters)
        {
            try
            {
                // Reads the edited cell again from the same parameters that ValidateData received.
                IObjectProperty activeObjectProperty = this.GetObjectPropertyFromParams(arrParameters);
                if (activeObjectProperty != null)
                {
                    // The check looks at the cell's current Value, which is the value being
                    // replaced. A warning is therefore raised only when the finding is changed
                    // away from "Financial Statement Level Risk" or "Specific Risk". The
                    // comparison is trimmed and case-insensitive.
                    if (activeObjectProperty.Value.Trim().ToUpper().Equals("Financial Statement Level Risk".Trim().ToUpper()) || 
                        activeObjectProperty.Value.Trim().ToUpper().Equals("Specific Risk".Trim().ToUpper()))
                    {
                        // Editor rights on KBA502 for this binder are checked first, so a user
                        // without them gets the CurrentEditor error even if a risk exists.
                        if (!this.BinderDataStore.IsUserHasCurrentEditorRightForKBA502(this.BinderDataStore.ID))
                        {
                            return new ErrorInfo() { ErrorType = ErrorType.CurrentEditor, ErrorMessage = "You must be the current editor of workpaper " + this.BinderDataStore.GetIndexAndNameOfKBA502(this.BinderDataStore.ID) + " in order to modify a risk." };
                        }
                        else if ((this.GetRiskDetail(activeObjectProperty.ParentPropertyList.ParentRow.Key) is RiskDetail))
                        {
                            return new ErrorInfo() { ErrorType = ErrorType.FindingTypeChange, ErrorMessage = "Changing the type of finding will delete the risk. Are you sure you want to permanently delete this risk?" };
                        }
                    }
                }

                return null;
            }
            catch (Exception ex)
            {
                // A failure is traced and returns null, which the caller treats the same as valid
                // data.
                GaldalinTrace.WriteException(ex);
                return null;
            }
        }

        #endregion
    }
}
