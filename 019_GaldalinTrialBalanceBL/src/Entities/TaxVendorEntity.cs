/*
 * Wraps a tax vendor data model, exposing its vendor id and loading the vendor's years through the
 * Aoptx queries when they are requested.
 */
using System.Collections.Generic;
using LanteLio.RefactoringTask;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.TrialBalance.Data.DataModels.Aoptx;
using Galdalin.TrialBalance.BL.Queries;

namespace Galdalin.TrialBalance.BL.Entities
{
    [DoAsDescribed("Rename to AoptxVendorEntity")]
    public class TaxVendorEntity : ITaxVendorEntity
    {
        private readonly TaxVendorDataModel _dataModel;
        private readonly IAoptxQueries _queries;

        private readonly LazyProperty<List<ITaxVendorYearEntity>> _years = new LazyProperty<List<ITaxVendorYearEntity>>();


        public TaxVendorEntity(TaxVendorDataModel dataModel, IAoptxQueries queries)
        {
            _dataModel = dataModel;
            _queries = queries;
        }

        /// <summary>
        /// This returns the model's AoptxVendorId unchanged, as a short.
        /// </summary>
        public short TaxVendorId { get { return DataModel.AoptxVendorId; } }

        public TaxVendorDataModel DataModel { get { return _dataModel; } }

        public List<ITaxVendorYearEntity> Years
        {
            get
            {
                // The query receives this entity to select its years.
                // TaxSoftwareInterfaceEntity.TaxVendorYear searches the resulting list for the
                // year that matches its own tax year.
                return _years.Get(() => {
                    return _queries.GetAllAoptxVendorYears(this);
                }, null);

            }
        }
    }
}
