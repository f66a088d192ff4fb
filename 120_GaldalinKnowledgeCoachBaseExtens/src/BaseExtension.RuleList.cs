/*
 * Builds a table that maps fixed upper-case rule keys to handler methods of this partial class,
 * one table per BaseExtension instance. Each handler takes an object array and returns nothing.
 * The parameterless constructor fills the table after the field initializer has created it empty,
 * so every instance starts with the same keys, each bound to that instance's own methods. A caller
 * holding a key can fetch the matching Action<object[]> and invoke it with its arguments. Each key
 * is its handler's name in upper case, letter for letter, and keys match only as whole strings.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using Galdalin.KnowledgeCoach.Interface;

#endregion

namespace Galdalin.KnowledgeCoach.Base.Extension
{
    public partial class BaseExtension :
        IKnowledgeCoachTitleExtension3,
        IKnowledgeCoachTitleExtension2,
        IKnowledgeCoachTitleExtension1,
        IKnowledgeCoachTitleExtension,
        IKnowledgeCoachTitleRiskExtension,
        IDisposable
    {
        /// <summary>
        /// Created by the field initializer, which runs before the constructor body, so the Add
        /// calls below always find a table to fill. It uses the default string comparer, which is
        /// ordinal and case-sensitive: a lookup with "DELETESPECIALIST" finds DeleteSpecialist, but
        /// "DeleteSpecialist" or "deletespecialist" finds no entry.
        /// </summary>
        private Dictionary<string, Action<object[]>> m_ExtensionRuleList = new Dictionary<string, Action<object[]>>();

        /// <summary>
        /// Dictionary.Add throws ArgumentException when the key is already present. A second entry
        /// under a key used here therefore makes this constructor fail, and with it the creation of
        /// any BaseExtension, so a new rule needs a key that is not yet in this list. Each method
        /// group is converted to Action&lt;object[]&gt; bound to this instance, so a handler must
        /// take a single object array and return void or this code does not compile.
        /// </summary>
        public BaseExtension()
        {
            // DELETESPECIALIST reaches DeleteSpecialist only. DELETESPECIALISTNAME, added further
            // down, reaches DeleteSpecialistName, because the dictionary compares whole keys and
            // never matches on a prefix.
            m_ExtensionRuleList.Add("DELETESPECIALIST", DeleteSpecialist);
            m_ExtensionRuleList.Add("DELETESERVICEORGANIZATION", DeleteServiceOrganization);
            m_ExtensionRuleList.Add("DELETEOTHERAUDITORS", DeleteOtherAuditors);
            m_ExtensionRuleList.Add("DELETEAFFILIATE", DeleteAffiliate);

            // The key is the handler name upper-cased: RefreshBasicITcontrolsFlow becomes
            // REFRESHBASICITCONTROLSFLOW. Because of this pattern, a case-insensitive search for
            // the key leads from a key to its handler.
            m_ExtensionRuleList.Add("REFRESHCONTROLDEFICIENCYFLOW", RefreshControlDeficiencyFlow);
            m_ExtensionRuleList.Add("REFRESHBASICITCONTROLSFLOW", RefreshBasicITcontrolsFlow);
            m_ExtensionRuleList.Add("REFRESHFLOWPROGDEVANDCHANGE", RefreshFlowProgDevandChange);
            m_ExtensionRuleList.Add("REFRESHAPPROPRIATEFINDINGS", RefreshAppropriateFindings);
            m_ExtensionRuleList.Add("REFRESHSPECIALISTOBJECTIVITY", RefreshSpecialistObjectivity);
            // REFRESHFLOWBASEDONNOANSWER and the REFRESHFINDINGFLOWBASEDON keys below share the
            // words FLOW and BASEDON, but each is a separate entry bound to a separate method.
            m_ExtensionRuleList.Add("REFRESHFLOWBASEDONNOANSWER", RefreshFlowBasedOnNoAnswer);
            m_ExtensionRuleList.Add("REFRESHFLOWCONOBJIDENTANDEFFEC", RefreshFlowConobjidentandeffec);
            m_ExtensionRuleList.Add("REFRESHSIGFLOWREVIEWANSWER", RefreshSigFlowReviewAnswer);
            m_ExtensionRuleList.Add("REFRESHFINDINGFLOWBASEDONCTRLDEF", RefreshFindingFlowBasedOnCtrlDef);
            m_ExtensionRuleList.Add("REFRESHFINDINGFLOWBASEDONOTHERMATTER", RefreshFindingFlowBasedOnOtherMatter);
            m_ExtensionRuleList.Add("REFRESHFINDINGFLOWBASEDONSIGNIFICANTMATTER", RefreshFindingFlowBasedOnSignificantMatter);
            // REFRESHFLOWIAFRELEVANCYSELECTION here and FLOWIAFRELEVANCYSELECTION further down
            // share most of their text. They are different keys bound to different methods:
            // RefreshFlowIAFRelevancySelection and FlowIAFRelevancySelection.
            m_ExtensionRuleList.Add("REFRESHFLOWIAFRELEVANCYSELECTION", RefreshFlowIAFRelevancySelection);
            m_ExtensionRuleList.Add("REFRESHTARGET", RefreshTarget);
            // REFRESHBASICITCONTROLS is not a shorter form of REFRESHBASICITCONTROLSFLOW above. A
            // lookup must give the full key of the entry it wants.
            m_ExtensionRuleList.Add("REFRESHBASICITCONTROLS", RefreshBasicITControls);
            m_ExtensionRuleList.Add("REFRESHFLOWOPERATIONSANDLOGICAL", RefreshFlowOperationsandLogical);
            m_ExtensionRuleList.Add("REFRESHPRIORYEARSIGNIFICANTCHANGE", RefreshPriorYearSignificantChange);

            // The four keys ending in SPECIFIC each bind a separate handler. Registering them
            // together has no effect on lookup, since only the key text selects the delegate.
            m_ExtensionRuleList.Add("REFRESHOTHERAUDITORSSPECIFIC", RefreshOtherAuditorsSpecific);
            m_ExtensionRuleList.Add("REFRESHAFFILIATESPECIFIC", RefreshAffiliateSpecific);
            m_ExtensionRuleList.Add("REFRESHSPECIALISTSPECIFIC", RefreshSpecialistSpecific);
            m_ExtensionRuleList.Add("REFRESHSERVICEORGSPECIFIC", RefreshServiceOrgSpecific);

            // Blank lines group the keys from here down, but the grouping means nothing to the
            // table. Dictionary gives no enumeration order a caller can rely on, and a lookup
            // depends only on the key string.
            m_ExtensionRuleList.Add("REFRESHRISKRELATEDSPECIFICRISKS", RefreshRiskRelatedSpecificrisks);

            m_ExtensionRuleList.Add("REFRESHRISKRELATEDDATA", RefreshRiskRelatedData);

            m_ExtensionRuleList.Add("REFRESHFINDINGSFLOWFINANCIALRISK", RefreshFindingsFlowFinancialRisk);

            m_ExtensionRuleList.Add("REFRESHFINDINGSFLOWASSERTIONRISK", RefreshFindingsFlowAssertionRisk);

            // REFRESHFINDINGSFLOW is a separate entry from REFRESHFINDINGSFLOWFINANCIALRISK and
            // REFRESHFINDINGSFLOWASSERTIONRISK just above. Adding the shorter key after the longer
            // ones does not change which handler any of them reaches.
            m_ExtensionRuleList.Add("REFRESHFINDINGSFLOW", RefreshFindingsFlow);

            m_ExtensionRuleList.Add("REFRESHINTERNALCONTROLDEF", RefreshInternalControlDef);

            m_ExtensionRuleList.Add("REFRESHRISKRELATEDFLOW", RefreshRiskRelatedFlow);

            m_ExtensionRuleList.Add("REFRESHSIGNIFICANTFINDINGS", RefreshSignificantFindings);

            m_ExtensionRuleList.Add("REFRESHOTHERMATTERCONCLUSION", RefreshOtherMatterConclusion);

            m_ExtensionRuleList.Add("REFRESHSCOPINGFLOW", RefreshScopingFlow);

            m_ExtensionRuleList.Add("REFRESHPRODUCTSERVICEFLOW", RefreshProductServiceFlow);

            m_ExtensionRuleList.Add("REFRESHAUDITAREARELEVANTFLOWBASEDONSCOPING", RefreshAuditAreaRelevantFlowBasedOnScoping);

            m_ExtensionRuleList.Add("REFRESHAUDITSOURCES", RefreshAuditSources);

            m_ExtensionRuleList.Add("REFRESHINHRISKFLOWONRELEVANTASSERTIONS", RefreshInhRiskFlowOnRelevantAssertions);

            m_ExtensionRuleList.Add("REFRESHRISKINSOURCEUSERENTRY", RefreshRiskInSourceUserEntry);

            // Keys begin with several different words, not only REFRESH, DELETE, FLOW and
            // GENERATE. This one and the PRIOR, CHANGE, RESET and RESULT keys that follow use
            // other leading words, so a key's first word does not fix its family.
            m_ExtensionRuleList.Add("ISAPPLICABLEPROPERTYCHANGE", IsApplicablePropertyChange);

            // PRIORCHANGEFLOW and PRIORCHANGESFLOW differ by one letter and reach PriorChangeFlow
            // and PriorChangesFlow. A caller that drops or adds the S gets the other handler
            // rather than a failed lookup.
            m_ExtensionRuleList.Add("PRIORCHANGEFLOW", PriorChangeFlow);

            m_ExtensionRuleList.Add("PRIORCHANGESFLOW", PriorChangesFlow);

            m_ExtensionRuleList.Add("CHANGETYPEOFFINDINGS", ChangeTypeOfFindings);
            m_ExtensionRuleList.Add("CHANGEDESCRIPTIONOFFINDINGS", ChangeDescriptionOfFindings);

            // The trailing digit is part of the key. RESETVALUESININHERENTRISKASSESSMENT1 and
            // RESETVALUESININHERENTRISKASSESSMENT are two entries, each bound to the method of the
            // same name.
            m_ExtensionRuleList.Add("RESETVALUESININHERENTRISKASSESSMENT1", ResetValuesInInherentRiskAssessment1);

            m_ExtensionRuleList.Add("RESETVALUESININHERENTRISKASSESSMENT", ResetValuesInInherentRiskAssessment);

            m_ExtensionRuleList.Add("RESULTRESETVALUES", ResultResetValues);

            m_ExtensionRuleList.Add("FLOWAPPLICATIONNAME", FlowApplicationName);

            // The key keeps the exact letters of its handler,
            // BussinussDREforDiagnosticsNotificationDispatcher. A caller must therefore send
            // BUSSINUSSDREFORDIAGNOSTICSNOTIFICATIONDISPATCHER as written.
            m_ExtensionRuleList.Add("BUSSINUSSDREFORDIAGNOSTICSNOTIFICATIONDISPATCHER", BussinussDREforDiagnosticsNotificationDispatcher);

            m_ExtensionRuleList.Add("FLOWCONTROLDEFICIENCIESDESCRIPTION", FlowControlDeficienciesDescription);
            m_ExtensionRuleList.Add("FLOWENTITYCONTROLSTOCONTROLDEFICIENCY", FlowEntityControlsToControlDeficiency);
            // FLOWCONTROLDEFICIENCY comes after two keys that contain it and before several that
            // extend it: the NOTEFFECTIVE, EFFECTIVENESS, EFFECTIVENESSLOGICAL and
            // SOUNDINTEGRITYANDETHICAL forms. All of them are independent entries.
            m_ExtensionRuleList.Add("FLOWCONTROLDEFICIENCY", FlowControlDeficiency);
            m_ExtensionRuleList.Add("FLOWKNOWLEDGEREQUIREDREF", FlowKnowledgeRequiredRef);

            m_ExtensionRuleList.Add("SETDEFAULTVALUEFORASSERTION", SetDefaultValueForAssertion);

            m_ExtensionRuleList.Add("FLOWSIGNIFICANTFRAUDRISKDESCRIPTION", FlowSignificantFraudRiskDescription);

            m_ExtensionRuleList.Add("FLOWINHERENTRISKOVERALLRESPONSE", FlowInherentRiskOverAllResponse);

            m_ExtensionRuleList.Add("FLOWCONTROLDEFICIENCYNOTEFFECTIVE", FlowControlDeficiencyNotEffective);

            // REFRESHFINRISKSUMMARY sits among FLOW keys. Its place in this list changes nothing,
            // since only the key text decides which handler runs.
            m_ExtensionRuleList.Add("REFRESHFINRISKSUMMARY", RefreshFinRiskSummary);

            m_ExtensionRuleList.Add("FLOWCONTROLDEFICIENCYEFFECTIVENESS", FlowControlDeficiencyEffectiveness);
            m_ExtensionRuleList.Add("FLOWCONTROLDEFICIENCYEFFECTIVENESSLOGICAL", FlowControlDeficiencyEffectivenessLogical);
            m_ExtensionRuleList.Add("FLOWCONTROLDEFICIENCYSOUNDINTEGRITYANDETHICAL", FlowControlDeficiencySoundIntegrityAndEthical);
            m_ExtensionRuleList.Add("FLOWOPERATINGEFFECTIVESSTOCONTROLDEFICIENCY", FlowOperatingeffectivessToControlDeficiency);
            m_ExtensionRuleList.Add("FLOWOTHERMATTERFROMITCONTROLS", FlowOtherMatterfromITControls);

            m_ExtensionRuleList.Add("FLOWSIGNIFICANTFINDINGISSUE", FlowSignificantFindingIssue);

            m_ExtensionRuleList.Add("FLOWIAFRELEVANCYSELECTION", FlowIAFRelevancySelection);
            m_ExtensionRuleList.Add("FLOWOTHERMATTERFROMENTITYCONTROLS", FlowOtherMatterfromEntityControls);

            m_ExtensionRuleList.Add("FLOWRECONCILIATIONACCOUNTFORCTRLIMPLEMENT", FlowReconciliationAccountforCtrlImplement);
            // FLOWRECONCILIATIONACCOUNT is added after FLOWRECONCILIATIONACCOUNTFORCTRLIMPLEMENT.
            // Both can exist because Add compares whole strings, and neither key shadows the
            // other.
            m_ExtensionRuleList.Add("FLOWRECONCILIATIONACCOUNT", FlowReconciliationAccount);

            m_ExtensionRuleList.Add("FLOWSUBSTANTIVEANALYTICALPROC", FlowSubstantiveAnalyticalProc);

            m_ExtensionRuleList.Add("FLOWSIGNIFICANTFRAUDRISKFORCTRLIMPLEMENT", FlowSignificantFraudRiskforCtrlImplement);

            m_ExtensionRuleList.Add("FLOWRISKRELATEDCONTROLNOTDESIGNED", FlowRiskRelatedControlNotDesigned);

            m_ExtensionRuleList.Add("CHANGEREVIEWOPTION", ChangeReviewOption);

            m_ExtensionRuleList.Add("FLOWSUBSTANTIVEANALYTICALPROCDESCRIPTION", FlowSubstantiveAnalyticalProcDescription);

            m_ExtensionRuleList.Add("FLOWDIFFERENCESOFOPINION", FlowDifferencesOfOpinion);

            m_ExtensionRuleList.Add("CHANGEFROMINTERNALCONTROLDEFICIENCY", ChangeFromInternalControlDeficiency);

            m_ExtensionRuleList.Add("TAILORINGQUESTIONAUDITAREAANSWERFLOW", TailoringQuestionAuditAreaAnswerFlow);

            // A second run of DELETE keys starts here. None of them may repeat a DELETE key added
            // at the top of the constructor, or Add throws during construction.
            m_ExtensionRuleList.Add("DELETEIMPLEMENTENTLEVELCTRL", DeleteImplementEntLevelCtrl);

            // DELETEBASICITCONTROLSUSERENTRY and DELETEBASICITCONTROLS further down are two
            // entries, like the REFRESH pair for basic IT controls above.
            m_ExtensionRuleList.Add("DELETEBASICITCONTROLSUSERENTRY", DeleteBasicITcontrolsUserEntry);
            m_ExtensionRuleList.Add("DELETEIMPLEMENTITCONTROLS", DeleteImplementITcontrols);

            m_ExtensionRuleList.Add("DELETECONTROLDEFICIENCIESCOMPENSATING", DeleteControldeficienciescompensating);

            m_ExtensionRuleList.Add("DELETEINTERNALCTRLFROMSIGMATTER", DeleteInternalCtrlFromSigMatter);

            m_ExtensionRuleList.Add("DELETEAPPLICATIONNAME", DeleteApplicationName);

            m_ExtensionRuleList.Add("DELETEMATERIALMISSTATEMENTRISK", DeleteMaterialMisstatementRisk);

            m_ExtensionRuleList.Add("DELETECONTROLDEFICIENCY", DeleteControlDeficiency);

            m_ExtensionRuleList.Add("DELETEBASICITCONTROLS", DeleteBasicITControls);

            m_ExtensionRuleList.Add("DELETESIGNIFICANTFINDINGS", DeleteSignificantFindings);

            m_ExtensionRuleList.Add("DELETESPECIALIZEDSKILL", DeleteSpecializedSkill);

            m_ExtensionRuleList.Add("DELETECONTROLDEFICIENCYSOUNDINTEGRITYANDETHICAL", DeleteControlDeficiencySoundIntegrityAndEthical);

            m_ExtensionRuleList.Add("DELETEAUDITORRELATEDCONTENT", DeleteAuditorRelatedContent);

            // DELETESPECIALISTNAME is added alongside DELETESPECIALIST at the top of the
            // constructor. It does not replace that key.
            m_ExtensionRuleList.Add("DELETESPECIALISTNAME", DeleteSpecialistName);

            m_ExtensionRuleList.Add("DELETEAFFILIATERELATEDCONTENT", DeleteAffiliateRelatedContent);

            m_ExtensionRuleList.Add("DELETERECONCILIATIONPROCESSRELATEDCONTENT", DeleteReconciliationProcessRelatedContent);

            m_ExtensionRuleList.Add("DELETEFINDINGUSERENTRY", DeleteFindingUserEntry);

            m_ExtensionRuleList.Add("DELETESCOPINGRELATEDCONTENT", DeleteScopingRelatedContent);

            m_ExtensionRuleList.Add("DELETERISKRELATEDSPECIFICRISKS", DeleteRiskRelatedSpecificrisks);

            m_ExtensionRuleList.Add("DELETESUBSTANTIVEANALYTICALRELATEDCONTENT", DeleteSubstantiveAnalyticalRelatedContent);

            m_ExtensionRuleList.Add("DELETEPRODUCTORSERVICELINEHEADER", DeleteProductOrServiceLineHeader);

            m_ExtensionRuleList.Add("DELETESIGNIFICANTCHANGEFROMPRIORYEAR", DeleteSignificantChangeFromPrioryear);

            // From here most keys end in DIAGNOSTICS. Each still binds one handler of this
            // instance, so every call through the table runs against the BaseExtension object that
            // built it.
            m_ExtensionRuleList.Add("SPECIALISTFIRMGENERATEDIAGNOSTICS", SpecialistFirmGenerateDiagnostics);

            m_ExtensionRuleList.Add("AUDITPROGRAMWPSMISSINGDIAGNOSTICS", AuditprogramWPsMissingDiagnostics);

            m_ExtensionRuleList.Add("OVERALLTAILORINGQUESTIONGENERATEDIAGNOSTICS", OverallTailoringQuestionGenerateDiagnostics);

            m_ExtensionRuleList.Add("SERVICEORGGENERATEDIAGNOSTICS", ServiceOrgGenerateDiagnostics);

            m_ExtensionRuleList.Add("SUBSIDIARIESDOCUMENTGENERATEDIAGNOSTICS", SubsidiariesDocumentGenerateDiagnostics);

            m_ExtensionRuleList.Add("DIVISIONSDOCUMENTGENERATEDIAGNOSTICS", DivisionsDocumentGenerateDiagnostics);

            // The mapping keys share the GENERATE prefix and the MAPPINGDIAGNOSTICS suffix, and
            // only the middle word, such as REVENUE or PAYROLL, tells them apart. A mistyped
            // middle word finds no entry.
            m_ExtensionRuleList.Add("GENERATEREVENUEMAPPINGDIAGNOSTICS", GenerateRevenueMappingDiagnostics);
            m_ExtensionRuleList.Add("GENERATECOSTOFSALESMAPPINGDIAGNOSTICS", GenerateCostOfSalesMappingDiagnostics);
            m_ExtensionRuleList.Add("GENERATEACCOUNTSPAYABLEMAPPINGDIAGNOSTICS", GenerateAccountsPayableMappingDiagnostics);
            m_ExtensionRuleList.Add("GENERATEPAYROLLMAPPINGDIAGNOSTICS", GeneratePayrollMappingDiagnostics);
            m_ExtensionRuleList.Add("GENERATETREASURYMAPPINGDIAGNOSTICS", GenerateTreasuryMappingDiagnostics);
            m_ExtensionRuleList.Add("GENERATEINCOMETAXESMAPPINGDIAGNOSTICS", GenerateIncomeTaxesMappingDiagnostics);
            m_ExtensionRuleList.Add("GENERATESERVICEORGANIZATIONMAPPINGDIAGNOSTICS", GenerateServiceOrganizationMappingDiagnostics);
            m_ExtensionRuleList.Add("GENERATEFINDINGSDIAGNOSTICS", GenerateFindingsDiagnostics);

            m_ExtensionRuleList.Add("GENERATEUNANSWEREDDIAGNOSTICIFNOAUDITNAME", GenerateUnansweredDiagnosticIfNoAuditName);

            m_ExtensionRuleList.Add("GENERATESIGNIFICANTMATTERDIAGNOSTICS", GenerateSignificantMatterDiagnostics);

            // Digits are part of the key. GENERATEKBA302DIAGNOSTICS must be sent with 302 exactly
            // as written, and the KBA106 key further down works the same way.
            m_ExtensionRuleList.Add("GENERATEKBA302DIAGNOSTICS", GenerateKBA302Diagnostics);

            m_ExtensionRuleList.Add("GENERATEAUDITDEPARTMENTWORKUNNECESSARYWPDIAGNOSTICS", GenerateAuditDepartmentWorkUnnecessaryWPDiagnostics);

            m_ExtensionRuleList.Add("BUSINESSOPERATIONGENERATEDIAGNOSTICS", BusinessOperationGenerateDiagnostics);
            m_ExtensionRuleList.Add("FINANCIALREPORTSGENERATEDIAGNOSTICS", FinancialReportsGenerateDiagnostics);
            m_ExtensionRuleList.Add("OPPURTUNITIESGENERATEDIAGNOSTICS", OppurtunitiesGenerateDiagnostics);

            // INSERT keys start here, mixed with CHANGE keys. INSERTSIGNIFICANTCHANGE further down
            // and INSERTSIGNIFICANTCHANGEFORPRODUCTSERVICELINE are two entries, even though the
            // first is a prefix of the second.
            m_ExtensionRuleList.Add("INSERTFROMUSERENTRYROW", InsertFromUserEntryRow);

            m_ExtensionRuleList.Add("CHANGESPECIALISTOBJECTIVITY", ChangeSpecialistObjectivity);

            m_ExtensionRuleList.Add("CHANGEFORMANDCONTENT", ChangeFormAndContent);

            m_ExtensionRuleList.Add("INSERTPRODUCTORSERVICELINESUMMARY", InsertProductOrServiceLineSummary);
            m_ExtensionRuleList.Add("INSERTSIGNIFICANTCHANGEFORPRODUCTSERVICELINE", InsertSignificantChangeForProductServiceLine);

            m_ExtensionRuleList.Add("FLOWPRODUCTORSERVICELINEHEADER", FlowProductOrServiceLineHeader);
            m_ExtensionRuleList.Add("FLOWTITLE", FlowTitle);
            m_ExtensionRuleList.Add("FLOWFIRMEMPLOYEE", FlowFirmEmployee);
            m_ExtensionRuleList.Add("FLOWEXPERTISE", FlowExpertise);
            m_ExtensionRuleList.Add("FLOWSPECIALISTSFIRMNAME", FlowSpecialistsFirmName);
            m_ExtensionRuleList.Add("FLOWSERVICEORGANIZATIONNAME", FlowServiceOrganizationName);
            m_ExtensionRuleList.Add("FLOWSERVICEORGANIZATIONREPORTTYPE", FlowServiceOrganizationReportType);
            m_ExtensionRuleList.Add("FLOWSPECIALISTNAME", FlowSpecialistName);

            // One of FLOWAUDITORS, FLOWAUDITORSNAME and FLOWAUDITORSFIRMNAME is a prefix of the
            // other two. Each lookup returns only the handler added under its exact string.
            m_ExtensionRuleList.Add("FLOWAUDITORSNAME", FlowAuditorsName);
            m_ExtensionRuleList.Add("FLOWAUDITORNAMETOAUDITORQUALIFICATION", FlowAuditorNameToAuditorQualification);
            m_ExtensionRuleList.Add("FLOWOTHERMATTER", FlowOtherMatter);

            m_ExtensionRuleList.Add("INSERTSIGNIFICANTCHANGE", InsertSignificantChange);

            m_ExtensionRuleList.Add("FLOWAFFILIATE", FlowAffiliate);
            // FLOWFIRMNAME maps to Flowfirmname. Because keys are compared as upper-case strings,
            // the handler's casing does not matter to callers; only the letters do.
            m_ExtensionRuleList.Add("FLOWFIRMNAME", Flowfirmname);
            m_ExtensionRuleList.Add("FLOWAUDITORS", FlowAuditors);
            m_ExtensionRuleList.Add("FLOWAUDITORSFIRMNAME", FlowAuditorsFirmName);

            // FLOWSIGNIFICANTCHANGEFROMPRIORYEAR and its REFRESHDIAGNOSTICS form are two entries
            // with two handlers.
            m_ExtensionRuleList.Add("FLOWSIGNIFICANTCHANGEFROMPRIORYEAR", FlowSignificantChangeFromPrioryear);
            m_ExtensionRuleList.Add("FLOWSIGNIFICANTCHANGEFROMPRIORYEARREFRESHDIAGNOSTICS", FlowSignificantChangeFromPrioryearRefreshDiagnostics);

            m_ExtensionRuleList.Add("RECOMMENDRMM", RecommendRMM);
            m_ExtensionRuleList.Add("RECOMMENDFURTHERUNDERSTANDING", RecommendFurtherUnderstanding);

            m_ExtensionRuleList.Add("DELETERISK", DeleteRisk);

            m_ExtensionRuleList.Add("LINKRISK", LinkRisk);

            m_ExtensionRuleList.Add("UPDATEASSERTIONVALUE", UpdateAssertionValue);

            m_ExtensionRuleList.Add("DELETEPROGRAMSTEP", DeleteProgramStep);

            // UPDATEPROGRAMSTEPSINRISK and REFRESHPROGRAMSTEPSINRISK reach two different handlers.
            // REFRESHPROGRAMSTEPS further down is a third, separate entry and not a short alias
            // for either.
            m_ExtensionRuleList.Add("UPDATEPROGRAMSTEPSINRISK", UpdateProgramStepsInRisk);
            m_ExtensionRuleList.Add("REFRESHPROGRAMSTEPSINRISK", RefreshProgramStepsInRisk);

            m_ExtensionRuleList.Add("FLOWRISKDATA", FlowRiskData);

            m_ExtensionRuleList.Add("FLOWAUDITAREARELEVANTASSERTIONS", FlowAuditAreaRelevantAssertions);

            // The key keeps the handler name's letters, RefreshProgramStepsInRevelantAssertion, so
            // a caller must send REVELANT as written here.
            m_ExtensionRuleList.Add("REFRESHPROGRAMSTEPSINREVELANTASSERTION", RefreshProgramStepsInRevelantAssertion);

            m_ExtensionRuleList.Add("CHANGEAUDITAREAINDEX", ChangeAuditAreaIndex);

            m_ExtensionRuleList.Add("CHECKFORNA", CheckForNA);

            // UPDATEAUDITAREAID and UPDATEAUDITAREA are different entries, and SETAUDITAREAID
            // below is another. A caller gets the handler for the exact string it sends.
            m_ExtensionRuleList.Add("UPDATEAUDITAREAID", UpdateAuditAreaID);

            m_ExtensionRuleList.Add("UPDATEAUDITAREA", UpdateAuditArea);

            m_ExtensionRuleList.Add("DELETEAUDITAREA", DeleteAuditArea);

            m_ExtensionRuleList.Add("DELETERISKCONTROLSRELATEDCONTENT", DeleteRiskControlsRelatedContent);

            m_ExtensionRuleList.Add("DELETEAUDITAREARELEVANTASSERTIONSRELATEDCONTENT", DeleteAuditareaRelevantAssertionsRelatedContent);

            m_ExtensionRuleList.Add("REFRESHPROGRAMSTEPS", RefreshProgramSteps);

            m_ExtensionRuleList.Add("FLOWRMMRECOMENDED", FlowRmmRecomended);

            m_ExtensionRuleList.Add("SETAUDITAREAID", SetAuditAreaID);
            m_ExtensionRuleList.Add("FLOWSCOPINGAUDITAREANAME", FlowScopingAuditAreaName);

            // The TABLEDIAGNOSTICS keys that follow make up the largest group in the table. A new
            // one needs a key not yet present, since Add rejects a duplicate while the object is
            // being built.
            m_ExtensionRuleList.Add("GENERATESERVICEORGTABLEDIAGNOSTICS", GenerateServiceOrgTableDiagnostics);

            m_ExtensionRuleList.Add("GENERATEAUDITCOVERAGETABLEDIAGNOSTICS", GenerateauditcoverageTableDiagnostics);
            m_ExtensionRuleList.Add("GENERATEAUDITDEPARTMENTWORKTABLEDIAGNOSTICS", GenerateauditdepartmentworkTableDiagnostics);
            m_ExtensionRuleList.Add("GENERATESUBSIDIARIESDOCUMENTTABLEDIAGNOSTICS", GeneratesubsidiariesdocumentTableDiagnostics);
            m_ExtensionRuleList.Add("GENERATEDIVISIONSDOCUMENTTABLEDIAGNOSTICS", GeneratedivisionsdocumentTableDiagnostics);
            m_ExtensionRuleList.Add("GENERATEDOCUMENTSPECIALISTUSETABLEDIAGNOSTICS", GeneratedocumentspecialistuseTableDiagnostics);
            m_ExtensionRuleList.Add("GENERATEELECTRONICFORMATCLIENTINFORMATIONTABLEDIAGNOSTICS", GenerateelectronicformatclientinformationTableDiagnostics);
            m_ExtensionRuleList.Add("GENERATEAUDITINGTECHNIQUESTABLEDIAGNOSTICS", GenerateauditingtechniquesTableDiagnostics);
            m_ExtensionRuleList.Add("GENERATEINTERIMFINANCIALINFORMATIONTABLEDIAGNOSTICS", GenerateinterimfinancialinformationTableDiagnostics);
            m_ExtensionRuleList.Add("GENERATEOTHERSERVICESDOCUMENTTABLEDIAGNOSTICS", GenerateotherservicesdocumentTableDiagnostics);
            m_ExtensionRuleList.Add("GENERATEREPORTINGDELIVERABLESTABLEDIAGNOSTICS", GeneratereportingdeliverablesTableDiagnostics);
            m_ExtensionRuleList.Add("GENERATEMEETINGTIMETABLETABLEDIAGNOSTICS", GeneratemeetingtimetableTableDiagnostics);
            m_ExtensionRuleList.Add("GENERATEMANAGEMENTMEETINGTABLEDIAGNOSTICS", GeneratemanagementmeetingTableDiagnostics);
            m_ExtensionRuleList.Add("GENERATEAUDITTEAMSELECTIONTABLEDIAGNOSTICS", GenerateauditteamselectionTableDiagnostics);
            m_ExtensionRuleList.Add("GENERATEOVERALLAUDITSTRATEGYUPDATETABLEDIAGNOSTICS", GenerateoverallauditstrategyupdateTableDiagnostics);
            m_ExtensionRuleList.Add("GENERATEAUDITEVIDENCEOBTAINEDTABLEDIAGNOSTICS", GenerateAuditEvidenceObtainedTableDiagnostics);
            m_ExtensionRuleList.Add("GENERATEPERFORMINGSUBSTANTIVETABLEDIAGNOSTICS", GeneratePerformingSubstantiveTableDiagnostics);
            m_ExtensionRuleList.Add("GENERATERISKASSERTIONCONTROLSTABLEDIAGNOSTICS", GenerateRiskAssertionControlsTableDiagnostics);
            m_ExtensionRuleList.Add("GENERATEOWNERSHIPINFOTABLEDIAGNOSTICS", GenerateOwnershipInfoTableDiagnostics);
            m_ExtensionRuleList.Add("GENERATETHIRDPARTYINFOTABLEDIAGNOSTICS", GenerateThirdPartyInfoTableDiagnostics);
            m_ExtensionRuleList.Add("GENERATEBANKINGENTITIESTABLEDIAGNOSTICS", GenerateBankingEntitiesTableDiagnostics);
            m_ExtensionRuleList.Add("GENERATESERVICEANDREPORTSTABLEDIAGNOSTICS", GenerateServiceAndReportsTableDiagnostics);
            m_ExtensionRuleList.Add("GENERATEBACKGROUNDINVESTTABLEDIAGNOSTICS", GenerateBackGroundInvestTableDiagnostics);
            m_ExtensionRuleList.Add("GENERATESIGLOCATIONSTABLEDIAGNOSTICS", GenerateSigLocationsTableDiagnostics);
            m_ExtensionRuleList.Add("GENERATETHIRDPARTYINQUIRYTABLEDIAGNOSTICS", GenerateThirdPartyInquiryTableDiagnostics);
            m_ExtensionRuleList.Add("GENERATEDOCUMENTSREVIEWTABLEDIAGNOSTICS", GenerateDocumentsReviewTableDiagnostics);
            m_ExtensionRuleList.Add("GENERATECONTINUANCETHIRDPARTYINQUIRYTABLEDIAGNOSTICS", GenerateContinuanceThirdpartyInquiryTableDiagnostics);
            m_ExtensionRuleList.Add("GENERATECONTINUANCEDOCUMENTSREVIEWTABLEDIAGNOSTICS", GenerateContinuanceDocumentsReviewTableDiagnostics);
            m_ExtensionRuleList.Add("GENERATEPERTINENTINFOOFSHAREHOLDERTABLEDIAGNOSTICS", GeneratePertinentInfoofShareholderTableDiagnostics);
            m_ExtensionRuleList.Add("GENERATEPERTINENTINFOOFPERSONNELTABLEDIAGNOSTICS", GeneratePertinentInfoofPersonnelTableDiagnostics);
            m_ExtensionRuleList.Add("GENERATEPERTINENTINFOOFDIRECTORSTABLEDIAGNOSTICS", GeneratePertinentInfoofDirectorsTableDiagnostics);
            m_ExtensionRuleList.Add("GENERATEPERTINENTINFOOFMEMBERSTABLEDIAGNOSTICS", GeneratePertinentInfoofMembersTableDiagnostics);
            m_ExtensionRuleList.Add("GENERATEDESCRIBEINDUSTRYCONDITIONSCHANGEDIAGNOSTICS", GenerateDescribeIndustryConditionsChangeDiagnostics);
            m_ExtensionRuleList.Add("GENERATEDESCRIBEREGULATORYENVIRONMENTCHANGEDIAGNOSTICS", GenerateDescribeRegulatoryEnvironmentChangeDiagnostics);
            m_ExtensionRuleList.Add("GENERATEDESCRIBEEXTERNALFACTORSCHANGEDIAGNOSTICS", GenerateDescribeExternalFactorsChangeDiagnostics);
            m_ExtensionRuleList.Add("GENERATEDESCRIBEBUSINESSOPERATIONSCHANGEDIAGNOSTICS", GenerateDescribeBusinessOperationsChangeDiagnostics);
            m_ExtensionRuleList.Add("GENERATEDESCRIBEINVESTMENTSCHANGEDIAGNOSTICS", GenerateDescribeInvestmentsChangeDiagnostics);
            m_ExtensionRuleList.Add("GENERATEDESCRIBEFINANCINGCHANGEDIAGNOSTICS", GenerateDescribeFinancingChangeDiagnostics);
            m_ExtensionRuleList.Add("GENERATEDESCRIBEFINANCIALREPORTINGCHANGEDIAGNOSTICS", GenerateDescribeFinancialReportingChangeDiagnostics);
            m_ExtensionRuleList.Add("GENERATEDESCRIBEENTITYOBJECTIVESCHANGEDIAGNOSTICS", GenerateDescribeEntityObjectivesChangeDiagnostics);
            m_ExtensionRuleList.Add("GENERATEDESCRIBEMEASUREMENTANDREVIEWCHANGEDIAGNOSTICS", GenerateDescribeMeasurementandReviewChangeDiagnostics);
            m_ExtensionRuleList.Add("GENERATEDESCRIBEINCENTIVESANDPRESSURESICHANGEDIAGNOSTICS", GenerateDescribeIncentivesandPressuresIChangeDiagnostics);
            m_ExtensionRuleList.Add("GENERATEDESCRIBEOPPORTUNITIESICHANGEDIAGNOSTICS", GenerateDescribeOpportunitiesIChangeDiagnostics);
            m_ExtensionRuleList.Add("GENERATEDESCRIBEATTITUDESRATIONALIZATIONSICHANGEDIAGNOSTICS", GenerateDescribeAttitudesRationalizationsIChangeDiagnostics);
            m_ExtensionRuleList.Add("GENERATEDESCRIBEINCENTIVESANDPRESSURESIICHANGEDIAGNOSTICS", GenerateDescribeIncentivesandPressuresIIChangeDiagnostics);
            m_ExtensionRuleList.Add("GENERATEDESCRIBEOPPORTUNITIESIICHANGEDIAGNOSTICS", GenerateDescribeOpportunitiesIIChangeDiagnostics);
            m_ExtensionRuleList.Add("GENERATEDESCRIBEATTITUDESRATIONALIZATIONSIICHANGEDIAGNOSTICS", GenerateDescribeAttitudesRationalizationsIIChangeDiagnostics);
            m_ExtensionRuleList.Add("GENERATEDESCRIBEILLEGALACTSCHANGEDIAGNOSTICS", GenerateDescribeIllegalActsChangeDiagnostics);
            m_ExtensionRuleList.Add("PROGRAMSTEPSTABLEDIAGNOSTICS", ProgramStepsTableDiagnostics);
            m_ExtensionRuleList.Add("AUDITAREAOBJECTIVESUSERENTRYTABLEDIAGNOSTICS", AuditareaobjectivesUserEntryTableDiagnostics);
            // Short keys are taken as they stand. GENERATECNGEAUDDOCTABLEDIAGNOSTICS is the
            // handler name GenerateCngeAudDocTableDiagnostics in upper case.
            m_ExtensionRuleList.Add("GENERATECNGEAUDDOCTABLEDIAGNOSTICS", GenerateCngeAudDocTableDiagnostics);
            m_ExtensionRuleList.Add("GENERATESIGNIFICANTESTIMATESTABLEDIAGNOSTICS", GenerateSignificantEstimatesTableDiagnostics);

            // This key begins with GENEREATE, matching its handler
            // GenereateKBA106MissingWorkpaperDiagnostics letter for letter. A lookup that starts
            // with GENERATEKBA106 finds no entry.
            m_ExtensionRuleList.Add("GENEREATEKBA106MISSINGWORKPAPERDIAGNOSTICS", GenereateKBA106MissingWorkpaperDiagnostics);

            // The four section keys differ only in the letters I, II, III and IV after SECTION.
            // GENERATESECTIONIDSCDIAGNOSTICS and GENERATESECTIONIIDSCDIAGNOSTICS differ by one
            // character, so losing a character reaches a different handler instead of failing.
            m_ExtensionRuleList.Add("GENERATESECTIONIDSCDIAGNOSTICS", GenerateSectionIDSCDiagnostics);
            m_ExtensionRuleList.Add("GENERATESECTIONIIDSCDIAGNOSTICS", GenerateSectionIIDSCDiagnostics);
            m_ExtensionRuleList.Add("GENERATESECTIONIIIDSCDIAGNOSTICS", GenerateSectionIIIDSCDiagnostics);
            m_ExtensionRuleList.Add("GENERATESECTIONIVDSCDIAGNOSTICS", GenerateSectionIVDSCDiagnostics);

            m_ExtensionRuleList.Add("GENERATEIMPLEMENTITCONTROLSTABLEDIAGNOSTICS", GenerateImplementITcontrolsTableDiagnostics);
            m_ExtensionRuleList.Add("GENERATEDESCRIBEITAPPDIAGNOSTICS", GenerateDescribeITAppDiagnostics);
            m_ExtensionRuleList.Add("GENERATEDESCRIBEPROGANDDEVDIAGNOSTICS", GenerateDescribeProgandDevDiagnostics);
            m_ExtensionRuleList.Add("GENERATEDESCRIBECOMPUTEROPSDIAGNOSTICS", GenerateDescribeComputerOpsDiagnostics);

            m_ExtensionRuleList.Add("GENERATEAUDREPANDCLCOMMDISTABLEDIAGNOSTICS", GenerateAudrepandclcommdisTableDiagnostics);

            // These keys have no GENERATE prefix. The table requires no prefix; a lookup only
            // needs the exact string.
            m_ExtensionRuleList.Add("SUMMARYOFREVENUEPRODUCTTABLEDIAGNOSTICS", SummaryofrevenueproductTableDiagnostics);
            m_ExtensionRuleList.Add("KEYMEMBERSINTERNALAUDITTABLEDIAGNOSTICS", KeyMembersInternalAuditTableDiagnostics);
            m_ExtensionRuleList.Add("EDUCATIONALANDPROFESSIONALINTERNALAUDITTABLEDIAGNOSTICS", EducationalandProfessionalInternalAuditTableDiagnostics);
            m_ExtensionRuleList.Add("CONTROLRISKASSESSMENTTABLEDIAGNOSTICS", ControlRiskAssessmentTableDiagnostics);
            m_ExtensionRuleList.Add("RELIENCEONWORKPERFORMEDINPRIORPERIODSINTERNALAUDITTABLEDIAGNOSTICS", RelienceonworkPerformedinPriorPeriodsInternalAuditTableDiagnostics);
            m_ExtensionRuleList.Add("PERFORMTESTOFCONTROLINCURRENTYEARFORCONTROLTABLEDIAGNOSTICS", PerformTestofControlinCurrentYearforcontrolTableDiagnostics);
            m_ExtensionRuleList.Add("IDENTIFYINDIRECTCONTROLACTIVITIESTABLEDIAGNOSTICS", IdentifyIndirectcontrolactivitiesTableDiagnostics);
            m_ExtensionRuleList.Add("LOCATIONINVENTORYTABLEDIAGNOSTICS", LocationInventoryTableDiagnostics);
            m_ExtensionRuleList.Add("INVENTORYQUESTIONTABLEDIAGNOSTICS", InventoryQuestionTableDiagnostics);
            m_ExtensionRuleList.Add("UPDATEDINSUBSEQUENTYEARSTABLEDIAGNOSTICS", UpdatedInSubsequentYearsTableDiagnostics);
            m_ExtensionRuleList.Add("NAMEANDTITLETABLEDIAGNOSTICS", NameAndTitleTableDiagnostics);
            // The TABLEDIAGNOSTICS keys for resolution approval and disassociation are separate
            // from the GENERATE keys two lines below. The last of those keeps its handler's
            // letters, DIAGNOSITCS, so it must be sent in that form.
            m_ExtensionRuleList.Add("RESOLUTIONAPPROVEDBYTABLEDIAGNOSTICS", ResolutionApprovedByTableDiagnostics);
            m_ExtensionRuleList.Add("DISASSOCIATETABLEDIAGNOSTICS", DisassociateTableDiagnostics);
            m_ExtensionRuleList.Add("GENERATERESOLUTIONAPPROVEDBYDIAGNOSTICS", GenerateResolutionApprovedByDiagnostics);
            m_ExtensionRuleList.Add("GENERATEDISASSOCIATEDIAGNOSITCS", GenerateDisassociateDiagnositcs);

            // MATRISKPARTICIPANTSTABLEDIAGNOSTICS is the upper-cased name
            // MatriskParticipantsTableDiagnostics, used as it stands, like every other key.
            m_ExtensionRuleList.Add("MATRISKPARTICIPANTSTABLEDIAGNOSTICS", MatriskParticipantsTableDiagnostics);
            m_ExtensionRuleList.Add("CYCLEAFFECTEDBYSERVICEORGTABLEDIAGNOSTICS", CycleAffectedByServiceOrgTableDiagnostics);
            m_ExtensionRuleList.Add("SIGNIFICANTISSUEANDRESOLUTIONTABLEDIAGNOSTICS", SignificantIssueandResolutionTableDiagnostics);
            m_ExtensionRuleList.Add("NATUREOFNONAUDITSERVICETABLEDIAGNOSTICS", NatureOfNonauditServiceTableDiagnostics);
            // SCOPINGTABLEDIAGNOSTICS is the last key added. Once the constructor returns, the
            // table holds every key registered above, each bound to this instance.
            m_ExtensionRuleList.Add("SCOPINGTABLEDIAGNOSTICS", ScopingTableDiagnostics);
        }
    }
}
