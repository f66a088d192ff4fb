/*
 * Wraps one value and raises PropertyChanged with the name "Value" on every set, even when the new
 * value equals the old one.
 */
using System.ComponentModel;

namespace MELRILIX.CommonUIFramework.Controls
{
    public class Observable<T> : INotifyPropertyChanged
    {
        private T value;
        public Observable() { }

        /// <summary>
        /// Assigns the field directly, so no event is raised at construction.
        /// </summary>
        public Observable(T value)
        {
            this.value = value;
        }

        public T Value { get { return value; } set { this.value = value; OnPropertyChanged("Value"); } }

        public static implicit operator T(Observable<T> val)
        {   
            return val.value;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string prop)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(prop));
            }
        }
    }
}
