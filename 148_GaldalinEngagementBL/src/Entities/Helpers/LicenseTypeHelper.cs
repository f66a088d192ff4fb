/*
 * Decides license questions from license type GUIDs. IsKcTitle is a pure check that compares a
 * GUID against a fixed set of constants. HasLimitedLicense reads data: it opens a context, looks
 * up the limited-license type record and checks its count. The two methods share no state, so they
 * can be called in any order.
 */
namespace Galdalin.Engagement.BL.Entities.Helpers
{
    /// <summary>
    /// Provides convenient methods to work with the LicenseTypeGuid represent a specific license type.
    /// </summary>
    public static class LicenseTypeHelper
    {                      
        /// <summary>
        /// This is based on a licensType guid.
        /// </summary>
        /// <param name="licenseGuid">guid for the license type</param>
        /// <returns>true when the license guid is for a Knowledge Coach title license type</returns>
        public static bool IsKcTitle(Galdalin.Engagement.Infrastructure.Guids.LicenseGuid licenseGuid)
        {
            // Each clause is a plain equality test on LicenseGuid, and the || chain stops at the
            // first match. Only the list below decides membership, not the constants' names, so
            // AustralianFinancialStatementAudit counts as a title here. A GUID that is not listed,
            // including any newly added title constant, yields false until a clause is added for
            // it.
            return licenseGuid == Galdalin.Engagement.BL.Entities.Enums.LicenseTypeGuidConstants.KnowledgeBasedAuditsOfCommercialEntities ||
                licenseGuid == Galdalin.Engagement.BL.Entities.Enums.LicenseTypeGuidConstants.KnowledgeBasedAuditsOfDealerships ||
                licenseGuid == Galdalin.Engagement.BL.Entities.Enums.LicenseTypeGuidConstants.KnowledgeBasedAuditsOfEmployeeBenefitPlan ||
                licenseGuid == Galdalin.Engagement.BL.Entities.Enums.LicenseTypeGuidConstants.KnowledgeBasedAuditsOfFinancialInstitutions ||
                licenseGuid == Galdalin.Engagement.BL.Entities.Enums.LicenseTypeGuidConstants.KnowledgeBasedAuditsOfGovernmentalEntities ||
                licenseGuid == Galdalin.Engagement.BL.Entities.Enums.LicenseTypeGuidConstants.KnowledgeBasedAuditsOfHealthcareEntities ||
                licenseGuid == Galdalin.Engagement.BL.Entities.Enums.LicenseTypeGuidConstants.KnowledgBasedAuditsOfInternationalEntities ||
                licenseGuid == Galdalin.Engagement.BL.Entities.Enums.LicenseTypeGuidConstants.KnowledgeBasedAuditsOfNotForProfitEntities ||
                licenseGuid == Galdalin.Engagement.BL.Entities.Enums.LicenseTypeGuidConstants.KnowledgeBasedAuditsOfPublicCompanies ||
                licenseGuid == Galdalin.Engagement.BL.Entities.Enums.LicenseTypeGuidConstants.KnowledgeBasedAuditsOfRealEstateEntities ||
                licenseGuid == Galdalin.Engagement.BL.Entities.Enums.LicenseTypeGuidConstants.KnowledgeBasedAuditsOfSingleAudits ||
                licenseGuid == Galdalin.Engagement.BL.Entities.Enums.LicenseTypeGuidConstants.KnowledgeBasedAuditsAndCompilationsAndReviewsOfCommonInterestRealtyAssociations ||
                licenseGuid == Galdalin.Engagement.BL.Entities.Enums.LicenseTypeGuidConstants.KnowledgeBasedCompilationsAndReviews ||
                licenseGuid == Galdalin.Engagement.BL.Entities.Enums.LicenseTypeGuidConstants.KnowledgeBasedCompilationsAndPreparationsAndReviewsOfConstructionContractors ||
                licenseGuid == Galdalin.Engagement.BL.Entities.Enums.LicenseTypeGuidConstants.KnowledgeBasedCompilationsAndPreparationsAndReviewsOfDealerships ||
                licenseGuid == Galdalin.Engagement.BL.Entities.Enums.LicenseTypeGuidConstants.KnowledgeBasedCompilationsAndPreparationsAndReviewsOfNotForProfitEntities ||
                licenseGuid == Galdalin.Engagement.BL.Entities.Enums.LicenseTypeGuidConstants.KnowledgeBasedCompilationsAndPreparationsAndReviewsOfRealEstateEntities ||
                licenseGuid == Galdalin.Engagement.BL.Entities.Enums.LicenseTypeGuidConstants.KnowledgeBasedHudMultifamilyHousingProgramsForKnowledgeCoach ||
                licenseGuid == Galdalin.Engagement.BL.Entities.Enums.LicenseTypeGuidConstants.KnowledgeBasedNontraditionalEngagements ||
                licenseGuid == Galdalin.Engagement.BL.Entities.Enums.LicenseTypeGuidConstants.KnowledgeBasedSocEngagement ||
                licenseGuid == Galdalin.Engagement.BL.Entities.Enums.LicenseTypeGuidConstants.KnowledgeCoachInternationalFinancialStatementAudit ||
                licenseGuid == Galdalin.Engagement.BL.Entities.Enums.LicenseTypeGuidConstants.AustralianFinancialStatementAudit;
        }

        /// <summary>
        /// The method takes no input and queries the context on every call, so its result can
        /// change between calls as license data changes.
        /// </summary>
        public static bool HasLimitedLicense()
        {
            // The using block disposes the context when the block ends, including when
            // GetLicenseType throws, so no context is left open by this check.
            using (IContext context = Context.Instance)
            {
                // get the license type
                ILicenseTypeEntity licenseTypeEntity = context.GetLicenseType(Galdalin.Engagement.BL.Entities.Enums.LicenseTypeGuidConstants.LimitedLicense);

                // A null entity means no record exists for the limited license type, and that is
                // treated as false rather than as an error. Otherwise the count decides: a
                // LicenseCount of 3 gives true, while 0 or any negative count gives false.
                return licenseTypeEntity != null ? licenseTypeEntity.LicenseCount > 0 : false;
            }
        }
    }
}
