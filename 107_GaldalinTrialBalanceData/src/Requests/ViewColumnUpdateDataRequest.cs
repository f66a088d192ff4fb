/*
 * Wraps one ViewColumnDataModel, exposed as a public field, for an update.
 */
using Galdalin.TrialBalance.Data.DataModels.TbBin;

namespace Galdalin.TrialBalance.Data.Requests
{
    public class ViewColumnUpdateDataRequest
    {
        public ViewColumnDataModel ViewColumn;
    }
}
