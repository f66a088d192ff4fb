// 148's entity queries page the data queries with (pageNumber, pageSize); 028's data queries take a third SortHint,
// null when no sort is asked for (PagingHelper: "a SortHint (null if none specified)"). These forward the two-argument
// calls with no sort hint.
using System.Collections.Generic;
using Galdalin.Engagement.Data.Queries;
using Galdalin.Engagement.Data.Queries.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Entities.Queries
{
    internal static class DataQueriesPaging
    {
        public static List<(FileRoomGuid lfrguid, BinderGuid bid)> GetPageKeys(this IBinderDataQueries dataQueries, int pageNumber, int pageSize) => dataQueries.GetPageKeys(pageNumber, pageSize, null);
        public static List<short> GetPageKeys(this ICustomBinderStatusDataQueries dataQueries, int pageNumber, int pageSize) => dataQueries.GetPageKeys(pageNumber, pageSize, null);
        public static List<FileRoomGuid> GetPageKeys(this ICentralFileRoomDataQueries dataQueries, int pageNumber, int pageSize) => dataQueries.GetPageKeys(pageNumber, pageSize, null);
        public static List<ClientGuid> GetPageKeys(this IClientDataQueries dataQueries, int pageNumber, int pageSize) => dataQueries.GetPageKeys(pageNumber, pageSize, null);
        public static List<FileRoomGuid> GetPageKeys(this IFirmDataQueries dataQueries, int pageNumber, int pageSize) => dataQueries.GetPageKeys(pageNumber, pageSize, null);
        public static List<LicenseAssignmentGuid> GetPageKeys(this ILicenseDataQueries dataQueries, int pageNumber, int pageSize) => dataQueries.GetPageKeys(pageNumber, pageSize, null);
        public static List<FileRoomGuid> GetPageKeys(this ILocalFileRoomDataQueries dataQueries, int pageNumber, int pageSize) => dataQueries.GetPageKeys(pageNumber, pageSize, null);
        public static List<StaffGuid> GetPageKeys(this IStaffDataQueries dataQueries, int pageNumber, int pageSize) => dataQueries.GetPageKeys(pageNumber, pageSize, null);
        public static List<short> GetPageKeys(this IStaffRightsGroupDataQueries dataQueries, int pageNumber, int pageSize) => dataQueries.GetPageKeys(pageNumber, pageSize, null);
        public static List<TeamGuid> GetPageKeys(this ITeamDataQueries dataQueries, int pageNumber, int pageSize) => dataQueries.GetPageKeys(pageNumber, pageSize, null);
    }
}

namespace Galdalin.Engagement.BL.Entities.Queries
{
    internal static class BooleanExtensions
    {
        /// <summary>A flag as the short a dbflag column stores (1 for true, 0 for false).</summary>
        public static short ToShort(this bool value) => value ? (short)1 : (short)0;
    }
}
