/*
 * Groups every conflicting document found against one remote under that remote's name. Both
 * members are plain properties with no notification.
 */
#region

using System.Collections.Generic;

#endregion

namespace Galdalin.Engagement.UI.Features.Sync.Binder.ViewModel
{
    public class ConflictViewModel
    {
        #region Fields

        private string _remoteName;

        /// <summary>
        /// Assigned and returned by reference; null until set, and not created by the getter.
        /// </summary>
        private List<ConflictListItemViewModel> _conflicts;

        #endregion

        #region Properties

        public string RemoteName
        {
            get
            {
                var result = _remoteName;

                return result;
            }
            set { _remoteName = value; }
        }

        public List<ConflictListItemViewModel> Conflicts
        {
            get
            {
                var result = _conflicts;

                return result;
            }
            set { _conflicts = value; }
        }

        #endregion
    }
}
