/*
 * Reads conversion data: the list of conversion tables, and the tax grouping or classification
 * conversions for a table named by a string.
 */
using System.Collections.Generic;
using Galdalin.TrialBalance.Data.DataModels.AoConvert;

namespace Galdalin.TrialBalance.Data.Queries.AoConvert
{
    public interface IAoConvertDataQueries
    {
        List<ConversionTableDataModel> GetConversionTables();

        List<TaxGroupingConversionDataModel> GetTaxGroupingConversions(string tableName);

        List<ClassificationConversionDataModel> GetClassificationConversions(string tableName);
    }
}
