/*
 * Loads send-to-tax view models without taking any argument.
 */
using System.Collections.Generic;

namespace Galdalin.TrialBalance.BL.Models.GroupClassifications
{
    public interface ILoadSendToTaxes
    {
        IEnumerable<SendToTaxViewModel> Load();

    }
}
