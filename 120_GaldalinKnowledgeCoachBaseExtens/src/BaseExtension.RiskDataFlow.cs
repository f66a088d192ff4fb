using System;
using System.Collections.Generic;
using System.Linq;

using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;

namespace Galdalin.KnowledgeCoach.Base.Extension
{
    public partial class BaseExtension : IKnowledgeCoachTitleExtension3
    {
        /// <summary>
        /// Expects arrParameters[0] to be the edited IObjectProperty and arrParameters[1] to be its
        /// value before the edit. Only a few keys get dedicated handling: name and type,
        /// description, and wpidentified or wpidentifiedinfo. The financial-level mirroring and the
        /// final uni-directional flow further down then run for any key that reaches them.
        /// </summary>
        public virtual void FlowRiskData(params object[] arrParameters)
        {
            // These three locals are reused by every branch below, so each branch reassigns them
            // before reading them.
            IObjectProperty currentVersionProperty = null;
            IObjectCollection currentObjectCollection = null;
            IObject currentObject = null;

            try
            {
                IObjectProperty property = arrParameters[0] as IObjectProperty;
                // A null previous value becomes an empty string. The later comparisons and the
                // old-workpaper cleanup treat that as "no previous value".
                string propertyOriginalValue = arrParameters[1] != null ? arrParameters[1] as string : string.Empty;

                // The FinancialLevelRisks collection is fetched only to find its workpaper store.
                // That store is passed as the workpaper argument to every
                // UpdateSourceDataFlowInformation call in this method, whatever the risk type.
                IObjectCollection associatedFinancialLevelCollection =
                    this.BinderDataStore.GetCollection(
                        this.TitleID,
                        "PRIMARYMAJORCONTAINERLIST",
                        "FinancialLevelRisks");
                WorkpaperDataStore financialLevelRiskWorkPaperStore = this.BinderDataStore.WorkpaperDataStores.GetWorkPaperByObjectCollection(associatedFinancialLevelCollection);

                WorkpaperDataStore currentWorkPaperStore = null;

                // The flow runs only while the edited row is still a member of its own object
                // list. For a row that is no longer in that list, the method does nothing.
                if (property.ParentPropertyList.ParentRow.ParentObjectList.Contains(property.ParentPropertyList.ParentRow))
                {
                    // Name and type share a branch because both feed the mirrored specific-risk
                    // row. Only name also rebuilds riskname and triggers the program-step rename
                    // further down.
                    if (property.Key.IsStringEqual("name") || property.Key.IsStringEqual("type"))
                    {
                        if (property.Key.IsStringEqual("name"))
                        {
                            currentVersionProperty = property.ParentPropertyList.SearchBasedOnKey("riskname");
                            if (currentVersionProperty != null)
                            {
                                // The riskname cell is the name and the current description joined
                                // by a newline. For example, name "Fraud" with description
                                // "Revenue" gives "Fraud", a newline, then "Revenue".
                                currentVersionProperty.Value = property.Value + Environment.NewLine + property.ParentPropertyList.SearchBasedOnKey("description").Value;
                            }
                        }

                        // The collection key is compared with the upper-cased literal
                        // "ASSERTIONLEVELRISK". Only rows of that collection are mirrored into
                        // RiskRelatedSpecificrisks in the same container.
                        if (((IBaseObjectCollection)property.MainObjectCollection).Key.IsStringEqual("AssertionLevelRisk".Trim().ToUpper()))
                        {
                            IObjectCollection specificRiskCollection = property.MainObjectCollection.Container.GetContent("RiskRelatedSpecificrisks");
                            // The mirrored row uses the same key as the edited risk row, so each
                            // risk row has at most one specific-risk counterpart, which is looked
                            // up before one is created.
                            currentObject = specificRiskCollection.ObjectList.SearchBasedOnKey(property.ParentPropertyList.ParentRow.Key);

                            if (currentObject == null)
                            {
                                // A new row gets the risk row key as both arguments. It is added
                                // to the list before BuildRule runs, and BuildRule runs only for
                                // rows created here.
                                currentObject = specificRiskCollection.ObjectList.NewRow(property.ParentPropertyList.ParentRow.Key, property.ParentPropertyList.ParentRow.Key);
                                specificRiskCollection.ObjectList.Add(currentObject);

                                currentObject.BuildRule();
                            }

                            currentVersionProperty = currentObject.SearchCellsBasedOnKey("name");
                            if (currentVersionProperty != null)
                            {
                                // The name cell takes the edited row's riskname. After a name
                                // edit, riskname was just rebuilt above, so the mirror gets "name,
                                // newline, description". After a type edit, it gets the riskname
                                // as it already stood.
                                currentVersionProperty.Value = property.ParentPropertyList.ParentRow.SearchCellsBasedOnKey("riskname").Value;
                            }

                            // The mirror's name cell is linked both ways to the risk row's
                            // riskname cell. SetAssertionRiskSourceData then records the
                            // assertion-risk source for that same cell.
                            this.BinderDataStore.UpdateSourceDataFlowInformation(
                                currentObject,
                                "name",
                                financialLevelRiskWorkPaperStore,
                                property.ParentPropertyList.ParentRow.SearchCellsBasedOnKey("riskname"),
                                "riskname",
                                FlowType.Bi, true);

                            this.SetAssertionRiskSourceData(currentVersionProperty, property.ParentPropertyList.ParentRow);

                            // The mirror's typeofrisk is copied from the row's type cell. If
                            // typeofrisk is missing, currentVersionProperty is null here and that
                            // null is passed on to the flow and source calls below.
                            currentVersionProperty = currentObject.SearchCellsBasedOnKey("typeofrisk");
                            if (currentVersionProperty != null)
                            {
                                currentVersionProperty.Value = property.ParentPropertyList.ParentRow.SearchCellsBasedOnKey("type").Value;
                                // The phrase is replaced inside the copied text rather than the
                                // whole value being swapped. For example, "Significant; Requires
                                // test of controls" becomes "Significant; Risk for which
                                // substantive testing alone is not sufficient". The source type
                                // cell keeps its own wording.
                                if (currentVersionProperty.Value.Contains("Requires test of controls"))
                                {
                                    currentVersionProperty.Value = currentVersionProperty.Value.Replace("Requires test of controls", "Risk for which substantive testing alone is not sufficient");
                                }
                            }

                            this.BinderDataStore.UpdateSourceDataFlowInformation(
                                currentObject,
                                "typeofrisk",
                                financialLevelRiskWorkPaperStore,
                                property.ParentPropertyList.ParentRow.SearchCellsBasedOnKey("type"),
                                "type",
                                FlowType.Bi, true);

                            this.SetAssertionRiskSourceData(currentVersionProperty, property.ParentPropertyList.ParentRow);

                            // The Scoping collection is looked up in the same major container list
                            // as the edited collection, and its workpaper is used only to refresh
                            // the diagnostic pane.
                            IObjectCollection associatedScopingCollection =
                                this.BinderDataStore.GetCollection(
                                    this.TitleID,
                                    property.MainObjectCollection.Container.MajorContainerList,
                                    "Scoping");
                            currentWorkPaperStore = this.BinderDataStore.WorkpaperDataStores.GetWorkPaperByObjectCollection(associatedScopingCollection);

                            if (currentWorkPaperStore != null)
                            {
                                // updating the diagnostic categories
                                currentWorkPaperStore.NotificationDispatcher.NotifyDiagnosticPane();
                            }
                        }

                        // A changed name is pushed to program steps that still carry the old name.
                        // propertyOriginalValue is the name before the edit, and risk is the
                        // detail fetched for the edited row key.
                        if (property.Key.IsStringEqual("name") && !propertyOriginalValue.IsStringEqual(property.Value))
                        {
                            RiskDetail risk = this.GetRiskDetail(property.ParentPropertyList.ParentRow.Key) as RiskDetail;

                            // Update risk name in program step
                            if (!propertyOriginalValue.IsStringEqual(property.Value))
                            {
                                this.UpDateRiskNameinProgramStep(propertyOriginalValue, risk);
                            }
                        }
                    }
                    else if (property.Key.IsStringEqual("description"))
                    {
                        currentVersionProperty = property.ParentPropertyList.SearchBasedOnKey("riskname");
                        if (currentVersionProperty != null)
                        {
                            // This mirrors the name branch with the roles swapped: the current
                            // name and the newly edited description, joined by a newline, become
                            // riskname.
                            currentVersionProperty.Value = property.ParentPropertyList.SearchBasedOnKey("name").Value + Environment.NewLine + property.Value;
                        }

                        // update corresponding findings
                        WorkpaperDataStore currentWorkPaper = null;
                        // Findings are written only into the workpaper whose id is stored on the
                        // risk. Without a stored id, currentWorkPaper stays null and the whole
                        // findings block is skipped.
                        RiskDetail risk = this.GetRiskDetail(property.ParentPropertyList.ParentRow.Key, false);

                        if (!string.IsNullOrEmpty(risk.WorkpaperIdentifedID))
                        {
                            // first preference
                            currentWorkPaper = this.BinderDataStore.WorkpaperDataStores[risk.WorkpaperIdentifedID];
                        }

                        if (currentWorkPaper != null)
                        {
                            // FindingsFlow lives in the workpaper's volatile container. Each
                            // finding row is keyed by the risk id, so editing the same risk again
                            // updates its row rather than adding one.
                            currentObjectCollection = currentWorkPaper.VolatileContainer.GetContent("FindingsFlow");
                            currentObject = currentObjectCollection.ObjectList.SearchBasedOnKey(risk.Id);

                            if (currentObject == null)
                            {
                                currentObject = currentObjectCollection.NewObject(risk.Id, risk.Id);
                                currentObject.IsUserEntry = true;
                                currentObjectCollection.ObjectList.Add(currentObject);

                                currentObject.BuildRule();
                            }

                            currentVersionProperty = currentObject.SearchCellsBasedOnKey("Description");
                            if (currentVersionProperty != null)
                            {
                                currentVersionProperty.Value = risk.Description;
                            }

                            currentVersionProperty = currentObject.SearchCellsBasedOnKey("FindingType");
                            if (currentVersionProperty != null)
                            {                                                    
                                // Financial-level risks are labelled "Financial Statement Level
                                // Risk". Every other risk level type is labelled "Specific Risk".
                                currentVersionProperty.Value = risk.RiskLevelType == RiskType.FinancialLevelRisk ? "Financial Statement Level Risk" : "Specific Risk";
                            }

                            if (risk.RiskLevelType == RiskType.AssertionLevelRisk)
                            {
                                currentVersionProperty = currentObject.SearchCellsBasedOnKey("SpecificRiskAuditarea");
                                if (currentVersionProperty != null)
                                {
                                    // The audit area is appended only if it is not already
                                    // present, joined with FloatieSeparator. So editing the same
                                    // risk again never lists an area twice. For example, "Cash"
                                    // plus "Payroll" becomes Cash, separator, Payroll, and another
                                    // "Cash" adds nothing. Whole entries are compared, so an area
                                    // whose name sits inside an existing entry is still added.
                                    string scope = (property.MainObjectCollection.Container as IObjectAuditProgramContainer).AuditAreaName;

                                    if (string.IsNullOrEmpty(currentVersionProperty.Value))
                                    {
                                        currentVersionProperty.Value = scope;
                                    }
                                    else if (!CommonFunctions.ContainsValue(scope, currentVersionProperty.Value.Split(Constants.FloatieSeparator)))
                                    {
                                        currentVersionProperty.Value = string.Concat(currentVersionProperty.Value, Constants.FloatieSeparator.ToString(), scope);
                                    }
                                }

                                // For the flow link below, currentObject is replaced by the risk's
                                // first row when one exists. The link is then recorded against
                                // that risk row, not against the findings row just filled in.
                                if (risk.RiskRows != null && risk.RiskRows.Count > 0)
                                {
                                    currentObject = risk.RiskRows[0];
                                }

                                this.BinderDataStore.UpdateSourceDataFlowInformation(
                                    currentObject,
                                    "Description",
                                    financialLevelRiskWorkPaperStore,
                                    property.ParentPropertyList.ParentRow.SearchCellsBasedOnKey("riskname"),
                                    "riskname",
                                    FlowType.Bi, true);

                                this.SetAssertionRiskSourceData(currentObject.SearchCellsBasedOnKey("Description"), property.ParentPropertyList.ParentRow);
                            }
                            else
                            {
                                // Risks that are not assertion-level link the findings row's
                                // Description cell to the edited row's riskname cell.
                                this.BinderDataStore.UpdateSourceDataFlowInformation(
                                   currentObject,
                                   "Description",
                                   financialLevelRiskWorkPaperStore,
                                   property.ParentPropertyList.ParentRow.SearchCellsBasedOnKey("riskname"),
                                   "riskname",
                                   FlowType.Bi, true);
                            }
                        }

                        // Financial-level risks go to SigFlowFinancialLevelRisks, and every other
                        // type goes to SigFlowAssertionLevelRisk. Only financial and assertion
                        // types get their cells written below, so a row created for any other type
                        // stays unfilled.
                        if (risk.RiskLevelType == RiskType.FinancialLevelRisk)
                        {
                            currentObjectCollection = this.BinderDataStore.GetCollection(
                                this.TitleID,
                                "PRIMARYMAJORCONTAINERLIST",
                                "SigFlowFinancialLevelRisks");
                        }
                        else
                        {
                            currentObjectCollection = this.BinderDataStore.GetCollection(
                               this.TitleID,
                               "PRIMARYMAJORCONTAINERLIST",
                               "SigFlowAssertionLevelRisk");
                        }

                        // As with findings, the significant-flow row is keyed by the risk id and
                        // is created as a user entry with BuildRule when it is missing.
                        currentObject = currentObjectCollection.ObjectList.SearchBasedOnKey(risk.Id);

                        if (currentObject == null)
                        {
                            currentObject = currentObjectCollection.NewObject(risk.Id, risk.Id);
                            currentObject.IsUserEntry = true;
                            currentObjectCollection.ObjectList.Add(currentObject);

                            currentObject.BuildRule();
                        }

                        if (risk.RiskLevelType == RiskType.FinancialLevelRisk)
                        {
                            currentVersionProperty = currentObject.SearchCellsBasedOnKey("Description");
                            if (currentVersionProperty != null)
                            {
                                // The significant-flow description is the risk description
                                // followed by a fixed suffix naming the financial statement level
                                // table.
                                currentVersionProperty.Value = risk.Description + " in the financial statement level risk table of KBA-502";
                            }

                            currentVersionProperty = currentObject.SearchCellsBasedOnKey("RiskLevelType");
                            if (currentVersionProperty != null)
                            {
                                currentVersionProperty.Value = "Financial Statement Risk";
                            }

                            // Financial-level risks are not tied to one audit area, so their
                            // audit-area cell is cleared on every description edit.
                            currentVersionProperty = currentObject.SearchCellsBasedOnKey("specificriskauditarea");
                            if (currentVersionProperty != null)
                            {
                                currentVersionProperty.Value = string.Empty;
                            }

                            this.BinderDataStore.UpdateSourceDataFlowInformation(
                                  currentObject,
                                  "Description",
                                  financialLevelRiskWorkPaperStore,
                                  property.ParentPropertyList.ParentRow.SearchCellsBasedOnKey("riskname"),
                                  "riskname",
                                  FlowType.Bi, true);
                        }
                        else
                        {
                            // Assertion-level rows get the same audit-area append as the findings
                            // row above, so repeated edits from one audit area list it once.
                            if (risk.RiskLevelType == RiskType.AssertionLevelRisk)
                            {
                                currentVersionProperty = currentObject.SearchCellsBasedOnKey("Description");
                                if (currentVersionProperty != null)
                                {
                                    currentVersionProperty.Value = risk.Description + " in the assertion level risk table of KBA-502";
                                }

                                currentVersionProperty = currentObject.SearchCellsBasedOnKey("RiskLevelType");
                                if (currentVersionProperty != null)
                                {
                                    currentVersionProperty.Value = "Assertion Level Risk";
                                }

                                currentVersionProperty = currentObject.SearchCellsBasedOnKey("SpecificRiskAuditarea");
                                if (currentVersionProperty != null)
                                {
                                    string scope = (property.MainObjectCollection.Container as IObjectAuditProgramContainer).AuditAreaName;

                                    if (string.IsNullOrEmpty(currentVersionProperty.Value))
                                    {
                                        currentVersionProperty.Value = scope;
                                    }
                                    else if (!CommonFunctions.ContainsValue(scope, currentVersionProperty.Value.Split(Constants.FloatieSeparator)))
                                    {
                                        currentVersionProperty.Value = string.Concat(currentVersionProperty.Value, Constants.FloatieSeparator.ToString(), scope);
                                    }
                                }

                                // The link source here is the first risk row's riskname cell, not
                                // the edited row's. When the risk has no rows, no link or source
                                // data is recorded.
                                if (risk.RiskRows != null && risk.RiskRows.Count > 0)
                                {
                                    IObject specificRisk = risk.RiskRows[0];

                                    this.BinderDataStore.UpdateSourceDataFlowInformation(
                                       currentObject,
                                       "Description",
                                       financialLevelRiskWorkPaperStore,
                                       specificRisk.SearchCellsBasedOnKey("riskname"),
                                       "riskname",
                                       FlowType.Bi, true);

                                    this.SetAssertionRiskSourceData(currentObject.SearchCellsBasedOnKey("Description"), specificRisk);
                                }
                            }
                        }
                    }
                    else if (property.Key.IsStringEqual("wpidentified") || property.Key.IsStringEqual("wpidentifiedinfo"))
                    {
                        // When both keys are present, wpidentifiedinfo takes precedence. An edit
                        // to wpidentified is ignored while wpidentifiedinfo holds a value.
                        if (property.Key.IsStringEqual("wpidentified") && property.ParentPropertyList.SearchBasedOnKey("wpidentifiedinfo") != null
                            && !string.IsNullOrEmpty(property.ParentPropertyList.SearchBasedOnKey("wpidentifiedinfo").Value))
                        {
                            return;
                        }

                        WorkpaperIdentifiedInRisk workpaperIdentified = null;
                        string scope = null;

                        RiskDetail risk = this.GetRiskDetail(property.ParentPropertyList.ParentRow.Key, false);

                        // When a non-empty previous value differs from the new one, the finding is
                        // removed from the old workpaper. For example, moving from "WP1" to "WP2"
                        // deletes the risk's row from WP1's FindingsFlow, and the block further
                        // down recreates it in WP2.
                        if (!string.IsNullOrEmpty(propertyOriginalValue) && !propertyOriginalValue.IsStringEqual(property.Value))
                        {
                            if (property.Key.IsStringEqual("wpidentified"))
                            {
                                // For wpidentified, the stored value is used directly as the
                                // workpaper id.
                                currentWorkPaperStore = this.BinderDataStore.WorkpaperDataStores[propertyOriginalValue];
                            }
                            else if (property.Key.IsStringEqual("wpidentifiedinfo"))
                            {
                                // For wpidentifiedinfo, the value is a serialized
                                // WorkpaperIdentifiedInRisk. Its binding info supplies the major
                                // container list and data binding key that locate the workpaper.
                                workpaperIdentified = new WorkpaperIdentifiedInRisk();
                                workpaperIdentified.Deserialize(propertyOriginalValue);

                                currentWorkPaperStore = this.BinderDataStore.WorkpaperDataStores.GetWorkpaperByContainerKey(
                                    this.TitleID,
                                    workpaperIdentified.DataBindingInfo.MajorContainerList,
                                    workpaperIdentified.DataBindingInfo.DataBindingKey);
                            }


                            // If the old workpaper cannot be found, nothing is removed and the
                            // method goes on to the new one.
                            currentObjectCollection = currentWorkPaperStore != null ? currentWorkPaperStore.VolatileContainer.GetContent("FindingsFlow") : null;

                            if (currentObjectCollection != null)
                            {
                                currentObject = currentObjectCollection.ObjectList.SearchBasedOnKey(risk.Id);

                                // remove old information
                                if (currentObject != null)
                                {
                                    currentObjectCollection.ObjectList.Remove(currentObject);
                                }
                            }
                        }

                        // The new workpaper is looked up only from a non-empty value. When the
                        // value is empty, no workpaper is selected.
                        currentWorkPaperStore = null;
                        if (!string.IsNullOrEmpty(property.Value))
                        {
                            // The new workpaper is resolved the same way as the old one, from
                            // either a plain id or deserialized binding info.
                            if (property.Key.IsStringEqual("wpidentified"))
                            {
                                currentWorkPaperStore = this.BinderDataStore.WorkpaperDataStores[property.Value];
                            }
                            else if (property.Key.IsStringEqual("wpidentifiedinfo"))
                            {
                                workpaperIdentified = new WorkpaperIdentifiedInRisk();
                                workpaperIdentified.Deserialize(property.Value);

                                currentWorkPaperStore = this.BinderDataStore.WorkpaperDataStores.GetWorkpaperByContainerKey(
                                    this.TitleID,
                                    workpaperIdentified.DataBindingInfo.MajorContainerList,
                                    workpaperIdentified.DataBindingInfo.DataBindingKey);
                            }
                        }

                        // The finding row is built in the new workpaper exactly as in the
                        // description branch: looked up or created by risk id, then given
                        // description, finding type and, for assertion risks, the audit area.
                        if (currentWorkPaperStore != null)
                        {
                            currentObjectCollection = currentWorkPaperStore.VolatileContainer.GetContent("FindingsFlow");
                            currentObject = currentObjectCollection.ObjectList.SearchBasedOnKey(risk.Id);

                            if (currentObject == null)
                            {
                                currentObject = currentObjectCollection.NewObject(risk.Id, risk.Id);
                                currentObject.IsUserEntry = true;
                                currentObjectCollection.ObjectList.Add(currentObject);

                                currentObject.BuildRule();
                            }

                            currentVersionProperty = currentObject.SearchCellsBasedOnKey("Description");
                            if (currentVersionProperty != null)
                            {
                                currentVersionProperty.Value = risk.Description;
                            }

                            currentVersionProperty = currentObject.SearchCellsBasedOnKey("FindingType");
                            if (currentVersionProperty != null)
                            {
                                currentVersionProperty.Value = risk.RiskLevelType == RiskType.FinancialLevelRisk ? "Financial Statement Level Risk" : "Specific Risk";
                            }

                            if (risk.RiskLevelType == RiskType.AssertionLevelRisk)
                            {
                                currentVersionProperty = currentObject.SearchCellsBasedOnKey("SpecificRiskAuditarea");
                                if (currentVersionProperty != null)
                                {
                                    scope = (property.MainObjectCollection.Container as IObjectAuditProgramContainer).AuditAreaName;

                                    if (string.IsNullOrEmpty(currentVersionProperty.Value))
                                    {
                                        currentVersionProperty.Value = scope;
                                    }
                                    else if (!CommonFunctions.ContainsValue(scope, currentVersionProperty.Value.Split(Constants.FloatieSeparator)))
                                    {
                                        currentVersionProperty.Value = string.Concat(currentVersionProperty.Value, Constants.FloatieSeparator.ToString(), scope);
                                    }
                                }

                                // Assertion-level findings link to riskname on the risk's first
                                // row and record it as assertion-risk source data.
                                this.BinderDataStore.UpdateSourceDataFlowInformation(
                                    currentObject,
                                    "Description",
                                    financialLevelRiskWorkPaperStore,
                                    risk.RiskRows[0].SearchCellsBasedOnKey("riskname"),
                                    "riskname",
                                    FlowType.Bi, true);

                                this.SetAssertionRiskSourceData(currentObject.SearchCellsBasedOnKey("Description"), risk.RiskRows[0]);
                            }
                            else
                            {
                                // Other risk types link to the edited row's own riskname cell.
                                this.BinderDataStore.UpdateSourceDataFlowInformation(
                                   currentObject,
                                   "Description",
                                   financialLevelRiskWorkPaperStore,
                                   property.ParentPropertyList.ParentRow.SearchCellsBasedOnKey("riskname"),
                                   "riskname",
                                   FlowType.Bi, true);
                            }
                        }
                    }

                    // Financial level risk
                    if (((IBaseObjectCollection)property.MainObjectCollection).Key.IsStringEqual("FinancialLevelRisks"))
                    {
                        // Financial-level risk edits are copied into each audit area. Every row of
                        // OverallAuditAreas names an audit-area container whose
                        // AuditFinancialLevelRisks collection mirrors the risk row under the same
                        // key.
                        IObjectCollection auditAreaCollection = this.BinderDataStore.GetCollection(this.TitleID, "PRIMARYMAJORCONTAINERLIST", "OverallAuditAreas");
                        foreach (IObject row in auditAreaCollection.ObjectList)
                        {
                            currentObjectCollection = this.BinderDataStore.GetCollection(
                                auditAreaCollection.Container.MajorContainerList,
                                ((IWorkpaperInfo)auditAreaCollection.Container).TitleID,
                                "AUDITAREA",
                                row.Key,
                                "AuditFinancialLevelRisks");
                            // A missing mirror row is created as a user entry. Unlike the other
                            // creations, BuildRule is not called here; it runs only once a
                            // matching cell has been written below.
                            currentObject = currentObjectCollection.ObjectList.SearchBasedOnKey(property.ParentPropertyList.ParentRow.Key);

                            if (currentObject == null)
                            {
                                currentObject = currentObjectCollection.NewObject(property.ParentPropertyList.ParentRow.Key, property.ParentPropertyList.ParentRow.Key);
                                currentObject.IsUserEntry = true;
                                currentObjectCollection.ObjectList.Add(currentObject);
                            }

                            // Only a cell with the same key as the edited property is copied.
                            // Mirrors without such a cell are left empty, though they may already
                            // have been created above.
                            if (currentObject.SearchCellsBasedOnKey(property.Key) != null)
                            {
                                currentObject.SearchCellsBasedOnKey(property.Key).Value = property.Value;
                                currentObject.BuildRule();

                                // Audit-area copies are linked one way, from the edited property
                                // to the mirror cell with the same key.
                                this.BinderDataStore.UpdateSourceDataFlowInformation(
                                    currentObject,
                                    property.Key,
                                    financialLevelRiskWorkPaperStore,
                                    property,
                                    property.Key,
                                    FlowType.Uni, true);
                            }
                        }
                    }

                    // For these five keys, the edited cell is registered as a uni-directional flow
                    // source on its own row and key.
                    if (property.Key.IsStringEqual("riskname") || property.Key.IsStringEqual("type") ||
                        property.Key.IsStringEqual("control") || property.Key.IsStringEqual("plannedauditapproach") ||
                        property.Key.IsStringEqual("relevantassertion"))
                    {
                        this.BinderDataStore.UpdateSourceDataFlowInformation(
                            property.ParentPropertyList.ParentRow,
                            property.Key,
                            financialLevelRiskWorkPaperStore,
                            property,
                            property.Key,
                            FlowType.Uni, true);

                        // In the AssertionLevelRisk collection, these cells are also recorded as
                        // assertion-risk source data for their own row.
                        if (((IBaseObjectCollection)property.MainObjectCollection).Key.IsStringEqual("AssertionLevelRisk"))
                        {
                            this.SetAssertionRiskSourceData(property, property.ParentPropertyList.ParentRow);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are traced and swallowed, so the caller sees no failure, and any rows
                // written before the exception stay as they are.
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Shows or hides relevant-assertion rows and their inherent-risk rows in one audit area,
        /// based on the separator-joined list of assertions held in the edited property.
        /// </summary>
        public virtual void FlowAuditAreaRelevantAssertions(params object[] arrParameters)
        {
            IObjectProperty property = null;
            string[] relevantAssertionArr = null;
            IObjectContainer currentContainer = null;
            IObjectCollection relevantAssertionCollection = null;
            IObjectCollection inherentRiskCollection = null;
            IObject inherentRiskRow = null;
            bool hasSelection = false;
            string majorContainerList = string.Empty;

            WorkpaperDataStore workpaper = null;
            IObjectProperty descriptionProperty = null;

            try
            {
                // At least two parameters are required, but only the first, the edited property,
                // is read. An empty value returns without touching visibility, so clearing the
                // selection leaves the current flags in place.
                if (arrParameters != null && arrParameters.Length > 1)
                {
                    property = arrParameters[0] as IObjectProperty;
                    if (property != null && !string.IsNullOrEmpty(property.Value))
                    {
                        majorContainerList = ((IWorkpaperInfo)property.MainObjectCollection.Container).DataBindingInfo.MajorContainerList;

                        // The audit-program container is found by the workpaper's title id and the
                        // edited row's key, so that row key is what identifies the audit area.
                        currentContainer = this.BinderDataStore.GetAuditProgramContainerList(majorContainerList).GetContainerByKey(
                            ((IWorkpaperInfo)property.MainObjectCollection.Container).TitleID,
                            property.ParentPropertyList.ParentRow.Key);
                        workpaper = this.BinderDataStore.WorkpaperDataStores.GetWorkPaperByObjectCollection(property.MainObjectCollection);

                        if (currentContainer != null)
                        {
                            relevantAssertionCollection = currentContainer.GetContent("RelevantAssertion");
                            inherentRiskCollection = currentContainer.GetContent("InherentRiskAssessment");

                            // Each selected assertion is one entry between FloatieSeparator
                            // characters in the trimmed value.
                            relevantAssertionArr = property.Value.Trim().Split(Constants.FloatieSeparator);

                            foreach (IObject relRow in relevantAssertionCollection.ObjectList)
                            {
                                descriptionProperty = relRow.SearchCellsBasedOnKey("Description");

                                // Each inherent-risk row is matched to its relevant-assertion row
                                // by the same key, and both get the same visible flag.
                                inherentRiskRow = inherentRiskCollection.ObjectList.SearchBasedOnKey(relRow.Key);
                                hasSelection = false;

                                foreach (string item in relevantAssertionArr)
                                {
                                    // Descriptions are matched case-insensitively after trimming.
                                    // For example, the selection entry "existence " matches a row
                                    // described as "Existence". The first match sets both rows to
                                    // "True" and stops the search.
                                    if (descriptionProperty.Value.Trim().ToUpper() == item.Trim().ToUpper())
                                    {
                                        // show the row
                                        relRow.SearchCellsBasedOnKey("visible").Value = bool.TrueString;
                                        inherentRiskRow.SearchCellsBasedOnKey("visible").Value = bool.TrueString;

                                        hasSelection = true;
                                        break;
                                    }
                                }

                                // Rows matching no selected entry are set to "False". Every row in
                                // the collection is therefore rewritten on each call.
                                if (!hasSelection)
                                {
                                    // hide the row
                                    relRow.SearchCellsBasedOnKey("visible").Value = bool.FalseString;
                                    inherentRiskRow.SearchCellsBasedOnKey("visible").Value = bool.FalseString;
                                }

                                // Both rows are linked one way to the edited property, whatever
                                // their visibility.
                                this.BinderDataStore.UpdateSourceDataFlowInformation(inherentRiskRow, workpaper, property, FlowType.Uni);
                                this.BinderDataStore.UpdateSourceDataFlowInformation(relRow, workpaper, property, FlowType.Uni);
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
        /// Hides program-step rows whose matching inherent-risk row in the audit area is missing or
        /// not visible.
        /// </summary>
        public virtual void RefreshProgramStepsInRevelantAssertion(params object[] arrParameters)
        {
            try
            {
                bool visible = false;

                IObject row = null;
                IObjectCollection rows = null;

                // Parameters are the audit area key, the relevant assertion key and the data
                // binding info of the program-step collection, in that order.
                string auditAreaKey = arrParameters[0].ToString();
                string relevantAssertionKey = arrParameters[1].ToString();
                IDataBindingInfo currentDataBindingInfo = arrParameters[2] as IDataBindingInfo;

                IObjectCollection relevantAssertionCollection = null;
                IObject relevantRow = null;

                // The inherent-risk rows come from the audit area's InherentRiskAssessment
                // collection, the same rows that FlowAuditAreaRelevantAssertions flags as visible
                // or hidden.
                relevantAssertionCollection = this.BinderDataStore.GetCollection(
                    "PRIMARYMAJORCONTAINERLIST",
                    this.TitleID,
                    "AUDITAREA",
                    auditAreaKey,
                    "InherentRiskAssessment");

                // The program-step rows are fetched for this audit area and relevant assertion
                // using the caller's binding info.
                rows = this.BinderDataStore.GetObjectCollection(
                    currentDataBindingInfo.MajorContainerList,
                    this.TitleID,
                    auditAreaKey,
                    relevantAssertionKey,
                    currentDataBindingInfo.DataBindingTypeID);

                if (rows != null && rows.ObjectList != null && rows.ObjectList.Count > 0)
                {
                    // Rows are walked from last to first, with index - 1 as the position. For a
                    // count of 3, positions 2, 1 and 0 are visited.
                    for (int index = rows.ObjectList.Count; index > 0; index--)
                    {
                        row = rows.ObjectList[index - 1];

                        visible = true;
                        row = rows.ObjectList[index - 1];
                        relevantRow = relevantAssertionCollection.ObjectList.SearchBasedOnKey(row.Key);

                        // A step is hidden when its key has no inherent-risk row, or when that
                        // row's visible value is empty or equals "False" after trimming and
                        // upper-casing. For example, " false " hides the step and "True" leaves it
                        // alone.
                        if (relevantRow == null || string.IsNullOrEmpty(relevantRow.SearchCellsBasedOnKey("visible").Value)
                            || relevantRow.SearchCellsBasedOnKey("visible").Value.Trim().ToUpper() == bool.FalseString.Trim().ToUpper())
                        {
                            visible = false;
                        }

                        // Only "False" is ever written here, so a step hidden earlier is not made
                        // visible again by this method.
                        if (!visible)
                        {
                            row.SearchCellsBasedOnKey("visible").Value = bool.FalseString;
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
        /// Builds one list with all financial-level risks first, followed by all assertion-level
        /// risks.
        /// </summary>
        public virtual ICollectedRiskDetailList GetCollectedRisk()
        {
            try
            {
                CollectedRiskDetailList currentResult = new CollectedRiskDetailList();
                CollectedRiskDetailList currentVersionResult = new CollectedRiskDetailList();

                // A null or empty result from either source is skipped, so the returned list is
                // never null and may be empty.
                currentVersionResult = this.GetCollectedFinancialRisks();
                if (currentVersionResult != null && currentVersionResult.Count > 0)
                {
                    currentResult.AddRange(currentVersionResult);
                }

                currentVersionResult = this.GetCollectedAssertionRisks();
                if (currentVersionResult != null && currentVersionResult.Count > 0)
                {
                    currentResult.AddRange(currentVersionResult);
                }

                return currentResult;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                // Unlike the other methods here, the exception is traced and then rethrown to the
                // caller.
                throw ex;
            }
        }
    }
}
