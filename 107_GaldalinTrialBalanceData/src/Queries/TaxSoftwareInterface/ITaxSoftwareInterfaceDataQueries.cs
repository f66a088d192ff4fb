/*
 * Reads the tax software interface settings of one workpaper, located by its binder GUID and
 * workpaper GUID.
 */
using Galdalin.TrialBalance.Data.DataModels.TaxSoftwareInterface;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.Data.Queries.TaxSoftwareInterface
{
    public interface ITaxSoftwareInterfaceDataQueries
    {
        TaxSoftwareInterfaceDataModel GeTaxSoftwareInterfaceDataModel(BinderGuid binderGuid, WorkpaperGuid workpaperGuid);
    }
}
