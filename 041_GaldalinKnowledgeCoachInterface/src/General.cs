namespace Galdalin.KnowledgeCoach.Interface
{
    /// <summary>
    /// The names of the knowledge-coach ribbon images in the resource library (declared nowhere in the tree); the names
    /// are those the Excel workbook's ribbon (038) looks the same images up by.
    /// </summary>
    public static class General
    {
        public const string LargeRiskSummary = "risk_summary_32";
        public const string LargeAddRisk = "add_risk_32";
        public const string FinancialStatementLevelRisk = "financial_statement_level_risk";
        public const string SpecificRisk = "specific_risk";
        public const string MajorRisk = "major_risk";
        public const string ComplianceRisk = "compliance_risk";
        public const string EffectsOfAnswers = "Effect_of_Answers";
        public const string LargeViewUpdates = "View_updates_32";
        public const string LargeGuidance = "kc_guidance_32_enabled";
        public const string LargeArm = "ARM_32";
        public const string LargeIc = "IntelliConnect_32";
    }
}
