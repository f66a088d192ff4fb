/*
 * Holds the user's choice of what to do with a remote binder, as three boolean options plus a
 * RemoteBinderAction value. Each setter raises PropertyChanged when its value actually changes.
 * SelectedAction reduces the booleans to one action by priority: SynchronizeAndOpen, then OpenLfr,
 * then ViewBinderContents, falling back to Cancel. It is computed on each read, raises no
 * notification of its own, and ignores the stored RemoteBinderAction.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Galdalin.Engagement.BL;
using Galdalin.Engagement.UI.Annotations;

namespace Galdalin.Engagement.UI.DoubleClickCFRBinderMessage
{
    public class DoubleClickCfrBinderMessageViewModel : INotifyPropertyChanged
    {
        private bool _openLfr;
        private RemoteBinderAction _remoteBinderAction;
        private bool _synchronizeAndOpen;
        private bool _viewBinderContents;

        /// <summary>
        /// For example, OpenLfr and ViewBinderContents both true with SynchronizeAndOpen false
        /// yields OpenLfr. All three false yields Cancel.
        /// </summary>
        public RemoteBinderAction SelectedAction
        {
            get
            {
                if (SynchronizeAndOpen)
                {
                    return RemoteBinderAction.Synchronize;
                }

                if (OpenLfr)
                {
                    return RemoteBinderAction.OpenLfr;
                }

                if (ViewBinderContents)
                {
                    return RemoteBinderAction.ViewBinder;
                }

                return RemoteBinderAction.Cancel;
            }
        }

        public RemoteBinderAction RemoteBinderAction
        {
            get
            {
                return _remoteBinderAction;
            }
            set
            {
                // Comparing first means assigning the current value raises no event. The same
                // pattern is used in every setter below.
                if (value != _remoteBinderAction)
                {
                    _remoteBinderAction = value;
                    OnPropertyChanged();
                }
            }
        }

        public bool SynchronizeAndOpen
        {
            get
            {
                return _synchronizeAndOpen;
            }
            set
            {
                if (value != _synchronizeAndOpen)
                {
                    _synchronizeAndOpen = value;
                    OnPropertyChanged();
                }
            }
        }

        public bool OpenLfr
        {
            get
            {
                return _openLfr;
            }
            set
            {
                if (value != _openLfr)
                {
                    _openLfr = value;
                    OnPropertyChanged();
                }
            }
        }

        public bool ViewBinderContents
        {
            get
            {
                return _viewBinderContents;
            }
            set
            {
                if (value != _viewBinderContents)
                {
                    _viewBinderContents = value;
                    OnPropertyChanged();
                }
            }
        }

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The handler is copied to a local so the null check and the invoke see the same
            // delegate, even if subscribers change in between.
            var handler = PropertyChanged;
            handler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
