/*
 * Sets the CSV column layout for client export by giving each property a header name and a
 * zero-based position. Columns follow the index constants, not the order in which the model
 * declares its properties. Id is declared first on the model but placed last. RowNumber gets no
 * column.
 */
using CsvHelper.Configuration;

namespace Galdalin.Engagement.BL.Features.DataMigration.ClientExport
{
    /// <summary>
    /// Class Map to configure Client CSV Model properties
    /// </summary>
    public class ExportClientCsvModelMap : CsvClassMap<ExportClientCsvModel>
    {
        /// <summary>
        /// Zero-based column positions, 0 through 11. Each value is used by exactly one mapping, so
        /// each column has one property.
        /// </summary>
        public const int ClientIdIndex = 0;
        public const int ClientName1Index = 1;
        public const int ClientName2Index = 2;
        public const int Address1Index = 3;
        public const int Address2Index = 4;
        public const int CityIndex = 5;
        public const int StateIndex = 6;
        public const int ZipCodeIndex = 7;
        public const int CountryIndex = 8;
        public const int IndustryTypeIndex = 9;
        public const int EntityTypeIndex = 10;
        public const int IdIndex = 11;

        public ExportClientCsvModelMap()
        {
            Map(m => m.ClientId).Name("Client ID").Index(ClientIdIndex);
            Map(m => m.ClientName1).Name("Client name1").Index(ClientName1Index);
            Map(m => m.ClientName2).Name("Client name2").Index(ClientName2Index);
            Map(m => m.Address1).Name("Address1").Index(Address1Index);
            Map(m => m.Address2).Name("Address2").Index(Address2Index);
            Map(m => m.City).Name("City").Index(CityIndex);
            Map(m => m.State).Name("State").Index(StateIndex);
            Map(m => m.ZipCode).Name("Zip code").Index(ZipCodeIndex);
            Map(m => m.Country).Name("Country").Index(CountryIndex);
            Map(m => m.IndustryType).Name("Industry type").Index(IndustryTypeIndex);
            Map(m => m.EntityType).Name("Entity type").Index(EntityTypeIndex);
            Map(m => m.Id).Name("Id").Index(IdIndex);
            // Ignore keeps RowNumber out of the header and the written records. The converter
            // takes the row number from the reader context.
            Map(m => m.RowNumber).Ignore().ConvertUsing(row => row.Context.Row);
        }
    }
}
