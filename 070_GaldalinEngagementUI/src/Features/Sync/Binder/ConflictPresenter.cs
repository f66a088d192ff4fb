using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Enums;
using Galdalin.Engagement.BL.Entities.Enums;
using Galdalin.Engagement.BL.Features.Sync.Binder;
using Galdalin.Engagement.UI.Features.Sync.Binder.ViewModel;
using Galdalin.Engagement.UI.Helpers;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Galdalin.Engagement.UI.Features.Sync.Binder
{
    /// <summary>
    /// The presenter holds the conflict list it was given and writes choices into each item's
    /// ConflictResult.
    /// </summary>
    internal class ConflictPresenter : IConflictPresenter
    {
        /// <summary>
        /// The conflict orchrestrator
        /// </summary>
        private readonly ConflictOrchestrator _orchestrator;
        /// <summary>
        /// The conflict view
        /// </summary>
        private readonly IConflictView _view;
        /// <summary>
        /// The local device early name
        /// </summary>
        private readonly string _localName;
        /// <summary>
        /// The remote device early name
        /// </summary>
        private readonly string _remoteName;
        /// <summary>
        /// The conflicts list
        /// </summary>
        private readonly List<ConflictDocResultInfo> _conflicts;

        /// <summary>
        /// Initializes a new instance of the <see cref="ConflictPresenter"/> class.
        /// </summary>
        public ConflictPresenter(ConflictOrchestrator orchestrator, IConflictView view, string localName, string remoteName, List<ConflictDocResultInfo> conflicts)
        {
            _orchestrator = orchestrator;
            _view = view;
            _localName = localName;
            _remoteName = remoteName;
            _conflicts = conflicts;
        }

        /// <summary>
        /// Refresh the view.
        /// </summary>
        public void RefreshView()
        {
            // Rebuilding the view model resets every row to local wins and drops earlier choices.
            _view.ViewModel = BuildViewModel(_conflicts);
        }

        /// <summary>
        /// Builds the view model from the conflict list results.
        /// </summary>
        /// <param name="conflicts">The conflicts.</param>
        /// <returns>ConflictViewModel.</returns>
        private ConflictViewModel BuildViewModel(List<ConflictDocResultInfo> conflicts)
        {
            return new ConflictViewModel()
                {
                    RemoteName = _remoteName,
                    Conflicts = conflicts.Select(c =>
                    {
                        // Every row starts with the local copy as the winner. Icon, index, name
                        // and type all come from the local side, not the remote one.
                        return new ConflictListItemViewModel(c)
                        {
                            Icon = IconHelper.GetImage(c.LocalWorkpaperType, c.LocalFileExtension),
                            Index = c.LocalIndex,
                            Name = c.LocalName,
                            WorkpaperType = c.LocalWorkpaperType,
                            Type = Enum<WorkpaperType>.StringCode(c.LocalWorkpaperType),
                            FileExtension = c.LocalFileExtension,
                            LocalWins = true,
                            RemoteWins = false,
                            Undecided = false
                        };
                    }).ToList()
                };
        }

        /// <summary>
        /// Handles the view details button.
        /// </summary>
        public void HandleViewDetails()
        {
            var selectedConflict = _view.SelectedConflict;
            // With no row selected, the button does nothing.
            if (selectedConflict != null)
            {
                ConflictDetailViewModel conflictDetailResult;
                // The row's flags are copied back only when ChooseWinner returns true. Otherwise
                // the row keeps its previous choice and the view is not refreshed.
                if (_orchestrator.ChooseWinner(_localName, _remoteName, selectedConflict, out conflictDetailResult))
                {
                    selectedConflict.LocalWins = conflictDetailResult.LocalWins;
                    selectedConflict.RemoteWins = conflictDetailResult.RemoteWins;
                    selectedConflict.Undecided = conflictDetailResult.Undecided;
                    // The view is redrawn because the selected row was changed in place.
                    _view.RefreshView();
                }
            }
        }

        /// <summary>
        /// Handles the ok button. Sets the ConflictOrchestrator results then closes the form.
        /// </summary>
        /// <returns>System.Boolean.</returns>
        public bool HandleOk()
        {
            // The warning appears only if at least one conflict still keeps the local copy. When
            // every conflict was switched to remote or undecided, the results are written without
            // asking.
            if (_view.ViewModel.Conflicts.Any(c => c.LocalWins)) 
            {
                var decision = AppMessageBox.ShowYesNo(Resources.SyncAreYouSureYouWantToChooseLocalWinsForConflicts, MessageBoxIcon.Warning);
                if (decision != DialogResult.Yes )
                {
                    // Returning false keeps the form open with the choices as they stand.
                    return false;
                }
            }
            // Result is 1 when local wins, -1 when remote wins and 0 when neither is chosen. It is
            // written only after the confirmation passes, so a declined prompt leaves every result
            // untouched.
            _view.ViewModel.Conflicts.ForEach(c => c.ConflictResult.Result = c.LocalWins ? 1 : c.RemoteWins ? -1 : 0);
            return true;
        }

        /// <summary>
        /// Handles the cancel button. Closes the form with a cancel result.
        /// </summary>
        /// <returns>System.Boolean.</returns>
        public bool HandleCancel()
        {
            // Cancelling counts only after a Yes. Any other answer keeps the form open, and no
            // conflict result is written on this path.
            return AppMessageBox.ShowYesNo(Resources.SyncAreYouSureYouWantToCancelConflicts, MessageBoxIcon.Warning) == DialogResult.Yes;
        }
    }
}
