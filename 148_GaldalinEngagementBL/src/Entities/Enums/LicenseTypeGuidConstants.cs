/*
 * Holds the fixed license identifiers the engagement business layer checks against, each wrapped
 * in a LicenseGuid and shared through public static fields. The fields fall into two groups: four
 * general product licenses first, and a region of knowledge-based content licenses after them.
 */
using Galdalin.CommonLibrary;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Entities.Enums
{
    /// <summary>
    /// Only static fields live here. Each initializer runs once when the type is first used, so
    /// every caller that reads a given name gets the same LicenseGuid instance rather than a fresh
    /// one.
    /// </summary>
    public class LicenseTypeGuidConstants
    {
        /// <summary>
        /// Each value is a fixed literal. Editing one changes which stored or granted license the
        /// name matches, so it has to stay equal to the identifier used wherever licenses are
        /// issued.
        /// </summary>
        public static LicenseGuid TrialBalance = new LicenseGuid("420a9901-7939-11d4-bd34-0050dab66630");
        public static LicenseGuid WorkpaperManagement = new LicenseGuid("420a9900-7939-11d4-bd34-0050dab66630");
        public static LicenseGuid KnowledgeCoach = new LicenseGuid("450a0000-7939-11d4-bd34-0050dab66630");
        /// <summary>
        /// This literal is written in upper case while its neighbours are lower case. Whether the
        /// two forms match as equal depends on how LicenseGuid parses and compares its text.
        /// </summary>
        public static LicenseGuid LimitedLicense = new LicenseGuid("420A9990-7939-11D4-BD34-0050DAB66630");

        #region KCC license guids

        /// <summary>
        /// From here to the end of the region, each field names one knowledge-based content title.
        /// All of them are built the same way as the general licenses above.
        /// </summary>
        public static LicenseGuid KnowledgeBasedAuditsOfCommercialEntities = new LicenseGuid("440a0001-7939-11d4-bd34-0050dab66630");
        public static LicenseGuid KnowledgeBasedAuditsOfDealerships = new LicenseGuid("440a0019-7939-11d4-bd34-0050dab66630");
        public static LicenseGuid KnowledgeBasedAuditsOfEmployeeBenefitPlan = new LicenseGuid("440a0010-7939-11d4-bd34-0050dab66630");
        public static LicenseGuid KnowledgeBasedAuditsOfFinancialInstitutions = new LicenseGuid("440a0009-7939-11d4-bd34-0050dab66630");
        public static LicenseGuid KnowledgeBasedAuditsOfGovernmentalEntities = new LicenseGuid("440a0005-7939-11d4-bd34-0050dab66630");
        public static LicenseGuid KnowledgeBasedAuditsOfHealthcareEntities = new LicenseGuid("440a0002-7939-11d4-bd34-0050dab66630");
        /// <summary>
        /// The field name is used exactly as declared, so any reference to it must use this
        /// spelling. Its literal starts with 420a, unlike most entries in this region, which start
        /// with 440a.
        /// </summary>
        public static LicenseGuid KnowledgBasedAuditsOfInternationalEntities = new LicenseGuid("420a9982-7939-11d4-bd34-0050dab66630");
        public static LicenseGuid KnowledgeBasedAuditsOfNotForProfitEntities = new LicenseGuid("440a0006-7939-11d4-bd34-0050dab66630");
        public static LicenseGuid KnowledgeBasedAuditsOfPublicCompanies = new LicenseGuid("440a0016-7939-11d4-bd34-0050dab66630");
        public static LicenseGuid KnowledgeBasedAuditsOfRealEstateEntities = new LicenseGuid("440a0007-7939-11d4-bd34-0050dab66630");
        public static LicenseGuid KnowledgeBasedAuditsOfSingleAudits = new LicenseGuid("440a0011-7939-11d4-bd34-0050dab66630");
        public static LicenseGuid KnowledgeBasedAuditsAndCompilationsAndReviewsOfCommonInterestRealtyAssociations = new LicenseGuid("440a0018-7939-11d4-bd34-0050dab66630");
        public static LicenseGuid KnowledgeBasedCompilationsAndReviews = new LicenseGuid("440a0012-7939-11d4-bd34-0050dab66630");
        public static LicenseGuid KnowledgeBasedCompilationsAndPreparationsAndReviewsOfConstructionContractors = new LicenseGuid("440a0022-7939-11d4-bd34-0050dab66630");
        public static LicenseGuid KnowledgeBasedCompilationsAndPreparationsAndReviewsOfDealerships = new LicenseGuid("440a0021-7939-11d4-bd34-0050dab66630");
        public static LicenseGuid KnowledgeBasedCompilationsAndPreparationsAndReviewsOfNotForProfitEntities = new LicenseGuid("440a0023-7939-11d4-bd34-0050dab66630");
        public static LicenseGuid KnowledgeBasedCompilationsAndPreparationsAndReviewsOfRealEstateEntities = new LicenseGuid("440a0024-7939-11d4-bd34-0050dab66630");
        public static LicenseGuid KnowledgeBasedHudMultifamilyHousingProgramsForKnowledgeCoach = new LicenseGuid("440a0013-7939-11d4-bd34-0050dab66630");
        public static LicenseGuid KnowledgeBasedNontraditionalEngagements = new LicenseGuid("420a9983-7939-11d4-bd34-0050dab66630");
        public static LicenseGuid KnowledgeBasedSocEngagement = new LicenseGuid("440a0020-7939-11d4-bd34-0050dab66630");
        public static LicenseGuid  KnowledgeCoachInternationalFinancialStatementAudit = new LicenseGuid("440a0015-7939-11d4-bd34-0050dab66630");
        /// <summary>
        /// This is the last entry in the region, so a new content license field belongs above the
        /// closing region marker.
        /// </summary>
        public static LicenseGuid AustralianFinancialStatementAudit = new LicenseGuid("440a0017-7939-11d4-bd34-0050dab66630");
        #endregion
    }
}
