/*
 * Turns the view column data models of one trial balance view into view column entities, each tied
 * to its trial balance.
 */
using System.Collections.Generic;
using System.Linq;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Data.Queries.TbBin;

namespace Galdalin.TrialBalance.BL.Queries
{
    public class TbviewEntityQueries : ITbviewEntityQueries
    {
        private readonly IEntityFactory _entityFactory;
        private readonly ITbviewDataQueries _tbViewDataQueries;
        private readonly IViewColumnDataQueries _viewColumnDataQueries;

        public TbviewEntityQueries(IEntityFactory entityFactory, ITbviewDataQueries tbViewDataQueries, IViewColumnDataQueries viewColumnDataQueries)
        {
            _entityFactory = entityFactory;
            _tbViewDataQueries = tbViewDataQueries;
            _viewColumnDataQueries = viewColumnDataQueries;
        }
        /// <summary>
        /// Loads all view columns from db and converts them to entities
        /// </summary>        
        /// <param name="trialBalance"></param>
        /// <param name="tbview"></param>
        public List<IViewColumnEntity> AllViewColumns(ITrialBalanceEntity trialBalance, Galdalin.TrialBalance.Data.DataModels.TbBin.TbviewDataModel tbview)
        {
            // Each data model that GetAll returns for tbview becomes an entity bound to the given
            // trialBalance. The list keeps the data query's order, and no columns gives an empty
            // list.
            return _viewColumnDataQueries.GetAll(tbview).Select(dm => _entityFactory.CreateViewColumn(trialBalance, dm)).ToList();
        }
    }
}
