using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.CommonLibrary.Tracing;


namespace Galdalin.KnowledgeCoach.Base.Extension
{

    /// <summary>
    /// This class is used as  a base class to be derived in 
    /// installed titles
    /// </summary>	
    public partial class BaseExtension : IKnowledgeCoachTitleExtension3, IKnowledgeCoachTitleExtension2, IKnowledgeCoachTitleExtension1,
        IKnowledgeCoachTitleExtension, IKnowledgeCoachTitleRiskExtension, IDisposable
    {
        #region Protected Methods

        /// <summary>
        /// Raises "unnecessary" or "missing" workpaper diagnostics on the strCell cell of every
        /// object in the collection, depending on whether the workpaper tagged strWPKey exists for
        /// this title.
        /// </summary>
        protected virtual void GenerateMappingUnnecessaryWPDiagnostics(IObjectProperty property, string strCell, string strWPKey, string missingRuleId, string unnecessaryRuleID)
        {
            try
            {
                bool bIsYesValueExist = false;
                // With an empty object list nothing is looked up and no stale diagnostic is
                // cleared.
                if (property.MainObjectCollection.ObjectList.Count > 0)
                {
                    // A null result here is what makes the workpaper count as missing in the loop
                    // below.
                    WorkpaperDataStore wpDataStore = BinderDataStore.WorkpaperDataStores.GetWorkpaperByReferenceTag(property.MainObjectCollection.Container.TitleID.Trim(), strWPKey);
                    foreach (IObject obj in property.MainObjectCollection.ObjectList)
                    {
                        // One YES anywhere in the collection is enough to keep the workpaper
                        // needed. The comparison trims and ignores case, so " yes " counts as
                        // well.
                        if (((IDREData)obj.SearchCellsBasedOnKey(strCell)).Value.Trim().ToUpper() == "YES")
                        {
                            bIsYesValueExist = true;
                            break;
                        }
                    }

                    // Both diagnostic objects are built once and shared by every cell they are
                    // added to.
                    DiagnosticData missingWPDiagnosticData = BinderDataStore.CreateDiagnosticsData(TitleID, property, missingRuleId);
                    DiagnosticData unnecessaryWPDiagObj = BinderDataStore.CreateDiagnosticsData(TitleID, property, unnecessaryRuleID);
                    foreach (IObject obj in property.MainObjectCollection.ObjectList)
                    {
                        IObjectProperty objcellProperty = obj.SearchCellsBasedOnKey(strCell);
                        // Both types are cleared on every run before re-evaluating, so re-running
                        // the rule never stacks duplicates. It also removes a diagnostic whose
                        // condition no longer holds.
                        objcellProperty.DiagnosticList.RemoveByType(unnecessaryWPDiagObj.Type);
                        objcellProperty.DiagnosticList.RemoveByType(missingWPDiagnosticData.Type);
                        if (wpDataStore != null)
                        {
                            //When workpaper is available 
                            if (objcellProperty.Value.Trim().ToUpper() == "NO" && !bIsYesValueExist)
                            {
                                //Binder  Documentation value shd  be No for all and workpaper exists
                                // add diagnostic cos workpaper is unnecessary
                                BinderDataStore.AddDiagnosticData(objcellProperty, unnecessaryWPDiagObj, "UnnecessaryWP");
                            }
                        }
                        else
                        {
                            //When workpaper is not available 
                            if (objcellProperty.Value.Trim().ToUpper() == "YES" )
                            {
                                // if any one of the Binder Documentation property has value YES and  workpaper not available add diagnosti
                                //Add diagnostic cos workpaper is missing
                                BinderDataStore.AddDiagnosticData(objcellProperty, missingWPDiagnosticData, "MissingWP");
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
        /// Raises a missing-workpaper diagnostic on each service organization row whose report type
        /// needs a workpaper but has none bound to it.
        /// </summary>
        protected virtual void GenerateMissingWorkPaperDiagnosticsForSerOrg(IObjectProperty property, string rowKeyToSearch, string ruleID)
        {
            try
            {
                //Missing workpaper diagnostic was not being raised for SerOrgf as when deleted the object becomes null as GetWorkpaperByReferenceTag returns null
                ObjectList objList = property.ParentPropertyList.ParentRow.ParentObjectList;
                // If either global value cannot be resolved it stays empty, so a row with an empty
                // ReportType would then count as needing a workpaper.
                string multipleStrValue = string.Empty;
                string singleStrValue = string.Empty;

                //Missing workpaper diagnostic was not being raised for SerOrgf as when deleted the object becomes null as GetWorkpaperByReferenceTag returns null
                DiagnosticData missingWPDiagnosticData = BinderDataStore.CreateDiagnosticsData(TitleID, property, ruleID);
                IDREData dreData = BinderDataStore.DataReferenceEngine.GetDREData("Global.typei", property.MainObjectCollection.Container);
                if (dreData != null)
                {
                    multipleStrValue = dreData.Value;
                }
                dreData = BinderDataStore.DataReferenceEngine.GetDREData("Global.typeii", property.MainObjectCollection.Container);
                if (dreData != null)
                {
                    singleStrValue = dreData.Value;
                }
                // Every sibling row is re-evaluated, not just the row that changed.
                foreach (IObject obj in objList)
                {
                    // The workpaper is matched by the row's own object key rather than by
                    // reference tag. This makes a deleted workpaper show up as absent.
                    IObjectProperty objectProperty = obj.PropertyList.Find(pred => pred.Key == rowKeyToSearch);

                    // The diagnostic is cleared before the check so that a row which now has its
                    // workpaper loses the diagnostic.
                    objectProperty.DiagnosticList.RemoveByType(missingWPDiagnosticData.Type);

                    //Missing workpaper diagnostic was not being raised for SerOrgf as when deleted the object becomes null as GetWorkpaperByReferenceTag returns null
                    if (BinderDataStore.WorkpaperDataStores.Find(predicate => (predicate.DataBindingInfo.DataBindingKey.Trim().ToUpper() == obj.Key.Trim().ToUpper())
                        && predicate.TitleID.Trim().ToUpper() == TitleID.Trim().ToUpper()) == null)
                    {
                        // Only the two report types read from Global.typei and Global.typeii
                        // require a workpaper. Any other value never raises "missing".
                        if (obj.SearchCellsBasedOnKey("ReportType").Value == multipleStrValue
                            || obj.SearchCellsBasedOnKey("ReportType").Value == singleStrValue)
                        {
                            //Add diagnostic cos workpaper is missing
                            BinderDataStore.AddDiagnosticData(objectProperty, missingWPDiagnosticData, "MissingWP");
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
        /// Counterpart of the method above: flags a bound workpaper whose row's report type no
        /// longer calls for one.
        /// </summary>
        protected virtual void GenerateUnnecessaryWorkPaperDiagnosticsForSerOrg(IObjectProperty property, string rowKeyToSearch, string ruleID)
        {
            try
            {
                ObjectList objList = property.ParentPropertyList.ParentRow.ParentObjectList;
                string multipleStrValue = string.Empty;
                string singleStrValueII = string.Empty;
                // The ChooseAnItem value is the unselected placeholder. It is treated like a valid
                // report type so that an unanswered row does not flag its workpaper.
                string ChooseAnItemValue = string.Empty;
                IDREData dreData = BinderDataStore.DataReferenceEngine.GetDREData("Global.typei", property.MainObjectCollection.Container);
                if (dreData != null)
                {
                    multipleStrValue = dreData.Value;
                }
                dreData = BinderDataStore.DataReferenceEngine.GetDREData("Global.typeii", property.MainObjectCollection.Container);
                if (dreData != null)
                {
                    singleStrValueII = dreData.Value;
                }
                dreData = BinderDataStore.DataReferenceEngine.GetDREData("Global.ChooseAnItem", property.MainObjectCollection.Container);
                if (dreData != null)
                {
                    ChooseAnItemValue = dreData.Value;
                }
                foreach (IObject obj in objList)
                {
                    IObjectProperty objectProperty = obj.PropertyList.Find(pred => pred.Key == rowKeyToSearch);
                    IDREData serOrgDre = obj.SearchCellsBasedOnKey("ServiceOrganization");

                    // A fresh diagnostic is created per row because its Description is set per
                    // workpaper below.
                    DiagnosticData unnecessaryWPDiagnostic = BinderDataStore.CreateDiagnosticsData(TitleID, property, ruleID);
                    objectProperty.DiagnosticList.RemoveByType(unnecessaryWPDiagnostic.Type);
                    //Missing workpaper diagnostic was not being raised for SerOrgf as when deleted the object becomes null as GetWorkpaperByReferenceTag returns null
                    WorkpaperDataStore wPaperDataSet =BinderDataStore.WorkpaperDataStores.Find(predicate => (predicate.DataBindingInfo.DataBindingKey.Trim().ToUpper() == obj.Key.Trim().ToUpper())
                        && predicate.TitleID.Trim().ToUpper() == TitleID.Trim().ToUpper());

                    if (wPaperDataSet != null)
                    {

                        // The test is the negation of the "missing" test plus the placeholder. For
                        // example, a row switched from a type II report to any third value gets
                        // flagged, but a row reset to the placeholder does not.
                        if (obj.SearchCellsBasedOnKey("ReportType").Value != multipleStrValue
                            && obj.SearchCellsBasedOnKey("ReportType").Value != singleStrValueII
                            && obj.SearchCellsBasedOnKey("ReportType").Value != ChooseAnItemValue)
                        {
                            // The workpaper name is embedded so that each row's message identifies
                            // its own workpaper.
                            unnecessaryWPDiagnostic.Description = "The Report type that " + wPaperDataSet.WorkpaperName + " was associated with was removed" +
                                    " and this workpaper is no longer needed in your binder.Remove the workpaper.";
                            BinderDataStore.AddDiagnosticData(objectProperty, unnecessaryWPDiagnostic, "UNNECESSARYWP");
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
        /// Get the object property corresponding the objectList, objectKey and propertyKey
        /// </summary>
        /// <param name="objectList">objectList</param>
        /// <param name="objectKey">Key of object</param>
        /// <param name="propertyKey">Key of property</param>
        /// <returns></returns>
        protected virtual IObjectProperty GetDiagObjectProperty(ObjectList objectList, string objectKey, string propertyKey)
        {
            try
            {
                // Keys are upper-cased on the object side only, so callers must pass objectKey and
                // propertyKey already in upper case. First throws when nothing matches; that case
                // ends in the catch and returns null.
                IObject fSIObj = objectList.First(pred => pred.Key.Trim().ToUpper() == objectKey);
                if (fSIObj != null)
                    return fSIObj.PropertyList.Find(pred => pred.Key.Trim().ToUpper() == propertyKey);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }


        /// <summary>
        /// Flags audit-program workpapers whose audit area no longer appears in the overall
        /// tailoring answer. The diagnostics are put on that answer cell.
        /// </summary>
        protected virtual void GenerateAudUnncessoryWorkPaperDiagnostics(IObjectProperty property)
        {
            try
            {
                IObjectProperty objectProperty = GetDiagObjectProperty(property.ParentPropertyList.ParentRow.ParentObjectList, "OVERALL_TQ_TAILORING_AUDITAREAS", "ANSWER");

                // The snapshot is taken before RemoveByType so that the earlier diagnostics,
                // including ones marked deleted, can still be consulted below.
                DiagnosticData[] existingdiagnostics = objectProperty.DiagnosticList.ToArray<DiagnosticData>();

                objectProperty.DiagnosticList.RemoveByType(UnNecessaryWorkPapertype);

                // Only workpapers with binding type 1 for this title are considered.
                List<WorkpaperDataStore> wpDataStoreList = BinderDataStore.WorkpaperDataStores.FindAll(pred => pred.DataBindingInfo.DataBindingTypeID == 1 && pred.TitleID.Trim().ToUpper() == TitleID.Trim().ToUpper());

                if (wpDataStoreList != null && wpDataStoreList.Count > 0)
                {
                    //Phrase wording needs to be corrected for unnecessary workpaper diagnostic since the workpaper is unnecessary 
                    foreach (WorkpaperDataStore dataStore in wpDataStoreList)
                    {
                        // The container list lookup repeats the same call up to three times. Each
                        // result must be non-empty before Find runs.
                        if (BinderDataStore.GetAuditProgramContainerList(dataStore.DataBindingInfo.MajorContainerList) != null 
                            && BinderDataStore.GetAuditProgramContainerList(dataStore.DataBindingInfo.MajorContainerList).Count > 0)
                        {
                            IObjectAuditProgramContainer apContainer = BinderDataStore.GetAuditProgramContainerList(dataStore.DataBindingInfo.MajorContainerList)
                                .Find(pred => pred.DataBindingInfo.DataBindingKey.Trim().ToUpper() == dataStore.DataBindingInfo.DataBindingKey.Trim().ToUpper())
                                        as IObjectAuditProgramContainer;
                        
                            // This is a substring test on the answer text. An audit area name that
                            // appears inside another selected area's name would count as still
                            // selected.
                            if (apContainer != null && !objectProperty.Value.Contains(apContainer.AuditAreaName))
                            {
                                DiagnosticData diagData = new DiagnosticData();
                                diagData.Description = "The Audit area that workpaper " + dataStore.WorkpaperName + " was associated with was removed" +
                                        " and this workpaper is no longer needed in your binder.  Remove the workpaper.";
                                diagData.Type = UnNecessaryWorkPapertype;
                                // The ID is derived from the workpaper's binding key, the rule name
                                // and type, so each workpaper has its own ID, the same across runs.
                                // The IsDeleted check below relies on that.
                                diagData.ID = objectProperty.GetDiagnosticsID(dataStore.DataBindingInfo.DataBindingKey + "AUDUNNECESSARYWPDIAGNOSTICS", diagData.Type);
                                DiagnosticData existingDiagData = null;
                                try
                                {
                                    // First throws when there is no match; the empty catch turns
                                    // that into "no earlier diagnostic".
                                    existingDiagData = existingdiagnostics.First(predicate => predicate.ID.Trim().ToUpper() == diagData.ID.Trim().ToUpper());
                                }
                                catch
                                {
                                }
                                // Current implementaion of DiagnosticsList delete the DiagnosticData from collection when rule is executed again. it does not part of Undo/Redo
                                // If Diagnostic created when user deleted Choose An Item, Now User Undoing it,  It does not add the diagnostic back to  list, 
                                // because we are removing all Unnecessory WP Type diagnostics based on type, since type is same when dignostic corresponding Choose An Item was creted
                                // To fix above problem, Check and verify the dignostic list was contains that Unnecessary WP Type 
                                // if contains add then need of raising diagnostic, recored deleted from list but not physically removed from diagnostics list.
                                if (existingDiagData == null || !existingDiagData.IsDeleted) 
                                {
                                    objectProperty.DiagnosticList.Add(diagData);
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

        /// <summary>
        /// Checks if the diagnostic for Add risk is to be raised.
        /// </summary>
        /// <param name="property">DRE property on which the diagnostic is raised.</param>
        protected virtual void GenerateRiskInCompleteDiagnostics(IObjectProperty property)
        {
            try
            {
                // A row with no RiskDetail, or one of another type, raises nothing.
                var riskDetail = GetRiskDetail(property.ParentPropertyList.ParentRow.Identifier) as RiskDetail;
                if (riskDetail != null)
                {
                    //Add risk detail should display diagnostics only if Significant  or Other is checked and Planned Response  is empty
                    if (riskDetail.RiskLevelType == RiskType.RelatedStatementLevel)
                    {
                        // Statement-level risks need only a planned response. A risk with an empty
                        // name is never flagged.
                        if (!string.IsNullOrEmpty(riskDetail.Name) && string.IsNullOrEmpty(riskDetail.PlannedResponse))
                        {
                            DiagnosticData diagObj = BinderDataStore.CreateDiagnosticsData(TitleID, property, "IncompleteRiskDiagnostics");
                            BinderDataStore.AddDiagnosticData(property, diagObj, "IncompleteRiskDiagnostics");
                        }
                    }
                        //Add risk detail should display diagnostics only if Assertion  or Other risk is checked and Comment or Types is empty
                    else if (!string.IsNullOrEmpty(riskDetail.Name))
                    {
                        // Other risks are incomplete when the comment is empty or no type is
                        // chosen. A null Types list counts the same as an empty one.
                        if (string.IsNullOrEmpty(riskDetail.Comment) || riskDetail.Types == null
                            || riskDetail.Types.Count == 0)
                        {
                            DiagnosticData diagObj = BinderDataStore.CreateDiagnosticsData(TitleID, property, "IncompleteRiskDiagnostics");
                            BinderDataStore.AddDiagnosticData(property, diagObj, "IncompleteRiskDiagnostics");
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

        #region DRE Methods

        /// <summary>
        /// This method is used to drilldown to Risk Summary workpaper
        /// </summary>
        /// <param name="arrParameters">Contains no.of params ,params are RowId, dreData, cellDataSet AuditId,CellId and return parm</param>
        /// <returns>returns Celldata token</returns>
        public virtual object DrillDownToWorkpapersRiskSummary(params Object[] arrParameters)
        {
            try
            {
                // The risk-summary drill-down delegates entirely to GetEmptyRiskTokens. Any
                // exception yields null instead of propagating to the host.
                return GetEmptyRiskTokens(arrParameters);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// This method is used to drilldown to Default workpaper
        /// </summary>
        /// <param name="arrParameters">Contains no.of params ,params are RowId, dreData, cellDataSet AuditId,CellId and return parm</param>
        /// <returns>returns Celldata token</returns>
        public virtual object DrillDownDefaultProgramSteps(params Object[] arrParameters)
        {
            try
            {
                // The true argument is passed through to GetEmptyProgramStepLinkTokens as is.
                return GetEmptyProgramStepLinkTokens(true, arrParameters);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// This method will be called when user 
        /// drag and drops the CellNote on Excel Template.
        /// Made <code>virtual</code> to allow override in related titles, but should not be required.
        /// </summary>
        /// <param name="arrParameters">Contains same information as in InsertDrillDown.</param>
        /// <returns>CellDataTokenList</returns>
        public virtual object InsertDrillDownForAssociation(params Object[] arrParameters)
        {
            try
            {
                // Association and plain insert share SetDrillDown with a null key, so they behave
                // identically.
                return SetDrillDown(null, arrParameters);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// This method will be called when user 
        /// drag and drops the CellNote on Excel Template.
        /// Made <code>virtual</code> to allow override in related titles, but should not be required.
        /// </summary>
        /// <param name="arrParameters">Contains no.of params ,params are RowId, dreData, cellDataSet AuditId,CellId and return parameter.
        ///Refer "Rules and Calculation Language" document for parameter description.</param>
        /// <returns>CellDataTokenList</returns>
        public virtual object InsertDrillDown(params Object[] arrParameters)
        {
            try
            {
                return SetDrillDown(null, arrParameters);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// This method will be called when user 
        /// drag and drops the Data Parameter on Excel Template.
        /// </summary>
        /// <param name="arrParameters">Contains no.of params ,params are RowId, dreData, cellDataTokenList AuditId,CellId etc.
        /// Refer "Rules and Calculation Language" document for parameter description.</param>
        /// <returns>CellDataToken</returns>
        public virtual object DrillDownToAssertionSource(params Object[] arrParameters)
        {
            try
            {
                IObjectProperty objProp = null;
                CellDataTokenList tokenList = null;
                CellDataToken cellDataToken = null;
                DrillDownInfo drillDownInfo = null;
                // With four or fewer parameters no token is built and null is returned. Expected
                // order: row id, property, token list, cell id.
                if (arrParameters.Length > 3)
                {
                    objProp = ((arrParameters[1] as IObjectProperty));
                    tokenList = arrParameters[2] as CellDataTokenList;
                    string cellId = arrParameters[3].ToString();
                    cellDataToken = null;
                    drillDownInfo = null;
                    if (objProp != null)
                    {
                        if (tokenList == null)
                        {
                            tokenList = new CellDataTokenList();
                        }
                        // Check whether the current CellDataTokenList contains the reference to our token name
                        cellDataToken = tokenList.FirstOrDefault(pred => pred.Text.IsStringEqual(objProp.Value));
                        tokenList.Clear();
                        if (cellDataToken == null)
                        {
                            cellDataToken = new CellDataToken();
                            cellDataToken.CreateDrillDownToken(objProp.Value);
                            tokenList.AppendToken(cellDataToken);
                        }
                        else
                        {
                            // Existing CellDataTokenList contains the reference to our controlName
                            (cellDataToken.CellRegionAction.ActionData as DrillDownActionData).DrillDownInfoList.Clear();
                            tokenList.Add(cellDataToken);
                        }
                        // The risk workpaper instance is resolved through the container's
                        // collection key for this title.
                        WorkpaperDataStore actionPlanWPDataStore = BinderDataStore.WorkpaperDataStores[BinderDataStore.GetWorkPaperInstanceID(objProp.MainObjectCollection.Container.TitleID, objProp.MainObjectCollection.Container.MajorContainerList, BinderDataStore.GetObjectCollectionKeyToIdentifyRiskWorkpaper(objProp.MainObjectCollection.Container.TitleID))];
                        // Workpapers exist
                        if (actionPlanWPDataStore != null)
                        {
                            //Construct DrillDownInfo with TableId to be Question Row
                            drillDownInfo = new DrillDownInfo();
                            // The target is the question table row matching the property's parent
                            // row key.
                            drillDownInfo.TableType = TemplateTableType.Question;
                            drillDownInfo.TableId = BinderDataStore.GetWorkpaperTableElementID(actionPlanWPDataStore, drillDownInfo.TableType);
                            drillDownInfo.RowId = objProp.ParentPropertyList.ParentRow.Key;
                            drillDownInfo.WorkpaperInstanceId = actionPlanWPDataStore.InstanceID.ToString();
                            drillDownInfo.WorkpaperName = actionPlanWPDataStore.WorkpaperName;
                            drillDownInfo.TargetType = DrillDownTargetType.Control;
                            drillDownInfo.DrillDownStatus = DrillDownStatus.Valid;
                            (cellDataToken.CellRegionAction.ActionData as DrillDownActionData).DrillDownInfoList.Add(drillDownInfo);
                        }
                    }
                    // A token with targets marks the list dirty and due for refresh. Otherwise the
                    // list is emptied so that no dead link remains in the cell.
                    if ((cellDataToken.CellRegionAction.ActionData as DrillDownActionData).DrillDownInfoList.Count > 0)
                    {
                        tokenList.Dirty = true;
                        tokenList.RefreshToken = true;
                    }
                    else
                    {
                        tokenList.Clear();
                    }
                }
                return tokenList;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return null;
            }
        }

        /// <summary>
        ///  Implements InsertDrillDown and InsertDrillDownForAssociation.
        /// </summary>
        protected virtual object SetDrillDown(string strKey, params Object[] arrParameters)
        {
            try
            {
                //Drill down was inserted in the column where it is not needed. This is because of
                //specific attributes ( like token refresh, dirty flag ) are set wrongly. Corrected all that.
                BaseDREData dreData = new BaseDREData();
                // "dreData" is used when "InsertDrillDown" is called.
                IDREData dreData1 = null;
                CellDataTokenList cellDataTokenList = null;
                string strRowId = string.Empty;
                CellDataToken cellDataToken = null;
                string strAuditID = string.Empty;
                string strCellId = string.Empty;
                string strTargetContext = string.Empty;
                TargetContextList targetContextList = new TargetContextList();
                WorkpaperDataStore wpDataStore = null; // used only for TitleSpecificScenario
                DataFlowInformationList dataflowInformationList = null;
                ICellData cellData = null;
                if (arrParameters != null && arrParameters.Length != 0)
                {
                    // When the existing tokens are still current this returns true, and the
                    // caller's list is returned unchanged without being rebuilt.
                    if (!ExtractAndVerifyTokenParameters(out strAuditID, out strRowId, out cellDataTokenList, out dreData1, out strCellId, out strTargetContext, arrParameters))
                    {
                        // A rebuild always starts from a new list, so old tokens are discarded.
                        cellDataTokenList = new CellDataTokenList();
                        // De-serialize the position within the report
                        targetContextList.DeSerialize(strTargetContext);

                        
                        if (dreData1 != null)
                        {
                            // Only the part before the first underscore is used as the row key.
                            // For example, "R12_3" becomes "R12".
                            strRowId = strRowId.Split('_')[0];   // get the row key
                            if (dreData1 is IObjectProperty)
                            {
                                dataflowInformationList = BinderDataStore.GetDataFlowInformation(dreData1 as IObjectProperty);
                            }
                            // One token is appended per data-flow source. With no source, a single
                            // token is still made from the value.
                            if (dataflowInformationList != null && dataflowInformationList.Count > 0)
                            {
                                foreach (DataFlowInformation dfInformation in dataflowInformationList)
                                {
                                    cellDataToken = GetCellDataTokenForDataFlowInformation(dfInformation, targetContextList, wpDataStore, strKey, strRowId, dreData1, dreData1.Value);
                                    cellDataTokenList.AppendToken(cellDataToken);// Append the token to the CellDataTokenList
                                }
                            }
                            else
                            {
                                // Create a token if we are not able to find the dataflow information
                                cellDataToken = GetCellDataTokenForDataFlowInformation(null, targetContextList, wpDataStore, strKey, strRowId, dreData1, dreData1.Value);

                                // Append the token to the CellDataTokenList
                                cellDataTokenList.AppendToken(cellDataToken);
                            }
                        }
                        else if (arrParameters.Length > 6)
                        {
                            cellData = arrParameters[6] as ICellData;

                            if (cellData != null)
                            {
                                // Create a token
                                cellDataToken = GetCellDataTokenForDataFlowInformation(null, targetContextList, wpDataStore, strKey, strRowId, dreData1, cellData.Text);

                                // Append the token to the CellDataTokenList
                                cellDataTokenList.AppendToken(cellDataToken);
                            }
                        }
                    }
                    return cellDataTokenList;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Get the parameters from the argument that would be required to setdrilldown or generate the token
        /// </summary>
        /// <param name="strAuditID">auditID to return back</param>
        /// <param name="rowId">rowID to return back</param>
        /// <param name="cellDataTokens">token to return back</param>
        /// <param name="dreData">DRE data info to be returned</param>
        /// <param name="cellId">cellid to return</param>
        /// <param name="strTargerContext">target context to return</param>
        /// <param name="arrParameters">arguments passed to be parsed also cab contain null values </param>
        /// <returns>True if we passed all the validations so that we can generate tokens</returns>
        protected virtual bool ExtractAndVerifyTokenParameters(
            out string strAuditID, out string rowId, out CellDataTokenList cellDataTokens, out IDREData dreData
            , out string cellId, out string strTargerContext, params Object[] arrParameters)
        {
            cellDataTokens = null;
            dreData = null;
            rowId = string.Empty;
            strAuditID = string.Empty;
            cellId = string.Empty;
            strTargerContext = string.Empty;
            try
            {
                // Parameter positions: 0 row id, 1 optional DRE data, 2 token list, 3 audit id, 4
                // cell id, 5 optional target context.
                if (arrParameters.Length > 3)
                {
                    rowId = arrParameters[0].ToString();
                    dreData = arrParameters[1] as IDREData;  // Input Parameter is Optional Data.
                    cellDataTokens = arrParameters[2] as CellDataTokenList;
                    strAuditID = arrParameters[3].ToString();
                    cellId = arrParameters[4].ToString();
                    if (arrParameters.Length > 5)
                    {
                        strTargerContext = arrParameters[5].ToString();
                    }
                }
                //If CellDataTokenList is empty return false
                if (cellDataTokens.Count == 0)
                {
                    return false;
                }
                // With no DRE data the existing tokens are taken as current.
                if (dreData == null)
                {
                    return true;
                }
                // A pending refresh always forces regeneration.
                if (cellDataTokens.RefreshToken)
                {
                    return false;
                }
                // The tokens are kept only if the first token's text still equals the value,
                // ignoring case and spaces, and its table id is set.
                if ((cellDataTokens[0].Text.Trim().ToUpper().Equals(dreData.Value.Trim().ToUpper()))
                    && this.TableIdUpdatedInDrillDownInfo(cellDataTokens[0]))
                    return true;


            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }
        #endregion
    }
}
