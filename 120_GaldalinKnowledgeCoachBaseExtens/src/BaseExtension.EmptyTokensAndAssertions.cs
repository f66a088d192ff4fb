namespace Galdalin.KnowledgeCoach.Base.Extension
{
    using Galdalin.CommonLibrary.Tracing;
    using Galdalin.KnowledgeCoach.Interface;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public partial class BaseExtension : IKnowledgeCoachTitleExtension3, IKnowledgeCoachTitleExtension2, IKnowledgeCoachTitleExtension1, IKnowledgeCoachTitleExtension, IKnowledgeCoachTitleRiskExtension, IDisposable
    {
        #region Free Form Tokens

        // Create drill-down tokens for the program step link cell
        protected virtual CellDataTokenList GetEmptyProgramStepLinkTokens(bool mutipleTarget, params object[] arrParameters)
        {
            // Any exception is logged and turned into a null result, and a call with fewer than
            // four arguments also returns null.
            try
            {
                if (arrParameters.Length > 3)
                {
                    // Argument 0 is not read. Argument 1 must be the cell property and argument 2
                    // its current token list; an argument of another type becomes null through the
                    // as cast.
                    var objProperty = arrParameters[1] as IObjectProperty;
                    var tokens = arrParameters[2] as CellDataTokenList;

                    var emptyToken = default(CellDataToken);
                    var drillDownInfo1 = default(DrillDownInfo);

                    // The placeholder is rebuilt only when the cell has no source data of its own.
                    // Otherwise an existing token list is only flagged to load from source data
                    // again.
                    if (objProperty != null && string.IsNullOrEmpty(objProperty.SourceData))
                    {
                        // The caller's mutipleTarget value is replaced here by one derived from
                        // the container's binding type. Type 1 gives false, so only the store
                        // bound to this container gets a link. Any other type, for example 2,
                        // gives true, so every qualifying store gets a header drill-down.
                        mutipleTarget = objProperty.MainObjectCollection.Container.DataBindingInfo.DataBindingTypeID != 1;
                        var containerKey = objProperty.MainObjectCollection.Container.Key;

                        if (tokens == null)
                        {
                            // A missing list is created here, so this branch always returns a
                            // list, even when that list ends up empty.
                            tokens = new CellDataTokenList();
                        }

                        // since we need to show the data from workbook, we need to set this for token to laid out
                        tokens.CanLoadFromSourceData = false;

                        // An existing placeholder is found by its fixed text before the list is
                        // cleared. Clearing removes every other token, and the reused
                        // placeholder's old drill-downs are emptied below, so no link from an
                        // earlier call survives.
                        emptyToken = tokens.FirstOrDefault(pred => pred.Text.IsStringEqual("No steps have been linked"));
                        tokens.Clear();

                        if (emptyToken == null)
                        {
                            // The code below casts the token's CellRegionAction.ActionData to
                            // DrillDownActionData, so the new placeholder must be created as a
                            // drill-down token.
                            emptyToken = new CellDataToken();
                            emptyToken.CreateDrillDownToken("No steps have been linked");
                            tokens.AppendToken(emptyToken);
                        }
                        else
                        {
                            (emptyToken.CellRegionAction.ActionData as DrillDownActionData).DrillDownInfoList.Clear();
                            tokens.Add(emptyToken);
                        }

                        // A store qualifies when its TitleID matches this extension's trimmed,
                        // upper-cased TitleID and its binding type is 1.
                        foreach (var store in this.BinderDataStore.WorkpaperDataStores)
                        {
                            if (store.TitleID.IsStringEqual(this.TitleID.Trim().ToUpper()) && store.DataBindingInfo.DataBindingTypeID == 1)
                            {
                                // In multiple-target mode the loop does not break, so each
                                // qualifying store adds a drill-down that opens that workpaper's
                                // header table as a grid.
                                if (mutipleTarget)
                                {
                                    drillDownInfo1 = new DrillDownInfo();
                                    drillDownInfo1.TableType = TemplateTableType.Header;
                                    drillDownInfo1.TableId = this.BinderDataStore.GetWorkpaperTableElementID(store, TemplateTableType.Header);
                                    drillDownInfo1.WorkpaperInstanceId = store.InstanceID.ToString();
                                    drillDownInfo1.WorkpaperName = store.WorkpaperName;
                                    drillDownInfo1.TargetType = DrillDownTargetType.Grid;
                                    drillDownInfo1.DrillDownStatus = DrillDownStatus.Active;

                                    (emptyToken.CellRegionAction.ActionData as DrillDownActionData).DrillDownInfoList.Add(drillDownInfo1);
                                }
                                else if (objProperty.MainObjectCollection.Container.Key.IsStringEqual(store.DataBindingInfo.DataBindingKey))
                                {
                                    // In single-target mode only the store whose binding key
                                    // equals this container's key is linked, and the loop stops at
                                    // the first such store.
                                    drillDownInfo1 = new DrillDownInfo();
                                    drillDownInfo1.TableType = TemplateTableType.Header;
                                    drillDownInfo1.TableId = this.BinderDataStore.GetWorkpaperTableElementID(store, TemplateTableType.Header);
                                    drillDownInfo1.WorkpaperInstanceId = store.InstanceID.ToString();
                                    drillDownInfo1.WorkpaperName = store.WorkpaperName;
                                    drillDownInfo1.TargetType = DrillDownTargetType.Grid;
                                    drillDownInfo1.DrillDownStatus = DrillDownStatus.Active;

                                    (emptyToken.CellRegionAction.ActionData as DrillDownActionData).DrillDownInfoList.Add(drillDownInfo1);
                                    break;
                                }
                            }
                        }

                        // Dirty and RefreshToken are set only when at least one target was added.
                        // A placeholder with no targets is discarded by emptying the list, so an
                        // empty list is returned rather than null.
                        if ((emptyToken.CellRegionAction.ActionData as DrillDownActionData).DrillDownInfoList.Count > 0)
                        {
                            tokens.Dirty = true;
                            tokens.RefreshToken = true;
                        }
                        else
                        {
                            tokens.Clear();
                        }
                    }
                    else if (tokens != null)
                    {
                        // When no list was passed in, tokens stays null and null is returned from
                        // this branch too.
                        tokens.CanLoadFromSourceData = true;
                    }

                    return tokens;
                }
            }
            catch (Exception moduleEx)
            {
                GaldalinTrace.WriteException(moduleEx);
                return null;
            }

            // Reached only when fewer than four arguments were passed.
            return null;
        }

        // Get the token list for the risk section
        protected virtual CellDataTokenList GetEmptyRiskTokens(params object[] arrParameters)
        {
            // Follows the same pattern as GetEmptyProgramStepLinkTokens, with three differences.
            // The placeholder text is the property's own value, the drill-downs point at a risk
            // table row in the current cell instead of a header grid, and the cell's source data
            // is not checked.
            try
            {
                if (arrParameters.Length > 3)
                {
                    var objProperty = arrParameters[1] as IObjectProperty;
                    var tokens = arrParameters[2] as CellDataTokenList;

                    // The result of this call is discarded. The call throws only when the fourth
                    // argument is null, and the catch turns that into a null return.
                    arrParameters[3].ToString();
                    var emptyToken = default(CellDataToken);
                    var drillDownInfo1 = default(DrillDownInfo);
                    if (objProperty != null)
                    {
                        if (tokens == null)
                        {
                            tokens = new CellDataTokenList();
                        }

                        // A token is reused only if its text equals the property's current value.
                        // After a value change a fresh placeholder is created instead.
                        emptyToken = tokens.FirstOrDefault(pred => pred.Text.IsStringEqual(objProperty.Value));
                        tokens.Clear();
                        if (emptyToken == null)
                        {
                            emptyToken = new CellDataToken();
                            emptyToken.CreateDrillDownToken(objProperty.Value);
                            tokens.AppendToken(emptyToken);
                        }
                        else
                        {
                            (emptyToken.CellRegionAction.ActionData as DrillDownActionData).DrillDownInfoList.Clear();
                            tokens.Add(emptyToken);
                        }

                        foreach (var store in this.BinderDataStore.WorkpaperDataStores)
                        {
                            if (store.TitleID.IsStringEqual(this.TitleID.Trim().ToUpper()) && store.DataBindingInfo.DataBindingTypeID == 1)
                            {
                                // For the FinancialLevelRisks collection the loop does not break.
                                // Each qualifying store adds a drill-down to its FinancialRisk
                                // table at this risk's row.
                                if (objProperty.MainObjectCollection.Key.IsStringEqual("FinancialLevelRisks"))
                                {
                                    drillDownInfo1 = new DrillDownInfo();
                                    drillDownInfo1.TableType = TemplateTableType.FinancialRisk;
                                    drillDownInfo1.TableId = this.BinderDataStore.GetWorkpaperTableElementID(store, drillDownInfo1.TableType);

                                    // RowId is the key of the row that owns this cell, so the
                                    // drill-down lands on the same risk row in the workpaper
                                    // table.
                                    drillDownInfo1.RowId = objProperty.ParentPropertyList.ParentRow.Key;

                                    drillDownInfo1.WorkpaperInstanceId = store.InstanceID.ToString();
                                    drillDownInfo1.WorkpaperName = store.WorkpaperName;
                                    drillDownInfo1.TargetType = DrillDownTargetType.CurrentCell;
                                    drillDownInfo1.DrillDownStatus = DrillDownStatus.Active;

                                    (emptyToken.CellRegionAction.ActionData as DrillDownActionData).DrillDownInfoList.Add(drillDownInfo1);
                                }
                                else if (objProperty.MainObjectCollection.Key.IsStringEqual("AssertionLevelRisk") && objProperty.MainObjectCollection.Container.Key.IsStringEqual(store.DataBindingInfo.DataBindingKey))
                                {
                                    // Assertion-level risks link only to the store bound to the
                                    // risk's container, and the loop stops at the first one. Any
                                    // other collection key adds nothing.
                                    drillDownInfo1 = new DrillDownInfo();
                                    drillDownInfo1.TableType = TemplateTableType.AssertionLevelRisk;
                                    drillDownInfo1.TableId = this.BinderDataStore.GetWorkpaperTableElementID(store, drillDownInfo1.TableType);

                                    drillDownInfo1.RowId = objProperty.ParentPropertyList.ParentRow.Key;

                                    drillDownInfo1.WorkpaperInstanceId = store.InstanceID.ToString();
                                    drillDownInfo1.WorkpaperName = store.WorkpaperName;
                                    drillDownInfo1.TargetType = DrillDownTargetType.CurrentCell;
                                    drillDownInfo1.DrillDownStatus = DrillDownStatus.Active;

                                    (emptyToken.CellRegionAction.ActionData as DrillDownActionData).DrillDownInfoList.Add(drillDownInfo1);
                                    break;
                                }
                            }
                        }
                    }

                    // When objProperty was null, emptyToken is still null at this point, so this
                    // line throws and the catch returns null. When the drill-down list is merely
                    // empty, the token list is emptied instead.
                    if ((emptyToken.CellRegionAction.ActionData as DrillDownActionData).DrillDownInfoList.Count > 0)
                    {
                        tokens.Dirty = true;
                        tokens.RefreshToken = true;
                    }
                    else
                    {
                        tokens.Clear();
                    }

                    return tokens;
                }
            }
            catch (Exception moduleEx)
            {
                GaldalinTrace.WriteException(moduleEx);
                return null;
            }

            return null;
        }

        #endregion

        #region Methods

        /// <summary>
        /// UpdateSpecificRiskrefferedAssertion
        /// </summary>
        /// <param name="riskDetail">riskDetail</param>
        protected virtual void UpdateSpecificRiskrefferedAssertion(RiskDetail riskDetail)
        {
            // Nothing happens without risk rows. An exception anywhere is logged and stops the
            // remaining audit areas, so areas processed before it keep their updates.
            try
            {
                var tempStrings = new List<ProgarmStepLinkItems>();
                var psLinkItems = new List<ProgarmStepLinkItems>();
                List<IObject> rows = null;
                var dataFlowInfoList = new DataFlowInformationList();
                var deserialisedDataFlowInfoList = new DataFlowInformationList();
                if (riskDetail != null && riskDetail.RiskRows != null && riskDetail.RiskRows.Count > 0)
                {
                    foreach (var auditArea in riskDetail.AuditAreaReleventAssertionList)
                    {
                        // Risk rows are grouped per audit area by comparing each row's container
                        // key with the area key. An area with no rows is skipped, and its rows'
                        // flags are left as they are.
                        rows = riskDetail.RiskRows.FindAll(pred => pred.MainObjectCollection.Container.Key.IsStringEqual(auditArea.AuditArea.Key));
                        if (rows != null && rows.Count > 0)
                        {
                            // dataFlowInfoList has to be syncronized with the right risks.
                            dataFlowInfoList.Clear();
                            foreach (var row in rows)
                            {
                                // Each row's pslink cell holds a serialised
                                // DataFlowInformationList, and the links of all rows in the area
                                // are merged into one list. A row without a pslink cell throws and
                                // ends the whole update.
                                if (!string.IsNullOrEmpty(row.SearchCellsBasedOnKey("pslink").SourceData))
                                {
                                    deserialisedDataFlowInfoList = new DataFlowInformationList();
                                    deserialisedDataFlowInfoList.DeSerialize(row.SearchCellsBasedOnKey("pslink").SourceData);
                                    dataFlowInfoList.AddRange(deserialisedDataFlowInfoList);
                                }
                            }

                            if (dataFlowInfoList != null && dataFlowInfoList.Count > 0)
                            {
                                // The assertion flags are written first. Each linked step is then
                                // located by the workpaper instance ID, container key and row key
                                // stored in its link.
                                this.UpdateAssertionsForSpecificAuditArea(riskDetail, dataFlowInfoList);

                                foreach (var link in dataFlowInfoList)
                                {
                                    var auditStore = this.BinderDataStore.WorkpaperDataStores[link.SourceData.WorkpaperInstanceID];
                                    var auditProgram = this.BinderDataStore.GetAuditProgramContainerList(auditStore.DataBindingInfo.MajorContainerList).GetContainerByKey(auditStore.TitleID, link.SourceData.ContainerKey) as IObjectAuditProgramContainer;

                                    if (auditProgram != null)
                                    {
                                        var programStepCollection = auditProgram.GetContent("ProgramSteps");
                                        if (programStepCollection != null)
                                        {
                                            var obj = programStepCollection.ObjectList.SearchBasedOnKey(link.SourceData.RowKey);

                                            // Engagement-level risks leave IsProgramStepRequired
                                            // untouched. For other risks it is set to the text
                                            // True or False returned by HasAssertionsInRisk,
                                            // called with the risk and the step row.
                                            if (riskDetail.RiskLevelType != RiskType.Engagement && obj != null)
                                            {
                                                obj.PropertyList.SearchBasedOnKey("IsProgramStepRequired").Value = this.HasAssertionsInRisk(riskDetail, null, obj).ToString();
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // When no risk row in this area has any link, the assertion flags
                                // on this area's risk rows are set back to their defaults.
                                this.ResetTheFlagProperties(rows);
                            }
                        }
                    }
                }
            }
            catch (Exception moduleEx)
            {
                GaldalinTrace.WriteException(moduleEx);
            }
        }

        /// <summary>
        /// UpdateAssertionsForSpecificAuditArea
        /// </summary>
        /// <param name="riskDetail">riskDetail</param>
        /// <param name="psLinkItems">psLinkItems</param>
        protected virtual void UpdateAssertionsForSpecificAuditArea(RiskDetail riskDetail, DataFlowInformationList psLinkItems)
        {
            // Compares the assertions relevant to a risk's audit area with the assertions tagged
            // on its linked program steps, and writes three flag properties on one risk row. All
            // flag writes happen after both collection loops, so an exception during collection
            // leaves every flag unchanged.
            try
            {
                string[] collectAssertions = null;
                var programStepAssertions = new List<string>();
                var isAssertionMatched = false;
                bool isAllAssertionsMatched = true;
                IObject obj = null;
                IObjectAuditProgramContainer auditProgram = null;
                if (riskDetail != null)
                {
                    if (psLinkItems != null && psLinkItems.Count > 0)
                    {
                        // relavaltAssertions gathers the risk side and collectedAssertions the
                        // program-step side across all links. notMatchingAssertions records every
                        // miss, duplicates included.
                        List<string> collectedAssertions = new List<string>();
                        List<string> relavaltAssertions = new List<string>();
                        List<string> notMatchingAssertions = new List<string>();
                        foreach (var twoId in psLinkItems)
                        {
                            // If the container list is null, auditProgram keeps the value found
                            // for an earlier link. If it is still null here, the Key access below
                            // throws and the catch leaves all flags as they were.
                            var store = this.BinderDataStore.WorkpaperDataStores[twoId.SourceData.WorkpaperInstanceID];
                            if (this.BinderDataStore.GetAuditProgramContainerList(store.DataBindingInfo.MajorContainerList) != null)
                            {
                                auditProgram = this.BinderDataStore.GetAuditProgramContainerList(store.DataBindingInfo.MajorContainerList).GetContainerByKey(store.TitleID, twoId.SourceData.ContainerKey) as IObjectAuditProgramContainer;
                            }

                            // collects All Assertions of the risk. Example: Completeness, Valuation, Accuarcy
                            foreach (var riskItm in riskDetail.AuditAreaReleventAssertionList)
                            {
                                // This loop runs once per link, so an area's relevant assertions
                                // are added again for every link into the same program. The
                                // resulting duplicates are removed only from the not-linked text.
                                if (riskItm.AuditArea != null && riskItm.AuditArea.Key.IsStringEqual(auditProgram.Key))
                                {
                                    // Relevant assertions are comma-separated and the parts are
                                    // not trimmed before comparison.
                                    relavaltAssertions.AddRange(riskItm.GetReleventAssertionsText().Split(',').ToList());
                                }
                            }

                            // collects All Assertions of the program step
                            if (auditProgram.CachedProgramSteps.ObjectList.Count > 0)
                            {
                                // Only the cached program steps are searched. An empty cache adds
                                // no assertions for this link, which can leave that program's
                                // relevant assertions counted as not linked.
                                var programStepObj = auditProgram.CachedProgramSteps.ObjectList.SearchBasedOnKey(twoId.SourceData.RowKey);
                                if (programStepObj != null)
                                {
                                    var assertion = programStepObj.SearchCellsBasedOnKey("Assertion");

                                    if (assertion != null && !string.IsNullOrEmpty(assertion.Value))
                                    {
                                        // Program-step assertions use Constants.FloatieSeparator
                                        // rather than the comma used on the risk side.
                                        collectAssertions = assertion.Value.Split(Constants.FloatieSeparator);
                                        collectedAssertions.AddRange(collectAssertions.ToList());
                                    }
                                }
                            }
                        }

                        // We are considering that we have an entry in datastore for the rick if the pslink cell is not null
                        obj = riskDetail.RiskRows.FirstOrDefault(pred => pred.MainObjectCollection.Container.Key.IsStringEqual(auditProgram.Key));
                        // One match sets isAssertionMatched and one miss clears
                        // isAllAssertionsMatched. For example, relevant Completeness,Valuation
                        // against the step assertion Completeness gives matched true, all-matched
                        // false and a miss list holding Valuation.
                        foreach (var itemRelavalt in relavaltAssertions)
                        {
                            if (CommonFunctions.ContainsValue(itemRelavalt, collectedAssertions))
                            {
                                isAssertionMatched = true;
                            }
                            else
                            {
                                isAllAssertionsMatched = false;
                                notMatchingAssertions.Add(itemRelavalt);
                            }
                        }

                        // obj is the first risk row whose container matches the program found for
                        // the last link, so only one row is written even when the links span
                        // several programs. If no relevant assertion matched, or none exist,
                        // RefferedAssertions becomes False while RefferedAllMatchingAssertions
                        // stays True.
                        if (obj != null)
                        {
                            // Assign RefferedAssertions
                            obj.GetObjectProperty("RefferedAssertions").Value = isAssertionMatched.ToString();

                            // Assign RefferedAllMatchingAssertions
                            obj.GetObjectProperty("RefferedAllMatchingAssertions").Value =
                                isAssertionMatched ?
                                isAllAssertionsMatched.ToString() :
                                bool.TrueString;

                            // Assign AssertionNotLinked
                            if (!isAllAssertionsMatched)
                            {
                                // Duplicates are dropped in first-seen order before
                                // CommonFunctions.ConvertListToString joins the names. With the
                                // example above, only Valuation is passed on, even if it was
                                // collected several times.
                                List<string> distinctAssertions = new List<string>();

                                foreach (var objectValue in notMatchingAssertions)
                                {
                                    if (!distinctAssertions.Contains(objectValue))
                                    {
                                        distinctAssertions.Add(objectValue);
                                    }
                                }

                                string val = CommonFunctions.ConvertListToString(distinctAssertions);
                                obj.GetObjectProperty("AssertionNotLinked").Value = val;
                            }
                            else
                            {
                                obj.GetObjectProperty("AssertionNotLinked").Value = string.Empty;
                            }
                        }
                    }
                    else
                    {
                        // With no links, every risk row of the risk is reset to True, True and
                        // empty, not only the rows of one audit area.
                        this.ResetTheFlagProperties(riskDetail);
                    }
                }
            }
            catch (Exception moduleEx)
            {
                GaldalinTrace.WriteException(moduleEx);
            }
        }

        /// <summary>
        /// ResetTheFlagProperties
        /// </summary>
        /// <param name="riskDetail">riskDetail</param>
        protected virtual void ResetTheFlagProperties(RiskDetail riskDetail)
        {
            // A null riskDetail throws inside the try and is only logged. Null RiskRows leaves
            // everything unchanged.
            try
            {
                if (riskDetail.RiskRows != null)
                {
                    this.ResetTheFlagProperties(riskDetail.RiskRows);
                }
            }
            catch (Exception moduleEx)
            {
                GaldalinTrace.WriteException(moduleEx);
            }
        }

        /// <summary>
        /// Sets the assertion flags of the given risk rows back to their defaults. Failures are
        /// left to the caller.
        /// </summary>
        /// <param name="riskRows">riskRows</param>
        private void ResetTheFlagProperties(List<IObject> riskRows)
        {
            // Each row must expose all three properties. True, True and empty are the same values
            // the flag update writes when at least one relevant assertion exists and every one of
            // them matched.
            foreach (var propItem in riskRows)
            {
                propItem.GetObjectProperty("RefferedAssertions").Value = bool.TrueString;
                propItem.GetObjectProperty("RefferedAllMatchingAssertions").Value = bool.TrueString;
                propItem.GetObjectProperty("AssertionNotLinked").Value = string.Empty;
            }
        }

        /// <summary>
        /// UpdateProgramStepForRelavaltAssertion
        /// </summary>
        /// <param name="riskDetail">riskDetail</param>
        protected virtual void UpdateProgramStepForRelavaltAssertion(RiskDetail riskDetail)
        {
            // Performs the same IsProgramStepRequired refresh as the end of
            // UpdateSpecificRiskrefferedAssertion. It walks riskDetail.ProgarmStepLink instead of
            // deserialised pslink cells and finds each step by link.Id.
            try
            {
                IObjectAuditProgramContainer auditProgram = null;
                if (riskDetail != null)
                {
                    foreach (var link in riskDetail.ProgarmStepLink)
                    {
                        var auditStore = this.BinderDataStore.WorkpaperDataStores[link.WorkPaperInstanceID];
                        // A workpaper without an audit-program container list is skipped. An
                        // exception ends the loop, and steps already updated keep their new
                        // values.
                        if (this.BinderDataStore.GetAuditProgramContainerList(auditStore.DataBindingInfo.MajorContainerList) != null)
                        {
                            auditProgram = this.BinderDataStore.GetAuditProgramContainerList(auditStore.DataBindingInfo.MajorContainerList).GetContainerByKey(auditStore.TitleID, link.ContainerKey) as IObjectAuditProgramContainer;
                            if (auditProgram != null)
                            {
                                var programStepCollection = auditProgram.GetContent("ProgramSteps");
                                if (programStepCollection != null)
                                {
                                    var obj = programStepCollection.ObjectList.SearchBasedOnKey(link.Id);
                                    if (riskDetail.RiskLevelType != RiskType.Engagement && obj != null)
                                    {
                                        obj.PropertyList.SearchBasedOnKey("IsProgramStepRequired").Value = this.HasAssertionsInRisk(riskDetail, null, obj).ToString();
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception moduleEx)
            {
                GaldalinTrace.WriteException(moduleEx);
            }
        }

        /// <summary>
        /// HasAssertionsInRisk
        /// </summary>
        /// <param name="riskDetail">riskDetail</param>
        /// <param name="programStepObjectData">programStepObjectData</param>
        /// <returns>
        /// HasAssertionsInRisk
        /// </returns>
        protected virtual bool HasAssertionsInRisk(RiskDetail riskDetail, IObject programStepObjectData)
        {
            // Returns true at the first program-step assertion found among any audit area's
            // comma-separated relevant assertions. For example, the step assertion Valuation
            // against an area listing Completeness,Valuation gives true. A null risk, no step, an
            // empty assertion cell or an exception all give false.
            try
            {
                string[] relevantAssertion = null;
                if (riskDetail != null)
                {
                    var assertions = new List<string>();
                    if (programStepObjectData != null)
                    {
                        var assertionCell = programStepObjectData.PropertyList.SearchBasedOnKey("assertion");
                        if (assertionCell != null && !string.IsNullOrEmpty(assertionCell.Value))
                        {
                            assertions = assertionCell.Value.Split(Constants.FloatieSeparator).ToList();
                        }
                    }

                    foreach (var auditArea in riskDetail.AuditAreaReleventAssertionList)
                    {
                        // Each area's text is split afresh, and the search stops at the first hit
                        // across all areas.
                        relevantAssertion = auditArea.GetReleventAssertionsText().Split(',');
                        foreach (var item in assertions)
                        {
                            if (CommonFunctions.ContainsValue(item, relevantAssertion))
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            catch (Exception moduleEx)
            {
                GaldalinTrace.WriteException(moduleEx);
            }

            return false;
        }

        /// <summary>
        /// HasAssertionsInRelevantAssertion
        /// </summary>
        /// <param name="objectProperty">objectProperty</param>
        /// <param name="programStepObject">programStepObject</param>
        /// <returns>bool true if has assertion else false</returns>
        protected virtual bool HasAssertionsInRelevantAssertion(IObjectProperty objectProperty, IObject programStepObject)
        {
            // Finds the audit program that owns this cell's container, takes its RelevantAssertion
            // content and delegates the comparison to the list overload. A container that is not
            // an IObjectAuditProgramContainer, or a step without an assertion cell, throws and
            // gives false.
            try
            {
                List<string> assertion = null;
                IObjectCollection relevantAssertion = null;
                string majorKey = string.Empty;
                var empTyStr = string.Empty;

                // The container's MajorContainerList selects which audit-program container list is
                // searched, by the container's TitleID and Key.
                majorKey = objectProperty.MainObjectCollection.Container.DataBindingInfo.MajorContainerList;
                relevantAssertion = (this.BinderDataStore.GetAuditProgramContainerList(majorKey).GetContainerByKey(objectProperty.MainObjectCollection.Container.TitleID, objectProperty.MainObjectCollection.Container.Key) as IObjectAuditProgramContainer).GetContent("RelevantAssertion");

                assertion = CommonFunctions.ConvertStringValueToList(programStepObject.SearchCellsBasedOnKey("assertion").Value);

                return this.HasAssertionsInRelevantAssertion(assertion, relevantAssertion);
            }
            catch (Exception moduleEx)
            {
                GaldalinTrace.WriteException(moduleEx);
            }

            return false;
        }

        /// <summary>
        /// To check whether the required alert need to be shown based on risk and assertion combination
        /// </summary>
        /// <param name="programStepAssertions">programStepAssertions</param>
        /// <param name="relevantAssertionCollection">relevantAssertionCollection</param>
        /// <returns>returns true of false</returns>
        protected virtual bool HasAssertionsInRelevantAssertion(List<string> programStepAssertions, IObjectCollection relevantAssertionCollection)
        {
            // Only rows whose Visible cell reads True after trimming and upper-casing contribute,
            // and their Description values form the list that the step's assertions are checked
            // against.
            try
            {
                var relevantAssertion = new List<string>();
                if (relevantAssertionCollection != null && relevantAssertionCollection.ObjectList != null && relevantAssertionCollection.ObjectList.Count > 0)
                {
                    foreach (var itmRelavtAssrt in relevantAssertionCollection.ObjectList)
                    {
                        if (itmRelavtAssrt != null)
                        {
                            var visibleProp = itmRelavtAssrt.SearchCellsBasedOnKey("Visible");
                            // For example, a Visible value of " true " passes. A Visible cell
                            // whose value is null throws here, and the method returns false.
                            if (visibleProp != null && visibleProp.Value.Trim().ToUpper().Equals(bool.TrueString.ToUpper()))
                            {
                                var description = itmRelavtAssrt.SearchCellsBasedOnKey("Description");
                                if (description != null)
                                {
                                    relevantAssertion.Add(description.Value);
                                }
                            }
                        }
                    }
                }
                    
                // A step with no assertions, or a null list, always gives true whatever the
                // collection holds. Otherwise at least one step assertion must appear in the
                // visible descriptions, so a null or empty collection gives false.
                if (programStepAssertions != null && programStepAssertions.Count > 0)
                {
                    foreach (var item in programStepAssertions)
                    {
                        if (CommonFunctions.ContainsValue(item, relevantAssertion))
                        {
                            return true;
                        }
                    }
                }
                else
                {
                    return true;
                }
            }
            catch (Exception moduleEx)
            {
                GaldalinTrace.WriteException(moduleEx);
            }

            // Reached when no step assertion matched or an exception was logged.
            return false;
        }
        #endregion
    }
}
