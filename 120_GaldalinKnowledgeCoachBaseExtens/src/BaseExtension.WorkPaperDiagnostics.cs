#region Project Reference

using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

#endregion

namespace Galdalin.KnowledgeCoach.Base.Extension
{
    ///<summary>
    /// Provides a Base extension for title.
    ///</summary>
    #region BaseExtension

    public partial class BaseExtension : IKnowledgeCoachTitleExtension3, IKnowledgeCoachTitleExtension2, IKnowledgeCoachTitleExtension1, IKnowledgeCoachTitleExtension, IKnowledgeCoachTitleRiskExtension, IDisposable
    {
        #region Public

        #region GenerateSignificantMatterDiagnostics
        /// <summary>
        ///Generate diagnostics for those cells ("Description of changes that may be necessitated by the assessed risks" and "Documentation of details from any analytical procedures") in Overall Audit Strategy - Step 3 
        ///if a significant matter in Section B has been assessed as a financial statement or assertion risk.
        /// </summary>
        ///<param name="arrParameters">provides knowledge coach property data.</param>
        ///<remarks>
        /// Diagnostics will Show when the specific property satisfies the specified condition (used same value for HardCodedValue2). 
        /// e.g. If the significant matter identified in Section B of the Audit Planning worksheet is assessed as a significant account  
        /// then make sure this significant account in the OAS worksheet step 3.b cell is marked Y by displaying a medium diagnostic
        /// </remarks>
        public virtual void GenerateSignificantMatterDiagnostics(params object[] arrParameters)
        {
            try
            {
                IObjectProperty property = arrParameters[0] as IObjectProperty;
                IObjectCollection objCollection = property.ParentPropertyList.ParentRow.MainObjectCollection;
                // Previous risk-incomplete diagnostics on this cell are cleared first, so the loop
                // below rebuilds them from current risk levels.
                property.DiagnosticList.RemoveByType(RiskInComplete);

                // Every row in the table is checked, not only the row that changed. A change to
                // one cell refreshes the diagnostics for all rows.
                foreach (IObject obj in objCollection.ObjectList)
                {
                    IObjectProperty RiskLevelTypeProperty = obj.SearchCellsBasedOnKey("RiskLevelType");
                    // The cell is looked up by the triggering property's key, so each row's own
                    // copy of that column receives the diagnostic.
                    IObjectProperty referenceProperty = obj.SearchCellsBasedOnKey(property.Key);

                    if (RiskLevelTypeProperty != null)
                    {
                        // Only assertion-level and financial-statement risks need the step 3
                        // cells. The comparison ignores case and surrounding spaces, so "assertion
                        // level risk " matches.
                        if (((RiskLevelTypeProperty.Value.Trim().ToUpper()) == ("Assertion Level Risk".Trim().ToUpper())) ||
                             ((RiskLevelTypeProperty.Value.Trim().ToUpper()) == ("Financial Statement Risk".Trim().ToUpper())))
                        {
                            GenerateRiskInCompleteDiagnostics(referenceProperty);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Exceptions are logged and swallowed, so a failed check leaves the diagnostics as
                // far as they had been rebuilt.
                GaldalinTrace.WriteException(exception);
            }
        }
        #endregion

        #region GenerateKBA302Diagnostics
        /// <summary>
        ///To get diagnostics to be displayed with the corresponding WorkpaperDefinition's DiagnosticList.
        /// </summary>
        /// <param name="arrParameters">provides knowledge coach container data.</param>
        /// <remarks>
        /// Diagnostics will Show when the the linked diagnostics has satisfied the specified negative condition (used same value for HardCodedValue2).
        /// e.g. If no rows have been added to the Relevant Financial Statement Assertions in the Audit Planning table for aggregated body of evidence 
        /// then display a medium diagnostic
        /// </remarks>
        public virtual void GenerateKBA302Diagnostics(params object[] arrParameters)
        {
            try
            {
                IObjectContainer container = arrParameters[0] as IObjectContainer;

                // If no workpaper is bound to this container, no diagnostics are built.
                WorkpaperDataStore workpaperDataStore = BinderDataStore.WorkpaperDataStores.GetWorkpaperByContainerKey(container.TitleID, container.MajorContainerList, container.Key);
                if (workpaperDataStore == null)
                    return;

                IObjectCollection objectCollection = BinderDataStore.GetCollection(workpaperDataStore.DataBindingInfo.MajorContainerList, container.TitleID, "COMMON", container.Key, "PertinentInfoofShareholder");

                // Unanswered-question diagnostics are cleared once, before the four table checks.
                // Each empty table then adds its own diagnostic.
                workpaperDataStore.DiagnosticList.RemoveByType(UnansweredQuestion);

                // A table with no rows counts as unanswered. A table with one or more rows passes,
                // whatever those rows contain.
                if (objectCollection.ObjectList.Count == 0)
                {
                    // Set the DiagnosticDetails
                    DiagnosticData diagData = (BinderDataStore as IBinderCommands).CreateDiagnosticsData(TitleID, container as Container, "ShareholderTableUnansweredQuestionDiagnostics");

                    // Add to diagnostic to the collection
                    workpaperDataStore.DiagnosticList.Add(diagData);
                }

                // The same check is repeated for each table, each with its own diagnostic key. Up
                // to four diagnostics can be added in one run.
                objectCollection = BinderDataStore.GetCollection(workpaperDataStore.DataBindingInfo.MajorContainerList, container.TitleID, "COMMON", container.Key, "PertinentInfoofPersonnel");

                if (objectCollection.ObjectList.Count == 0)
                {
                    // Set the DiagnosticDetails
                    DiagnosticData diagData = (BinderDataStore as IBinderCommands).CreateDiagnosticsData(TitleID, container as Container, "PersonnelTableUnansweredQuestionDiagnostics");

                    // Add to diagnostic to the collection
                    workpaperDataStore.DiagnosticList.Add(diagData);
                }

                objectCollection = BinderDataStore.GetCollection(workpaperDataStore.DataBindingInfo.MajorContainerList, container.TitleID, "COMMON", container.Key, "PertinentInfoofMembers");

                if (objectCollection.ObjectList.Count == 0)
                {
                    // Set the DiagnosticDetails
                    DiagnosticData diagData = (BinderDataStore as IBinderCommands).CreateDiagnosticsData(TitleID, container as Container, "AuditMembersTableUnansweredQuestionDiagnostics");

                    // Add to diagnostic to the collection
                    workpaperDataStore.DiagnosticList.Add(diagData);
                }

                objectCollection = BinderDataStore.GetCollection(workpaperDataStore.DataBindingInfo.MajorContainerList, container.TitleID, "COMMON", container.Key, "PertinentInfoofDirectors");

                if (objectCollection.ObjectList.Count == 0)
                {
                    // Set the DiagnosticDetails
                    DiagnosticData diagData = (BinderDataStore as IBinderCommands).CreateDiagnosticsData(TitleID, container as Container, "BoardOfDirectorsTableUnansweredQuestionDiagnostics");

                    // Add to diagnostic to the collection
                    workpaperDataStore.DiagnosticList.Add(diagData);
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }
        #endregion

        #region GenerateAuditDepartmentWorkUnnecessaryWPDiagnostics
        /// <summary>
        /// To get diagnostics to be displayed with the corresponding WorkpaperDefinition's DiagnosticList.
        /// For more information search within documents for: Audit Department All cell.
        /// </summary>
        /// <param name="arrParameters">provides knowledge coach property data.</param>
        /// <remarks>
        /// Diagnostics will Show when the the linked diagnostics has satisfied the specified negative condition (used same value for HardCodedValue2).
        /// e.g. Audit Department All cell in Departmental Comparison workpaper should contain Yes response.</remarks>
        public virtual void GenerateAuditDepartmentWorkUnnecessaryWPDiagnostics(params object[] arrParameters)
        {
            try
            {
                IObjectProperty property = arrParameters[0] as IObjectProperty;
                // The diagnostic is created first because its OtherInformation holds the workpaper
                // reference tags to check, and its Type is needed for the removal below.
                DiagnosticData diagnosticData = (BinderDataStore as IBinderCommands).CreateDiagnosticsData(TitleID, property, "AUDITDEPARTMENTWORKUNNECESSARYWPDIAGNOSTICS");

                // Remove the existing diagnostics
                property.DiagnosticList.RemoveByType(diagnosticData.Type);
                // Only an answer other than "Yes" (ignoring case and spaces) can raise the
                // diagnostic. An empty answer also qualifies.
                if (property.Value.Trim().ToUpper() != "YES")
                {
                    // OtherInformation is a '|'-separated list of reference tags. For example,
                    // "AUD-101|AUD-102" checks both workpapers.
                    string[] otherInformation = diagnosticData.OtherInformation.Split('|');
                    for (int index = 0; index < otherInformation.Length; index++)
                    {
                        string strWpRefTag = otherInformation[index];
                        // The diagnostic is added for each listed tag whose workpaper is present
                        // in the binder. Binder tags are trimmed before comparing, but listed tags
                        // are only upper-cased.
                        if (BinderDataStore.WorkpaperDataStores.Find(predicate => predicate.ReferenceTag.Trim().ToUpper() == strWpRefTag.ToUpper()) != null)
                        {
                            property.DiagnosticList.Add(diagnosticData);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }
        #endregion

        #region GenerateOtherAuditorsUnncessaryDiagnostics
        /// <summary>
        /// To get diagnostics to be displayed with the corresponding WorkpaperDefinition's DiagnosticList.
        /// </summary>
        /// <param name="arrParameters">provides knowledge coach property data.</param>
        /// <remarks>
        /// Diagnostics will Show when the the linked diagnostics has satisfied the specified negative condition (used same value for HardCodedValue2).
        /// Affiliate/other auditors may be not predecesor divisions,subsidiaries i.e "Access statutory financial statements or financial information in the financial 
        /// statements of entities (e.g. divisions, subsidiaries and associates) who are not predecessor divisions, subsidiaires and those examined by other auditors or affiliates" Cell value of No
        /// Affiliate : Workpaper has specific instructions as per requirements of the affiliate auditor
        ///[(B. Understanding the Entity C:D:E)]=No - Workpaper Unnecessary
        ///Affiliate: Workpaper has generic instructions
        ///[((B. Understanding the Entity C:D:E)]=No - Workpaper Unnecessary
        /// </remarks>
        protected virtual void GenerateOtherAuditorsUnncessaryDiagnostics(params object[] arrParameters)
        {
            try
            {
                IObjectProperty property = arrParameters[0] as IObjectProperty;

                ObjectList objectList = property.ParentPropertyList.ParentRow.ParentObjectList;

                IObjectProperty answerProperty = null;
                // First throws when the tailoring question row is absent, and the outer catch then
                // logs it. In that case no diagnostics are produced.
                IObject obj = objectList.First(pred => (pred as ICommonObject).Key.Trim().ToUpper() == "OVERALL_TQ_TAILORING_SUBSINCLUDED");
                if (obj != null)
                {
                    // The answer cell is found by key, ignoring case and surrounding spaces.
                    answerProperty = obj.PropertyList.Find(predicate => predicate.Key.Trim().ToUpper() == "ANSWER");
                }

                // If the parameter is zero them show diaganostics
                if (answerProperty.Value.Trim().ToUpper() == ("yes".Trim().ToUpper()))
                {
                    // For Other Auditors
                    (BinderDataStore as IBinderCommands).UnNecessoryWorkPaperDiagnostics(TitleID, "OVERALL_TQ_TAILORING_SUBSBYOTHERAUDITORS", "ANSWER", property, 10,
                                                                           "SubsidiariesDocument", "Other Auditor", "OTHERAUDITORUNNECESSARYWPDIAGNOSTICS", "UNNECESSARYWP", true);

                    // For Affiliate Auditors
                    (BinderDataStore as IBinderCommands).UnNecessoryWorkPaperDiagnostics(TitleID, "OVERALL_TQ_TAILORING_SUBSBYAFFILIATE", "ANSWER", property, 11,
                                                                        "DivisionsDocument", "Affiliate Auditor", "AFFILIATEAUDITORUNNECESSARYWPDIAGNOSTICS", "UNNECESSARYWP", true);
                }
                else
                {
                    // For Other Auditors
                    (BinderDataStore as IBinderCommands).UnNecessoryWorkPaperDiagnostics(TitleID, "OVERALL_TQ_TAILORING_SUBSINCLUDED", "ANSWER", property, 10,
                                                                           "SubsidiariesDocument", "Other Auditor", "OTHERAUDITORUNNECESSARYWPDIAGNOSTICS", "UNNECESSARYWP", true);

                    // For Affiliate Auditors
                    (BinderDataStore as IBinderCommands).UnNecessoryWorkPaperDiagnostics(TitleID, "OVERALL_TQ_TAILORING_SUBSINCLUDED", "ANSWER", property, 11,
                                                                        "DivisionsDocument", "Affiliate Auditor", "AFFILIATEAUDITORUNNECESSARYWPDIAGNOSTICS", "UNNECESSARYWP", false);
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }
        #endregion

        #region BusinessOperationGenerateDiagnostics
        /// <summary>
        /// To get diagnostics to be displayed with the corresponding WorkpaperDefinition's DiagnosticList.
        /// </summary>
        /// <param name="arrParameters">provides knowledge coach property data.</param>
        /// <remarks>
        /// 1.Diagnostics will Show when the satisfy any one of these negative conditions (used same value for HardCodedValue2 and HardCodedValue3)
        ///a.	Consideration of the extent of leasehold improvement entities is answered with a Yes response and missing the work paper reference of AUD-902 for leasehold improvement
        ///[B. Understanding the Entity I2]=Yes and [(B. Understanding the Entity I3)]=AUD-902 - Workpaper Missing
        ///b.	Consideration of the extent of real estate entities is answered with a Yes response and missing the work paper reference of AUD-815 for real estate
        ///[B. Understanding the Entity C6]=Yes and [(B. Understanding the Entity L6)]=AUD-815 - Workpaper Missing
        ///
        ///2.Diagnostics will Show when the property specific property satisfied this negative condition (used same value for HardCodedValue2 and HardCodedValue3)
        ///a.	Leasehold improvements is answered with a No response and having the work paper reference of AUD-902 for leasehold improvement
        ///[B. Understanding the Entity I2]=No or NA and [(B. Understanding the Entity I3)]=AUD-902 - Workpaper Unnecessary
        ///b.	Real estate is answered with a No response  and having the work paper reference of AUD-815 for real estate
        ///[B. Understanding the Entity C6]=No or NA and [(B. Understanding the Entity L6)]=AUD-815 - Workpaper Unnecessary
        /// </remarks>
        public virtual void BusinessOperationGenerateDiagnostics(params object[] arrParameters)
        {
            try
            {
                IObjectProperty property = arrParameters[0] as IObjectProperty;
                (BinderDataStore as IBinderCommands).MissingWorkPaperDiagnosticsForAbsoluteCondition(TitleID, property, "Global.Yes",
                                                             "BUSINESSOPERATIONAUD902MISSINGWPDIAGNOSTICS",
                                                             "OVERALLQS_UNDERSTANDINGENTITYENVIRONMENTBUSINESSOPERATIONS_K",
                                                             "ANSWER1");

                (BinderDataStore as IBinderCommands).MissingWorkPaperDiagnosticsForAbsoluteCondition(TitleID, property, "Global.Yes",
                                                             "BUSINESSOPERATIONAUD815MISSINGWPDIAGNOSTICS",
                                                             "OVERALLQS_UNDERSTANDINGENTITYENVIRONMENTBUSINESSOPERATIONS_R",
                                                             "ANSWER1");

                (BinderDataStore as IBinderCommands).UnnecessaryWorkPaperDiagnosticsForAbsoluteCondition(TitleID, property,
                                                             "Global.No" + Constants.FloatieSeparator + "Global.NA",
                                                             "BUSINESSOPERATIONAUD902UNNECESSARYWPDIAGNOSTICS",
                                                             "OVERALLQS_UNDERSTANDINGENTITYENVIRONMENTBUSINESSOPERATIONS_K",
                                                             "ANSWER1");

                (BinderDataStore as IBinderCommands).UnnecessaryWorkPaperDiagnosticsForAbsoluteCondition(TitleID, property,
                                                             "Global.No" + Constants.FloatieSeparator + "Global.NA",
                                                             "BUSINESSOPERATIONAUD815UNNECESSARYWPDIAGNOSTICS",
                                                             "OVERALLQS_UNDERSTANDINGENTITYENVIRONMENTBUSINESSOPERATIONS_R",
                                                             "ANSWER1");
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }
        #endregion

        #region FinancialReportsGenerateDiagnostics
        /// <summary>
        /// To get diagnostics to be displayed with the corresponding WorkpaperDefinition's DiagnosticList.
        /// </summary>
        /// <param name="arrParameters">provides knowledge coach property data.</param>
        /// <remarks>
        /// 1.Diagnostics will Show when the linked diagnostics has satisfied the specified negative condition.
        /// a.	Consideration of remote consolidation cell is answered with a No response and having any one of work paper references of EC-0103, EC-0104 and AUD-0402
        /// [B. Understanding the Entity C47]=No and [(B. Understanding the Entity K47)]=EC-0103 or [(B. Understanding the Entity K47)]=EC-0104 or [(B. Understanding the Entity K47)]=AUD-0402 - Workpaper Unnecessary
        /// b.	Consideration of cash flow from operations cell is answered with a No response and having work paper reference of EC-0106
        /// [B. Understanding the Entity C49]=No and [(B. Understanding the Entity K49)]=EC-0106 - Workpaper Unnecessary
        /// 
        /// 2.Diagnostics will Show when the linked diagnostics has satisfied the specified negative condition.
        ///a.	Consideration of remote consolidation cell is answered with a Yes response and missing any one of work paper references EC-0104 and AUD-0402
        ///[B. Understanding the Entity C47]=Yes and [(B. Understanding the Entity K47)]=EC-0104 or [(B. Understanding the Entity K47)]=AUD-0402 - Workpaper Missing
        ///b.	Consideration of cash flow from operations cell is answered with a Yes response and missing the  work paper reference of EC-0106
        ///[B. Understanding the Entity C49]=Yes and [(B. Understanding the Entity K49)]=EC-0106 - Workpaper Missing
        /// </remarks>
        public virtual void FinancialReportsGenerateDiagnostics(params object[] arrParameters)
        {
            try
            {
                IObjectProperty property = arrParameters[0] as IObjectProperty;
                (BinderDataStore as IBinderCommands).MissingWorkPaperDiagnosticsForAbsoluteCondition(TitleID, property, "Global.Yes",
                                                          "FINANCIALREPORTSMISSINGWPDIAGNOSTICS",
                                                          "OVERALLQS_UNDERSTANDINGENTITYENVIRONMENTFINANCIALREPORTING_C",
                                                          "ANSWER1");

                (BinderDataStore as IBinderCommands).MissingWorkPaperDiagnosticsForAbsoluteCondition(TitleID, property, "Global.Yes",
                                                          "FinancialReportsManagementMissingWPDiagnostics",
                                                          "OVERALLQS_UNDERSTANDINGENTITYENVIRONMENTFINANCIALREPORTING_ECOM5",
                                                          "ANSWER1");

                (BinderDataStore as IBinderCommands).UnnecessaryWorkPaperDiagnosticsForAbsoluteCondition(TitleID, property,
                                                          "Global.No" + Constants.FloatieSeparator + "Global.NA",
                                                          "FINANCIALREPORTSUNNECESSARYWPDIAGNOSTICS",
                                                          "OVERALLQS_UNDERSTANDINGENTITYENVIRONMENTFINANCIALREPORTING_C",
                                                          "ANSWER1");

                (BinderDataStore as IBinderCommands).UnnecessaryWorkPaperDiagnosticsForAbsoluteCondition(TitleID, property,
                                                          "Global.No" + Constants.FloatieSeparator + "Global.NA",
                                                          "FinancialReportsManagementUnnecessaryWPDiagnostics",
                                                          "OVERALLQS_UNDERSTANDINGENTITYENVIRONMENTFINANCIALREPORTING_ECOM5",
                                                          "ANSWER1");
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }
        #endregion

        #region OppurtunitiesGenerateDiagnostics
        /// <summary>
        /// To get diagnostics to be displayed with the corresponding WorkpaperDefinition's DiagnosticList.
        /// </summary>
        /// <param name="arrParameters">provides knowledge coach property data.</param>
        /// <remarks>
        /// Real estate is linked with the opportunities of transactions with related entity then
        /// 1.Diagnostics will Show when the the linked diagnostics has satisfied the specified negative condition (used same value for HardCodedValue2, HardCodedValue3)
        /// Missing workpaper : Real estate is answered with a Yes response and the Opportunities of transactions with related entities is marked with N and missing 
        /// the work paper reference of AUD-815
        /// [B. Understanding the Entity C6]=Yes and [OVERALLQS_UNDERSTANDINGENTITYENVIRONMENTOPPORTUNITIES_1_A ANSWER]=N and [(OVERALLQS_UNDERSTANDINGENTITYENVIRONMENTOPPORTUNITIES_1_A WpRefTag)]=AUD-815 - Workpaper Missing
        /// 2.Diagnostics will Show when the property specific property satisfied this negative condition (used same value for HardCodedValue2 and HardCodedValue3)
        /// Unnecessary workpaper :Real estate is answered with a No or NA response and the Opportunities of transactions 
        /// with related entities is marked with NA and having the work paper reference of AUD-815
        /// [B. Understanding the Entity C6]=No</NA and [OVERALLQS_UNDERSTANDINGENTITYENVIRONMENTOPPORTUNITIES_1_A ANSWER]! =NA and [(OVERALLQS_UNDERSTANDINGENTITYENVIRONMENTOPPORTUNITIES_1 WpRefTag)]=AUD-815 - Workpaper Unnecessary
        /// </remarks>
        public virtual void OppurtunitiesGenerateDiagnostics(params object[] arrParameters)
        {
            try
            {
                IObjectProperty property = arrParameters[0] as IObjectProperty;

                (BinderDataStore as IBinderCommands).MissingWorkPaperDiagnosticsForAbsoluteCondition(TitleID, property, "Global.Yes",
                                                            "OPPORTUNITIESAUD815MISSINGWPDIAGNOSTICS",
                                                            "OVERALLQS_UNDERSTANDINGENTITYENVIRONMENTOPPORTUNITIES_1_A",
                                                            "ANSWER1");

                (BinderDataStore as IBinderCommands).UnnecessaryWorkPaperDiagnosticsForAbsoluteCondition(TitleID, property,
                                                            "Global.No" + Constants.FloatieSeparator + "Global.NA",
                                                            "OPPORTUNITIESAUD815UNNECESSARYWPDIAGNOSTICS",
                                                            "OVERALLQS_UNDERSTANDINGENTITYENVIRONMENTOPPORTUNITIES_1_A",
                                                            "ANSWER1");
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }
        #endregion

        #endregion

        #region Protected

        #region GenerateAUDMissingWorkPaperDiagnostics
        /// <summary>
        ///  To get diagnostics to be displayed with the corresponding WorkpaperDefinition's DiagnosticList.
        /// </summary>
        /// <param name="property">The IObjectProperty object.</param>
        /// <remarks>
        /// Diagnostics will Show when the  Audit area in the scoping table associated with that work paper is an 'X' and the customer
        /// has not selected that work paper.
        /// e.g. Entity intangibles is marked as significant in the scoping table and the customer has not inserted the Entity Intangibles work paper.
        /// </remarks>
        protected virtual void GenerateAUDMissingWorkPaperDiagnostics(IObjectProperty property)
        {
            try
            {
                // Workpaper definitions are loaded once from the content library and then reused
                // from the cache on later calls.
                if (CachedTitleWorkpaperDefinations == null)
                {
                    CachedTitleWorkpaperDefinations = BinderDataStore.GetWorkpaperDefinationsFromContentLibrary(TitleID);
                }

                if (property.MainObjectCollection.ObjectList.Count > 0)
                {
                    foreach (IObject auditArea in property.MainObjectCollection.ObjectList)
                    {
                        IObjectProperty auditAreaProperty = auditArea.SearchCellsBasedOnKey("Name");
                        IObjectProperty SigClassTansProperty = auditArea.SearchCellsBasedOnKey("SigClassTans");
                        IObjectProperty MaterialAccountProperty = auditArea.SearchCellsBasedOnKey("MaterialAccount");
                        IObjectProperty SigFraudRiskProperty = auditArea.SearchCellsBasedOnKey("SigFraudRisk");
                        IObjectProperty substantivetestingProperty = auditArea.SearchCellsBasedOnKey("substantivetesting");

                        // The snapshot is taken before the removals below so that a diagnostic the
                        // user has already deleted can still be found by ID. Without it, a deleted
                        // missing-workpaper diagnostic would come back on every run.
                        DiagnosticData[] existingDataList = auditAreaProperty.DiagnosticList.ToArray();

                        // Both diagnostic types are cleared on every run, so each run rebuilds
                        // them from the current scoping marks.
                        auditAreaProperty.DiagnosticList.RemoveByType(UnNecessaryWorkPapertype);
                        auditAreaProperty.DiagnosticList.RemoveByType(MissingWorkPapertype);

                        // The audit area name is passed trimmed and upper-cased here. The
                        // unnecessary-workpaper check passes it unchanged.
                        IObjectAuditProgramContainer containerAuditProgram = FindAuditprogram(auditAreaProperty.Value.Trim().ToUpper());

                        // A missing-workpaper diagnostic is raised only when no workpaper bound to
                        // this audit program exists in the binder.
                        if (BinderDataStore.WorkpaperDataStores.GetWorkpaperByContainerKey(containerAuditProgram.TitleID, containerAuditProgram.DataBindingInfo.MajorContainerList,
                                                                                containerAuditProgram.DataBindingInfo.DataBindingKey) == null)
                        {
                            // Any single "X" in the four scoping columns makes the area
                            // significant. The comparison is exact and case-sensitive.
                            if (SigClassTansProperty.Value == "X" || MaterialAccountProperty.Value == "X" || SigFraudRiskProperty.Value == "X" || substantivetestingProperty.Value == "X")
                            {
                                DiagnosticData diagData = new DiagnosticData();
                                foreach (BaseWorkpaperDefinition bWorkpaperDefinition in CachedTitleWorkpaperDefinations)
                                {
                                    // A customized audit program is matched to the type 1
                                    // definition whose binding key is blank. A standard program is
                                    // matched to the definition whose binding key equals the
                                    // program key, ignoring case.
                                    if (containerAuditProgram.IsCustomized)
                                    {
                                        if (bWorkpaperDefinition.DataBindingInfo.DataBindingTypeID != 1)
                                            continue;

                                        if (bWorkpaperDefinition.DataBindingInfo.DataBindingKey.Trim() != string.Empty)
                                            continue;

                                        // "(Custom)" in the definition name is replaced with the
                                        // area name. For example, with area "Leases", "Audit
                                        // Program (Custom)" reads "Audit Program (Leases)".
                                        diagData.Description = "The Audit area " + auditAreaProperty.Value + " is selected, so you should add and complete workpaper " + bWorkpaperDefinition.WorkpaperName.Replace("(Custom)", ("(" + auditAreaProperty.Value + ")"));
                                        diagData.OtherInformation = bWorkpaperDefinition.ReferenceTag;
                                        // Only the first matching definition is used. If none
                                        // matches, the diagnostic is still added, with an empty
                                        // description and reference tag.
                                        break;
                                    }
                                    else
                                    {
                                        if (bWorkpaperDefinition.DataBindingInfo.DataBindingTypeID != 1)
                                            continue;

                                        if (bWorkpaperDefinition.DataBindingInfo.DataBindingKey.Trim().ToUpper() != containerAuditProgram.Key.Trim().ToUpper())
                                            continue;

                                        diagData.Description = "The Audit area " + auditAreaProperty.Value + " is selected, so you should add and complete workpaper " + bWorkpaperDefinition.WorkpaperName;
                                        diagData.OtherInformation = bWorkpaperDefinition.ReferenceTag;
                                        break;
                                    }
                                }

                                diagData.Type = MissingWorkPapertype;
                                // The ID is built from the audit program's binding key plus
                                // "MissingWP". The same area and program therefore get the same ID
                                // on every run, which the deleted-diagnostic check below depends
                                // on.
                                diagData.ID = auditAreaProperty.GetDiagnosticsID(containerAuditProgram.DataBindingInfo.DataBindingKey + "MissingWP", diagData.Type);

                                DiagnosticData existingDiagnostic = null;

                                try
                                {
                                    // First throws when no earlier diagnostic has this ID. The
                                    // catch leaves existingDiagnostic null, and the new diagnostic
                                    // is then added.
                                    existingDiagnostic = existingDataList.First (predicate => (predicate.ID.Trim().ToUpper() == diagData.ID.Trim().ToUpper()));
                                }
                                catch
                                {
                                    GaldalinTrace.WriteLine("Diagnostics is not found with same ID");
                                }

                                // The diagnostic is added when none existed before, or when the
                                // earlier one with the same ID was not marked deleted. This keeps
                                // a user's deletion in place across runs.
                                if (existingDiagnostic == null || !existingDiagnostic.IsDeleted)
                                {
                                    auditAreaProperty.DiagnosticList.Add(diagData);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }

        }
        #endregion

        #region GenerateAUDUnnecessaryWorkPaperDiagnostics
        /// <summary>
        /// To get diagnostics to be displayed with the corresponding WorkpaperDefinition's DiagnosticList.
        /// </summary>
        /// <param name="property">The IObjectProperty object.</param>
        /// <remarks>
        /// Diagnostices will display when a audit;area has not been identified as significant in the scoping table and the customer 
        /// has inserted a work paper upto the maximum number allowed.
        /// e.g. Description of Entity Intangibles is not marked in the scoping table and the customer has manually added a Entity intangibles work paper..
        /// </remarks>
        protected virtual void GenerateAUDUnnecessaryWorkPaperDiagnostics(IObjectProperty property)
        {
            try
            {
                // Only workpapers with binding type 1 that belong to this title are considered.
                // The same type 1 filter selects definitions in the missing-workpaper check.
                List<WorkpaperDataStore> workpaperDataStoreList = BinderDataStore.WorkpaperDataStores.FindAll(pred => pred.DataBindingInfo.DataBindingTypeID == 1 &&
                                                                                                                 pred.TitleID.Trim().ToUpper() == TitleID.Trim().ToUpper());

                if (workpaperDataStoreList != null && workpaperDataStoreList.Count > 0)
                {
                    foreach (WorkpaperDataStore workpaperDataStore in workpaperDataStoreList)
                    {
                        // The title check repeats the filter above. An empty scoping table skips
                        // all work for the workpaper.
                        if (workpaperDataStore.TitleID.Trim().ToUpper() == TitleID.Trim().ToUpper() &&
                            property.MainObjectCollection.ObjectList.Count > 0)
                        {
                            foreach (IObject propertySigValue in property.MainObjectCollection.ObjectList)
                            {
                                IObjectProperty auditAreaProperty = propertySigValue.SearchCellsBasedOnKey("Name");
                                IObjectProperty SigClassTansProperty = propertySigValue.SearchCellsBasedOnKey("SigClassTans");
                                IObjectProperty MaterialAccountProperty = propertySigValue.SearchCellsBasedOnKey("MaterialAccount");
                                IObjectProperty SigFraudRiskProperty = propertySigValue.SearchCellsBasedOnKey("SigFraudRisk");
                                IObjectProperty substantivetestingProperty = propertySigValue.SearchCellsBasedOnKey("substantivetesting");
                                // The snapshot is taken before RemoveByType so that an earlier
                                // diagnostic the user deleted can still be matched by ID, and the
                                // unnecessary-workpaper diagnostic is not raised again.
                                DiagnosticData[] existingDataList = auditAreaProperty.DiagnosticList.ToArray();

                                IObjectAuditProgramContainer containerAuditprrgram = FindAuditprogram(auditAreaProperty.Value);

                                // Only the scoping row whose audit program is bound to this
                                // workpaper is checked. Other rows keep their
                                // unnecessary-workpaper diagnostics untouched in this pass.
                                if (containerAuditprrgram.Key.Trim().ToUpper() == workpaperDataStore.DataBindingInfo.DataBindingKey.Trim().ToUpper())
                                {
                                    // Old unnecessary-workpaper diagnostics are cleared before
                                    // re-evaluating, so a row that becomes significant again loses
                                    // its diagnostic.
                                    auditAreaProperty.DiagnosticList.RemoveByType(UnNecessaryWorkPapertype);

                                    // The workpaper counts as unnecessary only when none of the
                                    // four scoping columns is "X". The comparison is exact and
                                    // case-sensitive, so "x" or " X" is not treated as marked.
                                    if (SigClassTansProperty.Value != "X" && MaterialAccountProperty.Value != "X" && SigFraudRiskProperty.Value != "X" && substantivetestingProperty.Value != "X")
                                    {
                                        DiagnosticData diagData = new DiagnosticData();
                                        diagData.Description = "The Audit area that workpaper " + workpaperDataStore.WorkpaperName + " is associated with is not marked as significant in the scoping table and is not needed in your binder.\u00A0 Remove the workpaper.";
                                        diagData.Type = UnNecessaryWorkPapertype;
                                        // The ID key is the same for every workpaper, so it
                                        // depends only on the audit area property and the type.
                                        diagData.ID = auditAreaProperty.GetDiagnosticsID("AUDUNNECESSARYWPDIAGNOSTICS", diagData.Type);

                                        DiagnosticData existingDiagnostic = null;

                                        try
                                        {
                                            // First throws when nothing matches. The empty catch
                                            // leaves existingDiagnostic null, which counts as "not
                                            // seen before".
                                            existingDiagnostic = existingDataList.First(predicate => (predicate.ID.Trim().ToUpper() == diagData.ID.Trim().ToUpper()));
                                        }
                                        catch
                                        {
                                        }

                                        // The diagnostic is skipped only when a diagnostic with
                                        // the same ID exists and was deleted by the user.
                                        if (existingDiagnostic == null || !existingDiagnostic.IsDeleted)
                                        {
                                            auditAreaProperty.DiagnosticList.Add(diagData);
                                        }
                                    }


                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }

        #endregion

        #endregion
    }
    #endregion
}
