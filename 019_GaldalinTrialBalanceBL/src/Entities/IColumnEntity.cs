/*
 * Declares a trial-balance column: owning trial balance, short id, balance type, optional prior
 * period, description, formula and variance type. It also links to other column entities,
 * including a prior-year column and a set of prior-period columns. Edits arrive through Handle
 * with a ColumnUpdateRequest.
 */
using System.Collections.Generic;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.BL.Requests;

namespace Galdalin.TrialBalance.BL.Entities
{
    public interface IColumnEntity
    {
        ITrialBalanceEntity TrialBalance { get; }
        short Id { get; }
        short? ReferencedId { get; } // for Views
        IBalanceTypeEntity BalanceType { get; }
        short? PriorPeriodNumber { get; }
        IPriorPeriodEntity PriorPeriod { get; }
        string Description { get; }
        string Abbreviation { get; }
        string Formula { get; }
        bool IsCalculated { get; }
        VarianceType VarianceType { get; }
        IColumnEntity SumOfBetween { get; }
        IColumnEntity And { get; }
        IColumnEntity PriorYearColumn { get; }
        IEnumerable<IColumnEntity> PriorPeriodColumns { get; }
        void Handle(ColumnUpdateRequest request);
    }
}
