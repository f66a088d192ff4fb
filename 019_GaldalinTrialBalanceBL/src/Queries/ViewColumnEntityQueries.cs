/*
 * Implements the view column entity queries contract by keeping an entity factory and view column
 * data queries, both supplied through the constructor and read-only from then on.
 */
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Data.Queries.TbBin;

namespace Galdalin.TrialBalance.BL.Queries;

/// <inheritdoc />
public class ViewColumnEntityQueries: IViewColumnEntityQueries
{
    private readonly IEntityFactory _entityFactory;
    private readonly IViewColumnDataQueries _viewColumnDataQueries;

    /// <summary>
    ///     Dependency Injection constructor
    /// </summary>
    /// <param name="entityFactory"></param>
    /// <param name="viewColumnDataQueries"></param>
    public ViewColumnEntityQueries(IEntityFactory entityFactory, IViewColumnDataQueries viewColumnDataQueries)
    {
        // Neither argument is checked for null, so a null dependency is stored as given.
        _entityFactory = entityFactory;
        _viewColumnDataQueries = viewColumnDataQueries;
    }
}
