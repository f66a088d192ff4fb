/*
 * Loads one TBbinDataModel through GetBin by its integer bin id.
 */
using Galdalin.Engagement.Data.DataModels.WmAdmin;

namespace Galdalin.Engagement.Data.Queries.WmAdmin;

public interface ITBbinDataQueries
{
    TBbinDataModel GetBin(int binIntId);
}
