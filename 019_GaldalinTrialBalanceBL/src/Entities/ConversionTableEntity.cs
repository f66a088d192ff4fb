/*
 * Wraps a conversion table data model. The scalar properties read straight through DataModel, so
 * they always reflect the model the entity was built with. The tax grouping and classification
 * conversion rows are fetched on request through the AoConvert queries. The entity passes itself
 * to those queries, so the query side decides which rows belong to this table.
 */
using System.Collections.Generic;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.TrialBalance.Data.DataModels.AoConvert;
using Galdalin.TrialBalance.Infrastructure.Enums;
using Galdalin.TrialBalance.BL.Queries;
using TaxVendorType = Galdalin.TrialBalance.Infrastructure.Enums.TaxVendorType;

namespace Galdalin.TrialBalance.BL.Entities
{
    public class ConversionTableEntity : IConversionTableEntity
    {
        private readonly ConversionTableDataModel _dataModel;
        private readonly IAoConvertQueries _queries;

        /// <summary>
        /// These hold the two conversion lists. Each one is filled through its LazyProperty, not in
        /// the constructor, so building the entity runs no query.
        /// </summary>
        private readonly LazyProperty<List<ITaxGroupingConversionEntity>> _taxGroupingConversions = new LazyProperty<List<ITaxGroupingConversionEntity>>();
        private readonly LazyProperty<List<IClassificationConversionEntity>> _classificationConversions = new LazyProperty<List<IClassificationConversionEntity>>();

        public ConversionTableEntity(ConversionTableDataModel dataModel, IAoConvertQueries queries)
        {
            _dataModel = dataModel;
            _queries = queries;
        }


        public ConversionTableDataModel DataModel { get { return _dataModel; } }
        public string TableName { get { return DataModel.TableName; } }
        public int TaxYear { get { return DataModel.TaxYear; } }
        public ImportSourceType ImportSource { get { return DataModel.ImportSource; } }
        public TaxVendorType TaxVendor { get { return DataModel.TaxVendor; } }
        public GaldalinTbTaxConverterIndex ConverterIndex { get { return DataModel.ConverterIndex; } }
        public AoConvertTableType AoConvertTableType { get { return DataModel.AoConvertTableType; } }
        public bool IsCanada { get { return DataModel.IsCanada; } }
        public IEnumerable<ITaxGroupingConversionEntity> TaxGroupingConversions
        {
            get
            {
                // This entity is passed to the query as the key for its rows, and the List the
                // query returns is exposed only as an enumerable.
                return _taxGroupingConversions.Get(() => {
                    return _queries.GetTaxGroupingConversions(this);
                }, null);
            }
        }
        public IEnumerable<IClassificationConversionEntity> ClassificationConversions
        {
            get
            {
                return _classificationConversions.Get(() => {
                    // This works the same way as TaxGroupingConversions, but the classification
                    // rows come from their own query and are held in their own LazyProperty.
                    return _queries.GetClassificationConversions(this);
                }, null);
            }
        }
    }
}
