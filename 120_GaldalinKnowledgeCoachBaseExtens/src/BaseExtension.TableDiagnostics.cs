/*
 * Builds "unanswered question" diagnostics for form tables. Each public entry point receives
 * `params object[]`, normally with the container at index 0, the diagnostic list at index 1 and an
 * optional `IRuleInfo` at index 2. It forwards a container list key and a table content key to one
 * of a few shared helpers. `FormTableDiagnostics` finds the container's workpaper data store,
 * removes `UnansweredQuestion` entries from the passed list, then adds a table-level diagnostic
 * when the named collection has no rows. `FormTableDiagnosticsOnVisibility` follows the same
 * order, but leaves the list untouched when the entry matching the content key is flagged deleted,
 * and it hands the rule info to a visibility-aware generator. Some entry points first read other
 * answers (a controls conclusion, data-reference values, customization, the container key) to
 * decide whether the table is checked at all, and the helpers trace exceptions instead of
 * rethrowing them.
 */
using System.Collections.Generic;
using System.Linq;
using Galdalin.CommonLibrary.Data;
using Galdalin.CommonLibrary.Extensions;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;
using System;
using System.Reflection;

namespace Galdalin.KnowledgeCoach.Base.Extension
{
    /// <summary>
    /// Functional Extentions
    /// </summary>
    public partial class BaseExtension : IKnowledgeCoachTitleExtension3, IKnowledgeCoachTitleExtension2, IKnowledgeCoachTitleExtension1, IKnowledgeCoachTitleExtension, IKnowledgeCoachTitleRiskExtension, IDisposable
    {
        #region Generate Diagnostics for Common program steps

        /// <summary>
        /// Adds at most one diagnostic to `diagnosticList`, built with
        /// `TableLevelDiagnosticsRuleKey`, and only when the addressed collection has zero rows; a
        /// table with one or more rows adds nothing. It never removes entries, so the callers in
        /// this file clear `UnansweredQuestion` entries from the list before calling it.
        /// </summary>
        protected virtual void GenerateEmptyFormTableUnansweredDiagnostics(DiagnosticDataList diagnosticList, WorkpaperDataStore dataStore, string containerListKey, Container strContainer, string strContentkey)
        {
            try
            {
                // The collection is addressed by five parts: the major container list from the
                // data store's binding info, then the container's title, the container list key
                // (such as "COMMON" or "AUDITAREA"), the container key and the table's content
                // key. If this returns null, the `Count` read throws and the catch below traces it
                // without adding anything.
                IObjectCollection programStepsCollection = BinderDataStore.GetCollection(dataStore.DataBindingInfo.MajorContainerList, strContainer.TitleID, containerListKey, strContainer.Key, strContentkey);
                if (programStepsCollection.ObjectList.Count == 0)
                {
                    DiagnosticData diagnosticData = BinderDataStore.CreateDiagnosticsData(TitleID, strContainer, TableLevelDiagnosticsRuleKey);
                    // The ID is set to the content key, so the diagnostic names the empty table.
                    // `FormTableDiagnosticsOnVisibility` looks up list entries by this same ID to
                    // read their deleted flag.
                    diagnosticData.ID = strContentkey;
                    // A null `diagnosticList` (index 1 was not a `DiagnosticDataList`) makes this
                    // `Add` throw, and the exception ends in the trace below.
                    diagnosticList.Add(diagnosticData);
                }
            }
            catch (Exception ex)
            {
                // Errors are only written to the trace, so the caller continues with whatever
                // state the list had reached.
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Unpacks the usual parameter layout: index 0 as container and index 1 as diagnostic list,
        /// then resolves the workpaper data store from the container's title, major container list
        /// and key. Results reach the caller through the `ref` arguments. There is no try/catch
        /// here, so an array shorter than two throws, and a non-container at index 0 throws at
        /// `container.TitleID`.
        /// </summary>
        protected virtual void GetObjectParameters(ref WorkpaperDataStore wpDataStore,
            ref IObjectContainer container,
            ref DiagnosticDataList diagnosticList,
            object[] arrParameters)
        {
            container = arrParameters[0] as IObjectContainer;
            diagnosticList = arrParameters[1] as DiagnosticDataList;
            // Yields null when no workpaper matches these three values, which callers have to
            // check before use.
            wpDataStore = BinderDataStore.WorkpaperDataStores.GetWorkpaperByContainerKey(container.TitleID, container.MajorContainerList, container.Key);
        }

        /// <summary>
        /// Treats several tables as one requirement: it walks the content keys in order and returns
        /// as soon as one collection exists and has a row. Only when every collection is null or
        /// empty does it add a single diagnostic built with `strRulekey`, and it adds it to the
        /// data store's own `DiagnosticList`, not to a passed list. Example: keys {"A","B"} with A
        /// empty and B holding 2 rows returns at B and adds nothing; with both empty, one
        /// diagnostic with ID "B" is added.
        /// </summary>
        protected virtual void GenerateEmptyFormComboTableUnansweredDiagnostics(WorkpaperDataStore dataStore, string containerListKey,
                                                                                Container strContainer,
                                                                                string[] strContentkey, string strRulekey)
        {
            try
            {
                // Slots are filled only up to the current key, and each slot is read only in the
                // check right after it is set.
                IObjectCollection[] programStepsCollection = new IObjectCollection[strContentkey.Length];
                int count = 0;
                // Ends up holding the last key visited, so the diagnostic ID is the final content
                // key. With a zero-length key array the loop is skipped and the diagnostic is
                // still added.
                string objId = string.Empty;
                foreach (string strKey in strContentkey)
                {
                    programStepsCollection[count] = BinderDataStore.GetCollection(dataStore.DataBindingInfo.MajorContainerList, strContainer.TitleID, containerListKey, strContainer.Key, strKey);
                    objId = strKey;
                    // Unlike the single-table helper, a null collection here counts as empty
                    // rather than throwing.
                    if (programStepsCollection[count] != null && programStepsCollection[count].ObjectList.Count > 0)
                    {
                        // The early return skips the add, so one filled table anywhere in the
                        // group keeps the group free of a diagnostic.
                        return;
                    }
                    count++;
                }
                DiagnosticData diagnosticData = BinderDataStore.CreateDiagnosticsData(TitleID, strContainer, strRulekey);
                diagnosticData.ID = objId;
                dataStore.DiagnosticList.Add(diagnosticData);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

        }

        /// <param name="containerListKey">Container List Keybased on the diagnostics type</param>
        protected virtual void FormTableDiagnostics(string containerListKey, string strContentkey, object[] arrParameters)
        {
            // Main path for most table entry points. It resolves the workpaper, removes
            // `UnansweredQuestion` entries from the passed list, and then re-evaluates emptiness
            // through `GenerateEmptyFormTableUnansweredDiagnostics`. The removal runs before
            // generation, so anything the generator adds in this call is not removed again.
            IObjectContainer container = null;
            WorkpaperDataStore wpDataStore = null;
            DiagnosticDataList diagnosticList = null;
            try
            {
                container = arrParameters[0] as IObjectContainer;
                diagnosticList = arrParameters[1] as DiagnosticDataList;
                wpDataStore = BinderDataStore.WorkpaperDataStores.GetWorkpaperByContainerKey(container.TitleID, container.MajorContainerList, container.Key);
                // With no workpaper found, the method returns before the removal, so the list
                // keeps its earlier entries.
                if (wpDataStore == null)
                {
                    return;
                }

                // A null or empty list skips the removal. A null list is still passed on, and the
                // generator's `Add` then throws inside its own catch.
                if (diagnosticList != null && diagnosticList.Count > 0)
                {
                    diagnosticList.RemoveByType(UnansweredQuestion);
                }

                // `as Container` gives null for a container of another type; the generator then
                // throws at `strContainer.TitleID` and traces it.
                GenerateEmptyFormTableUnansweredDiagnostics(diagnosticList, wpDataStore, containerListKey, container as Container, strContentkey);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }


        /// <summary>
        /// Variant for a table of per-row yes/no questions that matter only when locations exist.
        /// Its first parameter is an `IObjectProperty`; the container is reached through the
        /// property's row and main collection, and the diagnostic list is the property's own. After
        /// clearing that list, it visits the objects of the `strContentkey` collection. On each
        /// one's "yesno" cell it reruns the cell's rules when `LocationInventory` has rows, and
        /// otherwise strips the cell's `UnansweredQuestion` entries. Example: 0 location rows
        /// clears every yes/no cell; 3 rows re-executes each cell's rules.
        /// </summary>
        protected virtual void FormTableDiagnosticsForUnnecessaryWorkpaper(string containerListKey, string strContentkey, object[] arrParameters)
        {
            IObjectContainer container = null;
            WorkpaperDataStore wpDataStore = null;
            DiagnosticDataList diagnosticList = null;
            try
            {
                // Index 0 here is a property, not a container, so callers of this path pass a
                // different argument shape from the other entry points.
                IObjectProperty objProperty = arrParameters[0] as IObjectProperty;
                container = objProperty.ParentPropertyList.ParentRow.MainObjectCollection.Container;
                diagnosticList = objProperty.DiagnosticList;

                wpDataStore = BinderDataStore.WorkpaperDataStores.GetWorkpaperByContainerKey(container.TitleID, container.MajorContainerList, container.Key);
                if (wpDataStore == null)
                {
                    return;
                }

                if (diagnosticList != null && diagnosticList.Count > 0)
                {
                    diagnosticList.RemoveByType(UnansweredQuestion);
                }

                // The location table key is fixed and does not depend on `strContentkey`. Both
                // collections are read once before the loop, so every visited object sees the same
                // location row count.
                IObjectCollection locationCollection = BinderDataStore.GetCollection(wpDataStore.DataBindingInfo.MajorContainerList, (container as Container).TitleID, containerListKey, (container as Container).Key, "LocationInventory");
                IObjectCollection relatedContent = BinderDataStore.GetCollection(wpDataStore.DataBindingInfo.MajorContainerList, (container as Container).TitleID, containerListKey, (container as Container).Key, strContentkey);

                Action<IObject> Act = (obj) =>
                {
                    // If the search yields null for an object without a "yesno" cell, the next
                    // line throws out of the lambda. The catch below then traces it, and the
                    // remaining objects are left unvisited.
                    IObjectProperty objectProperty = obj.SearchCellsBasedOnKey("yesno");
                    if (locationCollection.ObjectList.Count > 0)
                    {
                        objectProperty.RulesList.ExecuteRules();
                    }
                    else
                    {
                        objectProperty.DiagnosticList.RemoveByType(UnansweredQuestion);
                    }
                };
                // `Act` is handed to `ActRecursive` on the related table's object list, so the
                // decision above is applied object by object.
                relatedContent.ObjectList.ActRecursive(Act);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Like `FormTableDiagnostics`, but it takes an optional `IRuleInfo` at index 2 and
        /// respects a deleted flag. When the list holds an entry whose ID equals the content key
        /// and that entry is marked deleted, neither the removal nor the regeneration happens.
        /// Otherwise it clears `UnansweredQuestion` entries and calls
        /// `GenerateEmptyFormTableUnansweredDiagnosticsOnVisibility` with the rule info, which may
        /// be null.
        /// </summary>
        protected virtual void FormTableDiagnosticsOnVisibility(string containerListKey, string strContentkey, object[] arrParameters)
        {
            IObjectContainer container = null;
            WorkpaperDataStore wpDataStore = null;
            DiagnosticDataList diagnosticList = null;
            try
            {
                container = arrParameters[0] as IObjectContainer;
                diagnosticList = arrParameters[1] as DiagnosticDataList;
                // `ElementAtOrDefault` returns null when the array holds only two items, so
                // callers may omit the third argument.
                object arg = arrParameters.ElementAtOrDefault<object>(2);
                IRuleInfo irule = null;
                // A third argument of any other type is ignored, and `irule` stays null.
                if (arg != null && arg is IRuleInfo)
                {
                    irule = arg as IRuleInfo;
                }
                wpDataStore = BinderDataStore.WorkpaperDataStores.GetWorkpaperByContainerKey(container.TitleID, container.MajorContainerList, container.Key);
                if (wpDataStore == null)
                {
                    return;
                }
                bool isDeleted = false;
                if (diagnosticList != null && diagnosticList.Count > 0)
                {
                    // Only the first entry whose ID matches the content key (compared with
                    // `IsStringEqual`) is consulted for the deleted flag.
                    DiagnosticData editDiag = diagnosticList.FirstOrDefault(p => p.ID.IsStringEqual(strContentkey));
                    if (editDiag != null)
                    {
                        isDeleted = editDiag.IsDeleted;
                    }
                    // A list with no matching entry leaves `isDeleted` false, so clearing proceeds
                    // as in `FormTableDiagnostics`.
                    if (isDeleted == false)
                    {
                        diagnosticList.RemoveByType(UnansweredQuestion);
                    }
                }

                // A null or empty list also leaves `isDeleted` false, so generation still runs.
                // Example: the list holds an entry with ID "AuditCoverage" and `IsDeleted` true;
                // the call for "AuditCoverage" then returns with the list unchanged.
                if (isDeleted == false)
                {
                    GenerateEmptyFormTableUnansweredDiagnosticsOnVisibility(diagnosticList, wpDataStore, containerListKey, container as Container, strContentkey, irule);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        // Table-0-Audit Strategy : Reliance on Service Organization
        public virtual void GenerateServiceOrgTableDiagnostics(params object[] arrParameters)
        {
            // The entry points in this region differ only in the content key and in which helper
            // they use. The keys, with their mixed casing, are passed exactly as written to the
            // collection lookup.
            FormTableDiagnosticsOnVisibility("COMMON", "RelianceOnOthers", arrParameters);
        }

        // Table-1-Audit Coverage
        public virtual void GenerateauditcoverageTableDiagnostics(params object[] arrParameters)
        {
            FormTableDiagnosticsOnVisibility("COMMON", "AuditCoverage", arrParameters);
        }

        // Table-2-Audit Department work
        public virtual void GenerateauditdepartmentworkTableDiagnostics(params object[] arrParameters)
        {
            FormTableDiagnosticsOnVisibility("COMMON", "AuditDepartmentWork", arrParameters);
        }

        // Table-3-Subsidiaries Document
        public virtual void GeneratesubsidiariesdocumentTableDiagnostics(params object[] arrParameters)
        {
            FormTableDiagnosticsOnVisibility("COMMON", "SubsidiariesDocument", arrParameters);
        }

        // Table-4-Divisions Document
        public virtual void GeneratedivisionsdocumentTableDiagnostics(params object[] arrParameters)
        {
            FormTableDiagnosticsOnVisibility("COMMON", "DivisionsDocument", arrParameters);
        }

        // Table-5-Document specialist use
        public virtual void GeneratedocumentspecialistuseTableDiagnostics(params object[] arrParameters)
        {
            FormTableDiagnosticsOnVisibility("COMMON", "DocumentSpecialistUse", arrParameters);
        }

        // Table-6-Electronic Format Client Document
        public virtual void GenerateelectronicformatclientinformationTableDiagnostics(params object[] arrParameters)
        {
            FormTableDiagnosticsOnVisibility("COMMON", "ElectronicFormatClientInformation", arrParameters);
        }

        // Table-7-Auditing Technique
        public virtual void GenerateauditingtechniquesTableDiagnostics(params object[] arrParameters)
        {
            FormTableDiagnosticsOnVisibility("COMMON", "AuditingTechniques", arrParameters);
        }
        
        // Table-8-Interim Financial Information
        public virtual void GenerateinterimfinancialinformationTableDiagnostics(params object[] arrParameters)
        {
            FormTableDiagnosticsOnVisibility("COMMON", "InterimFinancialInformation", arrParameters);
        }
        
        // Table-9-Other Service Document
        public virtual void GenerateotherservicesdocumentTableDiagnostics(params object[] arrParameters)
        {
            FormTableDiagnosticsOnVisibility("COMMON", "OtherServicesDocument", arrParameters);
        }

        // Table-15 - Reporting deliverables
        public virtual void GeneratereportingdeliverablesTableDiagnostics(params object[] arrParameters)
        {
            // This entry point and the ones that follow through `FormTableDiagnostics` do no
            // deleted-flag check, and they pass no rule info even when the caller supplies a third
            // argument.
            FormTableDiagnostics("COMMON", "ReportingDeliverables", arrParameters);
        }

        // Table 16 - Meeting already took place
        public virtual void GeneratemeetingtimetableTableDiagnostics(params object[] arrParameters)
        {
            FormTableDiagnostics("COMMON", "MeetingTimeTable", arrParameters);
        }

        // Table 17 - Managment Meeting
        public virtual void GeneratemanagementmeetingTableDiagnostics(params object[] arrParameters)
        {
            FormTableDiagnostics("COMMON", "ManagementMeeting", arrParameters);
        }

        // Table 18 - Audit Team Selection
        public virtual void GenerateauditteamselectionTableDiagnostics(params object[] arrParameters)
        {
            FormTableDiagnostics("COMMON", "AuditTeamSelection", arrParameters);
        }

        // Table 19 - Overall Audit Strategy Update
        public virtual void GenerateoverallauditstrategyupdateTableDiagnostics(params object[] arrParameters)
        {
            FormTableDiagnostics("COMMON", "OverallAuditStrategyUpdate", arrParameters);
        }

        /// <summary>
        /// The visibility path is used here, so a deleted entry with ID "AuditEvidenceObtained"
        /// freezes the list for this table.
        /// </summary>
        public virtual void GenerateAuditEvidenceObtainedTableDiagnostics(params object[] arrParameters)
        {
            FormTableDiagnosticsOnVisibility("COMMON", "AuditEvidenceObtained", arrParameters);
        }

        public virtual void GeneratePerformingSubstantiveTableDiagnostics(params object[] arrParameters)
        {
            // Content key "performingsubstantive" is all lower case, unlike neighbouring keys such
            // as "OwnershipInfo".
            FormTableDiagnostics("COMMON", "performingsubstantive", arrParameters);
        }

        public virtual void GenerateRiskAssertionControlsTableDiagnostics(params object[] arrParameters)
        {
            FormTableDiagnostics("COMMON", "riskassertioncontrols", arrParameters);
        }

        public virtual void GenerateOwnershipInfoTableDiagnostics(params object[] arrParameters)
        {
            FormTableDiagnostics("COMMON", "OwnershipInfo", arrParameters);
        }

        public virtual void GenerateThirdPartyInfoTableDiagnostics(params object[] arrParameters)
        {
            FormTableDiagnostics("COMMON", "thirdpartyInfo", arrParameters);
        }

        public virtual void GenerateBankingEntitiesTableDiagnostics(params object[] arrParameters)
        {
            FormTableDiagnostics("COMMON", "bankingentities", arrParameters);
        }

        public virtual void GenerateServiceAndReportsTableDiagnostics(params object[] arrParameters)
        {
            FormTableDiagnostics("COMMON", "serviceandreports", arrParameters);
        }

        public virtual void GenerateBackGroundInvestTableDiagnostics(params object[] arrParameters)
        {
            FormTableDiagnostics("COMMON", "backgroundinvest", arrParameters);
        }

        public virtual void GenerateSigLocationsTableDiagnostics(params object[] arrParameters)
        {
            FormTableDiagnostics("COMMON", "sigLocations", arrParameters);
        }


        public virtual void GenerateThirdPartyInquiryTableDiagnostics(params object[] arrParameters)
        {
            FormTableDiagnostics("COMMON", "thirdpartyinquiry", arrParameters);
        }

        public virtual void GenerateDocumentsReviewTableDiagnostics(params object[] arrParameters)
        {
            FormTableDiagnostics("COMMON", "documentsreview", arrParameters);

        }

        public virtual void GenerateContinuanceThirdpartyInquiryTableDiagnostics(params object[] arrParameters)
        {
            FormTableDiagnostics("COMMON", "continuancethirdpartyinquiry", arrParameters);
        }

        public virtual void GenerateContinuanceDocumentsReviewTableDiagnostics(params object[] arrParameters)
        {
            FormTableDiagnostics("COMMON", "continuancedocumentsreview", arrParameters);
        }

        public virtual void GeneratePertinentInfoofShareholderTableDiagnostics(params object[] arrParameters)
        {
            FormTableDiagnostics("COMMON", "PertinentInfoofShareholder", arrParameters);
        }

        public virtual void GeneratePertinentInfoofPersonnelTableDiagnostics(params object[] arrParameters)
        {
            FormTableDiagnostics("COMMON", "PertinentInfoofPersonnel", arrParameters);
        }

        public virtual void GeneratePertinentInfoofDirectorsTableDiagnostics(params object[] arrParameters)
        {
            FormTableDiagnostics("COMMON", "PertinentInfoofDirectors", arrParameters);
        }

        public virtual void GeneratePertinentInfoofMembersTableDiagnostics(params object[] arrParameters)
        {
            FormTableDiagnostics("COMMON", "PertinentInfoofMembers", arrParameters);
        }

        /* AID - Risk Assessment Stage - Section 2 */
        public virtual void GenerateDescribeIndustryConditionsChangeDiagnostics(params object[] arrParameters)
        {
            // The section-2 "describe change" tables all go through the visibility path with the
            // "COMMON" container list.
            FormTableDiagnosticsOnVisibility("COMMON", "IndustryConditionSigChange", arrParameters);
        }

        public virtual void GenerateDescribeRegulatoryEnvironmentChangeDiagnostics(params object[] arrParameters)
        {
            FormTableDiagnosticsOnVisibility("COMMON", "RegulatoryEnvSigChange", arrParameters);
        }

        public virtual void GenerateDescribeExternalFactorsChangeDiagnostics(params object[] arrParameters)
        {
            FormTableDiagnosticsOnVisibility("COMMON", "ExternalFactorsSigChange", arrParameters);
        }

        public virtual void GenerateDescribeBusinessOperationsChangeDiagnostics(params object[] arrParameters)
        {
            FormTableDiagnosticsOnVisibility("COMMON", "BusinessOperationSigChange", arrParameters);
        }

        public virtual void GenerateDescribeInvestmentsChangeDiagnostics(params object[] arrParameters)
        {
            FormTableDiagnosticsOnVisibility("COMMON", "InvestmentSigChange", arrParameters);
        }

        public virtual void GenerateDescribeFinancingChangeDiagnostics(params object[] arrParameters)
        {
            FormTableDiagnosticsOnVisibility("COMMON", "FinancingSigChange", arrParameters);
        }

        public virtual void GenerateDescribeFinancialReportingChangeDiagnostics(params object[] arrParameters)
        {
            FormTableDiagnosticsOnVisibility("COMMON", "FinancialReportsSigChange", arrParameters);
        }

        public virtual void GenerateDescribeEntityObjectivesChangeDiagnostics(params object[] arrParameters)
        {
            FormTableDiagnosticsOnVisibility("COMMON", "EntitiesObjectivesSigChange", arrParameters);
        }

        public virtual void GenerateDescribeMeasurementandReviewChangeDiagnostics(params object[] arrParameters)
        {
            FormTableDiagnosticsOnVisibility("COMMON", "MeasurementandReviewSigChange", arrParameters);
        }

        // AID 1.3.2
        public virtual void GenerateDescribeIncentivesandPressuresIChangeDiagnostics(params object[] arrParameters)
        {
            FormTableDiagnosticsOnVisibility("COMMON", "IncentivesandPressureSigChange", arrParameters);
        }

        // AID 1.3.3
        public virtual void GenerateDescribeOpportunitiesIChangeDiagnostics(params object[] arrParameters)
        {
            FormTableDiagnosticsOnVisibility("COMMON", "OppurtunitiesSigChange", arrParameters);
        }

        // AID 1.3.4
        public virtual void GenerateDescribeAttitudesRationalizationsIChangeDiagnostics(params object[] arrParameters)
        {
            FormTableDiagnosticsOnVisibility("COMMON", "AttitudesRationalizationsSigChange", arrParameters);
        }

        // AID 1.3.5
        public virtual void GenerateDescribeIncentivesandPressuresIIChangeDiagnostics(params object[] arrParameters)
        {
            FormTableDiagnosticsOnVisibility("COMMON", "FRFIncentivesSigChange", arrParameters);
        }

        // AID 1.3.6
        public virtual void GenerateDescribeOpportunitiesIIChangeDiagnostics(params object[] arrParameters)
        {
            FormTableDiagnosticsOnVisibility("COMMON", "FRFOppurtunitiesSigChange", arrParameters);
        }

        // AID 1.3.7
        public virtual void GenerateDescribeAttitudesRationalizationsIIChangeDiagnostics(params object[] arrParameters)
        {
            FormTableDiagnosticsOnVisibility("COMMON", "FRFAttitudesSigChange", arrParameters);
        }

        public virtual void GenerateDescribeIllegalActsChangeDiagnostics(params object[] arrParameters)
        {
            FormTableDiagnosticsOnVisibility("COMMON", "IllegalActsSigChange", arrParameters);
        }

        // Table-1-AuditAreaLeadSheetDiagnostics
        public virtual void ProgramStepsTableDiagnostics(params object[] arrParameters)
        {
            // The audit area lead sheet tables use the "AUDITAREA" container list instead of
            // "COMMON", which changes the collection address built in the generator.
            FormTableDiagnostics("AUDITAREA", "ProgramSteps", arrParameters);
        }

        // Table-AuditareaobjectivesUserEntry-AuditAreaLeadSheetDiagnostics
        public virtual void AuditareaobjectivesUserEntryTableDiagnostics(params object[] arrParameters)
        {
            try
            {
                // Only customized containers have their user-entry objectives table checked. For
                // other containers nothing runs, including no clearing of existing entries. A
                // non-container at index 0 throws here and is traced.
                bool isLocal = (arrParameters[0] as IObjectContainer).IsCustomized;

                if (isLocal)
                {
                    FormTableDiagnostics("AUDITAREA", "AuditareaobjectivesUserEntry", arrParameters);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        //Table-Cnge In Audit Doumentation
        public virtual void GenerateCngeAudDocTableDiagnostics(params object[] arrParameters)
        {
            FormTableDiagnostics("COMMON", "ChangesinAuditDocumentation", arrParameters);
        }

        // Table-Significant Estimates
        public virtual void GenerateSignificantEstimatesTableDiagnostics(params object[] arrParameters)
        {
            FormTableDiagnostics("COMMON", "SignificantEstimates", arrParameters);
        }
        #endregion

        #region KBA106 Missing Workpaper Diagnostics
        /// <summary>
        /// Checks that a workpaper keyed "KBA106" exists under the same title and major container
        /// list as the calling container. The current workpaper's own `DiagnosticList` (not the
        /// list at index 1) is first cleared of `MissingWorkPapertype` entries. One
        /// "MissingWorkpaperKBA106Diagnostics" diagnostic is then added only if the KBA106 lookup
        /// fails, so the result depends on the workpaper existing, not on its contents.
        /// </summary>
        public virtual void GenereateKBA106MissingWorkpaperDiagnostics(params object[] arrParameters)
        {
            try
            {
                IObjectContainer container = arrParameters[0] as IObjectContainer;
                WorkpaperDataStore kbaWpDataStore = BinderDataStore.WorkpaperDataStores.GetWorkpaperByContainerKey(container.TitleID, container.MajorContainerList, "KBA106");
                // When the calling container is itself keyed "KBA106", both lookups resolve the
                // same workpaper, and nothing is added.
                WorkpaperDataStore wpDataStore = BinderDataStore.WorkpaperDataStores.GetWorkpaperByContainerKey(container.TitleID, container.MajorContainerList, container.Key);
                if (wpDataStore != null)
                {
                    wpDataStore.DiagnosticList.RemoveByType(MissingWorkPapertype);
                }

                if (kbaWpDataStore == null)
                {
                    DiagnosticData diagnosticData = BinderDataStore.CreateDiagnosticsData(TitleID, (container as Container), "MissingWorkpaperKBA106Diagnostics");
                    wpDataStore.DiagnosticList.Add(diagnosticData);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion KBA106 Missing Workpaper Diagnostics

        #region Section 3 Diagnostics
        
        // Table-SC-I
        public virtual void GenerateSectionIDSCDiagnostics(params object[] arrParameters)
        {
            // Section-3 significant-change tables follow the same visibility path as the section-2
            // ones above.
            FormTableDiagnosticsOnVisibility("COMMON", "ContEnvSigchange", arrParameters);
        }

        // Table-SC-II
        public virtual void GenerateSectionIIDSCDiagnostics(params object[] arrParameters)
        {
            FormTableDiagnosticsOnVisibility("COMMON", "riskAssessSigchange", arrParameters);
        }
        // Table-SC-III
        public virtual void GenerateSectionIIIDSCDiagnostics(params object[] arrParameters)
        {
            FormTableDiagnosticsOnVisibility("COMMON", "InfoandCommSigchange", arrParameters);
        }

        // Table-SC-IV
        public virtual void GenerateSectionIVDSCDiagnostics(params object[] arrParameters)
        {
            FormTableDiagnosticsOnVisibility("COMMON", "montCtrlSigchange", arrParameters);
        }

        /// <summary>
        /// The IT controls table is required only when the controls conclusion answer is "no". The
        /// method clears `UnansweredQuestion` entries from the passed list and reads the first row
        /// of the container's "controlsconclusion" content. Only when that row's "chooseitem" cell
        /// trims and upper-cases to "NO" does it check "implementITcontrols" for emptiness.
        /// Example: " no " qualifies, while "Yes" or an empty value leaves only the clearing done.
        /// </summary>
        public virtual void GenerateImplementITcontrolsTableDiagnostics(params object[] arrParameters)
        {
            IObjectContainer container = null;
            WorkpaperDataStore wpDataStore = null;
            DiagnosticDataList diagnosticList = null;
            IObjectCollection controlCollection = null;
            IObjectProperty chooseitemProperty = null;
            try
            {
                container = arrParameters[0] as IObjectContainer;
                diagnosticList = arrParameters[1] as DiagnosticDataList;
                wpDataStore = BinderDataStore.WorkpaperDataStores.GetWorkpaperByContainerKey(container.TitleID, container.MajorContainerList, container.Key);
                if (wpDataStore == null)
                {
                    return;
                }

                if (diagnosticList != null && diagnosticList.Count > 0)
                {
                    diagnosticList.RemoveByType(UnansweredQuestion);
                }

                // This content is read directly from the container through `GetContent`, not
                // through the binder's five-part collection lookup.
                controlCollection = container.GetContent("controlsconclusion");
                // Only the first row of the conclusion table is consulted, and an empty conclusion
                // table means the IT controls table is never checked.
                if (controlCollection.ObjectList.Count > 0)
                {
                    chooseitemProperty = controlCollection.ObjectList[0].SearchCellsBasedOnKey("chooseitem");
                    if (chooseitemProperty != null
                        && !string.IsNullOrEmpty(chooseitemProperty.Value)
                        && chooseitemProperty.Value.Trim().ToUpper() == "NO")
                    {
                        GenerateEmptyFormTableUnansweredDiagnostics(diagnosticList, wpDataStore, "COMMON", (container as Container), "implementITcontrols");
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion Section 3 Diagnostics

        #region Section 4

        #region SC 5.0
        /// <summary>
        /// Section-5.0
        /// </summary>
        public virtual void GenerateDescribeITAppDiagnostics(params object[] arrParameters)
        {
            // Sections 5.0 to 5.2 use the visibility path with their own significant-change keys.
            FormTableDiagnosticsOnVisibility("COMMON", "generalSigchange", arrParameters);
        }

        /// <summary>
        /// Section-5.1
        /// </summary>
        public virtual void GenerateDescribeProgandDevDiagnostics(params object[] arrParameters)
        {
            FormTableDiagnosticsOnVisibility("COMMON", "ProgDevSigchange", arrParameters);
        }

        /// <summary>
        /// Section-5.2
        /// </summary>
        public virtual void GenerateDescribeComputerOpsDiagnostics(params object[] arrParameters)
        {
            FormTableDiagnosticsOnVisibility("COMMON", "operationsSigchange", arrParameters);
        }
        #endregion

        /* Table - Communication with audit committee */
        public virtual void GenerateAudrepandclcommdisTableDiagnostics(params object[] arrParameters)
        {
            // The remaining section-4 lead sheet tables use the plain path, so they are cleared
            // and re-evaluated on every call.
            FormTableDiagnostics("COMMON", "audrepandclcommdis", arrParameters);
        }

        /* Table - Revenue and products sold lead sheet */
        public virtual void SummaryofrevenueproductTableDiagnostics(params object[] arrParameters)
        {
            FormTableDiagnostics("COMMON", "summaryofrevenueproduct", arrParameters);
        }

        /*Key members of internal audit function lead sheet*/
        public virtual void KeyMembersInternalAuditTableDiagnostics(params object[] arrParameters)
        {
            FormTableDiagnostics("COMMON", "keymembersinternalaudit", arrParameters);
        }

        /*Educational and professional experience of internal auditors function lead sheet */
        public virtual void EducationalandProfessionalInternalAuditTableDiagnostics(params object[] arrParameters)
        {
            DiagnosticDataList diagnosticList = null;
            IObjectContainer container = null;
            container = arrParameters[0] as IObjectContainer;
            diagnosticList = arrParameters[1] as DiagnosticDataList;
            // Two data-reference values, looked up by key for this container, decide whether the
            // educational and professional experience table is required at all.
            IDREData dreFunctionRelevant = BinderDataStore.DataReferenceEngine.GetDREData("functionrelevancyofinternalauditselection", container);
            IDREData dreEfficiency = BinderDataStore.DataReferenceEngine.GetDREData("efficiencyofinternalauditselection", container);

            // Both answers must be "YES" ignoring case. Example: "Yes" and "yes" runs the table
            // check; "Yes" and "No" takes the else branch.
            if ((dreFunctionRelevant.Value.ToUpper() == "YES") && (dreEfficiency.Value.ToUpper() == "YES"))
            {
                FormTableDiagnostics("COMMON", "educationalandprofessionalinternalaudit", arrParameters);
            }
            else
            {
                // When the table is not required, its `UnansweredQuestion` entries are removed so
                // earlier ones do not linger. This branch does not look up the workpaper first.
                diagnosticList.RemoveByType(UnansweredQuestion);
            }
        }

        /*Annual evaluation based on control risk assessment */
        public virtual void ControlRiskAssessmentTableDiagnostics(params object[] arrParameters)
        {
            FormTableDiagnostics("COMMON", "controlriskassessment", arrParameters);
        }


        /*Reliance on work performed in current year section lead sheet*/
        public virtual void RelienceonworkPerformedinPriorPeriodsInternalAuditTableDiagnostics(params object[] arrParameters)
        {
            FormTableDiagnostics("COMMON", "Relienceonworkperformedinpriorperiods", arrParameters);
        }

        /*Perform test of control in current year for control no lead sheet */
        public virtual void PerformTestofControlinCurrentYearforcontrolTableDiagnostics(params object[] arrParameters)
        {
            FormTableDiagnostics("COMMON", "Performtestofcontrolincurrentyearforcontrol", arrParameters);
        }

        /*Identification of indirect control activities and extent of the reliance lead sheet */
        public virtual void IdentifyIndirectcontrolactivitiesTableDiagnostics(params object[] arrParameters)
        {
            FormTableDiagnostics("COMMON", "IdentifyIndirectcontrolactivities", arrParameters);
        }
        #endregion // Section 4

        #region Section 5

        // Location Inventory - 5.1.1
        public virtual void LocationInventoryTableDiagnostics(params object[] arrParameters)
        {
            // The location table is checked like any other table. The inventory questions below
            // read the same "LocationInventory" collection to decide whether their yes/no cells
            // are needed.
            FormTableDiagnostics("COMMON", "LocationInventory", arrParameters);
        }

        // Inventory Questions - 5.1.2
        public virtual void InventoryQuestionTableDiagnostics(params object[] arrParameters)
        {
            // Index 0 here must be an `IObjectProperty`, because the property-based helper takes
            // the container and list from it.
            FormTableDiagnosticsForUnnecessaryWorkpaper("COMMON", "InventoryQuestion", arrParameters);
        }

        #endregion

        #region Section 6

        // Audit Team Updated in Subsequent Yrs
        public virtual void UpdatedInSubsequentYearsTableDiagnostics(params object[] arrParameters)
        {
            // Section 6 tables use the plain path with the "COMMON" container list.
            FormTableDiagnostics("COMMON", "UpdatedInSubsequentYears", arrParameters);
        }

        // AFS302 - Audit Partner One Line Name and Title
        public virtual void NameAndTitleTableDiagnostics(params object[] arrParameters)
        {
            FormTableDiagnostics("COMMON", "NameAndTitle", arrParameters);
        }

        #endregion

        #region Section 9

        /// <summary>
        /// Section 9.2 Audit Committees approved of Non-audit
        /// </summary>
        public virtual void ResolutionApprovedByTableDiagnostics(params object[] arrParameters)
        {
            // The exact, case-sensitive key "AID901" picks the resolution table. Any other
            // container passes the same parameters on to `NatureOfNonauditServiceTableDiagnostics`
            // instead.
            if ((arrParameters[0] as IObjectContainer).Key == "AID901")
            {
                FormTableDiagnostics("COMMON", "ResolutionApprovedBy", arrParameters);
            }
            else
            {
                NatureOfNonauditServiceTableDiagnostics(arrParameters);
            }
        }

        /// <summary>
        /// Section 9.3 Any remaining significant threats to independence
        /// </summary>
        public virtual void DisassociateTableDiagnostics(params object[] arrParameters)
        {
            // Checked for every container, with no key test like the one in
            // `ResolutionApprovedByTableDiagnostics`.
            FormTableDiagnostics("COMMON", "Disassociate", arrParameters);
        }

        /// <summary>
        /// Section 9.2 Audit Committees approved of Non-audit
        /// </summary>
        public virtual void GenerateResolutionApprovedByDiagnostics(params object[] arrParameters)
        {
            // The form-level variants pass the same content keys as the table-level methods above
            // to `GenerateFormLevelDiagnosticsAID901`, along with the unchanged parameters.
            GenerateFormLevelDiagnosticsAID901("ResolutionApprovedBy", arrParameters);
        }

        /// <summary>
        /// Section 9.3 Any remaining significant threats to independence
        /// </summary>
        public virtual void GenerateDisassociateDiagnositcs(params object[] arrParameters)
        {
            // Uses content key "Disassociate", the same one `DisassociateTableDiagnostics` checks
            // at table level.
            GenerateFormLevelDiagnosticsAID901("Disassociate", arrParameters);
        }
        #endregion
    }
}
