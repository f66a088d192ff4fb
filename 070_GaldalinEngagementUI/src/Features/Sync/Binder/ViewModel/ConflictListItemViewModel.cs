/*
 * Wraps one conflicting document for a list view, carrying display data (icon, index, name, type,
 * extension) and the user's choice of outcome. LocalWins, RemoteWins and Undecided keep each other
 * in step: setting one to true clears the other two, and clearing one picks a fallback, with each
 * change reported through PropertyChanged. These three are the only properties that raise
 * notifications; the display properties change silently. Before any of the three is first set, all
 * start false, so the one-choice rule only holds from the first assignment on.
 */
#region

using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using Galdalin.Engagement.BL.Entities.Enums;
using Galdalin.Engagement.BL.Features.Sync.Binder;
using Galdalin.Engagement.UI.Annotations;

#endregion

namespace Galdalin.Engagement.UI.Features.Sync.Binder.ViewModel
{
    public class ConflictListItemViewModel : INotifyPropertyChanged
    {
        #region Fields

        private Image _icon;
        private string _index;
        private string _name;
        private WorkpaperType _workpaperType;
        private string _type;
        private string _fileExtension;
        private bool _localWins;
        private bool _remoteWins;
        private bool _undecided;
        private ConflictDocResultInfo _conflictResult;

        #endregion

        #region Constructors

        /// <summary>
        /// The constructor only stores the result; Icon, Name and the other display properties keep
        /// their defaults until a caller assigns them.
        /// </summary>
        [SuppressMessage("ReSharper", "ExplicitCallerInfoArgument")]
        public ConflictListItemViewModel(ConflictDocResultInfo conflictResult)
        {
            ConflictResult = conflictResult;
        }

        #endregion

        #region Properties

        public Image Icon
        {
            get
            {
                var result = _icon;

                return result;
            }
            set { _icon = value; }
        }

        public string Index
        {
            get
            {
                var result = _index;

                return result;
            }
            set { _index = value; }
        }

        public string Name
        {
            get
            {
                var result = _name;

                return result;
            }
            set { _name = value; }
        }

        public WorkpaperType WorkpaperType
        {
            get
            {
                var result = _workpaperType;

                return result;
            }
            set { _workpaperType = value; }
        }

        public string Type
        {
            get
            {
                var result = _type;

                return result;
            }
            set { _type = value; }
        }

        public string FileExtension
        {
            get
            {
                var result = _fileExtension;

                return result;
            }
            set { _fileExtension = value; }
        }

        public bool LocalWins
        {
            get
            {
                var result = _localWins;

                return result;
            }
            set
            {
                // This equality guard stops the setters from looping forever when they call each
                // other; without it, LocalWins = false would set Undecided, which would set
                // LocalWins again, and so on.
                if (_localWins == value)
                    return;
                _localWins = value;
                OnPropertyChanged("LocalWins");
                // Example: with RemoteWins true, setting LocalWins = true raises LocalWins, then
                // RemoteWins = false raises RemoteWins and sets Undecided to !LocalWins, which is
                // false and so does nothing.
                if (_localWins)
                {
                    RemoteWins = false;
                    Undecided = false;
                }
                else
                {
                    // Example: clearing LocalWins while RemoteWins is false sets Undecided = true,
                    // whose setter then finds both win flags already false.
                    Undecided = !RemoteWins;
                }
            }
        }

        public bool RemoteWins
        {
            get
            {
                var result = _remoteWins;

                return result;
            }
            set
            {
                if (_remoteWins == value)
                    return;
                _remoteWins = value;
                OnPropertyChanged("RemoteWins");
                if (_remoteWins)
                {
                    LocalWins = false;
                    Undecided = false;
                }
                else
                {
                    // Mirrors LocalWins: with nothing left winning, the item falls back to
                    // Undecided.
                    Undecided = !LocalWins;
                }
            }
        }

        public bool Undecided
        {
            get
            {
                var result = _undecided;

                return result;
            }
            set
            {
                if (_undecided == value)
                    return;
                _undecided = value;
                OnPropertyChanged("Undecided");
                if (_undecided)
                {
                    LocalWins = false;
                    RemoteWins = false;
                }
                else
                {
                    // Clearing Undecided picks local as the default: with RemoteWins false,
                    // LocalWins becomes true, raising LocalWins; its own setter then finds
                    // RemoteWins and Undecided already false.
                    LocalWins = !RemoteWins;
                }
            }
        }

        public ConflictDocResultInfo ConflictResult
        {
            get
            {
                var result = _conflictResult;

                return result;
            }
            // Set only by the constructor, so the wrapped result stays fixed for the item's
            // lifetime.
            private set { _conflictResult = value; }
        }

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Methods

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The handler is copied to a local first so that a subscriber leaving between the null
            // check and the call cannot cause a null reference; callers must pass names that match
            // the property names exactly.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
