/*
 * Builds a side-by-side detail view of one sync conflict between the local file room and the
 * remote location. The view, both room names, a data access layer and the selected conflict list
 * item are all given at construction. RefreshView turns the item's conflict result into a fresh
 * ConflictDetailViewModel and assigns it to the view. Each row pairs a field label with a local
 * and a remote value as strings, and staff ids are resolved to names along the way. Nothing is
 * cached, so each refresh rebuilds every row from the item's current state.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Enums;
using Galdalin.Engagement.BL.Entities.Enums;
using Galdalin.Engagement.BL.Features.Sync.Binder;
using Galdalin.Engagement.BL.Features.Sync.DataAccessLayer;
using Galdalin.Engagement.UI.Features.Sync.Binder.ViewModel;

namespace Galdalin.Engagement.UI.Features.Sync.Binder
{
    class ConflictDetailPresenter : IConflictDetailPresenter
    {
        private readonly IConflictDetailView _view;
        private readonly string _localFileRoomName;
        private readonly string _remoteFileRoomName;
        /// <summary>
        /// Used for the staff name lookups on both sides, so remote staff ids are also resolved
        /// through this local data access layer.
        /// </summary>
        private readonly IWmAdminDataAccessLayer _localDataAccessLayer;
        /// <summary>
        /// Held by reference, so changes to its LocalWins or RemoteWins flags appear on the next
        /// RefreshView.
        /// </summary>
        private readonly ConflictListItemViewModel _conflictListItemViewModel;

        public ConflictDetailPresenter(IConflictDetailView view, string localFileRoomName, string remoteFileRoomName, IWmAdminDataAccessLayer localDataAccessLayer, ConflictListItemViewModel conflictListItemViewModel)
        {
            _view = view;
            _localFileRoomName = localFileRoomName;
            _remoteFileRoomName = remoteFileRoomName;
            _localDataAccessLayer = localDataAccessLayer;
            _conflictListItemViewModel = conflictListItemViewModel;
        }

        public void RefreshView()
        {
            // A new view model object is assigned on each call instead of updating the existing
            // one.
            _view.ViewModel = BuildViewModel(_conflictListItemViewModel);
        }

        private ConflictDetailViewModel BuildViewModel(ConflictListItemViewModel conflictListItemViewModel)
        {
            ConflictDocResultInfo conflictResult = conflictListItemViewModel.ConflictResult;

            ConflictDetailViewModel returnValue = new ConflictDetailViewModel
                {
                    LocalWins = conflictListItemViewModel.LocalWins,
                    RemoteWins = conflictListItemViewModel.RemoteWins
                };
            // Undecided is true only when neither flag is set. For example, LocalWins false and
            // RemoteWins false gives true. If both flags were true, Undecided would still be
            // false.
            returnValue.Undecided = !conflictListItemViewModel.LocalWins && !conflictListItemViewModel.RemoteWins;

            returnValue.LocalFileRoomName = _localFileRoomName;
            returnValue.RemoteFileRoomName = _remoteFileRoomName;

            // The list order here is the row order shown in the view, and each Field string is the
            // label shown for that row.
            var conflictDetailListItemViewModels = new List<ConflictDetailListItemViewModel>
                {
                    new ConflictDetailListItemViewModel
                    {
                        // In the staff rows, a null name from GetStaffName becomes an empty
                        // string, so no cell holds null. The modified-datetime row joins the
                        // current culture's short date and short time strings with a space.
                        Field = "Index",
                        LocalFileRoomValue = conflictResult.LocalIndex,
                        RemoteLocationValue = conflictResult.RemoteIndex
                    },
                    new ConflictDetailListItemViewModel
                    {
                        Field = "Name",
                        LocalFileRoomValue = conflictResult.LocalName,
                        RemoteLocationValue = conflictResult.RemoteName
                    },
                    new ConflictDetailListItemViewModel
                    {
                        Field = "Type",
                        LocalFileRoomValue = Enum<WorkpaperType>.StringCode(conflictResult.LocalWorkpaperType),
                        RemoteLocationValue = Enum<WorkpaperType>.StringCode(conflictResult.RemoteWorkpaperType)
                    },
                    new ConflictDetailListItemViewModel
                    {
                        Field = "File Extension",
                        LocalFileRoomValue = conflictResult.LocalFileExtension,
                        RemoteLocationValue = conflictResult.RemoteFileExtension
                    },
                    new ConflictDetailListItemViewModel
                    {
                        Field = "Checked out by",
                        LocalFileRoomValue = _localDataAccessLayer.GetStaffName(conflictResult.LocalCheckOutBy) ?? string.Empty,
                        RemoteLocationValue = _localDataAccessLayer.GetStaffName(conflictResult.RemoteCheckOutBy) ?? string.Empty
                    },
                    new ConflictDetailListItemViewModel
                    {
                        Field = "Assigned to",
                        LocalFileRoomValue = _localDataAccessLayer.GetStaffName(conflictResult.LocalAssignedTo) ?? string.Empty,
                        RemoteLocationValue = _localDataAccessLayer.GetStaffName(conflictResult.RemoteAssignedTo) ?? string.Empty
                    },
                    new ConflictDetailListItemViewModel
                    {
                        Field = "Modified by",
                        LocalFileRoomValue = _localDataAccessLayer.GetStaffName(conflictResult.LocalModifiedBy) ?? string.Empty,
                        RemoteLocationValue = _localDataAccessLayer.GetStaffName(conflictResult.RemoteModifiedBy) ?? string.Empty
                    },
                    new ConflictDetailListItemViewModel
                    {
                        Field = "Modified datetime",
                        LocalFileRoomValue = conflictResult.LocalLastModifiedDate.ToShortDateString() + " " + conflictResult.LocalLastModifiedDate.ToShortTimeString(),
                        RemoteLocationValue = conflictResult.RemoteLastModifiedDate.ToShortDateString() + " " + conflictResult.RemoteLastModifiedDate.ToShortTimeString()
                    },
                    new ConflictDetailListItemViewModel
                    {
                        Field = "Deleted",
                        LocalFileRoomValue = conflictResult.LocalDeleted.ToString(),
                        RemoteLocationValue = conflictResult.RemoteDeleted.ToString()
                    },
                    new ConflictDetailListItemViewModel
                    {
                        Field = "Locked",
                        LocalFileRoomValue = conflictResult.LocalIsLocked.ToString(),
                        RemoteLocationValue = conflictResult.RemoteIsLocked.ToString()
                    },
                    new ConflictDetailListItemViewModel
                    {
                        Field = "Frozen",
                        LocalFileRoomValue = conflictResult.LocalIsFrozen.ToString(),
                        RemoteLocationValue = conflictResult.RemoteIsFrozen.ToString()
                    }
                };
            // Fields is set only after the full list is built, so the view model never exposes a
            // partial row set.
            returnValue.Fields = conflictDetailListItemViewModels;

            return returnValue;
        }
    }
}
