/*
 * Answers data queries for a binder title: each method takes string parameters and returns a
 * display value, a collection or a drill-down token. Most program-step queries share one chain.
 * GetAuditProgram resolves the audit program from the parameters, GetAuditAreaProgramStepList
 * finds that audit area's step list, and GetAuditAreaProgramStep picks one step, whose ID, name,
 * audit ids or bound flags are returned. Workpaper queries scan
 * BinderDataStore.WorkpaperDataStores for stores of this TitleID, comparing titles and reference
 * tags trimmed and upper-cased. Risk queries read FinancialLevelRisks, OverallAuditAreas and risk
 * details to build a pipe-separated list or a True/False answer. Most methods trace exceptions
 * through GaldalinTrace and return a fallback, two rethrow, and GetSpecificRisks catches nothing.
 */
namespace Galdalin.KnowledgeCoach.Base.Extension
{
    #region UsingDirectives
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using Galdalin.CommonLibrary.Tracing;
    using Galdalin.KnowledgeCoach.Interface;
    #endregion UsingDirectives

    /// <summary>
    ///  Based class Implementation for Binder Title Extensions(1/2/3).
    /// </summary>
    public partial class BaseExtension : IKnowledgeCoachTitleExtension3, IKnowledgeCoachTitleExtension2, IKnowledgeCoachTitleExtension1, IKnowledgeCoachTitleExtension, IKnowledgeCoachTitleRiskExtension, IDisposable
    {
        /// <summary>
        /// Gets the cell data token for data flow information.
        /// </summary>
        /// <param name="dataFlowInformation">The data flow information.</param>
        /// <param name="targetContextList">The target context list.</param>
        /// <param name="wpDataStore">The wp data store.</param>
        /// <param name="strKey">The string key.</param>
        /// <param name="strRowId">The string row identifier.</param>
        /// <param name="dreData">The dre data.</param>
        /// <param name="strText">The string text.</param>
        /// <returns></returns>
        protected virtual CellDataToken GetCellDataTokenForDataFlowInformation(DataFlowInformation dataFlowInformation, TargetContextList targetContextList, WorkpaperDataStore wpDataStore, string strKey, string strRowId, IDREData dreData, string strText)
        {
            // Any exception in the lookup chain is traced and ends in a null result, the same as
            // when no target context or workpaper is found.
            try
            {
                // strInformation stays empty and is passed as the information argument of the
                // DrillDownInfo built below.
                string strInformation = string.Empty;
                TargetContext targetContext = null;
                string refTag = string.Empty;
                string instanceId = string.Empty;

                // With no target contexts there is nothing to drill into, so control falls through
                // to return null.
                if (targetContextList != null && targetContextList.Count > 0)
                {
                    // First choice: the data-flow source names a workpaper by reference tag. The
                    // context is looked up by that tag, and the source's instance id is kept for
                    // the workpaper lookup further down.
                    if (dataFlowInformation is not null && dataFlowInformation.SourceData is not null && !string.IsNullOrEmpty(dataFlowInformation.SourceData.WorkpaperRefTag))
                    {
                        targetContext = targetContextList.GetTargetContextBasedOnWPRefTag(dataFlowInformation.SourceData.WorkpaperRefTag);
                        refTag = dataFlowInformation.SourceData.WorkpaperRefTag;
                        instanceId = dataFlowInformation.SourceData.WorkpaperInstanceID;

                        // No context matches the tag, but the source carries both a tag and an
                        // instance id. The first context is used and refTag and instanceId are
                        // kept, so the workpaper is still found by instance id.
                        if (targetContext is null && targetContextList.Count > 0)
                        {
                            // In case it's a relationship & hence has instance id; we go with just the first target context.
                            if (!string.IsNullOrEmpty(instanceId) && !string.IsNullOrEmpty(refTag))
                                targetContext = targetContextList[0];
                        }
                    }
                    else if (!string.IsNullOrEmpty(strKey))
                    {
                        // Second choice, used only when the source has no tag: a context is
                        // matched by the key string, and the workpaper tag comes from that
                        // context's WorkPaperDefination.
                        targetContext = targetContextList.GetTargetContextBasedOnInformation(strKey);
                        if (targetContext != null)
                            refTag = targetContext.WorkPaperDefination;
                        instanceId = string.Empty;
                    }

                    // Last resort for any path that found no context: the first entry. refTag is
                    // overwritten from it and instanceId is cleared. So a source tag that matched
                    // nothing, and had no instance id, is replaced by the first context's
                    // workpaper tag.
                    if (targetContext is null && targetContextList is not null && targetContextList.Count > 0)
                    {
                        targetContext = targetContextList[0];
                        if (targetContext != null)
                            refTag = targetContext.WorkPaperDefination;
                        instanceId = string.Empty;
                    }

                    // Only the first branch can leave instanceId non-empty, so
                    // dataFlowInformation.SourceData is non-null whenever the instance-id lookup
                    // runs. Otherwise the workpaper is searched by this title and refTag.
                    if (!string.IsNullOrEmpty(instanceId))
                        wpDataStore = this.BinderDataStore.WorkpaperDataStores[dataFlowInformation.SourceData.WorkpaperInstanceID];
                    else
                        wpDataStore = this.BinderDataStore.WorkpaperDataStores.GetWorkpaperByReferenceTag(this.TitleID, refTag);

                    // If no workpaper store was found, no token is built and null is returned.
                    if (wpDataStore is not null)
                    {
                        // CreateDrillDownToken runs before ActionData is cast to
                        // DrillDownActionData when the entry is added. If ActionData is not that
                        // type, the cast throws and the catch returns null.
                        CellDataToken cellDataToken = new CellDataToken();
                        cellDataToken.CreateDrillDownToken(strText);
                        // The drill-down type and, below, the table definition tag and cell id all
                        // come from the chosen target context. The workpaper id and name come from
                        // the store that was found.
                        DrillDownInfo drillDownInfo = new DrillDownInfo(wpDataStore.InstanceID.ToString(), wpDataStore.WorkpaperName, strInformation, targetContext.DrillDownType, TemplateTableType.SheetElement);
                        // TableIndex is read later by TableIdUpdatedInDrillDownInfo, where a value
                        // of -1 counts as a table that was not located.
                        drillDownInfo.TableIndex = this.BinderDataStore.GetWorkpaperTableElementIndexNumber(wpDataStore, targetContext.TableDefinationRefTag);

                        // Row id priority: the source row id, then a row found by
                        // targetContext.RowKey, then targetContext.RowID, then the strRowId
                        // argument.
                        if (dataFlowInformation is not null && dataFlowInformation.SourceData is not null && !string.IsNullOrEmpty(dataFlowInformation.SourceData.RowID))
                        {
                            drillDownInfo.RowId = dataFlowInformation.SourceData.RowID;
                        }
                        else if (!string.IsNullOrEmpty(targetContext.RowKey))
                        {
                            // The RowKey is resolved against the content collection named by the
                            // context's DataInformation in the workpaper's major container list.
                            // The matching object's Identifier becomes the row id.
                            var contentCollection = wpDataStore.BinderDataStore.GetCollection(wpDataStore.TitleID, wpDataStore.DataBindingInfo.MajorContainerList, targetContext.DataInformation);
                            if (contentCollection != null && contentCollection.ObjectList is not null && contentCollection.ObjectList.Count > 0)
                            {
                                var content = contentCollection.ObjectList.SearchBasedOnKey(targetContext.RowKey);
                                // If the collection is empty or no object matches RowKey, RowId is
                                // left unset. This branch does not fall back to RowID or strRowId.
                                if (content != null)
                                {
                                    drillDownInfo.RowId = content.Identifier;
                                }
                            }
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(targetContext.RowID))
                            {
                                drillDownInfo.RowId = targetContext.RowID;
                            }
                            else
                            {
                                drillDownInfo.RowId = strRowId;
                            }
                        }

                        // The cell id always comes from the target context, whichever source
                        // supplied the row id.
                        drillDownInfo.CellId = targetContext.CellID;

                        ((DrillDownActionData)cellDataToken.CellRegionAction.ActionData).DrillDownInfoList.Add(drillDownInfo);
                        return cellDataToken;
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return null;
        }

        /// <summary>
        /// Tables the identifier updated in drill down information.
        /// </summary>
        /// <param name="cellDataToken">The cell data token.</param>
        /// <returns></returns>
        protected virtual bool TableIdUpdatedInDrillDownInfo(CellDataToken cellDataToken)
        {
            try
            {
                // Only tokens whose action data is a DrillDownActionData are checked. Any other
                // token, including a null one, yields true.
                if (cellDataToken is not null && cellDataToken.CellRegionAction is not null && cellDataToken.CellRegionAction.ActionData is not null && cellDataToken.CellRegionAction.ActionData is DrillDownActionData)
                {
                    DrillDownActionData drillDownActionData = (DrillDownActionData)cellDataToken.CellRegionAction.ActionData;
                    if (drillDownActionData != null)
                    {
                        if (drillDownActionData.DrillDownInfoList is not null && drillDownActionData.DrillDownInfoList.Count > 0)
                        {
                            // A single drill-down entry with TableIndex -1 makes the whole token
                            // report false. Example: entries with indexes 2 and -1 give false,
                            // while an empty list gives true.
                            foreach (DrillDownInfo drillDownInfo in drillDownActionData.DrillDownInfoList)
                            {
                                if (drillDownInfo.TableIndex == -1)
                                    return false;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception is traced and the method still returns true.
                GaldalinTrace.WriteException(ex);
            }

            return true;
        }

        /// <summary>
        /// Gets the Specific risk data.
        /// </summary>
        /// <param name="arrParameters">The arr parameters.</param>
        /// <returns>
        /// <para>
        /// "IDREData" that contains the appropriate data to be displayed.
        /// </para>
        /// </returns>
        public virtual IDREData GetSpecificRisks(params string[] arrParameters)
        {
            // Builds one pipe-separated string of distinct risk names. Financial-level risks come
            // first, then assertion-level risks of matching audit areas, then a fixed "Other
            // Relevant Assertion" entry.
            IDREData dreData = new BaseDREData();

            string data = string.Empty;
            string name = string.Empty;

            // list holds each name upper-cased and trimmed, so duplicates are caught regardless of
            // case and surrounding spaces. data keeps the first spelling seen.
            List<string> list = new List<string>();

            IObjectCollection financialRisks = this.BinderDataStore.GetCollection(TitleID, "PRIMARYMAJORCONTAINERLIST", "FinancialLevelRisks");
            IObjectAuditProgramContainer objAuditProgram = null;

            // Each row's Name cell is cast to IDREData and its Value read. Null or empty names are
            // skipped.
            foreach (IObject rowObject in financialRisks.ObjectList)
            {
                name = ((IDREData)rowObject.SearchCellsBasedOnKey("Name")).Value;

                // Example: rows "Fraud", " fraud " and "Cutoff" add only "Fraud" and "Cutoff",
                // giving "Fraud|Cutoff".
                if (name is not null && name != string.Empty && !list.Contains(name.ToUpper().Trim()))
                {
                    list.Add(name.ToUpper().Trim());
                    if (data == string.Empty)
                        data = name;
                    else
                    {
                        data = data + "|" + name;
                    }
                }
            }

            // When the parameters resolve no audit program, objAuditProgram is null and the check
            // below lets every audit area contribute its risks.
            objAuditProgram = ((IObjectAuditProgramContainer)GetAuditProgram(arrParameters));

            IObjectCollection auditAreaCollection = this.BinderDataStore.GetCollection(TitleID, "PRIMARYMAJORCONTAINERLIST", "OverallAuditAreas");

            string majorContainerListForAuditArea = string.Empty;

            // The audit-area collection's container is cast to IWorkpaperInfo to get its major
            // container list. That list is used to find each area's audit-program container by the
            // row key.
            majorContainerListForAuditArea = ((IWorkpaperInfo)auditAreaCollection.Container).DataBindingInfo.MajorContainerList;

            foreach (IObject rowObject in auditAreaCollection.ObjectList)
            {
                IObjectAuditProgramContainer objAuditAreaContainer = this.BinderDataStore.GetAuditProgramContainerList(majorContainerListForAuditArea).GetContainerByKey(TitleID, rowObject.Key) as IObjectAuditProgramContainer;
                if (objAuditAreaContainer is not null)
                {
                    // Keys are compared trimmed and upper-cased. With an audit program selected,
                    // only the area whose container key equals its key adds assertion-level risks.
                    if (objAuditProgram is null || objAuditProgram.Key.Trim().ToUpper().Equals(objAuditAreaContainer.Key.Trim().ToUpper()))
                    {
                        // Assertion-level risks come from the area container's AssertionLevelRisk
                        // content and share the same dedupe list. A name already listed as a
                        // financial-level risk is therefore not repeated.
                        foreach (IObject rowObject1 in objAuditAreaContainer.GetContent("AssertionLevelRisk").ObjectList)
                        {
                            name = ((IDREData)rowObject1.SearchCellsBasedOnKey("Name")).Value;

                            if (name is not null && name != string.Empty && !list.Contains(name.ToUpper().Trim()))
                            {
                                list.Add(name.ToUpper().Trim());

                                if (data == string.Empty)
                                    data = name;
                                else
                                {
                                    data = data + "|" + name;
                                }
                            }
                        }
                    }
                }
            }

            // The suffix is always appended. Example: "Fraud|Cutoff" becomes "Fraud|Cutoff|Other
            // Relevant Assertion", and with no names found the value is "|Other Relevant
            // Assertion".
            data = data + "|Other Relevant Assertion";

            dreData.Value = data;

            return dreData;
        }

        /// <summary>
        /// Gets the program step audit areas.
        /// </summary>
        /// <param name="arrParameters">The array parameters.</param>
        /// <returns></returns>
        /// <seealso cref="IProgramStepData"/>
        public virtual ICollection GetProgramStepAuditAreas(params string[] arrParameters)
        {
            try
            {
                IObjectAuditProgramContainer objAuditProgram = null;
                AuditAreaProgramSteps auditAreaProgramStep = null;
                IProgramStepData programStep = null;

                // Needs more than two parameters. With two or fewer, or when any lookup in the
                // chain fails, null is returned.
                if (arrParameters is not null && arrParameters.Length > 2)
                {
                    // GetAuditProgram picks the audit program, GetAuditAreaProgramStepList its
                    // audit area's step list, and GetAuditAreaProgramStep one step within it. Each
                    // is resolved from the same parameter array.
                    objAuditProgram = GetAuditProgram(arrParameters);

                    auditAreaProgramStep = GetAuditAreaProgramStepList(objAuditProgram, arrParameters);

                    // An empty step list is treated like a missing one, so no step lookup is
                    // attempted.
                    if (auditAreaProgramStep is not null && auditAreaProgramStep.ProgramSteps.Count > 0)
                    {
                        programStep = GetAuditAreaProgramStep(auditAreaProgramStep, arrParameters);

                        if (programStep is not null)
                        {
                            // Returns the step's AuditIds collection itself.
                            return programStep.AuditIds;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return null;
        }

        /// <summary>
        /// Gets the program step audit area identifier.
        /// </summary>
        /// <param name="arrParameters">The array parameters.</param>
        /// <returns></returns>
        /// <seealso cref="IProgramStepData"/>
        public virtual IDREData GetProgramStepAuditAreaID(params string[] arrParameters)
        {
            try
            {
                IObjectAuditProgramContainer objAuditProgram = null;
                AuditAreaProgramSteps auditAreaProgramStep = null;
                BaseDREData data = new BaseDREData();

                // Accepts two or more parameters, unlike the sibling queries, which require more
                // than two.
                if (arrParameters is not null && arrParameters.Length >= 2)
                {
                    objAuditProgram = GetAuditProgram(arrParameters);

                    auditAreaProgramStep = GetAuditAreaProgramStepList(objAuditProgram, arrParameters);

                    if (auditAreaProgramStep is not null && auditAreaProgramStep.ProgramSteps.Count > 0)
                    {
                        // The audit area key is taken from the step list, so no individual step is
                        // resolved here.
                        data.Value = auditAreaProgramStep.AuditKey;
                    }
                }

                // When the checks fail, an empty BaseDREData is returned rather than null. Null
                // comes back only after a traced exception.
                return data;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return null;
        }

        /// <summary>
        /// Gets the program step audit area name.
        /// </summary>
        /// <param name="arrParameters">The array parameters.</param>
        /// <returns></returns>
        /// <seealso cref="BaseDREData"/>
        public virtual IDREData GetProgramStepAuditAreaName(params string[] arrParameters)
        {
            try
            {
                IObjectAuditProgramContainer objAuditProgram = null;
                AuditAreaProgramSteps auditAreaProgramStep = null;
                BaseDREData data = new BaseDREData();

                // Same lookup as GetProgramStepAuditAreaID but with more than two parameters
                // required. A failed lookup yields an empty BaseDREData.
                if (arrParameters is not null && arrParameters.Length > 2)
                {
                    objAuditProgram = GetAuditProgram(arrParameters);

                    auditAreaProgramStep = GetAuditAreaProgramStepList(objAuditProgram, arrParameters);

                    if (auditAreaProgramStep is not null && auditAreaProgramStep.ProgramSteps.Count > 0)
                    {
                        data.Value = auditAreaProgramStep.AuditName;

                    }
                }

                return data;
            }
            catch (Exception ex)
            {
                // Exceptions here are rethrown to the caller instead of being traced.
                throw ex;
            }
        }

        /// <summary>
        /// Gets the program step audit areas program step.
        /// </summary>
        /// <param name="arrParameters">The array parameters.</param>
        /// <returns></returns>
        /// <seealso cref="IProgramStepData"/>
        public virtual ICollection GetProgramStepAuditAreasProgramStep(params string[] arrParameters)
        {
            try
            {
                IObjectAuditProgramContainer objAuditProgram = null;
                AuditAreaProgramSteps auditAreaProgramStep = null;

                if (arrParameters is not null && arrParameters.Length > 2)
                {
                    objAuditProgram = GetAuditProgram(arrParameters);

                    auditAreaProgramStep = GetAuditAreaProgramStepList(objAuditProgram, arrParameters);

                    // Returns the audit area's whole ProgramSteps collection rather than a single
                    // step. Null is returned when the list is empty or cannot be resolved.
                    if (auditAreaProgramStep is not null && auditAreaProgramStep.ProgramSteps.Count > 0)
                    {
                        return auditAreaProgramStep.ProgramSteps;
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return null;
        }

        /// <summary>
        /// Gets the program step audit areas isrecommended.
        /// </summary>
        /// <param name="arrParameters">The array parameters.</param>
        /// <returns></returns>
        /// <seealso cref="IProgramStepData"/>
        public virtual IDREData GetProgramStepAuditAreasProgramStepIsRecommended(params string[] arrParameters)
        {
            try
            {
                IObjectAuditProgramContainer objAuditProgram = null;
                AuditAreaProgramSteps auditAreaProgramStep = null;
                IProgramStepData programStep = null;

                if (arrParameters is not null && arrParameters.Length > 2)
                {
                    objAuditProgram = GetAuditProgram(arrParameters);

                    auditAreaProgramStep = GetAuditAreaProgramStepList(objAuditProgram, arrParameters);

                    // Unlike GetProgramStepAuditAreas, this query does not require a non-empty
                    // step list before the step lookup.
                    if (auditAreaProgramStep is not null)
                    {
                        programStep = GetAuditAreaProgramStep(auditAreaProgramStep, arrParameters);

                        // The Recommended flag comes from BinderDataStore.GetBindedData on the
                        // resolved step rather than from a cell of a row.
                        return BinderDataStore.GetBindedData(programStep, "Recommended");
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return null;
        }

        /// <summary>
        /// Gets the program step audit areas name.
        /// </summary>
        /// <param name="arrParameters">The array parameters.</param>
        /// <returns></returns>
        /// <seealso cref="BaseDREData"/>
        public virtual IDREData GetProgramStepAuditAreasProgramStepName(params string[] arrParameters)
        {
            try
            {
                IObjectAuditProgramContainer objAuditProgram = null;
                AuditAreaProgramSteps auditAreaProgramStep = null;
                IProgramStepData programStep = null;
                BaseDREData data = new BaseDREData();

                if (arrParameters is not null && arrParameters.Length > 2)
                {
                    objAuditProgram = GetAuditProgram(arrParameters);

                    auditAreaProgramStep = GetAuditAreaProgramStepList(objAuditProgram, arrParameters);

                    if (auditAreaProgramStep is not null)
                    {
                        // The step is resolved from the same parameters, and only its Name is
                        // copied into the returned data.
                        programStep = GetAuditAreaProgramStep(auditAreaProgramStep, arrParameters);

                        if (programStep is not null)
                        {
                            data.Value = programStep.Name;
                        }
                    }
                }

                // An empty BaseDREData is returned when the step cannot be resolved. Null comes
                // back only after a traced exception.
                return data;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return null;
        }

        /// <summary>
        /// Gets the program step audit areas program step identifier.
        /// </summary>
        /// <param name="arrParameters">The array parameters.</param>
        /// <returns></returns>
        public virtual IDREData GetProgramStepAuditAreasProgramStepId(params string[] arrParameters)
        {
            try
            {
                IObjectAuditProgramContainer objAuditProgram = null;
                AuditAreaProgramSteps auditAreaProgramStep = null;
                IProgramStepData programStep = null;
                BaseDREData data = new BaseDREData();

                if (arrParameters is not null && arrParameters.Length > 2)
                {
                    objAuditProgram = GetAuditProgram(arrParameters);

                    auditAreaProgramStep = GetAuditAreaProgramStepList(objAuditProgram, arrParameters);

                    if (auditAreaProgramStep is not null)
                    {
                        // The step's ID is copied into the returned data. The value stays unset
                        // when no step is found.
                        programStep = GetAuditAreaProgramStep(auditAreaProgramStep, arrParameters);

                        if (programStep is not null)
                        {
                            data.Value = programStep.ID;
                        }
                    }
                }

                return data;
            }
            catch (Exception ex)
            {
                // As in GetProgramStepAuditAreaName, exceptions are rethrown rather than traced.
                throw ex;
            }
        }

        /// <summary>
        /// Gets the program step audit areas isapplicable.
        /// </summary>
        /// <param name="arrParameters">The array parameters.</param>
        /// <returns></returns>
        /// <seealso cref="IProgramStepData"/>
        public virtual IDREData GetProgramStepAuditAreasProgramStepIsApplicable(params string[] arrParameters)
        {
            try
            {
                IObjectAuditProgramContainer objAuditProgram = null;
                AuditAreaProgramSteps auditAreaProgramStep = null;
                IProgramStepData programStep = null;
                IDREData isApplicable = null;

                if (arrParameters is not null && arrParameters.Length > 2)
                {
                    objAuditProgram = GetAuditProgram(arrParameters);

                    auditAreaProgramStep = GetAuditAreaProgramStepList(objAuditProgram, arrParameters);

                    if (auditAreaProgramStep is not null)
                    {
                        programStep = GetAuditAreaProgramStep(auditAreaProgramStep, arrParameters);

                        IObjectCollection objectCollection = null;
                        // The audit program's own ProgramSteps content can override the step's
                        // default. The row keyed by the step's ID supplies an ISAPPLICABLE cell.
                        objectCollection = objAuditProgram.GetContent("ProgramSteps");

                        if (objectCollection is not null && objectCollection.ObjectList.Count > 0)
                        {
                            IObject linkedProgramStep = objectCollection.ObjectList.SearchBasedOnKey(programStep.ID);
                            if (linkedProgramStep is not null)
                            {
                                isApplicable = linkedProgramStep.SearchCellsBasedOnKey("ISAPPLICABLE");
                            }
                        }

                        // The value falls back to the step's bound Applicable data only when that
                        // override row or cell is missing.
                        if (isApplicable is null)
                        {
                            return BinderDataStore.GetBindedData(programStep, "Applicable");
                        }

                        return isApplicable;
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return null;
        }

        /// <summary>
        /// Gets the program step sign off.
        /// </summary>
        /// <param name="arrParameters">The array parameters.</param>
        /// <returns></returns>
        public virtual IDREData GetProgramStepSignOff(params string[] arrParameters)
        {
            try
            {
                IObject programStep = null;
                BaseDREData dreData = null;

                if (arrParameters is not null && arrParameters.Length > 0)
                {
                    // Unlike the audit-area queries, one parameter is enough, because
                    // GetProgramStep resolves the step row directly.
                    programStep = GetProgramStep(arrParameters);

                    if (programStep is not null)
                    {
                        // The as cast yields null when the SignOff cell is missing or is another
                        // IDREData type. That null is still passed to UpdateSignOffData and
                        // returned.
                        dreData = programStep.SearchCellsBasedOnKey("SignOff") as BaseDREData;

                        // UpdateSignOffData works on the same cell object that is then returned to
                        // the caller.
                        UpdateSignOffData(dreData);

                        return dreData;
                    }
                }

                // Reached when no parameters are given or no step is found, so dreData is still
                // null.
                return dreData;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return null;
        }

        /// <summary>
        /// Gets the workpapers.
        /// </summary>
        /// <param name="arrParameters">The array parameters.</param>
        /// <returns></returns>
        public virtual ICollection GetWorkpapers(params string[] arrParameters)
        {
            try
            {
                // Returns every workpaper store of this title, comparing title ids trimmed and
                // upper-cased. The filter depends on the title alone, not on the parameters.
                return BinderDataStore.WorkpaperDataStores.FindAll(pred => pred.TitleID.Trim().ToUpper() == TitleID.Trim().ToUpper());
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return null;
        }

        /// <summary>
        /// Gets the workpaper identifier.
        /// </summary>
        /// <param name="arrParameters">The array parameters.</param>
        /// <returns></returns>
        public virtual IDREData GetWorkpaperID(params string[] arrParameters)
        {
            try
            {
                // The first parameter is the workpaper reference tag, and a null or empty tag
                // returns null. A null or empty parameter array throws, and the exception is
                // traced.
                if (string.IsNullOrEmpty(arrParameters[0]) == true)
                    return null;
                string tag = arrParameters[0];

                // Scans the stores in order and returns the instance id of the first store whose
                // title and reference tag both match, ignoring case and surrounding spaces. Null
                // is returned if none match.
                foreach (WorkpaperDataStore wpDataStore in BinderDataStore.WorkpaperDataStores)
                {
                    if (wpDataStore.TitleID.Trim().ToUpper() == TitleID.Trim().ToUpper() && wpDataStore.ReferenceTag.ToString().Trim().ToUpper() == tag.ToUpper().Trim())
                    {
                        return new BaseDREData() { Value =  wpDataStore.InstanceID.ToString() };
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return null;
        }

        /// <summary>
        /// Gets the name of the workpaper.
        /// </summary>
        /// <param name="arrParameters">The array parameters.</param>
        /// <returns></returns>
        public virtual IDREData GetWorkpaperName(params string[] arrParameters)
        {
            try
            {
                if (string.IsNullOrEmpty(arrParameters[0]) == true)
                    return null;
                string tag = arrParameters[0];

                // Same match as GetWorkpaperID, but it returns the workpaper name instead of the
                // instance id.
                foreach (WorkpaperDataStore wpDataStore in BinderDataStore.WorkpaperDataStores)
                {
                    if (wpDataStore.TitleID.Trim().ToUpper() == TitleID.Trim().ToUpper() && wpDataStore.ReferenceTag.ToString().Trim().ToUpper() == tag.ToUpper().Trim())
                    {
                        return new BaseDREData() { Value = wpDataStore.WorkpaperName };
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return null;
        }

        /// <summary>
        /// Determines whether [is workpaper exists] [the specified array parameters].
        /// </summary>
        /// <param name="arrParameters">The array parameters.</param>
        /// <returns></returns>
        public virtual IDREData IsWorkpaperExists(params string[] arrParameters)
        {
            try
            {
                string tag = string.Empty;

                // A null or empty first parameter leaves tag empty. Then only a store whose
                // reference tag is blank or whitespace would match.
                if (!string.IsNullOrEmpty(arrParameters[0]))
                {
                    tag = arrParameters[0];
                }

                BaseDREData result = new BaseDREData();

                foreach (WorkpaperDataStore wpDataStore in BinderDataStore.WorkpaperDataStores)
                {
                    if (wpDataStore.TitleID.Trim().ToUpper() == TitleID.Trim().ToUpper() && wpDataStore.ReferenceTag.ToString().Trim().ToUpper() == tag.ToUpper().Trim())
                    {
                        // The value is "True" or "False", as produced by bool.ToString.
                        result.Value = true.ToString();

                        return result;
                    }
                }

                result.Value = false.ToString();

                return result;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return null;
        }

        /// <summary>
        /// Determines whether a linked program step refers to one of the relevant assertions of the risk.
        /// </summary>
        /// <param name="arrParameters">The array parameters.</param>
        /// <returns>
        /// <para>
        /// "True" or "False" as data.
        /// </para>
        /// </returns>
        public virtual IDREData GetRefferedAssertions(params string[] arrParameters)
        {
            try
            {
                // Answers "True" when at least one program step linked to the risk, within the
                // selected audit program, lists any of the risk's relevant assertions.
                IObjectAuditProgramContainer objAudit = null;
                BaseDREData opinionData = new BaseDREData();
                RiskDetail riskPlan = null;
                IObject objAuditAreaRow = null;
                bool isFound = false;
                List<string> listSelectedAssertion = new List<string>();

                // Needs at least two parameters. Otherwise the returned data has no value set.
                if (arrParameters is not null && arrParameters.Length > 1)
                {
                    objAudit = GetAuditProgram(arrParameters);

                    objAuditAreaRow = GetAssertionLevelRiskRow(arrParameters);

                    if (objAuditAreaRow is not null)
                    {
                        // The risk detail is looked up by the key of the assertion-level risk row.
                        riskPlan = GetRiskDetail(objAuditAreaRow.Key) as RiskDetail;
                        if (riskPlan.ProgarmStepLink is not null && riskPlan.ProgarmStepLink.Count > 0)
                        {
                            foreach (ProgarmStepLinkItems item in riskPlan.ProgarmStepLink)
                            {
                                // Only links whose container key matches the selected audit
                                // program, ignoring case and spaces, are checked.
                                if (objAudit.Key.Trim().ToUpper() == item.ContainerKey.Trim().ToUpper())
                                {
                                    // The linked step is found in the audit program's cached
                                    // program steps by the link's id. Its Assertion cell holds a
                                    // comma-separated list.
                                    IObject objRow = objAudit.CachedProgramSteps.ObjectList.SearchBasedOnKey(item.Id);
                                    IDREData dreData = objRow.SearchCellsBasedOnKey("Assertion");
                                    if (!string.IsNullOrEmpty(dreData.Value))
                                    {
                                        // The selected list is replaced per link only when the
                                        // cell is non-empty. A link with an empty Assertion cell
                                        // is therefore compared with the previous link's list.
                                        // Selected entries are compared untrimmed, while relevant
                                        // ones are trimmed.
                                        listSelectedAssertion = dreData.Value.Split(',').ToList();
                                    }
                                    foreach (AuditAreaReleventAssertion obj in riskPlan.AuditAreaReleventAssertionList)
                                    {
                                        foreach (string strTemp in obj.GetReleventAssertionsText().Split(',').ToList())
                                        {
                                            // Example: selected "Existence,Valuation" and relevant
                                            // text "Valuation, Rights" match on "Valuation" and
                                            // set isFound. The break leaves only the inner loop,
                                            // so the remaining areas and links are still scanned,
                                            // but isFound cannot return to false.
                                            if (listSelectedAssertion.Contains(strTemp.Trim()))
                                            {
                                                isFound = true;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // isFound starts false, so a risk with no links, or no link in this audit
                    // program, gives "False".
                    opinionData.Value = isFound.ToString();
                }

                return opinionData;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return null;
        }

        /// <summary>
        /// Determines whether the linked program steps refer to all relevant assertions of the risk.
        /// </summary>
        /// <param name="arrParameters">The array parameters.</param>
        /// <returns>
        /// <para>
        /// "True" or "False" as data.
        /// </para>
        /// </returns>
        public virtual IDREData GetIsAllMatchingRefferedAssertions(params string[] arrParameters)
        {
            try
            {
                IObjectAuditProgramContainer objAudit = null;
                BaseDREData opinionData = new BaseDREData();
                RiskDetail riskPlan = null;
                IObject objAuditAreaRow = null;
                // isFound tracks whether every relevant assertion is covered. isincorrectAssertion
                // becomes true once any relevant assertion is covered.
                bool isFound = true;
                bool isincorrectAssertion = false;
                List<string> listSelectedAssertion = new List<string>();

                if (arrParameters is not null && arrParameters.Length > 1)
                {
                    objAudit = GetAuditProgram(arrParameters);

                    objAuditAreaRow = GetAssertionLevelRiskRow(arrParameters);

                    if (objAuditAreaRow is not null)
                    {
                        riskPlan = GetRiskDetail(objAuditAreaRow.Key) as RiskDetail;
                        if (riskPlan.ProgarmStepLink is not null && riskPlan.ProgarmStepLink.Count > 0)
                        {
                            foreach (ProgarmStepLinkItems item in riskPlan.ProgarmStepLink)
                            {
                                if (objAudit.Key.Trim().ToUpper() == item.ContainerKey.Trim().ToUpper())
                                {
                                    IObject objRow = objAudit.CachedProgramSteps.ObjectList.SearchBasedOnKey(item.Id);
                                    IDREData dreData = objRow.SearchCellsBasedOnKey("Assertion");
                                    if (!string.IsNullOrEmpty(dreData.Value))
                                    {
                                        // The assertions of all linked steps in this audit program
                                        // are pooled before comparing, so coverage may come from
                                        // several steps together.
                                        listSelectedAssertion.AddRange(dreData.Value.Split(',').ToList());
                                    }
                                }
                            }

                            // Each relevant assertion is trimmed and checked against the pooled
                            // list. The pooled entries themselves are not trimmed.
                            foreach (AuditAreaReleventAssertion obj in riskPlan.AuditAreaReleventAssertionList)
                            {
                                foreach (string strTemp in obj.GetReleventAssertionsText().Split(',').ToList())
                                {
                                    if (!listSelectedAssertion.Contains(strTemp.Trim()))
                                    {
                                        isFound = false;
                                    }
                                    else
                                    {
                                        isincorrectAssertion = true;
                                    }
                                }
                            }
                        }
                    }
                    // "False" only when some relevant assertions are covered and others are not.
                    // Example: relevant "A,B" with selected "A" gives False. Selected "A,B" gives
                    // True, and selected "C" covers none and also gives True.
                    opinionData.Value = (isincorrectAssertion ? isFound : true).ToString();
                }

                return opinionData;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return null;
        }

        /// <summary>
        /// Gets the audit program object list.
        /// </summary>
        /// <param name="arrParameters">The array parameters.</param>
        /// <returns></returns>
        public virtual ObjectList GetAuditProgramObjectList(params string[] arrParameters)
        {
            try
            {
                // The audit-program collection is found by data-binding type AUDIT_PROGRAMS in the
                // primary major container list.
                IObjectCollection collection = this.BinderDataStore.GetSourceCollectionBasedOnDataBindingType(TitleID, (int)DataBindingType.AUDIT_PROGRAMS, "PRIMARYMAJORCONTAINERLIST") as IObjectCollection;
                if (collection is not null)
                {
                    return collection.ObjectList;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            // On a missing collection or a traced exception, a new ObjectList built with null
            // arguments is returned instead of null.
            return new ObjectList(null, null);
        }

        /// <summary>
        /// Gets the service organization list.
        /// </summary>
        /// <param name="arrParameters">The array parameters.</param>
        /// <returns></returns>
        public virtual ObjectList GetServiceOrganizationList(params string[] arrParameters)
        {
            try
            {
                // Same lookup as GetAuditProgramObjectList, but by the
                // SERVICE_ORGANIZATION_OBSERVATIONS binding type.
                IObjectCollection collection = this.BinderDataStore.GetSourceCollectionBasedOnDataBindingType(TitleID, (int)DataBindingType.SERVICE_ORGANIZATION_OBSERVATIONS, "PRIMARYMAJORCONTAINERLIST") as IObjectCollection;
                if (collection is not null)
                {
                    return collection.ObjectList;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            // Same fallback as GetAuditProgramObjectList: a new ObjectList with null arguments
            // rather than null.
            return new ObjectList(null, null);
        }
    }
}
