/*
 * Defines string constants: container keys, message box text, content keys and display text for
 * option lists. The diagnostics in BaseExtension pass ContentKey values to
 * BinderDataStore.GetCollection, GetContent and FormTableDiagnostics, and assign
 * ContentKey.Scoping as a diagnostic ID, so these strings act as lookup keys rather than labels.
 * Every member is public const, so C# copies each value into the compiled code of any assembly
 * that reads it. After changing a value, rebuild every dependent assembly, or it keeps the old
 * text.
 */
using System;

namespace Galdalin.KnowledgeCoach.Base.Extension
{
    /// <summary>
    /// These are plain strings, not enum members, so the compiler cannot check a hand-written
    /// literal elsewhere against this list. For example, FormTableDiagnostics is called with the
    /// literals "COMMON" and "Serviceorganization" rather than with these constants.
    /// </summary>
    public class CommercialIIIContainerKey
    {
        public const string ServiceOrganization = "SERVICEORGANIZATION";
        public const string Specialist = "SPECIALIST";
        /// <summary>
        /// This is the only mixed-case value here. It equals the literal "COMMON" used in the
        /// form-level diagnostics only under a case-insensitive comparison, because .NET string
        /// equality is ordinal and case-sensitive by default.
        /// </summary>
        public const string Common = "Common";
        public const string OtherAuditors = "OTHERAUDITORS";
        public const string Affiliate = "AFFILIATE";
    }
    /// <summary>
    /// Message Constants used on MessageBox
    /// </summary>
    public class MessageConstants
    {
        public const string Cap_NoStepsLinked = "No steps have been linked";

        public const string Msg_Caption_Text = "Knowledge Coach";

        /// <summary>
        /// This is worded as a yes/no question. It warns that changing the finding type permanently
        /// deletes the risk, so it fits a confirmation box rather than a plain notice.
        /// </summary>
        public const string Msg_DeleteFinding = "Changing the type of finding will delete the risk. Are you sure you want to permanently delete this risk?";
        /// <summary>
        /// This is also a yes/no confirmation. Answering it covers both deleting the risk and
        /// removing its links to every program step it is attached to.
        /// </summary>
        public const string Msg_Risk_Delete_Ps_Link = "This risk is currently linked to one or more program steps. Are you sure you want to delete this risk and remove the link to all applicable program steps?";

    }
    /// <summary>
    /// ContentKey help us to insert key for the custom diagnostics.
    /// </summary>
    public class ContentKey
    {
        // AID 402
        public const string OtherRelevantAssertion = "Other Relevant Assertion";
        /// <summary>
        /// This differs from OtherRelevantAssertion above only by the spaces. The two strings are
        /// not equal, so a lookup must use whichever form the content was stored under.
        /// </summary>
        public const string OtherRelevantAssertionKey = "OtherRelevantAssertion";
        public const string SigFlowfindingsUserEntry = "SigFlowfindingsUserEntry";
        public const string specialistflow = "specialistflow";
        public const string SpecialistAreaOfExpertise = "SpecialistAreaOfExpertise";
        public const string SpecialistFirmName = "SpecialistFirmName";
        public const string SpecialistKnowledge = "SpecialistKnowledge";
        public const string SpecialistDisclosuresAffected = "SpecialistDisclosuresAffected";
        public const string ServiceOrgName = "ServiceOrgName";
        public const string ServiceOrgReportType = "ServiceOrgReportType";
        public const string ServiceOrgInfoSpecific = "ServiceOrgInfoSpecific";
        public const string SpecialistSpecific = "SpecialistSpecific";
        public const string InternalControlDeficiencies = "InternalControlDeficiencies";
        public const string InternalControlDeficienciesUserEntry = "InternalControlDeficienciesUserEntry";
        public const string IntCtrlFlowfindingsUserEntry = "IntCtrlFlowfindingsUserEntry";
        // AID 401
        public const string IntCtrlFlowimplementITcontrols = "IntCtrlFlowimplementITcontrols";
        public const string IntCtrlFlowBasicITcontrols = "IntCtrlFlowBasicITcontrols";
        public const string IntCtrlFlowimplementEntLevelctrl = "IntCtrlFlowimplementEntLevelctrl";
        // AID 403
        public const string IntCtrlFlowControldeficienciescompensating = "IntCtrlFlowControldeficienciescompensating";
        public const string IntCtrlFlowriskrelatedcontrols = "IntCtrlFlowriskrelatedcontrols";
        public const string IntCtrlFlowreconciliationprocessAcc = "IntCtrlFlowreconciliationprocessAcc";
        public const string IntCtrlFlowreconciliationprocessImplt = "IntCtrlFlowreconciliationprocessImplt";
        public const string IntCtrlFlowOperationsandLogical = "IntCtrlFlowOperationsandLogical";
        public const string IntCtrlFlowProgDevandChange = "IntCtrlFlowProgDevandChange";
        public const string SignificantMatters = "SignificantMatters";
        public const string SignificantFindings = "SignificantFindings";
        public const string OthMatFlowothermatterConclusion = "OthMatFlowothermatterConclusion";
        public const string OthMatUserEntry = "OthMatUserEntry";
        public const string SignificantMattersUserEntry = "SignificantMattersUserEntry";
        // AID 404
        public const string SigFlowaccountingissues = "SigFlowaccountingissues";
        public const string SigFlowSpecialistsObjectivityList = "SigFlowSpecialistsObjectivityList";
        public const string SigFlowAppropriateFindings = "SigFlowAppropriateFindings";
        public const string SigFlowInternalControlDeficienciesUserEntry = "SigFlowInternalControlDeficienciesUserEntry";
        // AID 405
        public const string SigFlowcontrolsconclusion = "SigFlowcontrolsconclusion";
        public const string SigFlowAssertionLevelRisk = "SigFlowAssertionLevelRisk";
        public const string SigFlowFinancialLevelRisks = "SigFlowFinancialLevelRisks";
        public const string SigFlowReview = "SigFlowReview";
        public const string SigFlowconobjidentandeffec = "SigFlowconobjidentandeffec";
        public const string SignificantEstimates = "SignificantEstimates";
        public const string Review = "Review";
        public const string Analysis = "Analysis";
        public const string Mapping = "Mapping";
        public const string ReconciliationProcess = "ReconciliationProcess";
        public const string RiskRelatedControls = "RiskRelatedControls";
        public const string RiskRelatedControlsUserEntry = "RiskRelatedControlsUserEntry";
        public const string AuditCoverage = "AuditCoverage";
        public const string RelianceOnOthers = "RelianceOnOthers";
        public const string AuditDepartmentWork = "AuditDepartmentWork";
        public const string SubsidiariesDocument = "SubsidiariesDocument";
        public const string DivisionsDocument = "DivisionsDocument";
        public const string DocumentSpecialistUse = "DocumentSpecialistUse";
        public const string OtherInfoUse = "OtherInfoUse";
        public const string AuditEvidenceObtained = "AuditEvidenceObtained";
        public const string ElectronicFormatClientInformation = "ElectronicFormatClientInformation";
        public const string InterimFinancialInformation = "InterimFinancialInformation";
        public const string OtherServicesDocument = "OtherServicesDocument";
        public const string ReportingDeliverables = "ReportingDeliverables";
        public const string ManagementMeeting = "ManagementMeeting";
        public const string MeetingTimeTable = "MeetingTimeTable";
        public const string AuditingTechniques = "AuditingTechniques";
        public const string PriorYearSignificantChange = "PriorYearSignificantChange";
        public const string AuditTeamSelection = "AuditTeamSelection";
        public const string OverallAuditStrategyUpdate = "OverallAuditStrategyUpdate";
        /// <summary>
        /// ScopingTableDiagnostics reads this content from the program step container of each
        /// scoping row that has neither SigFraudRisk nor substantivetesting marked "X". The first
        /// non-empty collection it finds stops the loop and raises the scoping diagnostic.
        /// </summary>
        public const string AssertionLevelRisk = "AssertionLevelRisk";
        public const string RelevantAssertion = "RelevantAssertion";
        public const string AuditareaRelevantAssertions = "AuditareaRelevantAssertions";
        public const string InfoPerformSubsAnalyticalProc = "InfoPerformSubsAnalyticalProc";
        public const string ProgramSteps = "ProgramSteps";
        /// <summary>
        /// ScopingTableDiagnostics uses this value twice: as the key of the scoping content read
        /// from the workpaper's volatile container, and as the ID of the DiagnosticData it adds.
        /// Changing it changes both the lookup and the ID.
        /// </summary>
        public const string Scoping = "Scoping";
        public const string FindingsFlow = "FindingsFlow";
        /// <summary>
        /// The values in this class do not follow one casing rule: here the identifier starts upper
        /// case and the value lower case. Copy any key text exactly as stored, since ordinal
        /// comparison treats "findingsUserEntry" and "FindingsUserEntry" as different.
        /// </summary>
        public const string FindingsUserEntry = "findingsUserEntry";
        public const string FinancialLevelRisks = "FinancialLevelRisks";
        public const string SpecialistInfo = "SpecialistInfo";
        public const string SpecialistQualificationFlow = "specialistqualificationFlow";
        public const string OtherInformation = "OtherInformation";
        public const string AuditAreaSpecific = "AuditAreaSpecific";
        public const string OverAllTailoringQuestions = "OverAllTailoringQuestions";
        /// <summary>
        /// CycleAffectedByServiceOrgTableDiagnostics passes this key with the table name
        /// "Serviceorganization". It is the only one of the four table-diagnostic wrappers that
        /// does not pass "COMMON".
        /// </summary>
        public const string CycleAffectedByServiceOrg = "CycleAffectedByServiceOrg";
        public const string OtherAuditorsInformationFlow = "otherauditorsinformationFlow";
        public const string AuditorQualification = "AuditorQualification";
        public const string ProductServiceLine = "productserviceline";
        public const string ProductServiceLineConclusion = "productservicelineconclusion";
        public const string LocationInventory = "LocationInventory";
        public const string UpdatedInSubsequentYears = "UpdatedInSubsequentYears";

        /// <summary>
        /// GenerateFormLevelDiagnosticsAID901 loads this collection from PRIMARYMAJORCONTAINERLIST
        /// and treats the table as filled when any row has a non-empty text1 cell. Only then does
        /// it run FormTableDiagnostics, after clearing any unanswered-question diagnostics.
        /// </summary>
        public const string NameAndTitle = "NameAndTitle";
      
        public const string AccountingIssues = "accountingissues";
        public const string LiteraturesDiscussed = "literaturesdiscussed";
        public const string FinalResolutions = "finalresolutions";
        public const string ResolutionApprovedBy = "ResolutionApprovedBy";
        public const string Disassociate = "Disassociate";
        public const string ChangesinAuditDocumentation = "ChangesinAuditDocumentation";
        public const string AuditAreas = "AuditAreas";
        public const string KeyMembersInternalAudit = "keymembersinternalaudit";
        public const string IAFRelevancySelection = "IAFRelevancySelection";
        public const string IAEfficiencySelection = "IAEfficiencySelection";
        /// <summary>
        /// This has the same value as educationalandprofessionalinternalaudit further down. C#
        /// accepts both names because identifiers are case-sensitive, and either name yields the
        /// identical string.
        /// </summary>
        public const string EducationalandProfessionalInternalAudit = "educationalandprofessionalinternalaudit";
        public const string RelianceofIAselection = "RelianceofIAselection";
        public const string IAAccessObjSigChange = "IAAccessObjSigChange";
        public const string IAObjectivityRelianceSelection = "IAObjectivityRelianceSelection";
        public const string BasicITcontrolsFlow = "BasicITcontrolsFlow";
        public const string otherofficeinformationFlow = "otherofficeinformationFlow";
        public const string affiliateauditorqualification = "affiliateauditorqualification";
        public const string FinancialStatementAreas = "FinancialStatementAreas";
        public const string ControlRiskAssessment = "controlriskassessment";
        public const string RelienceonworkPerformedinPriorPeriods = "Relienceonworkperformedinpriorperiods";
        public const string PerformTestofControlinCurrentYearforcontrol = "Performtestofcontrolincurrentyearforcontrol";
        public const string IdentifyIndirectcontrolactivities = "IdentifyIndirectcontrolactivities";
        public const string TestControlAuditAreas = "TestControlAuditAreas";
        public const string RiskAssertionControls = "riskassertioncontrols";
        public const string PerformingSubstantive = "performingsubstantive";
        public const string OwnershipInfo = "OwnershipInfo";
        public const string ThirdPartyInfo = "thirdpartyInfo";
        public const string BankingEntities = "bankingentities";
        public const string ServiceandReports = "serviceandreports";
        public const string ITAppForm = "ITAppForm";
        public const string ProgDevandChange = "ProgDevandChange";
        public const string ImplementITcontrols = "implementITcontrols";
        public const string PertinentInfoofShareholder = "PertinentInfoofShareholder";
        public const string PertinentInfoofPersonnel = "PertinentInfoofPersonnel";
        public const string PertinentInfoofDirectors = "PertinentInfoofDirectors";
        public const string PertinentInfoofMembers = "PertinentInfoofMembers";
        public const string ConobjIdentandEffec = "conobjidentandeffec";
        /// <summary>
        /// MatriskParticipantsTableDiagnostics passes this all-lowercase key to
        /// FormTableDiagnostics with the "COMMON" table name, so the stored content key must match
        /// this casing.
        /// </summary>
        public const string MatRiskParticipants = "matriskparticipants";
        public const string UpdatedParagraphs = "UpdatedParagraphs";
        public const string OtherAuditorsSpecific = "OtherAuditorsSpecific";
        public const string AffiliateSpecific = "AffiliateSpecific";
        public const string InherentRiskAssessment = "InherentRiskAssessment";
        public const string header = "header";
        public const string AuditareaobjectivesUserEntry = "AuditareaobjectivesUserEntry";
        public const string OverAllAuditAreas = "OverallAuditAreas";

        public const string BackGroundInvest = "backgroundinvest";
        public const string SigLocations = "sigLocations";
        public const string ThirdPartyInquiry = "thirdpartyinquiry";
        public const string DocumentsReview = "documentsreview";
        public const string ContinuanceThirdpartyInquiry = "continuancethirdpartyinquiry";
        public const string ContinuanceDocumentsReview = "continuancedocumentsreview";
        public const string RiskRelatedSpecificrisks = "RiskRelatedSpecificrisks";
        public const string Audrepandclcommdis = "audrepandclcommdis";
        public const string SummaryOfRevenueProduct = "summaryofrevenueproduct";
        /// <summary>
        /// The value starts with a lowercase letter while the identifier does not.
        /// SignificantIssueandResolutionTableDiagnostics passes the value exactly as written to
        /// FormTableDiagnostics.
        /// </summary>
        public const string SignificantIssueandResolution = "significantIssueandResolution";
        /// <summary>
        /// NatureOfNonauditServiceTableDiagnostics passes this key to FormTableDiagnostics under
        /// the "COMMON" table name.
        /// </summary>
        public const string NatureOfNonauditService = "NatureOfNonauditService";
        public const string Controlsconclusion = "controlsconclusion";
        public const string AuditFinancialLevelRisks = "AuditFinancialLevelRisks";

        public const string InventoryQuestion = "InventoryQuestion";
        public const string IndustryConditionSigChange = "IndustryConditionSigChange";
        public const string RegulatoryEnvSigChange = "RegulatoryEnvSigChange";
        public const string ExternalFactorsSigChange = "ExternalFactorsSigChange";
        public const string BusinessOperationSigChange = "BusinessOperationSigChange";
        public const string InvestmentSigChange = "InvestmentSigChange";
        public const string FinancingSigChange = "FinancingSigChange";
        public const string FinancialReportsSigChange = "FinancialReportsSigChange";
        public const string EntitiesObjectivesSigChange = "EntitiesObjectivesSigChange";
        public const string MeasurementandReviewSigChange = "MeasurementandReviewSigChange";
        public const string IncentivesandPressureSigChange = "IncentivesandPressureSigChange";
        public const string OppurtunitiesSigChange = "OppurtunitiesSigChange";
        public const string AttitudesRationalizationsSigChange = "AttitudesRationalizationsSigChange";
        public const string FRFIncentivesSigChange = "FRFIncentivesSigChange";
        public const string FRFOppurtunitiesSigChange = "FRFOppurtunitiesSigChange";
        public const string FRFAttitudesSigChange = "FRFAttitudesSigChange";
        public const string IllegalActsSigChange = "IllegalActsSigChange";
        public const string ContEnvSigchange = "ContEnvSigchange";
        public const string riskAssessSigchange = "riskAssessSigchange";
        public const string InfoandCommSigchange = "InfoandCommSigchange";
        public const string montCtrlSigchange = "montCtrlSigchange";
        public const string generalSigchange = "generalSigchange";
        public const string ProgDevSigchange = "ProgDevSigchange";
        public const string operationsSigchange = "operationsSigchange";
        /// <summary>
        /// This duplicates the value of EducationalandProfessionalInternalAudit. Changing one of
        /// the two without the other makes them refer to different keys.
        /// </summary>
        public const string educationalandprofessionalinternalaudit = "educationalandprofessionalinternalaudit";

        public const string ConTestingEffControlQuestion = "ConTestingEffControlQuestion";
        public const string ConTestingEffControlAnswer = "ConTestingEffControlAnswer";

        public const string otherofficeinformationUserEntry = "otherofficeinformationUserEntry";
        public const string otherauditorsinformationUserEntry = "otherauditorsinformationUserEntry";

        public const string journaltailoringquestions = "journaltailoringquestions";
        public const string TailoringQuestions = "TailoringQuestions";
        public const string journaloperatingeffectivenessquestion = "journaloperatingeffectivenessquestion";
        public const string journaloperatingeffectivenessanswer = "journaloperatingeffectivenessanswer";
        public const string journalSubstantiveprocedure = "journalSubstantiveprocedure";
    }

    /// <summary>
    /// Further Understanding Options for risk
    /// </summary>
    public class FurtherUnderstanding
    {
        /// <summary>
        /// None is the plain option. The other three values are full sentences, so changing their
        /// wording changes what is shown and anything matched against that exact text.
        /// </summary>
        public const string None = "None";
        public const string UnderstandRisk = "Understand Controls Directly Related to the Risk";
        public const string UnderstandProcess = "Understand Process and Related Controls (Initiation through Reporting)";
        public const string UnderstandReconcillation = "Understand Reconciliation Process and Controls Only";
    }
    /// <summary>
    /// Options to be provided as list with FinancialLevelRisk and AssertionLevelRisk
    /// </summary>
    public class RiskOption
    {
        /// <summary>
        /// These are shorter than the similar entries in FindingType: "Financial Statement Risk"
        /// here versus "Financial Statement Level Risk" there. The two sets of strings are not
        /// interchangeable in comparisons.
        /// </summary>
        public const string FinancialLevelRisk = "Financial Statement Risk";
        public const string AssertionLevelRisk = "Assertion Level Risk";
    }
    /// <summary>
    /// Option to be provided under diagnostic choice
    /// </summary>
    public class FindingType
    {
        /// <summary>
        /// FindingType lists the choices for a finding. Its FinancialRisk text differs from
        /// RiskOption.FinancialLevelRisk, so a value taken from one list will not equal the
        /// matching entry of the other.
        /// </summary>
        public const string NoFinding = "No findings for this area";
        public const string FinancialRisk = "Financial Statement Level Risk";
        public const string SpecificRisk = "Specific Risk";
        public const string SignificantMatter = "Significant Matter";
        public const string ControlDeficiency = "Control Deficiency";
        public const string OtherMatter = "Other Matter";
    }
    /// <summary>
    /// Form and Content Type options
    /// </summary>
    public class FormAndContentType
    {
        public const string FormContentAppropriate = "Form and content is appropriate";
        /// <summary>
        /// This is not the appropriate text with "NOT" inserted: "Content" is also capitalised
        /// here, so code must use the constant rather than build the string from
        /// FormContentAppropriate.
        /// </summary>
        public const string FormContentNotAppropriate = "Form and Content is NOT Appropriate";
    }
    /// <summary>
    /// Supervisory Statement have options with Yes/No to resolve
    /// </summary>
    public class AnswerType
    {
        /// <summary>
        /// These are matched by exact text. With default ordinal equality, "YES" or "yes" would not
        /// equal these values.
        /// </summary>
        public const string Yes = "Yes";
        public const string No = "No";
    }
    /// <summary>
    /// Specialist Objectivity have options with Objective/ Not Objective to resolve
    /// </summary>
    public class SpecialistsObjectivity
    {
        public const string SpecialistObjective = "Specialist is Objective";
        /// <summary>
        /// Both NOT-objective options start with the same "Specialist is NOT Objective," prefix. A
        /// prefix or StartsWith check cannot tell them apart; only a full-string comparison
        /// distinguishes them.
        /// </summary>
        public const string SpecialistAddlWord = "Specialist is NOT Objective,Addtl Procedures will be Performed to use Specialist's Work";
        public const string NotSpecialist = "Specialist is NOT Objective,We will NOT Use Work of THIS Specialist";
    }
}
