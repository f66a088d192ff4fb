/*
 * Exposes tax vendor data to COM clients as XML strings. Each query opens Context.Instance in a
 * using block, so every call gets a context that is disposed before it returns. A vendor or
 * vendor-year argument arrives as XML and is deserialized to its data model only to pick out the
 * lookup keys. Each matching entity's DataModel is serialized back to XML. Constructing an
 * instance takes a server lock through ReferenceCountedObject. The static hooks run when the type
 * is registered or unregistered for COM.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using Galdalin.CommonLibrary.ComServer;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.Xml.Serialization;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.ImportExternal;
using Galdalin.TrialBalance.Data.DataModels.Aoptx;

namespace Galdalin.TrialBalance.ComServer32
{
    [ComSourceInterfaces(typeof (IAoptxQueriesDispatch))]
    [Guid(ClassId)]
    [ProgId("Galdalin.TrialBalance.ComServer32.AoptxQueries")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class ComAoptxQueries : ReferenceCountedObject, IComAoptxQueries
    {
        /// <summary>
        /// The class factory compares the requested riid against this id and traces it.
        /// </summary>
        internal const string ClassId = "33070903-512C-457F-B4D1-187AD6A50FD7";

        public string[] GetAllTaxVendors()
        {
            using (var context = Context.Instance)
                return context.GetAoptxVendors().Select(v => v.DataModel.ToXmlString()).ToArray();
        }

        public string[] GetAllTaxVendorYears(string vendor)
        {
            using (var context = Context.Instance)
            {
                // Only AoptxVendorId from the deserialized vendor is used; the other fields play
                // no part in the lookup.
                var vendorDataModel = (TaxVendorDataModel)vendor.Deserialize(typeof(TaxVendorDataModel));
                return context.GetTaxVendor(vendorDataModel.AoptxVendorId).Years.Select(tvy => tvy.DataModel.ToXmlString()).ToArray();
            }
        }

        public string[] GetAllTaxLines(string vendorYear)
        {
            using (var context = Context.Instance)
            {
                var vendorYearDataModel = (TaxVendorYearDataModel)vendorYear.Deserialize(typeof(TaxVendorYearDataModel));
                // Several years may match, and the first match wins. If no year matches, the
                // method returns a zero-length array rather than null.
                var vendorYearEntity = context.GetTaxVendor(vendorYearDataModel.AoptxVendorId).Years.FirstOrDefault(vy => vy.Year == vendorYearDataModel.Year);
                return vendorYearEntity == null ? new string[0] : vendorYearEntity.Lines.Select(tl => tl.DataModel.ToXmlString()).ToArray();
            }
        }

        public string[] GetAllTaxOptionCodes(string vendorYear)
        {
            using (var context = Context.Instance)
            {
                var vendorYearDataModel = (TaxVendorYearDataModel)vendorYear.Deserialize(typeof(TaxVendorYearDataModel));
                // This uses the same vendor-and-year lookup as GetAllTaxLines, but it returns the
                // year's option codes.
                var vendorYearEntity = context.GetTaxVendor(vendorYearDataModel.AoptxVendorId).Years.FirstOrDefault(vy => vy.Year == vendorYearDataModel.Year);
                return vendorYearEntity == null ? new string[0] : vendorYearEntity.OptionCodes.Select(oc => oc.DataModel.ToXmlString()).ToArray();
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [ComRegisterFunction]
        public static void Register(Type t)
        {
            try
            {
                // The path registered is that of the assembly declaring this class, not one taken
                // from t.
                ComHelper.RegasmRegisterLocalServer(t, MethodInfo.GetCurrentMethod().DeclaringType.Assembly.Location);
            }
            catch (Exception ex)
            {
                // The message goes to the console so the registering tool shows it. The rethrow
                // then makes the registration itself fail.
                Console.WriteLine(ex.Message);
                throw;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [ComUnregisterFunction]
        public static void Unregister(Type t)
        {
            try
            {
                // Unregistering needs only the type; no assembly path is passed.
                ComHelper.RegasmUnregisterLocalServer(t);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw;
            }
        }
    }
}
