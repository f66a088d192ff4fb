/*
 * Gathers the current title's financial-level and assertion-level risks from the binder into
 * risk-detail lists, and builds placeholder drill-down tokens for empty program-step-link and risk
 * cells. The two collectors walk the containers in "PRIMARYMAJORCONTAINERLIST" whose TitleID
 * matches. For each risk they build a detail that can drill back to its row on the risk matrix.
 * They then deserialize the row's "pslink" cell into data-flow entries and group the linked
 * program steps under one WorkpaperDetail per row. The two token builders reuse or create a single
 * drill-down token and fill its target list from the title's dynamically bound workpaper stores;
 * if no target is found they clear the list. The collectors trace and rethrow exceptions, while
 * the token builders trace them and return null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;


namespace Galdalin.KnowledgeCoach.Base.Clarity.Extension
{
    public partial class BaseExtension : IKnowledgeCoachTitleExtension4,IKnowledgeCoachTitleRiskExtension, IDisposable
    {
        /// <summary>
        /// Collects the program-level risks from the "AuditFinancialLevelRisks" content of every
        /// container for this title, with each risk keyed by its row key. A key that is already in
        /// the result is not rebuilt, but its "pslink" steps are still read, so a risk row seen in
        /// a second container adds another WorkpaperDetail to the detail built the first time.
        /// </summary>
        protected virtual CollectedRiskDetailList GetCollectedFinancialRisks()
        {
            // Any failure is traced and rethrown, so a caller never receives a partly built list.
            try
            {
                // Initialize result list and local vars
                CollectedRiskDetailList result = new CollectedRiskDetailList();
                // riskDetail is declared outside the loops and reassigned for each risk row, so
                // the flow loop below always adds to the detail of the row being processed.
                CollectedRiskDetail riskDetail = null;

                // Retrieve workpaper instance id to drill back to
                string wpInstanceID = BinderDataStore.GetWorkPaperInstanceID(TitleID, "PRIMARYMAJORCONTAINERLIST",
                                                                             BinderDataStore.GetObjectCollectionKeyToIdentifyRiskWorkpaper(TitleID));
                // tempWPStore serves both the risk-matrix store and each flow's source store; it
                // is reset to null for every risk row so that a store from the previous row is not
                // reused.
                WorkpaperDataStore tempWPStore = null;
                // wpName is shared across rows and flows and is set only where a store is found,
                // so a program step takes whichever name was last assigned; for steps after the
                // first in a row, that is the name set when the row's WorkpaperDetail was created.
                string wpName = String.Empty;

                // Loop through the main containers
                foreach (Container con in (List<IObjectContainer>)BinderDataStore.GetAuditProgramContainerList("PRIMARYMAJORCONTAINERLIST"))
                {
                    // Only containers belonging to the current title contribute risks; the other
                    // containers in the list are skipped entirely.
                    if (con.TitleID.IsStringEqual(TitleID))
                    {
                        // Retrieve audit program level risks
                        foreach (IObject risk in con.GetContent("AuditFinancialLevelRisks").ObjectList)
                        {
                            tempWPStore = null;
                            // The indexer looks the risk up by key, and a null result means this
                            // key has not been collected yet, which is the only case in which a
                            // new detail is created.
                            riskDetail = result[risk.Key];

                            if (riskDetail == null)
                            {
                                riskDetail = new CollectedRiskDetail();
                                riskDetail.Id = risk.Key;
                                riskDetail.Type = RiskType.ProgramLevel;
                                // Each cell is found by its key and cast to IDREData to read its
                                // Value; a row without one of these cells fails here, and the
                                // exception goes to the catch.
                                riskDetail.Name = ((IDREData)risk.SearchCellsBasedOnKey("name")).Value;
                                riskDetail.Description = ((IDREData)risk.SearchCellsBasedOnKey("description")).Value;
                                riskDetail.PlannedResponse = ((IDREData)risk.SearchCellsBasedOnKey("plannedauditapproach")).Value;

                                // The detail is added before its drill-down fields are filled; the
                                // later assignments act on the same object, so they still appear
                                // in the result.
                                result.Add(riskDetail);

                                // Setup the drill-back info to the workpaper rows on the matrices
                                if (!String.IsNullOrEmpty(wpInstanceID))
                                {
                                    // The risk-matrix store is looked up once per new risk from
                                    // the instance id resolved before the loop; when that id is
                                    // empty, tempWPStore stays null and the risk gets no
                                    // drill-back info.
                                    tempWPStore = BinderDataStore.WorkpaperDataStores[wpInstanceID];
                                }

                                if (tempWPStore != null)
                                {
                                    // When the store has no WorkpaperName, the name is resolved
                                    // from the binder by the store's instance id.
                                    wpName = !String.IsNullOrEmpty(tempWPStore.WorkpaperName) ? tempWPStore.WorkpaperName : BinderDataStore.GetWorkpaperNameBasedOnWorkpaperInstanceId(tempWPStore.InstanceID.ToString());
                                    riskDetail.DrillDownDetail.DrillDownStatus = DrillDownStatus.PossibleNavigation;
                                    riskDetail.DrillDownDetail.TargetType = DrillDownTargetType.CurrentWorkpaperInstance;
                                    // The drill-back row is the risk's own key, which is the same
                                    // value used as its Id in this method.
                                    riskDetail.DrillDownDetail.RowId = risk.Key;
                                    riskDetail.DrillDownDetail.WorkpaperInstanceId =
                                        tempWPStore.InstanceID.ToString();
                                    riskDetail.DrillDownDetail.WorkpaperName = wpName;                                    
                                    riskDetail.DrillDownDetail.TableType = TemplateTableType.RiskMatrix;
                                    riskDetail.DrillDownDetail.TableId =
                                        BinderDataStore.GetWorkpaperTableElementID(tempWPStore, TemplateTableType.RiskMatrix);
                                }
                            }

                            // One WorkpaperDetail per risk row. It is built from the first linked
                            // step only, and every later step of the row is grouped under it, even
                            // one that comes from another workpaper. When that step's workpaper is
                            // missing, the detail carries only the step's instance id.
                            WorkpaperDetail procDetail = null;

                            // The "pslink" cell holds the serialized links from this risk to
                            // program steps; each entry carries a source workpaper instance id, a
                            // row id and text.
                            DataFlowInformationList source = new DataFlowInformationList();
                            source.DeSerialize(((IDREData)risk.SearchCellsBasedOnKey("pslink")).SourceData);

                            // A risk with no links gets no WorkpaperDetail, so its
                            // WorkpaperDetailList stays as the detail was created.
                            if (source.Count > 0)
                            {
                                foreach (DataFlowInformation flow in source)
                                {
                                    // The store is looked up per flow from the flow's own
                                    // workpaper instance id, and it is null when the binder has no
                                    // store for that id.
                                    tempWPStore = BinderDataStore.WorkpaperDataStores[flow.SourceData.WorkpaperInstanceID];

                                    // Setup the info to the target workpaper
                                    if (procDetail == null)
                                    {
                                        // Only the first flow of the row creates the
                                        // WorkpaperDetail, and it takes its name, table and store
                                        // from that first flow's workpaper.
                                        if (tempWPStore != null)
                                        {
                                            wpName = !String.IsNullOrEmpty(tempWPStore.WorkpaperName) ? tempWPStore.WorkpaperName : BinderDataStore.GetWorkpaperNameBasedOnWorkpaperInstanceId(tempWPStore.InstanceID.ToString());
                                            procDetail = new WorkpaperDetail(wpName,
                                                                             flow.SourceData.WorkpaperInstanceID);
                                            procDetail.DrillDownDetail.WorkpaperInstanceId =
                                                flow.SourceData.WorkpaperInstanceID;
                                            procDetail.DrillDownDetail.WorkpaperName = wpName;
                                            procDetail.DrillDownDetail.TableType =
                                                TemplateTableType.AuditProcedures;
                                            procDetail.DrillDownDetail.TableId =
                                                BinderDataStore.GetWorkpaperTableElementID(tempWPStore,
                                                                                                       TemplateTableType
                                                                                                           .
                                                                                                           AuditProcedures);
                                            // The row id on the procedures table is the risk's Id,
                                            // not the linked step's row id, so navigation lands on
                                            // the risk's row in the procedures workpaper.
                                            procDetail.DrillDownDetail.RowId = riskDetail.Id;
                                            procDetail.DrillDownDetail.TargetType = DrillDownTargetType.CurrentWorkpaperInstance;
                                        }
                                        else
                                        {
                                            // With no store for the first flow, the detail gets an
                                            // empty name and only the instance id, with no table,
                                            // row or target type set.
                                            procDetail = new WorkpaperDetail(string.Empty, flow.SourceData.WorkpaperInstanceID);
                                            procDetail.DrillDownDetail.WorkpaperInstanceId = flow.SourceData.WorkpaperInstanceID;
                                        }

                                        // Added once per risk row, right after creation; later
                                        // flows of the same row reach it through procDetail.
                                        riskDetail.WorkpaperDetailList.Add(procDetail);
                                    }

                                    // Set up the info for the rows within the matrices related to the
                                    // current risk
                                    ProgramStepDetail psDetail = new ProgramStepDetail(flow.SourceData.Text,
                                                                                       flow.SourceData.RowID);

                                    // A step whose store exists records the store's instance id;
                                    // without a store it falls back to the id carried by the flow,
                                    // so the drill-down always has an instance id.
                                    if (tempWPStore != null)
                                    {
                                        psDetail.DrillDownDetail.WorkpaperInstanceId =
                                            tempWPStore.InstanceID.ToString();
                                        psDetail.DrillDownDetail.WorkpaperName = wpName;
                                    }
                                    else
                                    {
                                        psDetail.DrillDownDetail.WorkpaperInstanceId = flow.SourceData.WorkpaperInstanceID;
                                    }

                                    // Steps point at their own row on the associated-program-step
                                    // table, unlike the WorkpaperDetail, which points at the
                                    // risk's row.
                                    psDetail.DrillDownDetail.RowId = flow.SourceData.RowID;
                                    psDetail.DrillDownDetail.TableType = TemplateTableType.AssociatedProgramStep;
                                    psDetail.DrillDownDetail.TargetType = DrillDownTargetType.CurrentWorkpaperInstance;
                                    psDetail.DrillDownDetail.TableId =
                                        BinderDataStore.GetWorkpaperTableElementID(tempWPStore,
                                                                                               TemplateTableType.
                                                                                                   AssociatedProgramStep);

                                    // procDetail is always set by this point, because the first
                                    // pass of this loop creates it.
                                    procDetail.ProgramStepDetailList.Add(psDetail);
                                }
                            }
                        }
                    }
                }

                // Holds one detail per distinct risk key across all matching containers, or an
                // empty list when the title has no matching containers or risks.
                return result;
            }
            catch (Exception ex)
            {
                // The exception is traced here and then rethrown to the caller.
                GaldalinTrace.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Collects the assertion-level risks from the "AssertionLevelRisk" content. It differs
        /// from the financial collector in two ways: risks are keyed by the "riskid" cell value
        /// rather than the row key, and the WorkpaperDetail targets the audit-program-step table
        /// instead of the procedures table.
        /// </summary>
        protected virtual CollectedRiskDetailList GetCollectedAssertionRisks()
        {
            try
            {
                // Initialize result list and local vars
                CollectedRiskDetailList result = new CollectedRiskDetailList();
                // Reused across rows in the same way as in the financial collector, so each row's
                // flows are added to the detail that matches that row's risk id.
                CollectedRiskDetail riskDetail = null;

                // Retrieve workpaper instance id to drill back to
                string wpInstanceID = BinderDataStore.GetWorkPaperInstanceID(TitleID, "PRIMARYMAJORCONTAINERLIST",
                                                                             BinderDataStore.GetObjectCollectionKeyToIdentifyRiskWorkpaper(TitleID));
                // Reset per row and reused for each flow's source store, exactly as in the
                // financial collector.
                WorkpaperDataStore tempWPStore = null;
                // As in the financial collector, this is set only where a store is found, so later
                // steps in a row keep the name set for the first one.
                string wpName = String.Empty;

                // Loop through the main containers
                foreach (Container con in (List<IObjectContainer>)BinderDataStore.GetAuditProgramContainerList("PRIMARYMAJORCONTAINERLIST"))
                {
                    // Only containers for this title are read.
                    if (con.TitleID.IsStringEqual(TitleID))
                    {
                        foreach (IObject risk in con.GetContent("AssertionLevelRisk").ObjectList)
                        {
                            tempWPStore = null;
                            // Rows are merged by risk id. For example, if two rows both carry
                            // riskid "R1", the first row creates the detail and the second finds
                            // it here, adding its own linked steps as a second WorkpaperDetail.
                            riskDetail = result[((IDREData)risk.SearchCellsBasedOnKey("riskid")).Value];

                            if (riskDetail == null)
                            {
                                riskDetail = new CollectedRiskDetail();
                                // The risk id is read again from the same cell used for the lookup
                                // above, so the Id always matches the key under which the detail
                                // is found.
                                riskDetail.Id = ((IDREData)risk.SearchCellsBasedOnKey("riskid")).Value;
                                riskDetail.Type = RiskType.AssertionLevel;
                                riskDetail.Name = ((IDREData)risk.SearchCellsBasedOnKey("name")).Value;
                                riskDetail.Description = ((IDREData)risk.SearchCellsBasedOnKey("description")).Value;
                                riskDetail.PlannedResponse = ((IDREData)risk.SearchCellsBasedOnKey("plannedauditapproach")).Value;

                                // Added before the drill-back fields are set, and those later
                                // assignments show up on this same object.
                                result.Add(riskDetail);

                                // Setup the drill-back info to the workpaper rows on the matrices
                                if (!String.IsNullOrEmpty(wpInstanceID))
                                {
                                    // Each new risk looks up the same risk-matrix store; an empty
                                    // instance id leaves the detail without drill-back info.
                                    tempWPStore = BinderDataStore.WorkpaperDataStores[wpInstanceID];
                                }

                                if (tempWPStore != null)
                                {
                                    // When the store has no WorkpaperName, the name is resolved
                                    // from the binder by instance id.
                                    wpName = !String.IsNullOrEmpty(tempWPStore.WorkpaperName) ? tempWPStore.WorkpaperName : BinderDataStore.GetWorkpaperNameBasedOnWorkpaperInstanceId(tempWPStore.InstanceID.ToString());
                                    riskDetail.DrillDownDetail.DrillDownStatus = DrillDownStatus.PossibleNavigation;
                                    riskDetail.DrillDownDetail.TargetType = DrillDownTargetType.CurrentWorkpaperInstance;
                                    // Navigation targets the matrix row key of the first row with
                                    // this risk id, whereas Id holds the risk id value; for merged
                                    // rows the two can differ.
                                    riskDetail.DrillDownDetail.RowId = risk.Key;
                                    riskDetail.DrillDownDetail.WorkpaperInstanceId =
                                        tempWPStore.InstanceID.ToString();
                                    riskDetail.DrillDownDetail.WorkpaperName = wpName;
                                    riskDetail.DrillDownDetail.TableType = TemplateTableType.RiskMatrix;
                                    riskDetail.DrillDownDetail.TableId =
                                        BinderDataStore.GetWorkpaperTableElementID(tempWPStore, TemplateTableType.RiskMatrix);
                                }
                            }

                            WorkpaperDetail procDetail = null;
    
                            // The program-step links of this row are deserialized from its
                            // "pslink" cell.
                            DataFlowInformationList source = new DataFlowInformationList();
                            source.DeSerialize(((IDREData)risk.SearchCellsBasedOnKey("pslink")).SourceData);

                            // Rows with no links add no WorkpaperDetail.
                            if (source.Count > 0)
                            {
                                foreach (DataFlowInformation flow in source)
                                {
                                    // The store comes from each flow's own instance id and is null
                                    // if the binder does not hold it.
                                    tempWPStore = BinderDataStore.WorkpaperDataStores[flow.SourceData.WorkpaperInstanceID];

                                    // Setup the info to the target workpaper
                                    if (procDetail == null)
                                    {
                                        // The first flow decides the WorkpaperDetail's workpaper
                                        // and name for the whole row.
                                        if (tempWPStore != null)
                                        {
                                            wpName = !String.IsNullOrEmpty(tempWPStore.WorkpaperName) ? tempWPStore.WorkpaperName : BinderDataStore.GetWorkpaperNameBasedOnWorkpaperInstanceId(tempWPStore.InstanceID.ToString());
                                            procDetail = new WorkpaperDetail(wpName,
                                                                             flow.SourceData.WorkpaperInstanceID);
                                            procDetail.DrillDownDetail.WorkpaperInstanceId =
                                                flow.SourceData.WorkpaperInstanceID;
                                            procDetail.DrillDownDetail.WorkpaperName = wpName;
                                            procDetail.DrillDownDetail.TableType =
                                                TemplateTableType.AuditProgramStep;
                                            procDetail.DrillDownDetail.TableId =
                                                BinderDataStore.GetWorkpaperTableElementID(tempWPStore,
                                                                                                       TemplateTableType
                                                                                                           .AuditProgramStep);
                                            // The row id here is the risk id value, not the matrix
                                            // row key used for the risk's own drill-back.
                                            procDetail.DrillDownDetail.RowId = riskDetail.Id;
                                            procDetail.DrillDownDetail.TargetType = DrillDownTargetType.CurrentWorkpaperInstance;
                                        }
                                        else
                                        {
                                            // With no store, only the flow's instance id is kept
                                            // and the name is left empty.
                                            procDetail = new WorkpaperDetail(string.Empty, flow.SourceData.WorkpaperInstanceID);
                                            procDetail.DrillDownDetail.WorkpaperInstanceId = flow.SourceData.WorkpaperInstanceID;
                                        }

                                        // One WorkpaperDetail is added per risk row, including
                                        // rows merged into an existing detail.
                                        riskDetail.WorkpaperDetailList.Add(procDetail);
                                    }

                                    // Set up the info for the rows within the matrices related to the
                                    // current risk
                                    ProgramStepDetail psDetail = new ProgramStepDetail(flow.SourceData.Text,
                                                                                       flow.SourceData.RowID);

                                    // The store's instance id is used when it exists; otherwise
                                    // the flow's own id is used.
                                    if (tempWPStore != null)
                                    {
                                        psDetail.DrillDownDetail.WorkpaperInstanceId =
                                            tempWPStore.InstanceID.ToString();
                                        psDetail.DrillDownDetail.WorkpaperName = wpName;
                                    }
                                    else
                                    {
                                        psDetail.DrillDownDetail.WorkpaperInstanceId = flow.SourceData.WorkpaperInstanceID;
                                    }

                                    // Each step points at its own row on the
                                    // associated-program-step table.
                                    psDetail.DrillDownDetail.RowId = flow.SourceData.RowID;
                                    psDetail.DrillDownDetail.TableType = TemplateTableType.AssociatedProgramStep;
                                    psDetail.DrillDownDetail.TargetType = DrillDownTargetType.CurrentWorkpaperInstance;
                                    psDetail.DrillDownDetail.TableId =
                                        BinderDataStore.GetWorkpaperTableElementID(tempWPStore,
                                                                                               TemplateTableType.
                                                                                                   AssociatedProgramStep);
                                    // Every flow of the row is grouped under the one
                                    // WorkpaperDetail created by the first flow.
                                    procDetail.ProgramStepDetailList.Add(psDetail);
                                }
                            }
                        }
                    }
                }

                // Holds one detail per distinct risk id, or an empty list when nothing matches.
                return result;
            }
            catch (Exception ex)
            {
                // The exception is traced and rethrown.
                GaldalinTrace.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Builds the placeholder token shown in a program-step-link cell whose property has no
        /// source data. arrParameters must hold more than three entries: index 1 is the cell's
        /// property and index 2 is its current token list, which may be null. With three or fewer
        /// entries, null is returned.
        /// </summary>
        protected virtual CellDataTokenList GetEmptyProgramStepLinkTokens(bool mutipleTarget, params object[] arrParameters)
        {
            // Failures here are traced and return null rather than propagating.
            try
            {
                // Separate the parameters
                IObjectProperty propProcedure = null;
                CellDataTokenList result = null;
                CellDataToken token = null;
                DrillDownInfo drillDownInfo = null;

                // For example, a call with exactly three parameters skips all the work and returns
                // null.
                if (arrParameters.Length > 3)
                {
                    propProcedure = arrParameters[1] as IObjectProperty;
                    result = arrParameters[2] as CellDataTokenList;

                    token = null;
                    drillDownInfo = null;

                    // The placeholder is built only for a non-null property with empty SourceData;
                    // in every other case, the existing list is just flagged so that it can load
                    // from source data.
                    if (propProcedure != null && string.IsNullOrEmpty(propProcedure.SourceData))
                    {
                        // The passed-in flag is replaced here: multiple targets are used when the
                        // property's own container is not dynamically bound.
                        mutipleTarget = ((IWorkpaperInfo)propProcedure.MainObjectCollection.Container).DataBindingInfo.DataBindingTypeID != (int) DataBindingType.Dynamic;
                         
                        // Initialize the CellDataTokenList
                        if (result == null)
                        {
                            result = new CellDataTokenList();
                        }

                        // Set to false while the placeholder is in use; the branch below sets it
                        // back to true once the property has source data.
                        result.CanLoadFromSourceData = false;

                        // Reinitialize tokens
                        token = result.FirstOrDefault(pred => pred.Text.IsStringEqual("No steps have been linked"));
                        // The placeholder token is located before clearing, so it survives the
                        // Clear call while every other token in the list is dropped.
                        result.Clear();

                        if (token == null)
                        {
                            token = new CellDataToken();
                            // The token's text is the same string the lookup above searches for,
                            // so the next call finds and reuses this token instead of adding a
                            // second one.
                            token.CreateDrillDownToken("No steps have been linked");
                            result.AppendToken(token);
                        }
                        else
                        {
                            ((DrillDownActionData)token.CellRegionAction.ActionData).DrillDownInfoList.Clear();
                            result.Add(token);
                        }

                        // Fill out drilldown info
                        foreach (WorkpaperDataStore tempWPStore in BinderDataStore.WorkpaperDataStores)
                        {
                            // Only dynamically bound stores of this title can become drill-down
                            // targets; the title is trimmed and upper-cased before it is compared.
                            if (tempWPStore.TitleID.IsStringEqual(TitleID.Trim().ToUpper()) &&
                                tempWPStore.DataBindingInfo.DataBindingTypeID == (int)DataBindingType.Dynamic)
                            {
                                // With multiple targets, every matching store gets a target;
                                // otherwise only the store whose DataBindingKey equals the key of
                                // the property's container is used.
                                if (mutipleTarget)
                                {
                                    drillDownInfo = new DrillDownInfo();
                                    drillDownInfo.TableType = TemplateTableType.AssociatedProgramStep;
                                    drillDownInfo.TableId = BinderDataStore.GetWorkpaperTableElementID(tempWPStore, TemplateTableType.AssociatedProgramStep);
                                    drillDownInfo.WorkpaperInstanceId = tempWPStore.InstanceID.ToString();
                                    drillDownInfo.WorkpaperName = tempWPStore.WorkpaperName;
                                    // Targets here open the selected workpaper instance tab,
                                    // whereas the risk tokens below navigate within the current
                                    // instance.
                                    drillDownInfo.TargetType = DrillDownTargetType.SelectedWorkpaperInstanceTab;
                                    drillDownInfo.DrillDownStatus = DrillDownStatus.PossibleNavigation;
                                    ((DrillDownActionData)token.CellRegionAction.ActionData).DrillDownInfoList.Add(drillDownInfo);
                                }
                                else if (propProcedure.MainObjectCollection.Container.Key.IsStringEqual(tempWPStore.DataBindingInfo.DataBindingKey))
                                {
                                    drillDownInfo = new DrillDownInfo();
                                    drillDownInfo.TableType = TemplateTableType.AssociatedProgramStep;
                                    drillDownInfo.TableId = BinderDataStore.GetWorkpaperTableElementID(tempWPStore, TemplateTableType.AssociatedProgramStep);
                                    drillDownInfo.WorkpaperInstanceId = tempWPStore.InstanceID.ToString();
                                    drillDownInfo.WorkpaperName = tempWPStore.WorkpaperName;
                                    drillDownInfo.TargetType = DrillDownTargetType.SelectedWorkpaperInstanceTab;
                                    drillDownInfo.DrillDownStatus = DrillDownStatus.PossibleNavigation;
                                    ((DrillDownActionData)token.CellRegionAction.ActionData).DrillDownInfoList.Add(drillDownInfo);

                                    // The single-target case stops at the first store bound to the
                                    // container, so at most one target is added in that case.
                                    break;
                                }  
                            }
                        }

                        // A token with at least one target marks the list dirty and asks for a
                        // refresh; with no targets the list is emptied, so the cell shows no
                        // placeholder.
                        if (((DrillDownActionData)token.CellRegionAction.ActionData).DrillDownInfoList.Count > 0)
                        {
                            result.Dirty = true;
                            result.RefreshToken = true;
                        }
                        else
                        {
                            result.Clear();
                        }
                    }
                    else if (result != null)
                    {
                        // The property already has source data, so the existing list is allowed to
                        // load from it and no placeholder is built.
                        result.CanLoadFromSourceData = true;
                    }
                }

                // The result is either the rebuilt or flagged list, an empty list, or null when
                // too few parameters were passed or when the property and the list were both null.
                return result;
            }
            catch (Exception ex)
            {
                // Any failure is traced and yields null instead of a token list.
                GaldalinTrace.WriteException(ex);
                return null;
            }
        }

        /// <summary>
        /// Builds a drill-down token for a risk cell, using the property's Value as the token text.
        /// arrParameters must hold more than three entries, with the property at index 1, the
        /// current list at index 2, and a non-null value at index 3, because ToString is called on
        /// it.
        /// </summary>
        protected virtual CellDataTokenList GetEmptyRiskTokens(params object[] arrParameters)
        {
            // Exceptions are traced and turned into a null result.
            try
            {
                // Separate the parameters
                IObjectProperty targetProp = null;
                CellDataTokenList result = null;
                CellDataToken token = null;
                DrillDownInfo drillDownInfo = null;

                // With three or fewer parameters, nothing is built and null is returned.
                if (arrParameters.Length > 3)
                {
                    targetProp = arrParameters[1] as IObjectProperty;
                    result = arrParameters[2] as CellDataTokenList;
                    string text = arrParameters[3].ToString();

                    token = null;
                    drillDownInfo = null;

                    // A null target property skips the token build below.
                    if (targetProp != null)
                    {
                        // Initialize the CellDataTokenList
                        if (result == null)
                        {
                            // Without an incoming list, a fresh one is created to hold the token.
                            result = new CellDataTokenList();
                        }

                        // Reinitialize tokens
                        token = result.FirstOrDefault(pred => pred.Text.IsStringEqual(targetProp.Value));
                        // Clearing after the lookup keeps at most this one token in the list.
                        result.Clear();

                        if (token == null)
                        {
                            token = new CellDataToken();                           
                            // The new token's text is the property value, which the lookup above
                            // uses on the next call.
                            token.CreateDrillDownToken(targetProp.Value);
                            result.AppendToken(token);
                        }
                        else
                        {
                            ((DrillDownActionData)token.CellRegionAction.ActionData).DrillDownInfoList.Clear();
                            result.Add(token);
                        }

                        // Fill out drilldown info
                        foreach (WorkpaperDataStore tempWPStore in BinderDataStore.WorkpaperDataStores)
                        {
                            // Only dynamically bound stores of the current title are considered as
                            // targets.
                            if (tempWPStore.TitleID.IsStringEqual(TitleID.Trim().ToUpper()) &&
                                tempWPStore.DataBindingInfo.DataBindingTypeID == (int)DataBindingType.Dynamic)
                            {
                                // For financial-level risks, every matching store gets a target on
                                // its procedures table, because this branch does not break.
                                if (targetProp.MainObjectCollection.Key.IsStringEqual("FinancialLevelRisks"))
                                {
                                    drillDownInfo = new DrillDownInfo();
                                    drillDownInfo.TableType = TemplateTableType.AuditProcedures;
                                    drillDownInfo.TableId = BinderDataStore.GetWorkpaperTableElementID(tempWPStore, drillDownInfo.TableType);
                                    // The target row is the key of the risk row that owns this
                                    // property.
                                    drillDownInfo.RowId = targetProp.ParentPropertyList.ParentRow.Key;
                                    drillDownInfo.WorkpaperInstanceId = tempWPStore.InstanceID.ToString();
                                    drillDownInfo.WorkpaperName = tempWPStore.WorkpaperName;
                                    // Navigation stays within the current workpaper instance.
                                    drillDownInfo.TargetType = DrillDownTargetType.CurrentWorkpaperInstance;
                                    drillDownInfo.DrillDownStatus = DrillDownStatus.PossibleNavigation;
                                    ((DrillDownActionData)token.CellRegionAction.ActionData).DrillDownInfoList.Add(drillDownInfo);
                                }
                                else if (targetProp.MainObjectCollection.Key.IsStringEqual("AssertionLevelRisk")
                                    && targetProp.MainObjectCollection.Container.Key.IsStringEqual(tempWPStore.DataBindingInfo.DataBindingKey))
                                {
                                    // For assertion-level risks, only the store bound to the
                                    // property's container is used, and its audit-program-step
                                    // table is the target.
                                    drillDownInfo = new DrillDownInfo();
                                    drillDownInfo.TableType = TemplateTableType.AuditProgramStep;
                                    drillDownInfo.TableId = BinderDataStore.GetWorkpaperTableElementID(tempWPStore, drillDownInfo.TableType);
                                    drillDownInfo.RowId = targetProp.ParentPropertyList.ParentRow.Key;
                                    drillDownInfo.WorkpaperInstanceId = tempWPStore.InstanceID.ToString();
                                    drillDownInfo.WorkpaperName = tempWPStore.WorkpaperName;
                                    drillDownInfo.TargetType = DrillDownTargetType.CurrentWorkpaperInstance;
                                    drillDownInfo.DrillDownStatus = DrillDownStatus.PossibleNavigation;
                                    ((DrillDownActionData)token.CellRegionAction.ActionData).DrillDownInfoList.Add(drillDownInfo);

                                    // The loop stops after the bound store, so an assertion risk
                                    // gets at most one target.
                                    break;
                                }
                            }
                        }
                    }

                    // A token with targets marks the list dirty and asks for a refresh; otherwise
                    // the list is cleared, which leaves the cell without a token.
                    if (((DrillDownActionData)token.CellRegionAction.ActionData).DrillDownInfoList.Count > 0)
                    {
                        result.Dirty = true;
                        result.RefreshToken = true;
                    }
                    else
                    {
                        result.Clear();
                    }
                }

                // The list holds one token with its targets, or it is empty, or it is null when
                // too few parameters were passed.
                return result;
            }
            catch (Exception ex)
            {
                // The failure is traced, and null is returned to the caller.
                GaldalinTrace.WriteException(ex);
                return null;
            }
        }       
    }
}
