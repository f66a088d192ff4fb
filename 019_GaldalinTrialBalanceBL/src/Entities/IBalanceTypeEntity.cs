/*
 * Declares a balance type: short id, name, abbreviation and category, the table, view and column
 * names and formula text tied to it, and whether it can be calculated.
 */
using Galdalin.TrialBalance.BL.Enums;

namespace Galdalin.TrialBalance.BL.Entities
{
    public interface IBalanceTypeEntity
    {
        short BalanceTypeIntId { get; }
        string Name { get; }
        string Abbreviation { get; }
        BalanceTypeCategory Category { get; }
        string TableName { get; }
        string TableColumnName { get; }
        string ViewName { get; }
        string ViewColumnName { get; }
        string Formula { get; }
        string TableColumnFormula { get; }
        bool CanBeCalculated { get; }
    }
}
