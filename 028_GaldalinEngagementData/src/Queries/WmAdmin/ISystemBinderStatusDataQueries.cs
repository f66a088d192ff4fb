// ISystemBinderStatusDataQueries: named by DataQueryFactory/IDataQueryFactory and implemented by
// SystemBinderStatusDataQueries; declared nowhere in the tree. Written like its sibling ICustomBinderStatusDataQueries.
using Galdalin.Engagement.Data.DataModels.WmAdmin;

namespace Galdalin.Engagement.Data.Queries.WmAdmin
{
    /// <summary>System binder statuses: lookup values keyed by a short.</summary>
    public interface ISystemBinderStatusDataQueries : IDataQueries<short, LU_SystemBinderStatusDataModel>
    {
    }
}
