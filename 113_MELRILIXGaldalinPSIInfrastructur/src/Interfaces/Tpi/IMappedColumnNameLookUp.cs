/*
 * Extends the common lookup, which holds the contact columns as lists, with a get-only IColumn for
 * each remaining client field. IDataImportCommon.ColumnNamesLookUp is typed as the common
 * interface. Code holding it reaches the members below only after a cast to this interface.
 */
using System.Collections.Generic;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    public interface IMappedColumnNameLookUp : IMappedColumnNameLookUpCommon
    {
        /// <summary>
        /// From here to YearEnd the members are in alphabetical order. Each returns a single
        /// IColumn and has no setter, so callers cannot replace a column through this interface.
        /// </summary>
        IColumn AttentionText { get; }
        IColumn BusinessUnitGUID { get; }
        IColumn ClientClassCd { get; }
        IColumn ClientId { get; }
        IColumn ClientSortName { get; }
        IColumn ClientSubDescription { get; }
        IColumn ClientSubordinateID { get; }
        IColumn ClientType { get; }
        IColumn CorpBusinessCode { get; }
        /// <summary>
        /// The Corp-prefixed members run together from here through CorpTaxType. The Eplan, Fid,
        /// Ind, Nprofit, Part and Spart groups below are grouped the same way.
        /// </summary>
        IColumn CorpCompanyNameLine1 { get; }
        IColumn CorpCompanyNameLine2 { get; }
        IColumn CorpDateIncorporated { get; }
        IColumn CorpFederalID { get; }
        IColumn CorpLocalID { get; }
        IColumn CorpPrincipalBusinessActivity { get; }
        IColumn CorpPrincipalProductService { get; }
        IColumn CorpStateID { get; }
        IColumn CorpStateIncorporated { get; }
        IColumn CorpTaxType { get; }
        IColumn CreatedBy { get; }
        IColumn DateAquired { get; }
        IColumn EplanEmpPlanNameLine1 { get; }
        IColumn EplanEmpPlanNameLine2 { get; }
        IColumn EplanEntity { get; }
        IColumn EplanPlanAdministratorFederalID { get; }
        IColumn EplanPlanAdministratorName { get; }
        IColumn EplanPlanEffectiveDate { get; }
        IColumn EplanPlanNumber { get; }
        IColumn EplanSpnsorBusinessCode { get; }
        IColumn EplanSponsorEmployerFederalID { get; }
        IColumn EplanSponsorEmployerName1 { get; }
        IColumn EplanSponsorEmployerName2 { get; }
        IColumn FidDateEntityCreated { get; }
        IColumn FidEstateOrTrustFederalID { get; }
        IColumn FidEstateOrTrustName1 { get; }
        IColumn FidEstateOrTrustName2 { get; }
        IColumn FidFiduciaryFederalID { get; }
        IColumn FidFiduciaryNameAndTitle { get; }
        IColumn FidTaxType { get; }
        IColumn HomeOfficeGuid { get; }
        /// <summary>
        /// The Ind group has two parallel sets, Ind* and IndSpouse*. Both have SSN, occupation,
        /// birth date and deceased date members, and the spouse set holds its first name with
        /// middle initial in one member.
        /// </summary>
        IColumn IndClientBirthDate { get; }
        IColumn IndClientDeceasedDate { get; }
        IColumn IndClientOccupation { get; }
        IColumn IndClientSSN { get; }
        IColumn IndFirstName { get; }
        IColumn IndLastName { get; }
        IColumn IndMiddleName { get; }
        IColumn IndSpouseBirthDate { get; }
        IColumn IndSpouseDeceasedDate { get; }
        IColumn IndSpouseFNameAndMiddleInitial { get; }
        IColumn IndSpouseLastName { get; }
        IColumn IndSpouseOccupation { get; }
        IColumn IndSpouseSSN { get; }
        IColumn LineOfBusiness { get; }
        IColumn NprofitBusinessCode { get; }
        IColumn NprofitFederalID { get; }
        IColumn NprofitOrgNameLine1 { get; }
        IColumn NprofitOrgNameLine2 { get; }
        IColumn NprofitOrgType { get; }
        IColumn NprofitPrincipalBusinessActivity { get; }
        IColumn NprofitPrincipalProductOrService { get; }
        IColumn NprofitStartDate { get; }
        IColumn NprofitStateID { get; }
        /// <summary>
        /// Part and Spart share field names such as BusinessCode, BusinessStartDate and
        /// PrincipalBusinessActivity. Where Part has a single PartFederalID, Spart splits it into
        /// SpartClientFederalID and SpartOwnerFederalID.
        /// </summary>
        IColumn PartBusinessCode { get; }
        IColumn PartBusinessStartDate { get; }
        IColumn PartCompanyNameLine1 { get; }
        IColumn PartCompanyNameLine2 { get; }
        IColumn PartFederalID { get; }
        IColumn PartLocalID { get; }
        IColumn PartNoOfPartners { get; }
        IColumn PartPrincipalBusinessActivity { get; }
        IColumn PartPrincipalProductService { get; }
        IColumn PartPubliclyTraded { get; }
        IColumn PartStateID { get; }
        IColumn PartTaxType { get; }
        IColumn PrimaryClientFlag { get; }
        IColumn PrimaryServiceType { get; }
        IColumn Salutation { get; }
        IColumn SpartBusinessCode { get; }
        IColumn SpartBusinessStartDate { get; }
        IColumn SpartClientFederalID { get; }
        IColumn SpartClientLocalID { get; }
        IColumn SpartClientStateID { get; }
        IColumn SpartCompanyLine1 { get; }
        IColumn SpartCompanyLine2 { get; }
        IColumn SpartOwnerFederalID { get; }
        IColumn SpartOwnerName { get; }
        IColumn SpartPrincipalBusinessActivity { get; }
        IColumn SpartPrincipalProductOrService { get; }
        IColumn Status { get; }
        IColumn WebPageAddress { get; }
        IColumn YearEnd { get; }
        /// <summary>
        /// ClientResponsibleStaffId is the only member in this interface typed as
        /// List&lt;IColumn&gt;, so it can hold several columns and callers loop over it instead of
        /// reading one.
        /// </summary>
        List<IColumn> ClientResponsibleStaffId { get; }

        /// <summary>
        /// These three come after the list, outside the alphabetical order, and are ordinary
        /// get-only IColumn members like the rest.
        /// </summary>
        IColumn CorrespondenceName { get; }
        IColumn HonorificCd { get; }
        IColumn SuffixCd { get; }
    }
}
