/*
 * Declares a single lookup of a staff member by a plain Guid.
 */
using System;
using Galdalin.TrialBalance.Data.DataModels.WmAdmin;

namespace Galdalin.TrialBalance.Data.Queries.WmAdmin
{
    public interface IStaffDataQueries
    {
        StaffDataModel Get(Guid staffGuid);
    }
}
