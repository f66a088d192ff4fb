/*
 * Holds one roll-forward choice for binding. Id and Description raise PropertyChanged only when
 * the new value differs from the stored one. ToString returns Description, so controls that show
 * items by ToString display that text.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Galdalin.Engagement.BL.Entities.Enums;
using Galdalin.Engagement.UI.Annotations;

namespace Galdalin.Engagement.UI.Shared
{
    public class RollForwardOptionViewModel : INotifyPropertyChanged
    {
        private string _description;
        private RollForward _id;

        public RollForward Id
        {
            get => _id;
            set
            {
                if (value == _id) return;
                _id = value;
                OnPropertyChanged(nameof(Id));
            }
        }

        public string Description
        {
            get => _description;
            set
            {
                if (value == _description) return;
                _description = value;
                OnPropertyChanged(nameof(Description));
            }
        }

        /// <summary>
        /// AccessKey is a plain auto-property and raises no change notification.
        /// </summary>
        public char AccessKey { get; set; }


        public override string ToString() => Description;

        #region INotifyPropertyChanged implementation

        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Reading the delegate into a local first means a handler removed between the null
            // check and the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            handler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
