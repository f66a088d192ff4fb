/*
 * Reads license data keyed by LicenseAssignmentGuid, which is an assignment key and not a
 * LicenseGuid; GetPageKeys pages those keys, and Get loads one model for each key.
 */
using System.Collections.Generic;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Queries.WmAdmin;

public interface ILicenseDataQueries : IDataQueries<LicenseAssignmentGuid, LicenseDataModel>
{
    LicenseDataModel Get(LicenseAssignmentGuid licenseAssignmentGuid);
    List<LicenseAssignmentGuid> GetPageKeys(int pageNumber, int pageSize, SortHint sortHint);
}
