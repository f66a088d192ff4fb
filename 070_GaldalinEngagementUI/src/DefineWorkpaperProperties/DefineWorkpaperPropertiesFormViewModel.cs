using Galdalin.Engagement.UI.Shared;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Galdalin.Engagement.UI.Annotations;

namespace Galdalin.Engagement.UI.DefineWorkpaperProperties
{
    /// <summary>The define workpaper properties form view model.</summary>
    public class DefineWorkpaperPropertiesFormViewModel : INotifyPropertyChanged
    {
        /// <summary>The _form title.</summary>
        private string _formTitle;

        /// <summary>The _instructions.</summary>
        private string _instructions;

        /// <summary>The _instructions additional.</summary>
        private string _instructionsAdditional;

        /// <summary>The _ok button text.</summary>
        private string _okButtonText;

        /// <summary>The _cancel button text.</summary>
        private string _cancelButtonText;

        /// <summary>The _bulk edit button text.</summary>
        private string _bulkEditButtonText;

        /// <summary>The _workpapers to add.</summary>
        private BindingList<DefineWorkpaperViewModel> _workpapersToAdd;

        /// <summary>The _tabs.</summary>
        private SimpleTabViewModel _tabs;

        /// <summary>The _index column caption.</summary>
        private string _indexColumnCaption;

        /// <summary>The _name column caption.</summary>
        private string _nameColumnCaption;

        /// <summary>The _tab location column caption.</summary>
        private string _tabLocationColumnCaption;

        /// <summary>The _roll forward column caption.</summary>
        private string _rollForwardColumnCaption;

        /// <summary>The _replace file with column caption.</summary>
        private string _replaceFileWithColumnCaption;

        /// <summary>The _tab location index caption.</summary>
        private string _tabLocationIndexCaption;

        /// <summary>The _tab location name caption.</summary>
        private string _tabLocationNameCaption;

        /// <summary>The _roll forward options.</summary>
        private List<RollForwardOptionViewModel> _rollForwardOptions;

        /// <summary>The _bulk edit enabled.</summary>
        private bool _bulkEditEnabled;

        /// <summary>The _row selection count.</summary>
        private int _rowSelectionCount;

        /// <summary>
        /// Initializes a new instance of the <see cref="DefineWorkpaperPropertiesFormViewModel"/> class.
        /// </summary>
        public DefineWorkpaperPropertiesFormViewModel()
        {
            // Start with an empty list and a tab root so the grid and tab picker can bind before a
            // builder assigns real content; neither property is null after construction.
            this._workpapersToAdd = new BindingList<DefineWorkpaperViewModel>();
            this._tabs = SimpleTabViewModel.TabRoot();
        }

        /// <summary>
        /// Gets or sets the form title.
        /// </summary>
        public string FormTitle
        {
            get
            {
                
                return this._formTitle;
            }

            set
            {
                // Equal values return early so bound controls are not refreshed and no event is
                // raised for a no-op assignment; string == compares by value, so reassigning the
                // same text is silent.
                if (value == this._formTitle)
                {    
                    return;
                }

                this._formTitle = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the instructions.
        /// </summary>
        public string Instructions
        {
            get
            {
                
                return this._instructions;
            }

            set
            {
                if (value == this._instructions)
                {    
                    return;
                }

                this._instructions = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the instructions additional.
        /// </summary>
        public string InstructionsAdditional
        {
            get
            {
                
                return this._instructionsAdditional;
            }

            set
            {
                if (value == this._instructionsAdditional)
                {    
                    return;
                }

                this._instructionsAdditional = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the ok button text.
        /// </summary>
        public string OkButtonText
        {
            get
            {
                
                return this._okButtonText;
            }

            set
            {
                if (value == this._okButtonText)
                {    
                    return;
                }

                this._okButtonText = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the cancel button text.
        /// </summary>
        public string CancelButtonText
        {
            get
            {
                
                return this._cancelButtonText;
            }

            set
            {
                if (value == this._cancelButtonText)
                {    
                    return;
                }

                this._cancelButtonText = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the bulk edit button text.
        /// </summary>
        public string BulkEditButtonText
        {
            get
            {
                
                return this._bulkEditButtonText;
            }

            set
            {
                if (value == this._bulkEditButtonText)
                {    
                    return;
                }

                this._bulkEditButtonText = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// The roll forward options.
        /// </summary>
        public List<RollForwardOptionViewModel> RollForwardOptions
        {
            get
            {
                
                return this._rollForwardOptions;
            }

            set
            {
                // Equals here compares list references, not contents: assigning a new list with
                // the same options still raises a change, while mutating the current list raises
                // none.
                if (Equals(value, this._rollForwardOptions))
                {    
                    return;
                }

                this._rollForwardOptions = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the workpapers to add.
        /// </summary>
        public BindingList<DefineWorkpaperViewModel> WorkpapersToAdd
        {
            get
            {
                
                return this._workpapersToAdd;
            }

            set
            {
                // Reference comparison: replacing the list notifies the grid, but adding or
                // removing rows in the current BindingList is reported only through the list's own
                // ListChanged events, not through this property.
                if (Equals(value, this._workpapersToAdd))
                {    
                    return;
                }

                this._workpapersToAdd = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the tabs.
        /// </summary>
        public SimpleTabViewModel Tabs
        {
            get
            {
                
                return this._tabs;
            }

            set
            {
                // Reference comparison on the tab tree; changes inside the same tree object raise
                // no PropertyChanged for Tabs.
                if (Equals(value, this._tabs))
                {    
                    return;
                }

                this._tabs = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the index column caption.
        /// </summary>
        public string IndexColumnCaption
        {
            get
            {
                
                return this._indexColumnCaption;
            }

            set
            {
                if (value == this._indexColumnCaption)
                {    
                    return;
                }

                this._indexColumnCaption = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the name column caption.
        /// </summary>
        public string NameColumnCaption
        {
            get
            {
                
                return this._nameColumnCaption;
            }

            set
            {
                if (value == this._nameColumnCaption)
                {    
                    return;
                }

                this._nameColumnCaption = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the tab location column caption.
        /// </summary>
        public string TabLocationColumnCaption
        {
            get
            {
                
                return this._tabLocationColumnCaption;
            }

            set
            {
                if (value == this._tabLocationColumnCaption)
                {    
                    return;
                }

                this._tabLocationColumnCaption = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the roll forward column caption.
        /// </summary>
        public string RollForwardColumnCaption
        {
            get
            {
                
                return this._rollForwardColumnCaption;
            }

            set
            {
                if (value == this._rollForwardColumnCaption)
                {    
                    return;
                }

                this._rollForwardColumnCaption = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the replace file with column caption.
        /// </summary>
        public string ReplaceFileWithColumnCaption
        {
            get
            {
                
                return this._replaceFileWithColumnCaption;
            }

            set
            {
                if (value == this._replaceFileWithColumnCaption)
                {    
                    return;
                }

                this._replaceFileWithColumnCaption = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the tab location index caption.
        /// </summary>
        public string TabLocationIndexCaption
        {
            get
            {
                
                return this._tabLocationIndexCaption;
            }

            set
            {
                if (value == this._tabLocationIndexCaption)
                {    
                    return;
                }

                this._tabLocationIndexCaption = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the tab location name caption.
        /// </summary>
        public string TabLocationNameCaption
        {
            get
            {
                
                return this._tabLocationNameCaption;
            }

            set
            {
                if (value == this._tabLocationNameCaption)
                {    
                    return;
                }

                this._tabLocationNameCaption = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether bulk edit enabled.
        /// </summary>
        public bool BulkEditEnabled
        {
            get
            {
                
                return this._bulkEditEnabled;
            }

            set
            {
                if (value == this._bulkEditEnabled)
                {    
                    return;
                }

                this._bulkEditEnabled = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the row selection count.
        /// </summary>
        public int RowSelectionCount
        {
            get
            {
                
                return this._rowSelectionCount;
            }

            set
            {
                // The early return also skips recomputing BulkEditEnabled, which is fine because
                // the inputs to that rule have not changed.
                if (value == this._rowSelectionCount)
                {    
                    return;
                }

                this._rowSelectionCount = value;
                // Recompute before raising this property's own change, so a listener reacting to
                // RowSelectionCount already sees the updated BulkEditEnabled (whose own change
                // event fires first).
                this.SetBulkdEditEnabled();
                this.OnPropertyChanged();
            }
        }

        /// <summary>The set bulkd edit enabled.</summary>
        private void SetBulkdEditEnabled()
        {
            // Bulk edit needs at least two selected rows and an error-free grid: one row gives
            // false, two rows with no errors give true, any errors force false whatever the count.
            bool shouldEnable = this.RowSelectionCount > 1 && !this.GridHasErrors;

            // Assigning through the property raises BulkEditEnabled's change only when the result
            // differs, so repeated recalculation costs no extra events.
            this.BulkEditEnabled = shouldEnable;
        }

        /// <summary>The _grid has errors.</summary>
        private bool _gridHasErrors;

        /// <summary>
        /// Gets or sets a value indicating whether grid has errors.
        /// </summary>
        public bool GridHasErrors
        {
            get
            {
                
                return this._gridHasErrors;
            }

            set
            {
                // Same early return as RowSelectionCount; the bulk edit rule is only re-evaluated
                // when one of its two inputs actually changes.
                if (value == this._gridHasErrors)
                {
                    return;
                }

                this._gridHasErrors = value;
                // Error state is the second input of the bulk edit rule, so it must trigger the
                // same recalculation as a selection change.
                this.SetBulkdEditEnabled();
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// The property changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The on property changed.
        /// </summary>
        /// <param name="propertyName">
        /// The property name.
        /// </param>
        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName]string propertyName = null)
        {
            // Copy the delegate to a local first so an unsubscribe on another thread between the
            // null check and the call cannot leave a null handler to invoke.
            var handler = this.PropertyChanged;
            if (handler != null)
            {
                // propertyName is filled in by CallerMemberName with the calling property's name,
                // so setters pass no argument.
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
