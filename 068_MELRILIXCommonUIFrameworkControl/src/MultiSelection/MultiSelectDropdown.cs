#pragma warning disable 1591
using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using DataGridCell = System.Windows.Controls.DataGridCell;

namespace MELRILIX.CommonUIFramework.Controls.MultiSelection
{
    /// <summary>
    /// Interaction logic for MultiSelectDropdown.xaml
    /// </summary>
    public partial class MultiSelectDropdown
    {
        #region Dependancy properties
        /// <summary>
        /// The following section of code declares the Routed Event for LostFocus. This is used by
        /// the client applications. On Lost Focus, the value of the control is checked for Validation
        /// and then accordingly the state saved or the search criteria is reverted.
        /// </summary>
        public static readonly RoutedEvent LostFocusEvent = EventManager.RegisterRoutedEvent("LostFocus", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(MultiSelectDropdown));
         

        /// <summary>
        /// This dependancy property binds the Data Source for the combo grid.
        /// </summary>
        public static readonly DependencyProperty ComboGridDataSourceProperty =
            DependencyProperty.Register("ComboGridDataSource", typeof(IEnumerable), typeof(MultiSelectDropdown));

        /// <summary>
        /// This dependancy property binds the FIELD LAYOUT for the combo grid.
        /// </summary>
        public static readonly DependencyProperty ComboGridFieldLayoutProperty =
            DependencyProperty.Register("ComboGridFieldLayout", typeof(Infragistics.Windows.DataPresenter.FieldLayout),  typeof(MultiSelectDropdown),
                                        new FrameworkPropertyMetadata(OnComboGridFieldLayoutChange));

        /// <summary>
        /// This dependancy property binds the Filtered Data Source for the combo grid.
        /// </summary>
        public static readonly DependencyProperty ComboGridFilteredDataSourceProperty =
            DependencyProperty.Register("ComboGridFilteredData", typeof(IEnumerable), typeof(MultiSelectDropdown));

        /// <summary>
        /// Dependancy property for setting the combobox's Displayname caption. This Dependancy Property
        /// behaves as node item name and is also used as Include checkbox content and the showed on the combo dropdown.
        /// </summary>
        public static readonly DependencyProperty DisplayNameCaptionProperty =
            DependencyProperty.Register("DisplayNameCaption", typeof (String), typeof (MultiSelectDropdown),
                                        new UIPropertyMetadata("Name"));

        /// <summary>
        /// Dependancy property for enabling the behaviour that when Autocomplete behaviour is enabled, pressing Enter should trigger
        /// re-fetching the data from the server
        /// </summary>
        public static readonly DependencyProperty EnableAutoCompleteOnEnterKeyProperty =
            DependencyProperty.Register("EnableAutoCompleteOnEnterKey", typeof(Boolean), typeof(MultiSelectDropdown),
                                        new UIPropertyMetadata(true));

        /// <summary>
        /// Dependancy property for AutoComplete behaviour. If this is false then the autofetch behaviour is
        /// disabled.
        /// </summary>
        public static readonly DependencyProperty IsAutoCompleteEnabledProperty =
            DependencyProperty.Register("IsAutoCompleteEnabled", typeof (Boolean), typeof (MultiSelectDropdown),
                                        new UIPropertyMetadata(true));

        /// <summary>
        /// Dependancy property for minimum number of characters to type before refining the list as per the search text.
        /// </summary>
        public static readonly DependencyProperty MinimumSearchLengthProperty =
            DependencyProperty.Register("MinimumSearchLength", typeof (int), typeof (MultiSelectDropdown),
                                        new UIPropertyMetadata(3));

        /// <summary>
        /// Dependancy property for SelectedID
        /// </summary>
        public static readonly DependencyProperty SelectedIDProperty =
            DependencyProperty.Register("SelectedID", typeof(string), typeof(MultiSelectDropdown));

        /// <summary>
        /// False by default, so filtering uses single-column "Contains" matching.
        /// </summary>
        public static readonly DependencyProperty UseMultiColumnSearchModeProperty =
            DependencyProperty.Register("UseMultiColumnSearchMode", typeof (Boolean), typeof (MultiSelectDropdown),
                                        new UIPropertyMetadata(false));

        /// <summary>
        /// Dependancy property for setting/getting textbox content.
        /// </summary>
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof (String), typeof (MultiSelectDropdown), new UIPropertyMetadata(string.Empty));

        public static readonly DependencyProperty ValidateErrorStyleProperty =
            DependencyProperty.Register("ValidateErrorStyle", typeof(Style), typeof(MultiSelectDropdown));

        /// <summary>
        /// True by default, so leaving focus with unmatched text shows the in-place error.
        /// </summary>
        public static readonly DependencyProperty ValidateForInPlaceErrorProperty =
            DependencyProperty.Register("ValidateForInPlaceError", typeof(Boolean), typeof(MultiSelectDropdown), new UIPropertyMetadata(true));
        #endregion
    }
}
#pragma warning restore 1591
