/*
 * A Lookup subclass whose constructor hands its XAML elements (find text box, drop button, popup,
 * grid, rectangle) to the base Lookup members. It also wires grid, find box and focus events to
 * handlers. Once loaded, it sizes the popup and calls Load.
 */
#region USING DIRECTIVES
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Shapes;
using MELRILIX.CommonUIFramework.Controls.Lookups.Helper;
using System.Windows.Threading;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using Infragistics.Windows.DataPresenter;
using  Infragistics.Windows.DataPresenter.Events;
using Infragistics.Windows.Controls;
#endregion

namespace MELRILIX.CommonUIFramework.Controls.Lookups
{
    /// <summary>
    /// Interaction logic for SimpleLookup.xaml
    /// </summary>
    public partial class SimpleLookup : Lookup
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public SimpleLookup()
        {
            InitializeComponent();

            // NewRoutedCommand is reached through the type, so these gestures go into one shared
            // collection, which gains another Alt+Down and Alt+Up pair each time a SimpleLookup is
            // constructed.
            Lookup.NewRoutedCommand.InputGestures.Add(new KeyGesture(Key.Down, ModifierKeys.Alt));
            Lookup.NewRoutedCommand.InputGestures.Add(new KeyGesture(Key.Up, ModifierKeys.Alt));

            // These assignments need InitializeComponent first so the named elements exist.
            this.textboxFind = txtFind;
            this.buttonDown = btnDown;
            this.popData = popupData;
            this.LookupDataGrid = LookupGrid;
            this.Rectngle = Rectangle;
             this.Loaded += new RoutedEventHandler(SimpleLookup_Loaded);

            this.LookupGrid.ContextMenu = null;

            // Shows the grid's filter UI as label icons and enables record filtering.
            this.LookupGrid.FieldLayoutSettings.FilterUIType = FilterUIType.LabelIcons;
            this.LookupGrid.FieldSettings.AllowRecordFiltering = true;
            this.LookupGrid.Loaded += new RoutedEventHandler(LookupGrid_Loaded);
            this.LookupGrid.RecordActivated += new EventHandler<RecordActivatedEventArgs>(LookupGrid_RecordActivated);
            this.LookupGrid.PreviewMouseDown += new System.Windows.Input.MouseButtonEventHandler(LookupGrid_PreviewMouseDown);
            this.LookupGrid.Sorted += new EventHandler<SortedEventArgs>(LookupGrid_Sorted);

            this.txtFind.KeyUp += new System.Windows.Input.KeyEventHandler(TxtFind_KeyUp);
            this.txtFind.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(TextBox_PreviewKeyDown);
            this.txtFind.TextChanged += new TextChangedEventHandler(TxtFind_TextChanged);
            // A click selects the cell rather than entering edit mode.
            this.LookupGrid.FieldSettings.CellClickAction = CellClickAction.SelectCell;
            this.txtFind.GotKeyboardFocus += new KeyboardFocusChangedEventHandler(TextBox_GotKeyboardFocus);
            this.PreviewLostKeyboardFocus += new KeyboardFocusChangedEventHandler(Lookup_PreviewLostKeyboardFocus);
        }

        #region EVENT HANDLERS
        /// <summary>
        /// Renders the lookup control the first timeand sets the size of the pop WPFPopup 
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">RoutedEventArgs</param>
        private void SimpleLookup_Loaded(object sender, RoutedEventArgs e)
        {
            // With Width unset and an ActualWidth of 180, MinWidth becomes 180, so the dropdown is
            // never narrower than the lookup. An exception from Load is rethrown unchanged.
            try
            {
                // Uses Width, falling back to ActualWidth when Width is unset (NaN).
                this.popupData.MinWidth = double.IsNaN(this.Width) ? this.ActualWidth : this.Width;
                this.Load();
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion SIMPLELOOKUP EVENT HANDLERS
    }
}
