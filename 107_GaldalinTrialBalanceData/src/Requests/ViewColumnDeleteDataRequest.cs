/*
 * Wraps one ViewColumnDataModel, exposed as a public field, for a delete.
 */
using Galdalin.TrialBalance.Data.DataModels.TbBin;

namespace Galdalin.TrialBalance.Data.Requests
{
    public class ViewColumnDeleteDataRequest
    {
        public ViewColumnDataModel ViewColumn;
    }
}
