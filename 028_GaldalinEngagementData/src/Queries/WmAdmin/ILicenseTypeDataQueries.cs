/*
 * Reads license types by LicenseGuid, with Get returning a list per key as the base type requires;
 * the int? from GetAccountNumber may be null.
 */
using System.Collections.Generic;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Queries.WmAdmin;

public interface ILicenseTypeDataQueries: IDataQueries<LicenseGuid, List<LU_LicenseTypeDataModel>>
{
    List<LU_LicenseTypeDataModel> Get(LicenseGuid licensetypeid);
    int? GetAccountNumber();
    List<LicenseGuid> GetPagedKeys(int pageNumber, int pageSize, SortHint sortHint);
}
