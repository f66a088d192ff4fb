/*
 * Holds one account class (id, description, abbreviation) for data binding and raises
 * PropertyChanged whenever one of those three is set. It owns a list of its ratio classes, created
 * once in the constructor. An implicit conversion lets the class stand in for its id as a nullable
 * int.
 */
using System.ComponentModel;

namespace Galdalin.TrialBalance.BL.Models.GroupClassifications
{
    public class AccountClassViewModel : INotifyPropertyChanged
    {
        private readonly RatioClassViewModelCollection _ratioClasses;

        private int _id;
        private string _description;
        private string _abbreviation;

        public AccountClassViewModel()
        {
            _ratioClasses = new RatioClassViewModelCollection();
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

        /// <summary>
        /// Read-only, so callers change what the list holds but never replace the list, and it is
        /// never null.
        /// </summary>
        public RatioClassViewModelCollection RatioClasses
        {
            get { return _ratioClasses; }
        }

        /// <summary>
        /// Unlike the properties above, setting Sequence raises no change notification.
        /// </summary>
        public int Sequence { get; set; }

        public int ToInt()
        {
            return Id;
        }

        /// <summary>
        /// A null view model converts to null; otherwise the result is its Id, so an account class
        /// with Id 7 passed where an int? is expected yields 7.
        /// </summary>
        public static implicit operator int? (AccountClassViewModel vm)
        {
            return vm == null ? (int?)null : vm.ToInt();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
