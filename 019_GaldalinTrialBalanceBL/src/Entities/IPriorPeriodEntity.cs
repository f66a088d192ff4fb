/*
 * Declares a prior period by number, name, abbreviation, and begin and end dates.
 */
using System;

namespace Galdalin.TrialBalance.BL.Entities
{
    public interface IPriorPeriodEntity
    {
        short PriorPeriodNo { get; }
        string Name { get; }
        string Abbreviation { get; }
        DateTime EndDate { get; }
        DateTime BeginDate { get; }
    }
}
