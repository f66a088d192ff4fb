/*
 * Holds the settings for one import of trial balance balances from a source client, binder,
 * workpaper and trial balance into a destination binder and trial balance. It also chooses a
 * current-period and a prior-period column, each through a nested ColumnModel. The class is a
 * plain mutable property bag: every property is a direct get/set over a private field with no
 * validation, so any combination of values, including null references, can be stored. ToString
 * flattens all eleven settings into one line, and the two columns are printed through
 * ColumnModel's own ToString.
 */
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.Infrastructure;
using System;
namespace Galdalin.TrialBalance.BL.ImportEngagementTb
{
    /// <summary>
    /// Nothing here checks that source and destination differ or that the identifiers belong
    /// together, so any such rules must be enforced by whoever fills this object.
    /// </summary>
    public class ImportEngagementTrialBalanceBalancesDocumentProperties
    {
        private BinderGuid destinationBinderGuid;

        private ClientGuid sourceClientGuid;

        private BinderGuid sourceBinderGuid;

        private WorkpaperGuid sourceWorkpaperGuid;

        private TrialBalanceGuid sourceTrialBalanceGuid;

        /// <summary>
        /// The flag is only stored and printed here; this class attaches no behaviour to it.
        /// </summary>
        private bool append;

        private ImportEngagementTbSourceLogDisplayType displayLog;

        private ColumnModel currentPeriodColumn;

        private ColumnModel priorPeriodColumn;

        /// <summary>
        /// Nullable, so an unset import date stays null; string.Format renders a null value as an
        /// empty string, giving "ImportDate: , " in ToString.
        /// </summary>
        private DateTime? importDate;

        private TrialBalanceGuid destinationTrialBalanceGuid;

        public BinderGuid DestinationBinderGuid
        {
            get
            {
                return this.destinationBinderGuid;
            }
            set
            {
                this.destinationBinderGuid = value;
            }
        }
        public ClientGuid SourceClientGuid
        {
            get
            {
                return this.sourceClientGuid;
            }
            set
            {
                this.sourceClientGuid = value;
            }
        }
        public BinderGuid SourceBinderGuid
        {
            get
            {
                return this.sourceBinderGuid;
            }
            set
            {
                this.sourceBinderGuid = value;
            }
        }
        public WorkpaperGuid SourceWorkpaperGuid
        {
            get
            {
                return this.sourceWorkpaperGuid;
            }
            set
            {
                this.sourceWorkpaperGuid = value;
            }
        }
        public TrialBalanceGuid SourceTrialBalanceGuid
        {
            get
            {
                return this.sourceTrialBalanceGuid;
            }
            set
            {
                this.sourceTrialBalanceGuid = value;
            }
        }
        public bool Append
        {
            get
            {
                return this.append;
            }
            set
            {
                this.append = value;
            }
        }
        public ImportEngagementTbSourceLogDisplayType DisplayLog
        {
            get
            {
                return this.displayLog;
            }
            set
            {
                this.displayLog = value;
            }
        }
        public ColumnModel CurrentPeriodColumn
        {
            get
            {
                return this.currentPeriodColumn;
            }
            set
            {
                this.currentPeriodColumn = value;
            }
        }
        public ColumnModel PriorPeriodColumn
        {
            get
            {
                return this.priorPeriodColumn;
            }
            set
            {
                this.priorPeriodColumn = value;
            }
        }
        public DateTime? ImportDate
        {
            get
            {
                return this.importDate;
            }
            set
            {
                this.importDate = value;
            }
        }
        public TrialBalanceGuid DestinationTrialBalanceGuid
        {
            get
            {
                return this.destinationTrialBalanceGuid;
            }
            set
            {
                this.destinationTrialBalanceGuid = value;
            }
        }
        /// <summary>
        /// Both columns are created up front so callers can write through CurrentPeriodColumn or
        /// PriorPeriodColumn straight away. The setters still accept null, so a later assignment
        /// can remove that guarantee.
        /// </summary>
        public ImportEngagementTrialBalanceBalancesDocumentProperties()
        {
            this.CurrentPeriodColumn = new ColumnModel();
            this.PriorPeriodColumn = new ColumnModel();
        }
        /// <summary>
        /// Properties appear in alphabetical order rather than declaration order. With the
        /// defaults, each column part reads "Id: 0, Import: False, Name: ".
        /// </summary>
        public override string ToString()
        {
            return string.Format(
                                 "Append: {0}, CurrentPeriodColumn: {1}, DestinationBinderGuid: {2}, DestinationTrialBalanceGuid: {3}, DisplayLog: {4}, ImportDate: {5}, PriorPeriodColumn: {6}, SourceBinderGuid: {7}, SourceClientGuid: {8}, SourceTrialBalanceGuid: {9}, SourceWorkpaperGuid: {10}"
                                 , this.Append, this.CurrentPeriodColumn, this.DestinationBinderGuid
                                 , this.DestinationTrialBalanceGuid, this.DisplayLog, this.ImportDate
                                 , this.PriorPeriodColumn, this.SourceBinderGuid, this.SourceClientGuid
                                 , this.SourceTrialBalanceGuid, this.SourceWorkpaperGuid);
        }
        /// <summary>
        /// Describes one column choice: whether it takes part in the import, plus its numeric id
        /// and display name.
        /// </summary>
        public class ColumnModel
        {
            private bool import;

            /// <summary>
            /// Declared nullable, but the constructor sets it to 0, so a new model never starts as
            /// null; null appears only if a caller assigns it.
            /// </summary>
            private int? id;

            private string name;

            public bool Import
            {
                get
                {
                    return this.import;
                }
                set
                {
                    this.import = value;
                }
            }
            public int? Id
            {
                get
                {
                    return this.id;
                }
                set
                {
                    this.id = value;
                }
            }
            public string Name
            {
                get
                {
                    return this.name;
                }
                set
                {
                    this.name = value;
                }
            }
            /// <summary>
            /// Defaults are Import false (the bool default), Id 0 and Name empty, so ToString never
            /// prints a null name unless one is assigned later.
            /// </summary>
            public ColumnModel()
            {
                this.Name = string.Empty;
                this.Id = 0;
            }
            /// <summary>
            /// For Id 3, Import true and Name "Current", this returns "Id: 3, Import: True, Name:
            /// Current".
            /// </summary>
            public override string ToString()
            {
                return string.Format("Id: {0}, Import: {1}, Name: {2}", this.Id, this.Import,
                                     this.Name);
            }
        }
    }
}
