/*
 * Checks, for one binder, whether licensing and rights allow inserting a workpaper.
 */
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Queries
{
    public interface ILicenseEntityQueries
    {
        bool HasWMLicenseAndRightsToInsertWorkpaper(BinderGuid binderGuid);
    }
}
