using System.Collections.Generic;
using System.Linq;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Entities.Balances;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.BL.Queries.Balances;
using Galdalin.TrialBalance.BL.Requests;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using Galdalin.TrialBalance.Data.Queries.TbBin;
using Xunit;

// Balance query path: a balance cube built by the entity factory asks the balance queries for raw balances and works
// out calculated (variance) columns from the two columns they name.
public class BalanceTests
{
    /// <summary>
    /// Only Id and the variance members matter to the cube. The other members answer null and
    /// Handle does nothing.
    /// </summary>
    private sealed class Column : IColumnEntity
    {
        public ITrialBalanceEntity TrialBalance => null;
        public short Id { get; set; }
        public short? ReferencedId => null;
        public IBalanceTypeEntity BalanceType => null;
        public short? PriorPeriodNumber => null;
        public IPriorPeriodEntity PriorPeriod => null;
        public string Description => null;
        public string Abbreviation => null;
        public string Formula => null;
        public bool IsCalculated { get; set; }
        public VarianceType VarianceType { get; set; }
        public IColumnEntity SumOfBetween { get; set; }
        public IColumnEntity And { get; set; }
        public IColumnEntity PriorYearColumn => null;
        public IEnumerable<IColumnEntity> PriorPeriodColumns => null;
        public void Handle(ColumnUpdateRequest request) { }
    }

    // The stored raw balances by column and account, as the database would give them.
    private sealed class StoredBalances : IBalanceQueries<string>
    {
        /// <summary>
        /// Column does not override Equals, so stored balances are keyed by the column object
        /// itself, not by its Id.
        /// </summary>
        public readonly Dictionary<IColumnEntity, Dictionary<string, decimal?>> Raw = new Dictionary<IColumnEntity, Dictionary<string, decimal?>>();
        public int Reads;

        public void PopulateBalance(IBalance<string> balance)
        {
            Reads++;
            // A column or account that is not stored throws KeyNotFoundException. A calculated
            // column must therefore never be read from here, only the two columns it names.
            balance.RawBalance = Raw[balance.PeriodBalanceType][balance.Entity];
        }

        public void PopulateBalanceList(IBalanceCube<string> cube, IColumnEntity periodBalanceType) { }
        public void SetDirty(IBalanceCube<string> cube) { }
        public void SetDirty(IBalanceCube<string> cube, IColumnEntity periodBalanceType) { }
        public void SetDirty(IBalanceCube<string> cube, string entity) { }
    }

    private static BalanceCube<string> Cube(StoredBalances stored)
    {
        // PopulateBalanceList here fills nothing, so balances arrive only through PopulateBalance,
        // one account at a time.
        return new BalanceCube<string>(null, new EntityFactory(), stored) { Eager = false };
    }

    [Fact]
    public void AccountBalanceIsReadOnceFromTheQueries()
    {
        var unadjusted = new Column { Id = 3 };
        var stored = new StoredBalances();
        stored.Raw[unadjusted] = new Dictionary<string, decimal?> { { "1000", 250.00m } };
        var cube = Cube(stored);

        Assert.Equal(250.00m, cube[unadjusted]["1000"].Balance);
        Assert.Equal(250.00m, cube[unadjusted]["1000"].RawBalance);
        // The cell is read twice but queried once: the raw balance is kept after the first read.
        Assert.Equal(1, stored.Reads);
    }

    /// <summary>
    /// The prior year is 200 and the current year 150. Dollar gives 150 - 200 = -50, and Percent
    /// gives -50 / 200 = -0.25. The absolute forms drop the sign. None gives 350, the sum of both.
    /// Decimals cannot be attribute arguments, hence strings.
    /// </summary>
    [Theory]
    [InlineData(VarianceType.Dollar, "-50")]
    [InlineData(VarianceType.DollarAbsolute, "50")]
    [InlineData(VarianceType.Percent, "-0.25")]
    [InlineData(VarianceType.PercentAbsolute, "0.25")]
    [InlineData(VarianceType.None, "350")]
    public void VarianceColumnComparesTheTwoColumnsItNames(VarianceType varianceType, string expected)
    {
        var priorYear = new Column { Id = 1 };
        var currentYear = new Column { Id = 2 };
        var variance = new Column { Id = 3, IsCalculated = true, SumOfBetween = priorYear, And = currentYear, VarianceType = varianceType };
        var stored = new StoredBalances();
        stored.Raw[priorYear] = new Dictionary<string, decimal?> { { "1000", 200m } };
        stored.Raw[currentYear] = new Dictionary<string, decimal?> { { "1000", 150m } };

        // Parsed with the invariant culture, so "-0.25" reads the same on any machine.
        Assert.Equal(decimal.Parse(expected, System.Globalization.CultureInfo.InvariantCulture), Cube(stored)[variance]["1000"].Balance);
    }

    [Fact]
    public void PercentVarianceOfAZeroBaseIsZeroAndAMissingBalanceGivesNone()
    {
        var priorYear = new Column { Id = 1 };
        var currentYear = new Column { Id = 2 };
        var percent = new Column { Id = 3, IsCalculated = true, SumOfBetween = priorYear, And = currentYear, VarianceType = VarianceType.Percent };
        var stored = new StoredBalances();
        stored.Raw[priorYear] = new Dictionary<string, decimal?> { { "1000", 0m }, { "2000", 80m } };
        stored.Raw[currentYear] = new Dictionary<string, decimal?> { { "1000", 40m }, { "2000", null } };
        var cube = Cube(stored);

        // Account 1000 has a zero base, which gives 0 rather than a division error. Account 2000
        // has a null current balance, which makes the variance null.
        Assert.Equal(0m, cube[percent]["1000"].Balance);
        Assert.Null(cube[percent]["2000"].Balance);
    }

    // The account cube of a trial balance reads the stored current-period balances (one row an account, sorted by
    // account id) and pairs them with the trial balance's accounts. A stored row of an account that is no longer in
    // the trial balance (a deleted account, id 1 here) is passed over; the accounts after it keep their balances.
    [Fact]
    public void StoredBalanceOfAnAccountNoLongerInTheTrialBalanceLeavesTheOthersTheirBalances()
    {
        // Accounts 2, 3 and 4. Account 3 has no stored row.
        var accounts = new[] { 2, 3, 4 }
            .Select(id => StandIn.Of<IAccountEntity>(new Dictionary<string, object> { { "AccountIntId", id } })).ToList();
        // The unadjusted, adjusting, adjusted, reclassifying, final, federal tax entry and federal tax columns.
        var columns = new short[] { 3, 4, 5, 6, 7, 8, 9 }.Select(id => StandIn.Of<IColumnEntity>(new Dictionary<string, object>
        {
            { "Id", id },
            { "PriorPeriodNumber", (short?)0 },
            { "BalanceType", StandIn.Of<IBalanceTypeEntity>(new Dictionary<string, object>
                { { "BalanceTypeIntId", id }, { "Category", BalanceTypeCategory.Balance } }) },
        })).ToList();
        var trialBalance = StandIn.Of<ITrialBalanceEntity>(new Dictionary<string, object>
        {
            { "Accounts", accounts },
            { "Columns", columns },
            { "DataModel", new Galdalin.TrialBalance.Data.DataModels.TbAdmin.TrialBalanceDataModel() },
        });
        // The stored rows are sorted by account id and begin with account 1, which the trial
        // balance no longer has.
        var stored = StandIn.Of<IBalanceDataQueries>(new Dictionary<string, object>
        {
            { "GetAllCommonBalances", new List<CommonBalanceDataModel>
            {
                new CommonBalanceDataModel { AccountIntId = 1, UnadjustedBalance = 99m },
                new CommonBalanceDataModel { AccountIntId = 2, UnadjustedBalance = 250m },
                new CommonBalanceDataModel { AccountIntId = 4, UnadjustedBalance = -75m },
            } },
        });
        var cube = new BalanceCube<IAccountEntity>(trialBalance, new EntityFactory(),
            new AccountBalanceQueries(new EntityFactory(), stored));

        var unadjusted = cube[columns[0]];
        // Account 2 gets 250. Account 3, with no row, gets 0 rather than null. Account 4 still
        // gets -75, and account 1's 99 appears nowhere.
        Assert.Equal(new decimal?[] { 250m, 0m, -75m }, accounts.Select(a => unadjusted[a].RawBalance).ToArray());
    }
}
