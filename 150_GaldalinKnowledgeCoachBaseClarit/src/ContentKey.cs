/*
 * Defines string constants grouped into classes, plus one enum, and nothing else. ContentKey holds
 * identifier strings sorted into regions. The small classes after it hold fixed display phrases:
 * further-understanding choices, risk options, finding kinds, form-and-content results, yes/no
 * answers and specialist objectivity outcomes. No class has methods or instance state, so nothing
 * here runs and no call order applies; other code reads the values by type name. C# copies const
 * values into every assembly that uses them at compile time, so an edited value reaches callers
 * only after they are rebuilt.
 */
using Galdalin.KnowledgeCoach.Interface;

namespace Galdalin.KnowledgeCoach.Base.Clarity.Extension
{
	/// <summary>
	/// Values follow no single casing scheme. Some match their names exactly, some are all lower
	/// case (AccountingIssues is "accountingissues"), and some differ only in one letter
	/// (FindingsUserEntry is "findingsUserEntry"). An ordinal comparison sees only the value, so a
	/// key must be taken from its constant, not retyped from the member name.
	/// </summary>
	public class ContentKey
	{
        #region Common Keys
        /// <summary>
        /// This is the only value in ContentKey that contains spaces. OtherRelevantAssertionKey on
        /// the next line holds the same words joined together, so the two are distinct strings and
        /// cannot stand in for each other.
        /// </summary>
        public const string OtherRelevantAssertion = "Other Relevant Assertion";
        public const string OtherRelevantAssertionKey = "OtherRelevantAssertion";
        public const string MgmtSpecialistFlow = "MgmtSpecialistFlow";
        public const string MgmtspecialistqualificationFlow = "MgmtspecialistqualificationFlow";
        public const string SigDisclosures = "SigDisclosures";
        public const string SigDisclosures403 = "SigDisclosures403";
        public const string SigFlowfindingsUserEntry = "SigFlowfindingsUserEntry";
        /// <summary>
        /// Both the name and the value are lower case. Under ordinal comparison, "specialistflow"
        /// and MgmtSpecialistFlow's "MgmtSpecialistFlow" share no match, and neither would match
        /// "SpecialistFlow".
        /// </summary>
        public const string specialistflow = "specialistflow";
        #endregion

        #region SO related keys
        public const string ServiceOrgName = "ServiceOrgName";
		public const string ServiceOrgReportType = "ServiceOrgReportType";
		public const string ServiceOrgInfoSpecific = "ServiceOrgInfoSpecific";
        #endregion

        #region Internal control deficiency related keys
        public const string InternalControlDeficiencies = "InternalControlDeficiencies";
        /// <summary>
        /// The UserEntry value is a separate string from InternalControlDeficiencies on the line
        /// above, so the two keys never compare equal.
        /// </summary>
        public const string InternalControlDeficienciesUserEntry = "InternalControlDeficienciesUserEntry";
        public const string IntCtrlFlowfindingsUserEntry = "IntCtrlFlowfindingsUserEntry";
        /// <summary>
        /// The value equals "IntCtrlFlow" followed by ImplementITcontrols' value
        /// "implementITcontrols". It is a separate literal, though, so editing that other constant
        /// leaves this one unchanged.
        /// </summary>
        public const string IntCtrlFlowimplementITcontrols = "IntCtrlFlowimplementITcontrols";
        public const string IntCtrlFlowBasicITcontrols = "IntCtrlFlowBasicITcontrols";
        public const string IntCtrlFlowimplementEntLevelctrl = "IntCtrlFlowimplementEntLevelctrl";
        public const string IntCtrlFlowControldeficienciescompensating = "IntCtrlFlowControldeficienciescompensating";
        /// <summary>
        /// Unlike the line above, this is not "IntCtrlFlow" plus RiskRelatedControls' value: that
        /// value is "RiskRelatedControls", while this suffix is all lower case.
        /// </summary>
        public const string IntCtrlFlowriskrelatedcontrols = "IntCtrlFlowriskrelatedcontrols";
        public const string IntCtrlFlowreconciliationprocessAcc = "IntCtrlFlowreconciliationprocessAcc";
        public const string IntCtrlFlowreconciliationprocessImplt = "IntCtrlFlowreconciliationprocessImplt";
        public const string IntCtrlFlowOperationsandLogical = "IntCtrlFlowOperationsandLogical";
        public const string IntCtrlFlowProgDevandChange = "IntCtrlFlowProgDevandChange";
        #endregion

        #region Significant MAtters keys
        public const string SignificantMatters = "SignificantMatters";
        public const string SignificantFindings = "SignificantFindings";
        public const string SignificantMattersUserEntry = "SignificantMattersUserEntry";
        /// <summary>
        /// The value is "SigFlow" followed by AccountingIssues' value "accountingissues".
        /// SigFlowcontrolsconclusion, SigFlowAssertionLevelRisk, SigFlowFinancialLevelRisks,
        /// SigFlowReview and SigFlowconobjidentandeffec follow the same pattern with
        /// Controlsconclusion, AssertionLevelRisk, FinancialLevelRisks, Review and
        /// ConobjIdentandEffec. Each is an independent literal that must be kept in step by hand.
        /// </summary>
        public const string SigFlowaccountingissues = "SigFlowaccountingissues";
        public const string SigFlowSpecialistsObjectivityList = "SigFlowSpecialistsObjectivityList";
        public const string SigFlowAppropriateFindings = "SigFlowAppropriateFindings";
        /// <summary>
        /// Its value is exactly "SigFlow" + "InternalControlDeficienciesUserEntry", the value of
        /// InternalControlDeficienciesUserEntry above.
        /// </summary>
        public const string SigFlowInternalControlDeficienciesUserEntry = "SigFlowInternalControlDeficienciesUserEntry";
        public const string SigFlowcontrolsconclusion = "SigFlowcontrolsconclusion";
        public const string SigFlowAssertionLevelRisk = "SigFlowAssertionLevelRisk";
        public const string SigFlowFinancialLevelRisks = "SigFlowFinancialLevelRisks";
        public const string SigFlowReview = "SigFlowReview";
        public const string SigFlowconobjidentandeffec = "SigFlowconobjidentandeffec";
        #endregion

        #region SEP related keys
        public const string SignificantEstimates = "SignificantEstimates";
        #endregion

        #region Acc & Review KEys
        public const string Review = "Review";
        /// <summary>
        /// "Review" and "Analysis" are plain words that also end longer keys such as
        /// "SigFlowReview". An ordinal equality test still separates them, but a suffix or contains
        /// test would match both.
        /// </summary>
        public const string Analysis = "Analysis";
        #endregion

        #region BcT related keys
        public const string ReconciliationProcess = "ReconciliationProcess";
        public const string RiskRelatedControls = "RiskRelatedControls";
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
		public const string AssertionLevelRisk = "AssertionLevelRisk";
		public const string RelevantAssertion = "RelevantAssertion";
		public const string AuditareaRelevantAssertions = "AuditareaRelevantAssertions";
        public const string InfoPerformSubsAnalyticalProc = "InfoPerformSubsAnalyticalProc";
        public const string ProgramSteps = "ProgramSteps";
        public const string Scoping = "Scoping";
		public const string FindingsFlow = "FindingsFlow";
		/// <summary>
		/// The value starts with a lower-case "f", while FindingsFlow on the line above starts with
		/// an upper-case "F".
		/// </summary>
		public const string FindingsUserEntry = "findingsUserEntry";
		public const string FinancialLevelRisks = "FinancialLevelRisks";
		public const string SpecialistQualificationFlow = "specialistqualificationFlow";
		public const string OtherInformation = "OtherInformation";
		public const string AuditAreaSpecific = "AuditAreaSpecific";
		public const string OverAllTailoringQuestions = "OverAllTailoringQuestions";
		public const string CycleAffectedByServiceOrg = "CycleAffectedByServiceOrg";
        /// <summary>
        /// The value begins in lower case despite the name. otherauditorsinformationUserEntry
        /// further down shares the same lower-case stem.
        /// </summary>
        public const string OtherAuditorsInformationFlow = "otherauditorsinformationFlow";

        #endregion

        #region Service Org related Keys
        public const string AuditorQualification = "AuditorQualification";
		public const string ProductServiceLine = "productserviceline";
		public const string ProductServiceLineConclusion = "productservicelineconclusion";
		public const string LocationInventory = "LocationInventory";
		public const string UpdatedInSubsequentYears = "UpdatedInSubsequentYears";
		public const string NameAndTitle = "NameAndTitle";
        #endregion

        #region Specialist keys
        /// <summary>
        /// Every value in this region is lower case except ResolutionApprovedBy, Disassociate and
        /// ChangesinAuditDocumentation, which keep their names' casing.
        /// </summary>
        public const string AccountingIssues = "accountingissues";
		public const string LiteraturesDiscussed = "literaturesdiscussed";
		public const string FinalResolutions = "finalresolutions";
		public const string ResolutionApprovedBy = "ResolutionApprovedBy";
		public const string Disassociate = "Disassociate";
		public const string ChangesinAuditDocumentation = "ChangesinAuditDocumentation";
        #endregion

        #region Audit Area Keys
        public const string AuditAreas = "AuditAreas";
		public const string KeyMembersInternalAudit = "keymembersinternalaudit";
		public const string IAFRelevancySelection = "IAFRelevancySelection";
		public const string IAEfficiencySelection = "IAEfficiencySelection";
		/// <summary>
		/// educationalandprofessionalinternalaudit in the Audit Significant Changes region holds
		/// this same string. Because the two constants are equal, they cannot both appear as case
		/// labels in one switch statement.
		/// </summary>
		public const string EducationalandProfessionalInternalAudit = "educationalandprofessionalinternalaudit";
		public const string RelianceofIAselection = "RelianceofIAselection";
		public const string IAAccessObjSigChange = "IAAccessObjSigChange";
		public const string IAObjectivityRelianceSelection = "IAObjectivityRelianceSelection";
		public const string BasicITcontrolsFlow = "BasicITcontrolsFlow";
		public const string FinancialStatementAreas = "FinancialStatementAreas";
		public const string ControlRiskAssessment = "controlriskassessment";
        #endregion

        #region BcT keys
        /// <summary>
        /// Only the first letter of the value is upper case, so it differs from the name's
        /// "Performed", "Prior" and "Periods" under ordinal comparison.
        /// </summary>
        public const string RelienceonworkPerformedinPriorPeriods = "Relienceonworkperformedinpriorperiods";
		public const string PerformTestofControlinCurrentYearforcontrol = "Performtestofcontrolincurrentyearforcontrol";
		public const string IdentifyIndirectcontrolactivities = "IdentifyIndirectcontrolactivities";
		public const string TestControlAuditAreas = "TestControlAuditAreas";
		public const string RiskAssertionControls = "riskassertioncontrols";
		public const string PerformingSubstantive = "performingsubstantive";
		public const string OwnershipInfo = "OwnershipInfo";
		public const string ThirdPartyInfo = "thirdpartyInfo";
		public const string BankingEntities = "bankingentities";
        public const string ServiceandReports= "serviceandreports";
        #endregion

        #region Related to IT Control
        public const string ITAppForm = "ITAppForm";
		public const string ProgDevandChange = "ProgDevandChange";
		public const string ImplementITcontrols = "implementITcontrols";
		public const string PertinentInfoofShareholder = "PertinentInfoofShareholder";
		public const string PertinentInfoofPersonnel = "PertinentInfoofPersonnel";
		public const string PertinentInfoofDirectors = "PertinentInfoofDirectors";
		public const string PertinentInfoofMembers = "PertinentInfoofMembers";
		public const string ConobjIdentandEffec = "conobjidentandeffec";
		public const string MatRiskParticipants = "matriskparticipants";
		public const string UpdatedParagraphs = "UpdatedParagraphs";
		public const string header = "header";
		public const string AuditareaobjectivesUserEntry = "AuditareaobjectivesUserEntry";
		/// <summary>
		/// The value spells "Overall" with a lower-case "a", unlike the name.
		/// OverAllTailoringQuestions and OverAlltransactionCycles keep their names' casing.
		/// </summary>
		public const string OverAllAuditAreas = "OverallAuditAreas";
		public const string BackGroundInvest = "backgroundinvest";
		public const string SigLocations = "sigLocations";
		public const string ThirdPartyInquiry = "thirdpartyinquiry";
		public const string DocumentsReview = "documentsreview";
		public const string RiskRelatedSpecificrisks = "RiskRelatedSpecificrisks";
		public const string Audrepandclcommdis = "audrepandclcommdis";
		public const string SummaryOfRevenueProduct = "summaryofrevenueproduct";
		public const string SignificantIssueandResolution = "significantIssueandResolution";
		public const string NatureOfNonauditService = "NatureOfNonauditService";
		public const string Controlsconclusion = "controlsconclusion";
        /// <summary>
        /// This is a separate key from FinancialLevelRisks ("FinancialLevelRisks"). A test for the
        /// shorter value with EndsWith or Contains would also match this one.
        /// </summary>
        public const string AuditFinancialLevelRisks = "AuditFinancialLevelRisks";
        public const string InventoryQuestion = "InventoryQuestion";
        #endregion

        #region Audit Significant Changes
        /// <summary>
        /// From ContEnvSigchange on, this region ends in "Sigchange" with a lower-case "c"; the
        /// earlier entries use "SigChange". An ordinal match must use the exact suffix of each
        /// constant.
        /// </summary>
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
        /// Same string as EducationalandProfessionalInternalAudit in the Audit Area region, under a
        /// second, all-lower-case name.
        /// </summary>
        public const string educationalandprofessionalinternalaudit = "educationalandprofessionalinternalaudit";
        #endregion

        #region Control Testing
        /// <summary>
        /// Question and answer use two separate keys that share the "ConTestingEffControl" stem.
        /// </summary>
        public const string ConTestingEffControlQuestion = "ConTestingEffControlQuestion";
        public const string ConTestingEffControlAnswer = "ConTestingEffControlAnswer";
        public const string otherauditorsinformationUserEntry = "otherauditorsinformationUserEntry";
        public const string RiskRelatedControlsUserEntry = "RiskRelatedControlsUserEntry";
        public const string OthMatUserEntry = "OthMatUserEntry";
        #endregion

        public const string SpecialistAreaOfExpertise = "SpecialistAreaOfExpertise";

        #region BcT
        public const string TailoringQuestions = "TailoringQuestions";
        /// <summary>
        /// NumberofDeviations and SizeofSample are key strings like the rest, not numbers.
        /// </summary>
        public const string NumberofDeviations = "NumberofDeviations";
        public const string SizeofSample = "SizeofSample";
        public const string TechniqueSelection = "TechniqueSelection";
        public const string OverAlltransactionCycles = "OverAlltransactionCycles";
        public const string EvaluateSubProcesses = "EvaluateSubProcesses";
        #endregion

        /// <summary>
        /// The value is "Flow" followed by TailoringQuestions' value. Like the other prefixed keys,
        /// it is a separate literal.
        /// </summary>
        public const string FlowTailoringQuestions = "FlowTailoringQuestions";

        #region Document Memo
        public const string IRDocumentMemo = "IRDocumentMemo";
        #endregion

    }

    /// <summary>
    /// Each value is a full display phrase, including spaces and parentheses. A match needs the
    /// whole phrase character for character, and None is the literal word "None", not null or an
    /// empty string.
    /// </summary>
    public class FurtherUnderstanding
    {
        public const string None = "None";
        public const string UnderstandRisk = "Understand Controls Directly Related to the Risk";
        public const string UnderstandProcess = "Understand Process and Related Controls (Initiation through Reporting)";
        public const string UnderstandReconcillation = "Understand Reconciliation Process and Controls Only";
    }

    /// <summary>
    /// Member names repeat names in ContentKey with different values: RiskOption.AssertionLevelRisk
    /// is "Assertion Level Risk", but ContentKey.AssertionLevelRisk is "AssertionLevelRisk".
    /// References need the class qualifier to pick the right one.
    /// </summary>
    public class RiskOption
    {
        /// <summary>
        /// "Financial Statement Risk" is not the same string as FindingType.FinancialRisk,
        /// "Financial Statement Level Risk", so the two lists cannot be compared with each other
        /// directly.
        /// </summary>
        public const string FinancialLevelRisk = "Financial Statement Risk";
        public const string AssertionLevelRisk = "Assertion Level Risk";
    }

	public class FindingType
	{
		public const string NoFinding = "No findings for this area";
		public const string FinancialRisk = "Financial Statement Level Risk";
		public const string SpecificRisk = "Specific Risk";
		/// <summary>
		/// The stored phrase is "Substantive Matter", whatever the member name suggests, and
		/// comparisons see only that phrase.
		/// </summary>
		public const string SignificantMatter = "Substantive Matter";
		public const string ControlDeficiency = "Control Deficiency";
		public const string OtherMatter = "Other Matter";
	}

	public class FormAndContentType
	{
		public const string FormContentAppropriate = "Form and content is appropriate";
		/// <summary>
		/// Besides the word "NOT", this phrase capitalises "Content" and "Appropriate". A
		/// case-sensitive match against the first option's wording with only "NOT" added would
		/// fail.
		/// </summary>
		public const string FormContentNotAppropriate = "Form and Content is NOT Appropriate";
    }

    public class AnswerType
    {
        /// <summary>
        /// Only the exact casing "Yes" and "No" matches under ordinal comparison; "yes" or "YES"
        /// would not.
        /// </summary>
        public const string Yes = "Yes";
        public const string No = "No";
    }

    public class SpecialistsObjectivity
    {
        public const string SpecialistObjective = "Specialist is Objective";
        /// <summary>
        /// This value and NotSpecialist contain a comma with no space after it. Splitting a list of
        /// these phrases on commas would cut each into two pieces that match no constant.
        /// </summary>
        public const string SpecialistAddlWord = "Specialist is NOT Objective,Addtl Procedures will be Performed to use Specialist's Work";
        public const string NotSpecialist = "Specialist is NOT Objective,We will NOT Use Work of THIS Specialist";
    }


    /// <summary>
    /// Every member has an explicit number, so reordering the declarations leaves their values
    /// unchanged. The numbers are not consecutive, though: 2, 5 to 9 and 11 are unused, and casting
    /// such an int gives a value with no name, for which Enum.IsDefined returns false.
    /// </summary>
    public enum TitleDataBindingType
    {
        /// <summary>
        /// Zero is the default for an unset field of this type, so a default value reads as
        /// SingleInstanceAuto.
        /// </summary>
        SingleInstanceAuto = 0,
        AuditArea = 1,
        /// <summary>
        /// The declaration order is not the numeric order. Enum.GetValues sorts by value, giving
        /// SingleInstanceAuto, AuditArea, ServiceOrganization, MutipleInstanceAuto, OtherAuditors,
        /// MSExpert, TransactionCycle, AuditorSpecialist, NonRepeatingInstance (0, 1, 3, 4, 10, 12,
        /// 13, 14, 15).
        /// </summary>
        AuditorSpecialist = 14,
        ServiceOrganization = 3,
        MutipleInstanceAuto = 4,
        OtherAuditors = 10,
        MSExpert = 12,
        TransactionCycle = 13,
        /// <summary>
        /// A member added without a number takes the value of the member before it plus one. Placed
        /// here it would get 16, but placed after AuditArea it would get 2.
        /// </summary>
        NonRepeatingInstance = 15
    }

}
