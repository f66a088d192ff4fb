using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Data.Queries.TbBin;

namespace Galdalin.TrialBalance.BL.Queries;

/// <inheritdoc />
public class AccountEntityQueries: IAccountEntityQueries
{
    private readonly IAccountDataQueries _accountDataQueries;
    private readonly IEntityFactory _entityFactory;

    /// <summary>
    ///     Dependency Injection Constructor
    /// </summary>
    /// <param name="entityFactory">factory that creates the entities</param>
    /// <param name="accountDataQueries">account data queries</param>
    public AccountEntityQueries(IEntityFactory entityFactory, IAccountDataQueries accountDataQueries)
    {
        // This class adds no members beyond these stored dependencies, so the factory and the
        // account data queries are not used in this file.
        _entityFactory = entityFactory;
        _accountDataQueries = accountDataQueries;
    }
}
