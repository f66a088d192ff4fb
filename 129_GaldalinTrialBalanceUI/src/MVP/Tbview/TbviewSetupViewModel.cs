/*
 * Holds a BindingList of TbviewViewModel items, which raises list-change notifications for data
 * binding.
 */
namespace Galdalin.TrialBalance.UI.MVP.Tbview
{
    using System.ComponentModel;

    public class TbviewSetupViewModel
    {
        public BindingList<TbviewViewModel> Tbviews { get; set; }

        /// <summary>
        /// Leaves Tbviews null until a caller assigns it.
        /// </summary>
        public TbviewSetupViewModel() {  }
    }
}
