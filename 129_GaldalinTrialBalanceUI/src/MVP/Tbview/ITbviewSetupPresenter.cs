using Galdalin.TrialBalance.BL.Models;

namespace Galdalin.TrialBalance.UI.MVP.Tbview
{
    public interface ITbviewSetupPresenter
    {
        /// <summary>
        /// Initialize the view
        /// </summary>
        void InitializeView();

        /// <summary>
        /// Handle the selected Tbview
        /// </summary>
        /// <param name="tbview">The Tbview</param>
        void HandleTbviewSelected(TbviewViewModel tbview);

        /// <summary>
        /// Handle a pending add
        /// </summary>
        /// <param name="tbview">The Tbview</param>
        void HandlePendingAdd(TbviewViewModel tbview);

        /// <summary>
        /// Handle an update
        /// </summary>
        /// <param name="tbview">The Tbview</param>
        void HandleUpdate(TbviewViewModel tbview);

        /// <summary>
        /// Handles deletion.
        /// View has already confirmed with user.
        /// </summary>
        /// <param name="tbview"></param>
        void HandleDelete(TbviewViewModel tbview);

        /// <summary>
        /// Handle close of the form
        /// </summary>
        /// <param name="tbview">The Tbview</param>
        void HandleClose(TbviewViewModel tbview);

        /// <summary>
        /// Cancel an pending add
        /// </summary>
        /// <param name="tbview">The Tbview</param>
        void CancelPendingAdd(TbviewViewModel tbview);

        /// <summary>
        /// Validate the New Tbview Name
        /// </summary>
        /// <param name="tbview">The Tbview</param>
        /// <param name="value">The value</param>
        /// <returns></returns>
        ValidationResult ValidateName(TbviewViewModel tbview, object value);

        /// <summary>
        /// Proposes a name for a new view; the argument is the view being copied, when the new view
        /// starts as a copy.
        /// </summary>
        string GetInitialName(TbviewViewModel copyFromExisting);

        /// <summary>
        /// the final selection in the editing form.
        /// </summary>
        short? FinalSelection { get; set; }
    }


}
