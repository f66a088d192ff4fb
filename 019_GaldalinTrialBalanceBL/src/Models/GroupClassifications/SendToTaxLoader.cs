/*
 * Supplies the two fixed send-to-tax choices, true shown as "Yes" and then false as "No", in a new
 * list on each call.
 */
using System.Collections.Generic;

namespace Galdalin.TrialBalance.BL.Models.GroupClassifications
{
    public class SendToTaxLoader : ILoadSendToTaxes
    {
        public IEnumerable<SendToTaxViewModel> Load()
        {
            return new List<SendToTaxViewModel>
            {
                new SendToTaxViewModel {TrueFalse = true, Desc = "Yes"},
                new SendToTaxViewModel {TrueFalse = false, Desc = "No"}
            };
        }
    }
}
