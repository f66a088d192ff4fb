/*
 * Holds the state a binder content viewer binds to: the selected binder, its content, images
 * looked up by string key, the tab selected before adding a workpaper was launched, and whether
 * workpapers can be added. Each of these properties raises PropertyChanged through
 * OnPropertyChanged, and only when the new value differs from the stored one.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using Galdalin.Engagement.BL.Features.BinderContentView;
using Galdalin.Engagement.Infrastructure.Guids;
using Galdalin.Engagement.UI.Annotations;

namespace Galdalin.Engagement.UI.BinderContentView
{
    public class BinderContentViewerViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// An auto-property, so setting it raises no PropertyChanged and bound views are not told
        /// of changes.
        /// </summary>
        public int NumberOfReviewers { get; set; }

        SelectedBinder _binder;
        public SelectedBinder Binder
        {
            get => _binder;
            set
            {
                // An equal value returns before notifying, so reassigning the same binder fires no
                // event.
                if (Equals(value, _binder)) return;
                _binder = value;
                OnPropertyChanged();
            }
        }

        BinderContentViewModel _binderContent;
        public BinderContentViewModel BinderContent
        {
            get => _binderContent;
            set
            {
                if (Equals(value, _binderContent)) return;
                _binderContent = value;
                OnPropertyChanged();
            }
        }

        Dictionary<string, Image> _images;
        public Dictionary<string, Image> Images
        {
            get => _images;
            set
            {
                // Dictionary does not override Equals, so this compares references: changing
                // entries inside the current dictionary fires nothing, and only assigning another
                // instance notifies.
                if (Equals(value, _images)) return;
                _images = value;
                OnPropertyChanged();
            }
        }

        TabGuid _selectedTabBeforeLaunchAddWorkpaper;
        public TabGuid SelectedTabBeforeLaunchAddWorkpaper
        {
            get => _selectedTabBeforeLaunchAddWorkpaper;
            set
            {
                if (Equals(value, _selectedTabBeforeLaunchAddWorkpaper)) return;
                _selectedTabBeforeLaunchAddWorkpaper = value;
                OnPropertyChanged();
            }
        }

        bool _canAddWorkpapers;
        public bool CanAddWorkpapers
        {
            get => _canAddWorkpapers;
            set
            {
                if (value == _canAddWorkpapers) return;
                _canAddWorkpapers = value;
                OnPropertyChanged();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the caller's name, so a call from the Binder setter raises the
        /// event with "Binder".
        /// </summary>
        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The null-conditional call skips raising when nothing has subscribed.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
