/*
 * Holds one ratio class (id, owning account class, description and abbreviation) for data binding.
 * Each setter stores the value and then raises PropertyChanged with that property's name, even
 * when the value is unchanged. An implicit conversion turns the view model into a nullable int
 * carrying its Id.
 */
using System;
using System.ComponentModel;
using PostSharp;

namespace Galdalin.TrialBalance.BL.Models.GroupClassifications
{
    [Serializable]
    public class RatioClassViewModel : INotifyPropertyChanged
    {
        public int AccountClassId
        {
            get { return _accountClassId; }
            set
            {
                _accountClassId = value;
                OnPropertyChanged("AccountClassId");
            }
        }

        public int Id
        {
            get { return _id; }
            set
            {
                _id = value;
                OnPropertyChanged("Id");
            }
        }

        public string Description
        {
            get { return _description; }
            set
            {
                _description = value;
                OnPropertyChanged("Description");
            }
        }

        public string Abbreviation
        {
            get { return _abbreviation; }
            set
            {
                _abbreviation = value;
                OnPropertyChanged("Abbreviation");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// A null view model converts to null; otherwise, for example, an instance with Id 7
        /// converts to 7.
        /// </summary>
        public static implicit operator int?(RatioClassViewModel vm)
        {
            return vm == null ? default(int?) : vm.Id;
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate to a local before the null check means a handler removed on
            // another thread between the check and the call can't leave a null to invoke.
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        private string _abbreviation;

        private int _accountClassId;

        private string _description;

        private int _id;
    }
}
