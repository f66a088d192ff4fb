/*
 * Contract listing conversion tables, and then the tax grouping and classification conversions for
 * a given table, each as entity interfaces.
 */
using System.Collections.Generic;
using Galdalin.TrialBalance.BL.Entities;

namespace Galdalin.TrialBalance.BL.Queries
{
	public interface IAoConvertQueries
	{
		List<IConversionTableEntity> GetConversionTables();
		List<ITaxGroupingConversionEntity> GetTaxGroupingConversions(IConversionTableEntity conversionTable);
		List<IClassificationConversionEntity> GetClassificationConversions(IConversionTableEntity conversionTable);
	}
}
