/*
 * Holds one tbview row for binding and raises PropertyChanged when Name changes or when Refresh is
 * called. A row with the PendingAdd id or with a CopyFromExisting source is marked as pending.
 */
using Infragistics.Win;
using Galdalin.CommonLibrary;
using System.ComponentModel;
using System.Windows.Forms;

namespace Galdalin.TrialBalance.UI.MVP.Tbview
{
    public class TbviewViewModel
        : INotifyPropertyChanged
    {
        private string _name;

        /// <summary>
        /// True only when the id equals the PendingAdd value of -1.
        /// </summary>
        public bool IsPendingAdd { get => TbviewIntId == Constants.PendingAdd; }
        public bool IsPendingCopy { get => CopyFromExisting != null; }

        public class Constants
        {
            public const short PendingAdd = -1;
        }

        public TbviewViewModel() { }

        public short TbviewIntId                    { get; set; }
        public TbviewViewModel CopyFromExisting     { get; set; }

        public string Name
        {
            get
            {
                return _name;
            }

            set
            {
                // Assigning the same name again raises no event.
                if (_name == value) { return; }

                _name = value;

                // Substring(4) drops the first four characters of the name that Reflector returns.
                // If that name is the setter's method name, set_Name, this leaves Name.
                var fieldName = Reflector.GetFunctionName(false).Substring(4);
                OnPropertyChanged(fieldName);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Lets a caller raise PropertyChanged for any field name, whether or not it has changed.
        /// </summary>
        public void Refresh(string field)
        {
            OnPropertyChanged(field);
        }
    }
}
