/*
 * Holds one journal entry line for binding and raises PropertyChanged only when a property's value
 * really changes. The event names come from the nested enum's member names. A line starts either
 * blank, with its account id set to -1, or copied from a line entity, where the M3 type is worked
 * out against the account's default. AccountId also keeps the id it replaced in
 * PreviousAccountIntId.
 */
using System.ComponentModel;
using Galdalin.TrialBalance.BL.Entities;
using System.Runtime.CompilerServices;
using Galdalin.TrialBalance.UI.Annotations;
using Galdalin.TrialBalance.BL.Enums;

namespace Galdalin.TrialBalance.UI.MVP.JournalEntryDetail.ViewModel
{
    public class JournalEntryLineViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// The member names are passed through ToString as the PropertyChanged names, so each one
        /// must match its property name exactly. Renaming a property without renaming its member
        /// would break binding.
        /// </summary>
        public enum JournalEntryLineViewModelField
        {
            Id,
            AccountId,
            AccountDescription,
            Credit,
            Debit,
            M3Type,
            Link
        }

        private int _id;
        private int _accountId;
        private string _accountDescription;
        private decimal _credit, _debit;
        private M3Type _m3Type;
        private string _link;

        /// <summary>
        /// The field starts at 0, so setting -1 raises a change and sets PreviousAccountIntId to 0.
        /// The next line then overwrites that with -1.
        /// </summary>
        public JournalEntryLineViewModel()
        {
            AccountId = -1;
            PreviousAccountIntId = -1;
        }

        /// <summary>
        /// The line's Account must not be null. Each setter raises PropertyChanged here, but no
        /// handler can be attached yet. After this, PreviousAccountIntId is 0, the field default.
        /// </summary>
        public JournalEntryLineViewModel(IJournalEntryLineEntity journalEntryLine)
        {
            Id = journalEntryLine.JournalEntryLineId;
            AccountId = journalEntryLine.Account.AccountIntId;
            AccountDescription = journalEntryLine.Account.Description;
            Credit = journalEntryLine.Credit;
            Debit = journalEntryLine.Debit;
            M3Type = GetM3Type(journalEntryLine);
            Link = journalEntryLine.Link;
        }

        /// <summary>
        /// If the account has no default, the result is None whatever the line holds. Otherwise the
        /// line's own type wins unless it is None. For example, account default A with line None
        /// gives A, and account default A with line B gives B.
        /// </summary>
        private M3Type GetM3Type(IJournalEntryLineEntity journalEntryLine)
        {
            return journalEntryLine.Account.DefaultM3Type == M3Type.None
                       ? M3Type.None
                       : (M3Type)journalEntryLine.M3Type == M3Type.None ? journalEntryLine.Account.DefaultM3Type : (M3Type)journalEntryLine.M3Type;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the handler to a local first means a handler removed between the null check
            // and the call cannot cause a null invocation.
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }


        public int Id
        {
            get
			{
                return _id;
			}
            set
			{
                // Setting the same value returns early, so no event is raised for it.
                if (_id == value) return;
                _id = value;
                OnPropertyChanged(JournalEntryLineViewModelField.Id.ToString());
			}
        }

        public int PreviousAccountIntId { get; private set; }
        public int AccountId
        {
            get
            {
                return _accountId;
            }
            set
            {
                // PreviousAccountIntId is set only after the event. Handlers running inside the
                // event still see the id from the change before this one. For example, going from
                // 5 to 7, handlers see 7 and the older previous value, and 5 is stored only
                // afterwards.
                if (_accountId == value) return;                
                var oldaccid = _accountId;
                _accountId = value;
                OnPropertyChanged(JournalEntryLineViewModelField.AccountId.ToString());
                PreviousAccountIntId = oldaccid;
            }
        }

        public string AccountDescription
        {
            get
			{
                return _accountDescription;
			}
            set
			{
                // Strings are compared by value here, so assigning equal text raises no event.
                if (_accountDescription == value) return;
                _accountDescription = value;
                OnPropertyChanged(JournalEntryLineViewModelField.AccountDescription.ToString());
            }
        }

        public decimal Credit
        {
            get
			{
                return _credit;
			}
            set
			{
                if (_credit == value) return;
                _credit = value;
                OnPropertyChanged(JournalEntryLineViewModelField.Credit.ToString());
 			}
        }

        public decimal Debit
        {
            get
			{
                return _debit;
			}
            set
			{
                if (_debit == value) return;
                _debit = value;
                OnPropertyChanged(JournalEntryLineViewModelField.Debit.ToString());
 			}
        }
  
        public M3Type M3Type
        {
            get
            {
                return _m3Type;
            }
            set
            {
                if (_m3Type == value) return;
                _m3Type = value;
                OnPropertyChanged(JournalEntryLineViewModelField.M3Type.ToString());
            }
        }

        public string Link
        {
            get
            {
                return _link;
            }
            set
            {
                if (_link == value) return;
                _link = value;
                OnPropertyChanged(JournalEntryLineViewModelField.Link.ToString());
            }
        }
    }
}
