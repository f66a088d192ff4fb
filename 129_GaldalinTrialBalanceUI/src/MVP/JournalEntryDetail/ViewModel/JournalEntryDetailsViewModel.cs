/*
 * Holds the editing state of one journal entry for the detail screen: the header values, the bound
 * lines, the lists the choices are drawn from, and an Enabled flag for each input. Changing a
 * header value through a property, or changing the bound line list, raises IsChanged. Difference
 * totals the lines to show whether the entry balances. GetFilteredM3TypesViewModels narrows the M3
 * choices to those that fit a given line's type. TrialBalanceViewModel matches trial balances by
 * workpaper GUID alone, so an instance built from a second read of the same workpaper counts as
 * equal.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using PostSharp.Patterns.Contracts;
using PostSharp.Patterns.Diagnostics;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.UI.MVP.JournalEntryDetail.ViewModel
{
    public class JournalEntryDetailsViewModel
    {
        /// <summary>
        /// IsChanged is only ever set to true in this class, never cleared, so any reset is left to
        /// the caller.
        /// </summary>
        public bool IsNew;
        public bool IsChanged;
        public bool IsReadOnly;
        public bool IsLaunchedFromSummary;

        public TrialBalanceViewModel TrialBalance;
        public List<TrialBalanceViewModel> TrialBalances;
        public bool TrialBalanceEnabled;


        private JournalEntryTypeViewModel _journalEntryType;
        public List<JournalEntryTypeViewModel> JournalEntryTypes;
        public bool JournalEntryTypeEnabled;


        private int _journalEntryNumber;
        public bool JournalEntryNumberEnabled;


        private string _description;
        public bool DescriptionEnabled;


        private string _workpaperReference;
        public bool WorkpaperReferenceEnabled;


        private RollForwardSetting _rollForwardSetting;
        public bool RollForwardSettingEnabled;


        private BindingList<JournalEntryLineViewModel> _lines;
        public bool LinesEnabled;

        public List<AccountViewModel> Accounts;
        public bool AccountsEnabled;

        public bool IsM3Applicable;
        public FilterableBindingList<M3TypesViewModel> M3Types;



        #region Properties

        public JournalEntryTypeViewModel JournalEntryType
        {
            get => _journalEntryType;
            set
            {
                // Returning early on an equal value keeps IsChanged false when the screen writes
                // back the value it already holds; the other setters follow the same rule.
                if (value == _journalEntryType)
                    return;
                _journalEntryType = value;
                IsChanged = true;
            }
        }

        public int JournalEntryNumber
        {
            get => _journalEntryNumber;
            set
            {
                if (value == _journalEntryNumber)
                    return;
                _journalEntryNumber = value;
                IsChanged = true;
            }
        }

        public string Description
        {
            get => _description;
            set
            {
                // String == compares by value, so writing the same text back leaves IsChanged
                // untouched.
                if (value == _description)
                    return;
                _description = value;
                IsChanged = true;
            }
        }

        public string WorkpaperReference
        {
            get => _workpaperReference;
            set
            {
                if (value == _workpaperReference)
                    return;
                _workpaperReference = value;
                IsChanged = true;
            }
        }

        public RollForwardSetting RollForwardSetting
        {
            get => _rollForwardSetting;
            set
            {
                if (value == _rollForwardSetting)
                    return;
                _rollForwardSetting = value;
                IsChanged = true;
            }
        }

        public BindingList<JournalEntryLineViewModel> Lines
        {
            get => _lines;
            // Each assignment attaches one more ListChanged handler to the list given, so any add,
            // remove or item change in that list marks the entry changed.
            set
            {
                _lines = value;
                _lines.ListChanged += (sender, args) => IsChanged = true;
            }
        }

        #endregion

        /// <summary>
        /// Credit minus debit summed over all lines, so an empty list gives 0; for example lines of
        /// 100 credit and 60 debit give 40, and a balanced entry gives 0.
        /// </summary>
        public decimal Difference => Lines.Sum(l => l.Credit - l.Debit);
        
        // ReSharper disable once IdentifierTypo
        public FilterableBindingList<M3TypesViewModel> GetFilteredM3TypesViewModels(M3Type m3Type)
        {
            // Filters are added to the result of M3Types.Clone() rather than to M3Types itself,
            // which Accounts and other lines also draw from.
            FilterableBindingList<M3TypesViewModel> m3List = M3Types.Clone();

            switch (m3Type)
            {
                // M3InvalidTemp and M3 share one filter that keeps both, so a line in either state
                // can move between them.
                case M3Type.M3InvalidTemp:
                case M3Type.M3:
                    m3List.AddFilter(new BindingListFilter<M3TypesViewModel>
                    {
                        FieldName = "Id",
                        Filter = (model, s) => model.Id == M3Type.M3InvalidTemp || model.Id == M3Type.M3
                    });
                    break;
                case M3Type.NonM3:
                    m3List.AddFilter(new BindingListFilter<M3TypesViewModel>
                    {
                        FieldName = "Id",
                        Filter = (model, s) => model.Id == M3Type.NonM3
                    });
                    break;
                // The predicate rejects every entry, so a skipped line is offered no M3 choice.
                case M3Type.Skip:
                    m3List.AddFilter(new BindingListFilter<M3TypesViewModel>
                    {
                        FieldName = "Id",
                        Filter = (model, s) => false
                    });
                    break;
            }

            m3List.Filter = "Id=0"; // filters the DataSource based on the filters in the filter collection
            return m3List;
        }
    }

    public class M3TypesViewModel
    {
        public M3Type Id { get; set; }
        public string Description { get; set; }

        public M3TypesViewModel(M3Type id, string description)
        {
            Id = id;
            Description = description;
        }
    }

    public class TrialBalanceViewModel
    {
        protected bool Equals(TrialBalanceViewModel other)
        {
            // The static object.Equals handles a null GUID on either side before calling the
            // GUID's own Equals.
            return Equals(WorkpaperGuid, other.WorkpaperGuid);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            // Requires the exact same runtime type, so a subclass instance never equals a base
            // instance even with the same GUID.
            if (obj.GetType() != GetType())
                return false;

            return Equals((TrialBalanceViewModel) obj);
        }

        public override int GetHashCode()
        {
            // Hashing only the GUID matches Equals; changing WorkpaperGuid on an instance already
            // in a hash-based collection leaves it filed under the old hash.
            return WorkpaperGuid != null ? WorkpaperGuid.GetHashCode() : 0;
        }

        public static bool operator ==(TrialBalanceViewModel left, TrialBalanceViewModel right)
        {
            // Calls the static object.Equals, which gives true for two nulls and false for one
            // null before reaching the virtual Equals.
            return Equals(left, right);
        }

        public static bool operator !=(TrialBalanceViewModel left, TrialBalanceViewModel right)
        {
            return !Equals(left, right);
        }

        private string _index;
        private string _name;
        private WorkpaperGuid _workpaperGuid;

        public TrialBalanceViewModel(BL.Entities.IWorkpaperEntity trialBalance)
        {
            Index = trialBalance.Index;
            Name = trialBalance.Name;
            WorkpaperGuid = trialBalance.WorkpaperGuid;
        }

        public string Index
        {
            get => _index;
            set => _index = value;
        }

        public string Name
        {
            get => _name;
            set => _name = value;
        }

        public string Display
        {
            // With Index "1.2" and Name "Cash" this gives "1.2 Cash"; a null or empty Index gives
            // just "Cash".
            get => string.IsNullOrEmpty(Index) ? Name : Index + " " + Name;
        }

        public WorkpaperGuid WorkpaperGuid
        {
            get => _workpaperGuid;
            set => _workpaperGuid = value;
        }
    }
}
