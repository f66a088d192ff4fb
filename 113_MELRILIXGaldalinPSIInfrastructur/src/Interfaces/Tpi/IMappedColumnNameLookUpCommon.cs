/*
 * Base lookup for contact columns and the type of IDataImportCommon.ColumnNamesLookUp. Each
 * address, email, phone and instant messenger field returns a List<IColumn> and has a matching
 * ColumnExists value.
 */
using System.Collections.Generic;
using MELRILIX.Galdalin.PSI.Infrastructure.Constants.Tpi;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    public interface IMappedColumnNameLookUpCommon
    {
        /// <summary>
        /// Each field is a list rather than one IColumn, so a single field can hold more than one
        /// column.
        /// </summary>
        List<IColumn> AddressLine1 { get; }
        List<IColumn> AddressLine2 { get; }
        List<IColumn> AddressLine3 { get; }
        List<IColumn> AptSuiteNo { get; }
        List<IColumn> City { get; }
        List<IColumn> StateOrRegion { get; }
        List<IColumn> Country { get; }
        List<IColumn> PostalCode { get; }
        /// <summary>
        /// Every list member has a companion with the same name plus ColumnExists, for example City
        /// and CityColumnExists.
        /// </summary>
        ColumnExists AddressLine1ColumnExists { get; }
        ColumnExists AddressLine2ColumnExists { get; }
        ColumnExists AddressLine3ColumnExists { get; }
        ColumnExists AptSuiteNoColumnExists { get; }
        ColumnExists CityColumnExists { get; }
        ColumnExists StateOrRegionColumnExists { get; }
        ColumnExists CountryColumnExists { get; }
        ColumnExists PostalCodeColumnExists { get; }
        List<IColumn> EmailAddress { get; }
        ColumnExists EmailAddressColumnExists { get; }
        /// <summary>
        /// CountryCd, PhoneNumber and Extn form the phone fields, and each has its own ColumnExists
        /// member below.
        /// </summary>
        List<IColumn> CountryCd { get; }
        List<IColumn> PhoneNumber { get; }
        List<IColumn> Extn { get; }
        ColumnExists CountryCdColumnExists { get; }
        ColumnExists PhoneNumberColumnExists { get; }
        ColumnExists ExtnColumnExists { get; }
        List<IColumn> InstantMessengerAddress { get; }
        List<IColumn> InstantMessengerProviderName { get; }
        ColumnExists InstantMessengerAddressColumnExists { get; }
        ColumnExists InstantMessengerProviderNameColumnExists { get; }

    }
}
