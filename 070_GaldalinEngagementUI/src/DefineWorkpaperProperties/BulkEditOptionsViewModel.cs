/*
 * Holds the state a bulk edit options dialog binds to: caption and label texts, the root of a tab
 * tree with the chosen tab, the chosen roll-forward value with its list of options, and whether OK
 * is enabled. Every setter returns early when the new value equals the stored one; otherwise it
 * stores the value and raises PropertyChanged with the property's name, so a bound view hears only
 * of real changes. No setter checks a value against another property, so this class does not
 * require SelectedTab to lie in TabRoot's tree.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Galdalin.Engagement.BL.Entities.Enums;
using Galdalin.Engagement.UI.Annotations;
using Galdalin.Engagement.UI.Shared;
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.Engagement.UI.DefineWorkpaperProperties
{
    [Log]
    public class BulkEditOptionsViewModel : INotifyPropertyChanged
    {
        private SimpleTabViewModel _tabRoot;
        private string _formText;
        private string _tabLocationLabelText;
        private string _rollForwardOptionsText;
        private string _okButtonText;
        private string _cancelButtonText;
        private string _helpButtonText;

        private SimpleTabViewModel _selectedTab;
        private RollForward _selectedRollForward;
        private List<RollForwardOptionViewModel> _rollForwardOptions;

        private bool _enableOk;

        public SimpleTabViewModel TabRoot
        {
            get => _tabRoot;
            set
            {
                // Equals defers to SimpleTabViewModel's own equality, so assigning an object equal
                // to the stored one leaves the field unchanged and raises nothing.
                if (Equals(value, _tabRoot)) return;
                _tabRoot = value;
                OnPropertyChanged(nameof(TabRoot));
            }
        }

        public bool EnableOk
        {
            get => _enableOk;
            set
            {
                // Plain value comparison on bool: setting true twice in a row raises one
                // notification.
                if (value == _enableOk) return;
                _enableOk = value;
                OnPropertyChanged(nameof(EnableOk));
            }
        }

        public string FormText
        {
            get => _formText;
            set
            {
                // String == compares contents, so assigning an equal but separate string is a
                // no-op, and so is assigning null over null.
                if (value == _formText) return;
                _formText = value;
                OnPropertyChanged(nameof(FormText));
            }
        }

        public string TabLocationLabelText
        {
            get => _tabLocationLabelText;
            set
            {
                if (value == _tabLocationLabelText) return;
                _tabLocationLabelText = value;
                OnPropertyChanged(nameof(TabLocationLabelText));
            }
        }

        public string RollForwardOptionsText
        {
            get => _rollForwardOptionsText;
            set
            {
                if (value == _rollForwardOptionsText) return;
                _rollForwardOptionsText = value;
                OnPropertyChanged(nameof(RollForwardOptionsText));
            }
        }

        public string OkButtonText
        {
            get => _okButtonText;
            set
            {
                if (value == _okButtonText) return;
                _okButtonText = value;
                OnPropertyChanged(nameof(OkButtonText));
            }
        }

        public string CancelButtonText
        {
            get => _cancelButtonText;
            set
            {
                if (value == _cancelButtonText) return;
                _cancelButtonText = value;
                OnPropertyChanged(nameof(CancelButtonText));
            }
        }

        public string HelpButtonText
        {
            get => _helpButtonText;
            set
            {
                if (value == _helpButtonText) return;
                _helpButtonText = value;
                OnPropertyChanged(nameof(HelpButtonText));
            }
        }

        public SimpleTabViewModel SelectedTab
        {
            get => _selectedTab;
            set
            {
                if (Equals(value, _selectedTab)) return;
                _selectedTab = value;
                OnPropertyChanged(nameof(SelectedTab));
            }
        }

        public RollForward SelectedRollForward
        {
            get => _selectedRollForward;
            set
            {
                // Enum values compare by their underlying number, so reselecting the same option
                // raises nothing.
                if (value == _selectedRollForward) return;
                _selectedRollForward = value;
                OnPropertyChanged(nameof(SelectedRollForward));
            }
        }

        public List<RollForwardOptionViewModel> RollForwardOptions
        {
            get => _rollForwardOptions;
            set
            {
                // List<T> does not override Equals, so this is a reference check: a new list
                // holding the same items still notifies, while adding to or removing from the
                // current list raises nothing.
                if (Equals(value, _rollForwardOptions)) return;
                _rollForwardOptions = value;
                OnPropertyChanged(nameof(RollForwardOptions));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The setters pass nameof explicitly; CallerMemberName fills in the name only when a
        /// caller inside a property omits the argument.
        /// </summary>
        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Copying the delegate first means a subscriber that detaches between the null check
            // and the call cannot cause a NullReferenceException.
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
