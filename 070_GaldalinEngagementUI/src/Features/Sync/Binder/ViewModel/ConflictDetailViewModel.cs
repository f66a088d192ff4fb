/*
 * Describes one conflict in detail: the two file room names, the three outcome flags, and the list
 * of per-field rows built from ConflictDetailListItemViewModel. All members are plain auto-style
 * properties with no notification and no cross-checks. The list is assigned and returned by
 * reference, so changes made through Fields show up in the same list any holder already has.
 */
#region

using System.Collections.Generic;

#endregion

namespace Galdalin.Engagement.UI.Features.Sync.Binder.ViewModel
{
    public class ConflictDetailViewModel
    {
        #region Fields

        /// <summary>
        /// Unlike ConflictListItemViewModel, these three flags are independent: setting one does
        /// not clear the others, so a caller can leave more than one true or all false.
        /// </summary>
        private bool _localWins;
        private bool _remoteWins;
        private bool _undecided;
        private string _localFileRoomName;
        private string _remoteFileRoomName;
        /// <summary>
        /// Stays null until assigned; the getter does not create an empty list.
        /// </summary>
        private List<ConflictDetailListItemViewModel> _fields;

        #endregion

        #region Properties

        public bool LocalWins
        {
            get
            {
                var result = _localWins;

                return result;
            }
            set { _localWins = value; }
        }

        public bool RemoteWins
        {
            get
            {
                var result = _remoteWins;

                return result;
            }
            set { _remoteWins = value; }
        }

        public bool Undecided
        {
            get
            {
                var result = _undecided;

                return result;
            }
            set { _undecided = value; }
        }

        public string LocalFileRoomName
        {
            get
            {
                var result = _localFileRoomName;

                return result;
            }
            set { _localFileRoomName = value; }
        }

        public string RemoteFileRoomName
        {
            get
            {
                var result = _remoteFileRoomName;

                return result;
            }
            set { _remoteFileRoomName = value; }
        }

        public List<ConflictDetailListItemViewModel> Fields
        {
            get
            {
                var result = _fields;

                return result;
            }
            set { _fields = value; }
        }

        #endregion
    }
}
