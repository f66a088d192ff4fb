/*
 * Wraps one ViewColumnDataModel, exposed as a public field, for an add.
 */
using Galdalin.TrialBalance.Data.DataModels.TbBin;

namespace Galdalin.TrialBalance.Data.Requests
{
    public class ViewColumnAddDataRequest
    {
        public ViewColumnDataModel ViewColumn;
    }
}
