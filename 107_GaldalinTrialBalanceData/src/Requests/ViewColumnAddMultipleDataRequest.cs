/*
 * Wraps a list of ViewColumnDataModel for a bulk add; the field starts null.
 */
using System.Collections.Generic;
using Galdalin.TrialBalance.Data.DataModels.TbBin;

namespace Galdalin.TrialBalance.Data.Requests
{
    public class ViewColumnAddMultipleDataRequest
    {
        public List<ViewColumnDataModel> ViewColumns;
    }
}
