/*
 * Turns conversion data from the data layer into entities through the entity factory. Conversion
 * rows are looked up by the table's TableName, and each table type gets rows only from its
 * matching query.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Data.DataModels.AoConvert;
using Galdalin.TrialBalance.Data.Queries.AoConvert;
using Galdalin.TrialBalance.Infrastructure.Enums;

namespace Galdalin.TrialBalance.BL.Queries
{
    [UsedImplicitly]
    public class AoConvertQueries : IAoConvertQueries
    {
        private readonly IEntityFactory _entityFactory;
        private readonly IAoConvertDataQueries _dataQueries;

        public AoConvertQueries(IEntityFactory entityFactory, IAoConvertDataQueries dataQueries)
        {
            _entityFactory = entityFactory;
            _dataQueries = dataQueries;
        }

        public List<IConversionTableEntity> GetConversionTables()
        {
            // Each data model maps to one entity, keeping the data layer's order.
            return _dataQueries.GetConversionTables()
                               .Select(dm => _entityFactory.CreateConversionTable(dm))
                               .ToList();
        }

        public List<ITaxGroupingConversionEntity> GetTaxGroupingConversions(IConversionTableEntity conversionTable)
        {
            // A table whose type is not TaxGroupingAndCoding yields a new empty list without a
            // data query; for example, a TaxClassifications table returns zero tax grouping rows.
            return conversionTable.AoConvertTableType != AoConvertTableType.TaxGroupingAndCoding
                ? new List<ITaxGroupingConversionEntity>()
                : _dataQueries.GetTaxGroupingConversions(conversionTable.TableName)
                              .Select(dm => _entityFactory.CreateTaxGroupingConversion(dm))
                              .ToList();
        }

        public List<IClassificationConversionEntity> GetClassificationConversions(IConversionTableEntity conversionTable)
        {
            // This mirrors the tax grouping check: only TaxClassifications tables reach the data
            // layer, and every other type gets an empty list.
            return conversionTable.AoConvertTableType != AoConvertTableType.TaxClassifications
                ? new List<IClassificationConversionEntity>()
                : _dataQueries.GetClassificationConversions(conversionTable.TableName)
                              .Select(dm => _entityFactory.CreateClassificationConversion(dm))
                              .ToList();
        }
    }
}
