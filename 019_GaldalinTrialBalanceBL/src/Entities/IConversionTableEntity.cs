/*
 * Declares a conversion table: data model, table name, tax year, import source, tax vendor,
 * converter index, table type and a Canada flag. It also holds its tax-grouping and classification
 * conversion rows, which are exposed only for enumeration.
 */
using System.Collections.Generic;
using Galdalin.TrialBalance.Data.DataModels.AoConvert;
using Galdalin.TrialBalance.Infrastructure.Enums;

namespace Galdalin.TrialBalance.BL.Entities
{
    public interface IConversionTableEntity
    {
        ConversionTableDataModel DataModel { get; }
        string TableName { get; }
        int TaxYear { get; }
        ImportSourceType ImportSource { get; }
        TaxVendorType TaxVendor { get; }
        GaldalinTbTaxConverterIndex ConverterIndex { get; }
        AoConvertTableType AoConvertTableType { get; }
        bool IsCanada { get; }
        IEnumerable<ITaxGroupingConversionEntity> TaxGroupingConversions { get; }
        IEnumerable<IClassificationConversionEntity> ClassificationConversions { get; }
    }
}
