/*
 * Exposes, read-only, one trial balance and a sequence of tbview entities.
 */
using System.Collections.Generic;
using Galdalin.TrialBalance.BL.Entities;

namespace Galdalin.TrialBalance.BL.Models
{
    public interface ITbviewSetupModel
    {
        ITrialBalanceEntity TrialBalance { get; }
        IEnumerable<ITbviewEntity> Tbviews { get; }
        
    }
}
