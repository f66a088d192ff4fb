/*
 * Loads tax vendors, their years, and each vendor year's tax lines and option codes, and returns
 * them as entities built by the injected entity factory. Every method branches on
 * Environment.Is64BitProcess. In a 64-bit process it creates a COM object from a ProgID, sends the
 * parent data model as an XML string, and deserializes each returned XML string back into a data
 * model. Otherwise it passes the data model straight to the injected data queries. Both paths end
 * in the same factory call. Vendor years need a vendor entity, and lines and option codes need a
 * vendor-year entity, so callers walk down that chain.
 */
namespace Galdalin.TrialBalance.BL.Queries
{
    using Data.Queries.Aoptx;
    using Entities;
    using Galdalin.CommonLibrary.Xml.Serialization;
    using System;
    using System.Collections.Generic;
    using static System.Environment;
    using System.Linq;
    using Activator = System.Activator;
    using Type = System.Type;

    public class AoptxQueries : IAoptxQueries
    {
        /// <summary>
        /// Turns each data model into its entity on both the COM and the direct path.
        /// </summary>
        private readonly IEntityFactory _entityFactory;
        /// <summary>
        /// Called only when the process is not 64-bit.
        /// </summary>
        private readonly IAoptxDataQueries _dataQueries;

        #region Methods and Constructor

        public AoptxQueries(IEntityFactory entityFactory, IAoptxDataQueries dataQueries)
        {

            _entityFactory = entityFactory;
            _dataQueries = dataQueries;

        }

        public List<ITaxVendorEntity> GetAllTaxVendors()
        {
            if (Is64BitProcess)
            {
                // A new COM instance is created on every call. Type.GetTypeFromProgID returns null
                // for an unregistered ProgID, and CreateInstance then throws.
                dynamic inst = Activator.CreateInstance(Type.GetTypeFromProgID("Galdalin.TrialBalance.ComServer32.AoptxQueries"));
                // The dynamic result is cast to string[]. Each element holds one serialized data
                // model, which is deserialized to the named model type before the factory wraps
                // it.
                return ((string[])inst.GetAllTaxVendors())
                    .Select(t => (Data.DataModels.Aoptx.TaxVendorDataModel)t.Deserialize(typeof(Data.DataModels.Aoptx.TaxVendorDataModel)))
                    .Select(dm => _entityFactory.CreateTaxVendor(dm))
                    .ToList();
            }

            return _dataQueries.GetAllAoptxVendors().Select(dm => _entityFactory.CreateTaxVendor(dm)).ToList();
        }

        public List<ITaxVendorYearEntity> GetAllAoptxVendorYears(ITaxVendorEntity vendor)
        {
            if (Is64BitProcess)
            {
                dynamic inst = Activator.CreateInstance(Type.GetTypeFromProgID("Galdalin.TrialBalance.ComServer32.AoptxQueries"));
                // The vendor crosses the COM boundary as the XML string of its data model, because
                // the COM call takes and returns strings rather than model objects.
                return ((string[])inst.GetAllTaxVendorYears(vendor.DataModel.ToXmlString()))
                    .Select(t => (Data.DataModels.Aoptx.TaxVendorYearDataModel)t.Deserialize(typeof(Data.DataModels.Aoptx.TaxVendorYearDataModel)))
                    .Select(dm => _entityFactory.CreateAoptxVendorYear(dm))
                    .ToList();
            }
            // On this path, the rows are exactly what the data queries return, as on the
            // 64-bit path, which returns only what the COM server sends back.
            return
                _dataQueries.GetAllAoptxVendorYears(vendor.DataModel).Select(
                            dm => _entityFactory.CreateAoptxVendorYear(dm)).ToList();
        }

        public List<ITaxLineEntity> GetAllTaxLines(ITaxVendorYearEntity vendorYear)
        {
            if (Is64BitProcess)
            {
                dynamic inst = Activator.CreateInstance(Type.GetTypeFromProgID("Galdalin.TrialBalance.ComServer32.AoptxQueries"));
                // Same round trip as for vendor years, keyed by the vendor year's data model.
                return ((string[])inst.GetAllTaxLines(vendorYear.DataModel.ToXmlString()))
                    .Select(t => (Data.DataModels.Aoptx.TaxLineDataModel)t.Deserialize(typeof(Data.DataModels.Aoptx.TaxLineDataModel)))
                    .Select(dm => _entityFactory.CreateTaxLine(dm))
                    .ToList();
            }
            return _dataQueries.GetAllTaxLines(vendorYear.DataModel).Select(dm => _entityFactory.CreateTaxLine(dm)).ToList();
        }

        public List<ITaxOptionCodeEntity> GetAllTaxOptionCodes(ITaxVendorYearEntity vendorYear)
        {
            if (Is64BitProcess)
            {
                dynamic inst = Activator.CreateInstance(Type.GetTypeFromProgID("Galdalin.TrialBalance.ComServer32.AoptxQueries"));
                // Option codes follow the same string-in, strings-out pattern, deserialized to
                // TaxOptionCodeDataModel.
                return ((string[])inst.GetAllTaxOptionCodes(vendorYear.DataModel.ToXmlString()))
                    .Select(t => (Data.DataModels.Aoptx.TaxOptionCodeDataModel)t.Deserialize(typeof(Data.DataModels.Aoptx.TaxOptionCodeDataModel)))
                    .Select(dm => _entityFactory.CreateTaxOptionCode(dm))
                    .ToList();
            }
            return _dataQueries.GetAllTaxOptionCodes(vendorYear.DataModel).Select(dm => _entityFactory.CreateTaxOptionCode(dm)).ToList();
        }

        #endregion Methods and Constructor
    }
}
