/*
 * Declares data access for the columns of one view: read all columns, add one column or a sequence
 * of them, update or delete one, and delete the columns described by a consolidated subsidiary
 * request.
 */
using System.Collections.Generic;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using Galdalin.TrialBalance.Data.Requests;

namespace Galdalin.TrialBalance.Data.Queries.TbBin
{
    public interface IViewColumnDataQueries
    {
        List<ViewColumnDataModel> GetAll(TbviewDataModel tbview);

        void Add(ViewColumnDataModel viewColumn);
        void Add(IEnumerable<ViewColumnDataModel> viewColumns);
        void Update(ViewColumnDataModel viewColumn);
        void Delete(ViewColumnDataModel viewColumn);
        void DeleteViewColumns(ConsolidatedSubsidiaryViewColumnsDeleteDataRequest dataRequest);
    }
}
