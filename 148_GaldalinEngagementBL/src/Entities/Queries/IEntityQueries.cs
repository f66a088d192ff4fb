/*
 * Declares a generic contract that returns every entity of one type as a list.
 */
using System.Collections.Generic;

namespace Galdalin.Engagement.BL.Entities.Queries
{
    public interface IEntityQueries<TEntity>
    {
        List<TEntity> GetAll();
    }
}
