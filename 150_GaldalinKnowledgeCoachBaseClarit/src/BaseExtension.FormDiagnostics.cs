/*
 * Diagnostic handlers for a partial class: each takes a params object array whose first element is
 * the triggering property or container. Most of them walk the rows of the collection that owns
 * that property, look up sibling cells by key, and then either add DiagnosticData to a
 * DiagnosticList or pass the work to BinderDataStore helpers with fixed keys and template names.
 * Handlers that build diagnostics themselves first remove their own diagnostic type and then
 * decide whether to add it again, so a rerun rebuilds the current state. Every handler catches any
 * exception and writes it to the trace log instead of rethrowing, so a failing check keeps
 * whatever changes it made before the failure.
 */
using System;
using System.Windows.Forms;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;
namespace Galdalin.KnowledgeCoach.Base.Clarity.Extension
{
    /// <summary>
    /// This class implements the IKnowledgeCoachTitleExtension interface to return the properties that determine the behavior of the file title and its X2A client.
    /// </summary>
    public partial class BaseExtension : IKnowledgeCoachTitleExtension4
    {
        /// <summary>
        /// Clears the missing-workpaper diagnostic from the same-keyed cell in every row of the
        /// owning collection and attaches at most one new one. The new diagnostic goes to the first
        /// row whose cell reads "Service Organization", and only when no workpaper store for this
        /// title has the reference tag named by the diagnostic.
        /// </summary>
        public virtual void ITAppFormGenerateDiagnostics(params object[] arrParameters)
        {
            try
            {
                // If the first argument is not an IObjectProperty, the as-cast yields null and the
                // loop header throws; the catch logs it and no diagnostics change.
                IObjectProperty parentProperty = arrParameters[0] as IObjectProperty;
                IObjectProperty property;
                DiagnosticData diagData = null;
                // This flag stops a second "Service Organization" row from getting its own
                // diagnostic once one has been attached, while the loop still clears every
                // remaining row.
                bool diagnosticAdded = false;
                foreach (IObject obj in parentProperty.MainObjectCollection.ObjectList)
                {
                    property = obj.SearchCellsBasedOnKey(parentProperty.Key);
                    // The clearing runs for each row before the test, so a row that no longer
                    // reads "Service Organization" loses its stale diagnostic.
                    property.DiagnosticList.RemoveByType(BaseExtension.MissingWorkPapertype);
                    if (!diagnosticAdded && property.Value.IsStringEqual("Service Organization"))
                    {
                        // A fresh diagnostic is built from the named template for each qualifying
                        // row. Its OtherInformation holds the reference tag used in the lookup
                        // below.
                        diagData = BinderDataStore.CreateDiagnosticsData(TitleID, property, "ITAppFormMissingWPDiagnostics");
                        // The diagnostic is attached only when no workpaper of this title carries
                        // that tag. If the workpaper exists, the flag stays false and a later
                        // matching row is tested again.
                        if ((BinderDataStore.WorkpaperDataStores.Find(predicate => predicate.TitleID.IsStringEqual(TitleID) && predicate.ReferenceTag.IsStringEqual(diagData.OtherInformation)) == null))
                        {
                            // The row's SigClassTrans cell value is passed as the single
                            // substitution into the description. A row without that cell throws
                            // here, which ends the loop for the remaining rows.
                            diagData.Description = CommonFunctions.ReplaceFormattedString1(diagData.Description, new string[] { obj.SearchCellsBasedOnKey("SigClassTrans").Value });
                            BinderDataStore.AddDiagnosticData(property, diagData, "MissingWP");
                            diagnosticAdded = true;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        
        /// <summary>
        /// The missing-workpaper pass runs before the unnecessary-workpaper pass on the same
        /// property. Both passes share one catch, so if the first throws, the second never runs.
        /// </summary>
        public virtual void AuditprogramWPsMissingDiagnostics(params object[] arrParameters)
        {
            try
            {
                var parentProperty = arrParameters[0] as IObjectProperty;
                GenerateAUDMissingWorkPaperDiagnostics(parentProperty);
                GenerateAUDUnnecessaryWorkPaperDiagnostics(parentProperty);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        
        /// <summary>
        /// The KBA missing-workpaper pass runs first, then the scoping potential-error pass, which
        /// receives the whole argument array rather than the cast property.
        /// </summary>
        public virtual void ActivityLvlCtrlWPMissingDigForKBA(params Object[] arrParameters)
        {
            try
            {
                var parentProperty = (arrParameters[0] as IObjectProperty);
                this.GenerateKBAMissingWorkPaperDiagnostics(parentProperty);
                this.GenerateScopingPotentialErrorDiagnostics(arrParameters);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        
        /// <summary>
        /// For each row, this flags the CtrlConTestWp and FurtherUnderstanding cells with a
        /// PotentialError diagnostic under three conditions: the answer was moved off its default,
        /// a recommended answer exists, and ContainsAllValueinFloatie returns false for the answer
        /// against that recommendation.
        /// </summary>
        public virtual void GenerateScopingPotentialErrorDiagnostics(params object[] arrParameters)
        {
            try
            {
                var parentProperty = arrParameters[0] as IObjectProperty;
                string description = "A recommended answer is available but was not chosen. Review the selected answer to ensure there is no error.";
                // An empty list skips the loop, which is the same result foreach would give on its
                // own.
                if (parentProperty.MainObjectCollection.ObjectList.Count > 0)
                {
                    foreach (IObject ctrlWPtestObj in parentProperty.MainObjectCollection.ObjectList)
                    {
                        IObjectProperty ctrlContestWP = ctrlWPtestObj.SearchCellsBasedOnKey("CtrlConTestWp");
                        IObjectProperty furtherRiskAssessment = ctrlWPtestObj.SearchCellsBasedOnKey("FurtherUnderstanding");
                        // One DiagnosticData instance is built per row and may be added to both
                        // CtrlConTestWp and FurtherUnderstanding. Its ID is taken from
                        // FurtherUnderstanding when present, else from CtrlConTestWp, so both
                        // cells carry the same ID.
                        DiagnosticData diagnosticData = new DiagnosticData();
                        diagnosticData.Type = BaseExtension.PotentialError;
                        IObjectProperty idSource = furtherRiskAssessment ?? ctrlContestWP;
                        // When neither cell exists in the row, the ID stays unset, but the
                        // diagnostic is then never added to anything.
                        if (idSource != null)
                            diagnosticData.ID = idSource.GetDiagnosticsID(idSource.ParentKey() + "PotentialError", diagnosticData.Type);
                        diagnosticData.Description = description;
                        if (ctrlContestWP != null)
                        {
                            // Removal comes before the test so that a cell which no longer meets
                            // the condition drops its old warning.
                            ctrlContestWP.DiagnosticList.RemoveByType(BaseExtension.PotentialError);
                            // All three conditions must hold. An answer equal to DefaultValue
                            // never warns, and neither does a cell with an empty recommendation.
                            // Example: the default is blank, the recommendation is "Yes" and the
                            // user chose "No"; all three hold when ContainsAllValueinFloatie
                            // reports false, so the warning is added.
                            if ((!ctrlContestWP.Value.IsStringEqual(ctrlContestWP.DefaultValue)) && (!string.IsNullOrEmpty(ctrlContestWP.RecommendedAnswer.Value))
                                && (!this.ContainsAllValueinFloatie(ctrlContestWP.Value, ctrlContestWP.RecommendedAnswer.Value)))
                            {
                                ctrlContestWP.DiagnosticList.Add(diagnosticData);
                            }
                        }
                        if (furtherRiskAssessment != null)
                        {
                            // The FurtherUnderstanding cell is cleared and tested in the same way
                            // and independently, so a row can warn on one cell, on both cells or
                            // on neither.
                            furtherRiskAssessment.DiagnosticList.RemoveByType(BaseExtension.PotentialError);
                            if ((!furtherRiskAssessment.Value.IsStringEqual(furtherRiskAssessment.DefaultValue))
                                && (!string.IsNullOrEmpty(furtherRiskAssessment.RecommendedAnswer.Value))
                                && (!this.ContainsAllValueinFloatie(furtherRiskAssessment.Value, furtherRiskAssessment.RecommendedAnswer.Value)))
                            {
                                furtherRiskAssessment.DiagnosticList.Add(diagnosticData);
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
        /// Delegates to the service-organization helper, passing the ServiceOrganization cell key
        /// and the reliance-on-others template name.
        /// </summary>
        public virtual void ServiceOrgGenerateDiagnostics(params object[] arrParameters)
        {
            try
            {
                var parentProperty = arrParameters[0] as IObjectProperty;
                GenerateMissingWorkPaperDiagnosticsForSerOrg(parentProperty, "ServiceOrganization", "RELIANCEONOTHERSMISSINGWPDIAGNOSTICS");
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public virtual void SubsidiariesDocumentGenerateDiagnostics(params Object[] arrParameters)
        {
            try
            {
                var parentProperty = (arrParameters[0] as IObjectProperty);
                // Hands the property to the shared helper with the text2 cell key, the
                // subsidiaries template and the MissingWP category.
                BinderDataStore.MissingWorkPaperDiagnostics(TitleID, parentProperty, "text2", "SUBSIDIARIESDOCUMENTWORKKBAMISSINGWPDIAGNOSTICS", "MissingWP");
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public virtual void DivisionsDocumentGenerateDiagnostics(params Object[] arrParameters)
        {
            try
            {
                var parentProperty = (arrParameters[0] as IObjectProperty);
                // Identical to the subsidiaries handler except for the template name passed to the
                // helper.
                BinderDataStore.MissingWorkPaperDiagnostics(TitleID, parentProperty, "text2", "DIVISIONSDOCUMENTKBAMISSINGWPDIAGNOSTICS", "MissingWP");
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Walks the rows of the collection that holds this property's row. In each row it clears
        /// RiskInComplete from the cell sharing the property's key, then calls
        /// GenerateRiskInCompleteDiagnostics on that cell only when FindingType reads "Specific
        /// Risk" or "Financial Statement Level Risk".
        /// </summary>
        public virtual void GenerateFindingsDiagnostics(params object[] arrParameters)
        {
            try
            {
                IObjectProperty parentProperty = arrParameters[0] as IObjectProperty;
                IObjectProperty findingType;
                IObjectProperty finding;
                foreach (IObject obj in parentProperty.ParentPropertyList.ParentRow.MainObjectCollection.ObjectList)
                {
                    findingType = obj.SearchCellsBasedOnKey("FindingType");
                    finding = obj.SearchCellsBasedOnKey(parentProperty.Key);
                    // A row without the keyed cell throws here and ends the walk, so later rows
                    // are not cleared; the exception is traced below.
                    finding.DiagnosticList.RemoveByType(BaseExtension.RiskInComplete);
                    // A row without a FindingType cell keeps its cleared state and gets no new
                    // check.
                    if (findingType != null)
                    {
                        if (findingType.Value.IsStringEqual("Specific Risk") || findingType.Value.IsStringEqual("Financial Statement Level Risk"))
                        {
                            this.GenerateRiskInCompleteDiagnostics(finding);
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
        /// Treats the form as answered when any NameAndTitle row has a non-empty text1. For the
        /// first row of each of three collections, the description cell's rules are then rerun when
        /// the form is answered, and its UnansweredQuestion diagnostics are removed when it is not.
        /// </summary>
        public virtual void GenerateUnansweredDiagnosticIfNoAuditName(params object[] arrParameters)
        {

            try
            {

                IObjectProperty parentProperty = arrParameters[0] as IObjectProperty;
                IObjectContainer majorContainer = parentProperty.ParentPropertyList.ParentRow.MainObjectCollection.Container;
                bool answeredYes = false;


                IObjectCollection namesandtitles = BinderDataStore.GetCollection(majorContainer, "NameAndTitle");
                // The loop stops at the first non-empty text1. Rows lacking the cell are skipped,
                // and an empty collection leaves answeredYes false.
                foreach (IObject name in namesandtitles.ObjectList)
                {
                    IObjectProperty property1 = name.SearchCellsBasedOnKey("text1");
                    if (property1 != null && !string.IsNullOrEmpty(property1.Value))
                    {
                        answeredYes = true;
                        break;
                    }

                }
                IObjectCollection accountingIssues = BinderDataStore.GetCollection(majorContainer, "accountingissues");
                IObjectProperty description;
                // Only the first row is used. An empty accountingissues collection throws here,
                // the exception is traced, and the other two collections are left unprocessed.
                description = accountingIssues.ObjectList[0].SearchCellsBasedOnKey("description");
                if (answeredYes)
                {

                    // No diagnostic is added directly in this handler; the cell's rule list is
                    // executed instead.
                    description.RulesList.ExecuteRules();
                }
                else
                {

                    description.DiagnosticList.RemoveByType(UnansweredQuestion);
                }

                // The literaturesdiscussed collection gets the same first-row treatment, depending
                // on the same answeredYes flag.
                IObjectCollection literatures = BinderDataStore.GetCollection(majorContainer, "literaturesdiscussed");
                description = literatures.ObjectList[0].SearchCellsBasedOnKey("description");
                if (answeredYes)
                {
                    description.RulesList.ExecuteRules();
                }
                else
                {

                    description.DiagnosticList.RemoveByType(UnansweredQuestion);
                }


                // The finalresolutions collection is handled last, again through its first row
                // only.
                IObjectCollection finalResolutions = BinderDataStore.GetCollection(majorContainer, "finalresolutions");
                description = finalResolutions.ObjectList[0].SearchCellsBasedOnKey("description");
                if (answeredYes)
                {
                    description.RulesList.ExecuteRules();
                }
                else
                {
                    description.DiagnosticList.RemoveByType(UnansweredQuestion);
                }


            }
            catch (Exception ex)
            {

                //Log exception here
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Clears RiskInComplete only from the triggering cell, not from each row. Then, for every
        /// row whose RiskLevelType reads "Assertion Level Risk" or "Financial Statement Risk", it
        /// calls GenerateRiskInCompleteDiagnostics on that row's cell with the same key.
        /// </summary>
        public  virtual void GenerateSignificantMatterDiagnostics(params object[] arrParameters)
        {
            try
            {
                IObjectProperty parentProperty = arrParameters[0] as IObjectProperty;
                // The rows come from the collection of the row that owns the triggering property,
                // so the property acts as one column of a table.
                IObjectCollection parentCollection = parentProperty.ParentPropertyList.ParentRow.MainObjectCollection;
                IObjectProperty riskLevel;
                IObjectProperty significantMatter;

                parentProperty.DiagnosticList.RemoveByType(BaseExtension.RiskInComplete);
                foreach (IObject obj in parentCollection.ObjectList)
                {
                    riskLevel = obj.SearchCellsBasedOnKey("RiskLevelType");
                    significantMatter = obj.SearchCellsBasedOnKey(parentProperty.Key);

                    // Rows without a RiskLevelType cell are skipped, and so are rows with any
                    // other level.
                    if (riskLevel != null)
                    {
                        if (riskLevel.Value.IsStringEqual("Assertion Level Risk") || riskLevel.Value.IsStringEqual("Financial Statement Risk"))
                        {
                            this.GenerateRiskInCompleteDiagnostics(significantMatter);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #region Methods for KBA_302,AUD 580 and Scoping Diagnostics

        /// <summary>
        /// This method is used to create the diagnostics for the tables under the KBA_302 major container
        /// </summary>
        public virtual void GenerateKBA302Diagnostics(params object[] arrParameters)
        {
            try
            {
                // The argument is a container here, not a property. Its title, container list and
                // key together resolve the workpaper.
                IObjectContainer containerKBA302 = arrParameters[0] as IObjectContainer;
                WorkpaperDataStore workpaper = this.BinderDataStore.WorkpaperDataStores.GetWorkpaperByContainerKey(containerKBA302.TitleID, containerKBA302.MajorContainerList, containerKBA302.Key);
                // If no workpaper matches, nothing is cleared or added.
                if (workpaper == null)
                {
                    return;
                }
                // All four tables are read from the workpaper's bound container list under the
                // COMMON scope and this container's key.
                IObjectCollection shareHolderCollection = this.BinderDataStore.GetCollection(workpaper.DataBindingInfo.MajorContainerList, containerKBA302.TitleID, "COMMON", containerKBA302.Key, "PertinentInfoofShareholder");

                // UnansweredQuestion is cleared once, at workpaper level, before the four checks,
                // so each run rebuilds the full set. Example: empty shareholder and director
                // tables with filled personnel and member tables give exactly two diagnostics.
                workpaper.DiagnosticList.RemoveByType(BaseExtension.UnansweredQuestion);
                if (shareHolderCollection.ObjectList.Count == 0)
                {
                    // The diagnostic is created against the container cast to Container and
                    // attached to the workpaper, not to a cell.
                    DiagnosticData diagnosticData = BinderDataStore.CreateDiagnosticsData(TitleID, containerKBA302 as Container, "ShareholderTableUnansweredQuestionDiagnostics");
                    workpaper.DiagnosticList.Add(diagnosticData);

                }
                // The personnel, members and directors tables each repeat the same empty-table
                // check with their own template.
                IObjectCollection staffMemberCollection = this.BinderDataStore.GetCollection(workpaper.DataBindingInfo.MajorContainerList, containerKBA302.TitleID, "COMMON", containerKBA302.Key, "PertinentInfoofPersonnel");
                if (staffMemberCollection.ObjectList.Count == 0)
                {
                    DiagnosticData diagnosticData = BinderDataStore.CreateDiagnosticsData(TitleID, containerKBA302 as Container, "PersonnelTableUnansweredQuestionDiagnostics");
                    workpaper.DiagnosticList.Add(diagnosticData);
                }
                IObjectCollection auditMemberCollection = this.BinderDataStore.GetCollection(workpaper.DataBindingInfo.MajorContainerList, containerKBA302.TitleID, "COMMON", containerKBA302.Key, "PertinentInfoofMembers");
                if (auditMemberCollection.ObjectList.Count == 0)
                {
                    DiagnosticData diagnosticData = BinderDataStore.CreateDiagnosticsData(TitleID, containerKBA302 as Container, "AuditMembersTableUnansweredQuestionDiagnostics");
                    workpaper.DiagnosticList.Add(diagnosticData);
                }

                IObjectCollection boardOfDirectorsCollection = this.BinderDataStore.GetCollection(workpaper.DataBindingInfo.MajorContainerList, containerKBA302.TitleID, "COMMON", containerKBA302.Key, "PertinentInfoofDirectors");
                if (boardOfDirectorsCollection.ObjectList.Count == 0)
                {
                    DiagnosticData diagnosticData = BinderDataStore.CreateDiagnosticsData(TitleID, containerKBA302 as Container, "BoardOfDirectorsTableUnansweredQuestionDiagnostics");
                    workpaper.DiagnosticList.Add(diagnosticData);
                }

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// This method is used to create the diagnostics for the Scoping Table
        /// </summary>
        public virtual void ScopingTableDiagnostics(params object[] arrParameters)
        {
            try
            {
                // The container comes first and the target DiagnosticDataList second. The result
                // goes into that list rather than the workpaper's own list.
                IObjectContainer containerScoping = arrParameters[0] as IObjectContainer;
                DiagnosticDataList diagnosticList = arrParameters[1] as DiagnosticDataList;
                WorkpaperDataStore workpaper = this.BinderDataStore.WorkpaperDataStores.GetWorkpaperByContainerKey(containerScoping.TitleID, containerScoping.MajorContainerList, containerScoping.Key);
                bool isAssertionLevel = false;
                ContainerList primaryContainerList = null;
                Container primaryContainer = null;
                IObjectCollection assertionCollcetion = null;
                if (workpaper == null)
                {
                    return;
                }
                // Old PotentialError entries are removed only when the list exists and is not
                // empty.
                if (diagnosticList != null && diagnosticList.Count > 0)
                {
                    diagnosticList.RemoveByType(BaseExtension.PotentialError);
                }
                // Rows come from the workpaper's volatile Scoping content, and each row's key is
                // used to find a container in the primary list.
                IObjectCollection statementCollection = workpaper.VolatileContainer.GetContent("Scoping");
                primaryContainerList = this.BinderDataStore.GetAuditProgramContainerList("PRIMARYMAJORCONTAINERLIST");
                foreach (IObject astLevel in statementCollection.ObjectList)
                {
                    // Only rows with neither SigFraudRisk nor substantivetesting marked "X" are
                    // considered.
                    if ((!astLevel.SearchCellsBasedOnKey("SigFraudRisk").Value.IsStringEqual("X"))
                        && (!astLevel.SearchCellsBasedOnKey("substantivetesting").Value.IsStringEqual("X")))
                    {
                        // A row counts when its primary container exists and that container's
                        // AssertionLevelRisk collection has at least one entry. The first such row
                        // ends the search.
                        primaryContainer = primaryContainerList.GetContainerByKey(TitleID, astLevel.Key);
                        if (primaryContainer != null)
                        {
                            assertionCollcetion = primaryContainer.GetContent("AssertionLevelRisk");
                            if (assertionCollcetion != null && assertionCollcetion.ObjectList.Count > 0)
                            {
                                isAssertionLevel = true;
                                break;
                            }
                        }
                    }
                }
                // Example: row A has SigFraudRisk "X" and row B has no marks and two
                // assertion-level risks, so B triggers one diagnostic. If every unmarked row has a
                // missing or empty AssertionLevelRisk, no diagnostic is added.
                if (isAssertionLevel)
                {
                    DiagnosticData diagnosticData = BinderDataStore.CreateDiagnosticsData(TitleID, containerScoping as Container, "ScopingTableLevelDiagnostics");
                    // The fixed ID "Scoping" keys this diagnostic the same way on every run.
                    diagnosticData.ID = "Scoping";
                    diagnosticList.Add(diagnosticData);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion

        /// <summary>
        /// Each of two question keys gets a missing-workpaper check on Global.Yes and an
        /// unnecessary-workpaper check on Global.No or Global.NA. All checks read ANSWER1, and the
        /// missing checks run before the unnecessary ones.
        /// </summary>
        public virtual void BusinessOperationGenerateDiagnostics(params Object[] arrParameters)
        {
            try
            {
                var parentProperty = arrParameters[0] as IObjectProperty;
                BinderDataStore.MissingWorkPaperDiagnosticsForAbsoluteCondition(TitleID, parentProperty, "Global.Yes", "BUSINESSOPERATIONAUD902MISSINGWPDIAGNOSTICS", "OVERALLQS_UNDERSTANDINGENTITYENVIRONMENTBUSINESSOPERATIONS_K", "ANSWER1");
                BinderDataStore.MissingWorkPaperDiagnosticsForAbsoluteCondition(TitleID, parentProperty, "Global.Yes", "BUSINESSOPERATIONAUD815MISSINGWPDIAGNOSTICS", "OVERALLQS_UNDERSTANDINGENTITYENVIRONMENTBUSINESSOPERATIONS_R", "ANSWER1");

                // The condition string joins "Global.No" and "Global.NA" with the floatie
                // separator, so a single call covers both answers.
                BinderDataStore.UnnecessaryWorkPaperDiagnosticsForAbsoluteCondition(TitleID, parentProperty, "Global.No" + Galdalin.KnowledgeCoach.Interface.Constants.FloatieSeparator + "Global.NA", "BUSINESSOPERATIONAUD902UNNECESSARYWPDIAGNOSTICS", "OVERALLQS_UNDERSTANDINGENTITYENVIRONMENTBUSINESSOPERATIONS_K", "ANSWER1");
                BinderDataStore.UnnecessaryWorkPaperDiagnosticsForAbsoluteCondition(TitleID, parentProperty, "Global.No" + Galdalin.KnowledgeCoach.Interface.Constants.FloatieSeparator + "Global.NA", "BUSINESSOPERATIONAUD815UNNECESSARYWPDIAGNOSTICS", "OVERALLQS_UNDERSTANDINGENTITYENVIRONMENTBUSINESSOPERATIONS_R", "ANSWER1");
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Uses the same four-call pattern as the business-operation handler, with the
        /// financial-reporting question keys and templates.
        /// </summary>
        public virtual void FinancialReportsGenerateDiagnostics(params Object[] arrParameters)
        {
            try
            {
                var parentProperty = arrParameters[0] as IObjectProperty;
                BinderDataStore.MissingWorkPaperDiagnosticsForAbsoluteCondition(TitleID, parentProperty, "Global.Yes", "FINANCIALREPORTSMISSINGWPDIAGNOSTICS", "OVERALLQS_UNDERSTANDINGENTITYENVIRONMENTFINANCIALREPORTING_C", "ANSWER1");
                BinderDataStore.MissingWorkPaperDiagnosticsForAbsoluteCondition(TitleID, parentProperty, "Global.Yes", "FinancialReportsManagementMissingWPDiagnostics", "OVERALLQS_UNDERSTANDINGENTITYENVIRONMENTFINANCIALREPORTING_ECOM5", "ANSWER1");

                // Both unnecessary-workpaper checks reuse the question keys of the matching
                // missing-workpaper calls above, pairing each template set with one question.
                BinderDataStore.UnnecessaryWorkPaperDiagnosticsForAbsoluteCondition(TitleID, parentProperty, "Global.No" + Galdalin.KnowledgeCoach.Interface.Constants.FloatieSeparator + "Global.NA", "FINANCIALREPORTSUNNECESSARYWPDIAGNOSTICS", "OVERALLQS_UNDERSTANDINGENTITYENVIRONMENTFINANCIALREPORTING_C", "ANSWER1");
                BinderDataStore.UnnecessaryWorkPaperDiagnosticsForAbsoluteCondition(TitleID, parentProperty, "Global.No" + Galdalin.KnowledgeCoach.Interface.Constants.FloatieSeparator + "Global.NA", "FinancialReportsManagementUnnecessaryWPDiagnostics", "OVERALLQS_UNDERSTANDINGENTITYENVIRONMENTFINANCIALREPORTING_ECOM5", "ANSWER1");
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        
        /// <summary>
        /// Only one question key is involved here, so there is one missing-workpaper call followed
        /// by one unnecessary-workpaper call.
        /// </summary>
        public virtual void OppurtunitiesGenerateDiagnostics(params Object[] arrParameters)
        {
            try
            {
                var parentProperty = arrParameters[0] as IObjectProperty;
                BinderDataStore.MissingWorkPaperDiagnosticsForAbsoluteCondition(TitleID, parentProperty, "Global.Yes", "OPPORTUNITIESAUD815MISSINGWPDIAGNOSTICS", "OVERALLQS_UNDERSTANDINGENTITYENVIRONMENTOPPORTUNITIES_1_A", "ANSWER1");
                BinderDataStore.UnnecessaryWorkPaperDiagnosticsForAbsoluteCondition(TitleID, parentProperty, "Global.No" + Galdalin.KnowledgeCoach.Interface.Constants.FloatieSeparator + "Global.NA", "OPPORTUNITIESAUD815UNNECESSARYWPDIAGNOSTICS", "OVERALLQS_UNDERSTANDINGENTITYENVIRONMENTOPPORTUNITIES_1_A", "ANSWER1");
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

    }
}
