/*
 * Lookup combo box assembled from a templated text box, popup, Infragistics XamDataGrid and
 * button, each fetched by name from the control template. OnApplyTemplate wires the parts once
 * through InitControls. Typing in the text box opens the popup and filters DataSource by prefix on
 * the display column. Tab or Return matches the typed text exactly and sets SelectedText,
 * SelectedItem and IsSelectedItemNew. Selecting a grid row, or pressing Return in the grid, copies
 * its display value into the text box, closes the popup and raises the bubbling Selected event.
 * Column widths, visible columns and headers are applied to the grid's field layout.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

using System;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.DataPresenter.Events;
using System.Windows.Controls;
using System.CodeDom;
using System.Security.Cryptography;
using MELRILIX.Infrastructure.Annotations;


namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// Each part is looked up by these names through GetTemplateChild. InitControls and the key
    /// handlers call members on the popup, text box and button directly, so the template has to
    /// supply all four.
    /// </summary>
    [TemplatePart(Name = "PART_EditableTextBox", Type = typeof(TextBox))]
    [TemplatePart(Name = "PART_Popup", Type = typeof(Popup))]
    [TemplatePart(Name = "PART_Grid", Type = typeof(XamDataGrid))]
    [TemplatePart(Name = "PART_btnToggle", Type = typeof(Button))]
    public class GALDALINSimpleComboGrid : Control, IDisposable
    {

        #region Instance Fields
        /// <summary>
        /// Set on the first InitControls call so that applying the template again does not attach
        /// the same handlers a second time.
        /// </summary>
        private bool m_gridInit;
        /// <summary>
        /// Cached so Dispose can detach the handlers InitControls attached to the grid; most other
        /// code fetches the grid again through GetTemplateChild.
        /// </summary>
        private XamDataGrid xam;
 
        /// <summary>
        /// The key and selection handlers use tx to return focus to the text box; it stays null
        /// until InitControls reaches it.
        /// </summary>
        private TextBox tx;
        private Button btn;
        // a private reference to our string ids
        private string c_EditableTextBoxName = "PART_EditableTextBox";
        /// <summary>
        /// These must match the TemplatePart names declared on the class.
        /// </summary>
        private string c_PopupName = "PART_Popup";
        private string c_GridName = "PART_Grid";
        private string c_ToggleButtonName = "PART_btnToggle";
        #endregion  // Instance Fields

        /// <summary>
        /// Points DefaultStyleKey at this type so WPF looks up the default style, and with it the
        /// template, by this type rather than by Control.
        /// </summary>
        static GALDALINSimpleComboGrid()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(GALDALINSimpleComboGrid), new FrameworkPropertyMetadata(typeof(GALDALINSimpleComboGrid)));
        }


        #region ColumnWidthsProperty

        /// <summary>
        /// Raw entries from PopupColumnWidthsString, their parsed widths (null where an entry is
        /// blank, unparsable or negative) and the popup width summed from them.
        /// </summary>
        private string[] _popupColumnWidthsString;
        private double?[] _popupColumnWidthsNumeric;
        private double _popupTotalWidth;


        #region PopupColumnWidthsString
        /// <summary>
        /// Gets or sets the width of the popup columns
        /// </summary>
        /// <remarks>
        /// <para class="description">
        /// Sets the widths of the popup Columns
        /// </para>
        /// </remarks>
        [CodeAnnotation("Added a property to set the width of the XamGrid columns in the Popup.", "02/24/2015", "Alex Sample", new uint[] { 91996u })]
        public string PopupColumnWidthsString
        {
            // Joining with commas means entries given with ':' or ';' read back comma separated,
            // so "50;30" reads as "50,30". Before any set the getter returns an empty string.
            get {
                if (_popupColumnWidthsString != null)
                    return string.Join(",", _popupColumnWidthsString);

                return string.Empty;
            }
            set
            {
                // Null is treated as empty, which splits into one blank entry and so one null
                // width. Example: "50,,abc,30" gives the entries "50", "", "abc" and "30" and the
                // widths 50, null, null and 30.
                _popupColumnWidthsString = (value??string.Empty).Split(',', ':', ';');
                _popupColumnWidthsNumeric = new double?[_popupColumnWidthsString.Length];

                for (var i = 0; i < _popupColumnWidthsString.Length; i++)
                {
                    double converted;
                    // double.TryParse uses the current culture, so the decimal separator follows
                    // it. Negative numbers are treated like blank entries.
                    if (!string.IsNullOrWhiteSpace(_popupColumnWidthsString[i]) && double.TryParse(_popupColumnWidthsString[i], out converted) && converted >= 0)
                    {
                        _popupColumnWidthsNumeric[i] = converted;
                        // Each valid width adds one more unit for the border, so the example above
                        // adds 51 and 31 to the popup width. The widths reach the grid only in
                        // InitControls, which runs once when the template is applied, so they have
                        // to be set before that.
                        _popupTotalWidth += converted + 1; //Include 1 to account for border.
                    }
                    else
                        _popupColumnWidthsNumeric[i] = null;
                }
            }
        }
        #endregion // PopupColumnWidthsString

        #endregion //ColumnWidthsProperty

        #region Selected

        /// <summary>
        /// Raised through RaiseSelectedEvent after Tab or Return in the text box, after Return or
        /// Alt+Up in the grid, and after a grid selection change.
        /// </summary>
        public static readonly RoutedEvent SelectedEvent = EventManager.RegisterRoutedEvent("Selected", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(GALDALINSimpleComboGrid));

        // Provide CLR accessers for the event
        public event RoutedEventHandler Selected
        {
            add { this.AddHandler(SelectedEvent, value); }
            remove { this.RemoveHandler(SelectedEvent, value); }
        }
        #endregion

        #region DataSourceProperty
        /// <summary>
        /// Registered without metadata, so the default is 0. OnApplyTemplate overwrites it with the
        /// control's Width minus the button's Width.
        /// </summary>
        public static readonly DependencyProperty TextBoxWidthProperty =
           DependencyProperty.Register("TextBoxWidth", typeof(double),
           typeof(GALDALINSimpleComboGrid), null);

        // Using a DependencyProperty as the backing store for DataSource.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty DataSourceProperty =
            DependencyProperty.Register("DataSource", typeof(IEnumerable),
            typeof(GALDALINSimpleComboGrid), null);

        #region DisplayColumnIndexProperty

        /// <summary>
        /// Defaults to 0. In the text box paths (filter, exact match, Return in the grid) the index
        /// picks a reflected public property of each item. In xam_SelectedItemsChanged it picks a
        /// field of the selected record's layout. The two paths agree only while the grid's field
        /// order matches the item's property order.
        /// </summary>
        public static readonly DependencyProperty DisplayColumnIndexProperty = DependencyProperty.Register("DisplayColumnIndex", typeof(int), typeof(GALDALINSimpleComboGrid), null);

        #endregion // DisplayColumnIndexProperty

        #region SelectedTextProperty

        /// <summary>
        /// Defaults to null. textBox_TextChanged copies the text into it only when it is exactly
        /// the empty string.
        /// </summary>
        public static readonly DependencyProperty SelectedTextProperty = DependencyProperty.Register("SelectedText", typeof(string), typeof(GALDALINSimpleComboGrid), null);

        #endregion // Selected Text Property



        /// <summary>
        /// Gets or sets the width of the Textbox section of the user control
        /// </summary>
        /// <remarks>
        /// <para class="description">Sets the width of the textbox section of the user control</para>
        /// </remarks>
        public double TextBoxWidth
        {
            get { return (double)GetValue(TextBoxWidthProperty); }
            set { SetValue(TextBoxWidthProperty, value); }
        }

        /// <summary>
        /// Gets or sets an enumeration of data
        /// </summary>       
        /// <remarks>
        /// <para class="description">
        /// Sets the data source to fill the data grid with.
        /// </para>
        /// </remarks>
        public IEnumerable DataSource
        {
            get { return (IEnumerable)GetValue(DataSourceProperty); }
            set { SetValue(DataSourceProperty, value); }
        }
        #endregion // DataSourceProperty

 
        #region DisplayColumnIndexProperty

        /// <summary>
        /// Gets or sets the display column index.
        /// </summary>
        /// <value>The index of the display column.</value>
        /// <remarks>
        /// <para class="description">
        /// Gets or sets the index of the column that
        /// will be the displayed column
        /// </para>
        /// <para class="note">
        /// <b>Note:</b> The index is 0 based.
        /// </para>
        /// </remarks>
        /// <seealso cref="SelectedTextProperty"/>
        public int DisplayColumnIndex
        {
            get { return (int)GetValue(DisplayColumnIndexProperty); }
            set { SetValue(DisplayColumnIndexProperty, value); }
        }

        #endregion // DisplayColumnIndexProperty
        #region SelectedTextProperty

        /// <summary>
        /// Gets or sets the column value to display.
        /// </summary>
        /// <remarks>
        /// <para class="description">
        /// Retreives the currently selected value
        /// to be displayed from the grid value
        /// in the popup.
        /// </para>
        /// </remarks>
        /// <seealso cref="DisplayColumnIndexProperty"/>
        public string SelectedText
        {
            get { return (string)GetValue(SelectedTextProperty); }
            set { SetValue(SelectedTextProperty, value); }
        }

        #endregion // SelectedTextProperty

        /// <summary>
        /// Callers set SelectedText and the related properties before calling this, so handlers of
        /// the event see the new values; the event's source is this control.
        /// </summary>
        private void RaiseSelectedEvent()
        {
   
            RoutedEventArgs newEventArgs = new RoutedEventArgs(GALDALINSimpleComboGrid.SelectedEvent, this);

            RaiseEvent(newEventArgs);

        } 
        #region IsSelectedNewProperty

        /// <summary>
        /// Set by CompareString: false once the typed text equals an item's display value, true
        /// when no item matches or when DataSource is null.
        /// </summary>
        public static readonly DependencyProperty IsSelectedNewProperty = DependencyProperty.Register("IsSelectedNew", typeof(bool), typeof(GALDALINSimpleComboGrid), null);

        /// <summary>
        /// Gets a value indicating whether [selected item is new].
        /// </summary>
        /// <remarks>
        /// <para class="description">Determines if the selected is a new empty entry</para>
        /// </remarks>
        public bool IsSelectedItemNew
        {
            get { return (bool)GetValue(IsSelectedNewProperty); }
            set { SetValue(IsSelectedNewProperty, value); }
        }
        #endregion // IsSelectedNewProperty

        #region SelectedItemProperty

        /// <summary>
        /// Set from the grid record in xam_SelectedItemsChanged or from the first exact match in
        /// SetItemSelected. Typed text that matches nothing leaves the previous item in place.
        /// </summary>
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register("SelectedItem", typeof(object), typeof(GALDALINSimpleComboGrid));

        /// <summary>
        /// Gets or sets the selected item.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// Returns the selected item in the popup grid
        /// </para>
        /// </remarks>
        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        #endregion // SelectedItemProperty

        #region CommaSeparatedColumnsProperty

        // Using a DependencyProperty as the backing store for CommaSeparatedColumns.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty CommaSeparatedColumnsProperty = DependencyProperty.Register("CommaSeparatedColumns", typeof(string), typeof(GALDALINSimpleComboGrid));


        /// <summary>
        /// Gets or sets the comma separated columns.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// Displays only the columns that are stated as comma separated.
        /// For columns that need different names and/or titles, they can be
        /// separated by a ":" inbetween Column Name and display name.
        /// </para>
        /// <para class="Body">
        /// CommaSeparateColumns = "Loc_no:Location,Cust_no:Customer";
        /// This will display Loc_no and Cust_no as Location and Customer
        /// respectively
        /// </para>
        /// </remarks>
        public string CommaSeparatedDisplayColumns
        {
            // Read by UpdateColumnDisplay each time the grid is filled. Entries are compared with
            // field names exactly and are not trimmed, so "A, B" does not match a field named "B".
            get { return (string)GetValue(CommaSeparatedColumnsProperty); }
            set { SetValue(CommaSeparatedColumnsProperty, value); }
        } 
        #endregion

        #region ItemSelected Event

        public static readonly RoutedEvent ItemSelectedEvent = EventManager.RegisterRoutedEvent("ItemSelected", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(GALDALINSimpleComboGrid));

        // Provide CLR accessers for the event
        public event RoutedEventHandler ItemSelected
        {
            add { this.AddHandler(GALDALINSimpleComboGrid.ItemSelectedEvent, value); }
            remove { this.RemoveHandler(GALDALINSimpleComboGrid.ItemSelectedEvent, value); }
        }

        #endregion // Event
        

        #region Overrides

        /// <summary>
        /// Pressing the control's access key also moves keyboard focus into the text box.
        /// </summary>
        protected override void OnAccessKey(AccessKeyEventArgs e)
        {
            base.OnAccessKey(e);
            SetFocus();
        }

        /// <summary>
        /// Returns null when the template has no button part.
        /// </summary>
        public Button GetButton()
        {
            return GetTemplateChild(c_ToggleButtonName) as Button;
        }

        #region SelectedItemProp
        /// <summary>
        /// Reads the public property at the given position in reflection order, not a grid field.
        /// An index past the end or a null property value gives an empty string.
        /// </summary>
        private string GetSelectedItemProperty(object item, int index)
        {
            // Example: for an item whose reflected properties are Loc_no then Name, index 1 yields
            // the Name value as text and index 5 yields an empty string.
            PropertyInfo[] properties = item.GetType().GetProperties();
            if (index >= properties.Length) return string.Empty;

            return Convert.ToString(properties[index].GetValue(item, null)) ?? string.Empty;
        }
        #endregion

        /// <summary>
        /// Runs once per control, from OnApplyTemplate. Without a grid part it returns right after
        /// setting the flag, which leaves the text box and button unwired. Widths apply only if the
        /// grid already has a field layout at this point. They go to the first N fields, where N is
        /// the smaller of the width count and the field count; a null width leaves that field's
        /// label width as it was.
        /// </summary>
        [CodeAnnotation("Added a property to set the width of the XamGrid columns in the Popup.", "02/24/2015", "Alex Sample", new uint[] { 91996u })]
        private void InitControls()
        {
            if (this.m_gridInit) return;
            this.m_gridInit = true;

            xam = GetXamDataGrid();

            if (xam == null)
                return;
            xam.SelectedItemsChanged += xam_SelectedItemsChanged;
            xam.KeyDown +=xam_KeyDown;
            xam.ScrollingMode = ScrollingMode.Immediate;
            xam.LostKeyboardFocus +=xam_LostKeyboardFocus;

            if (_popupColumnWidthsNumeric != null && xam.FieldLayouts.Count > 0)
            {
                var fields = xam.FieldLayouts[0].Fields;
                var numCols = Math.Min(_popupColumnWidthsNumeric.Length, fields.Count);
          
                for (var i = 0; i < numCols; i++)
                {
                    if (_popupColumnWidthsNumeric[i].HasValue)
                    {
                        var fieldsSettings = fields[i].Settings;
                        // Both values get the same width, so the label cannot grow past the
                        // configured size.
                        fieldsSettings.LabelWidth = _popupColumnWidthsNumeric[i].Value;
                        fieldsSettings.LabelMaxWidth = _popupColumnWidthsNumeric[i].Value;
                    }
                }

                // The popup width becomes the running total built in PopupColumnWidthsString, such
                // as 82 for widths of 50 and 30.
                GetPopup().Width = _popupTotalWidth;
            }

            this.GotKeyboardFocus +=GALDALINSimpleComboGrid_GotKeyboardFocus;

            tx = GetTextBox();
            // PreviewKeyDown handles Tab, Return and Down before the text box acts on them.
            // PreviewKeyUp filters on the text after the key has changed it. KeyDown opens the
            // popup on Alt+Down.
            tx.PreviewKeyDown +=tx_PreviewKeyDown;
            tx.PreviewKeyUp+=tx_PreviewKeyUp;
            tx.KeyDown += tx_KeyDown;
            btn = GetButton();
            btn.Click += btn_Click;

            ApplyToolTipStyle(); 
        }

        private void ApplyToolTipStyle()
        {
            // Fetches the grid part again; InitControls calls this only after it has found one.
            xam = GetTemplateChild(c_GridName) as XamDataGrid;
            xam.Theme = "Aero";
            if (xam.FieldLayoutSettings != null)
                xam.FieldLayoutSettings.HighlightAlternateRecords = true;
            // The dictionary is loaded only long enough to look up CellToolTipStyle. The Style
            // object stays assigned as the grid-wide cell presenter style after the grid's
            // Resources are cleared again.
            const string RESOURCE_PATH = "../MELRILIX.CommonUIFramework.Controls;component/Themes/DataGridMouseHoverStyle.xaml";
            ResourceDictionary dictionary = new ResourceDictionary();
            dictionary.Source = new Uri(RESOURCE_PATH, UriKind.RelativeOrAbsolute);
            xam.Resources = dictionary;
            Style cellContentStyle =
               xam.FindResource("CellToolTipStyle") as Style;
            if (cellContentStyle != null)
            {
                xam.FieldSettings.CellValuePresenterStyle = cellContentStyle;
            }
            xam.Resources = null;
        }

        /// <summary>
        /// While Alt is held, WPF reports the key as Key.System and puts the real key in SystemKey,
        /// hence the SystemKey check. The popup opens over whatever the grid last held, and the
        /// grid's first cell becomes active.
        /// </summary>
        void tx_KeyDown(object sender, KeyEventArgs e)
        {
            Popup pop = GetPopup();
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt && e.SystemKey == Key.Down)
            {
                pop.IsOpen = true;
                UpdateColumnDisplay();
                GetXamDataGrid().Focus();
                GetXamDataGrid().ExecuteCommand(DataPresenterCommands.CellFirstOverall);
            }
        }
         
       
        /// <summary>
        /// While the popup is open, focus that leaves the grid is pulled back to it, so keyboard
        /// navigation stays in the list until the popup closes.
        /// </summary>
        private void xam_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (GetPopup().IsOpen)
                GetXamDataGrid().Focus();
     
        }

        /// <summary>
        /// Tab or Return commits the typed text through CompareString before the text box handles
        /// the key. When nothing matches, the popup closes and focus returns to the text box.
        /// Selected is raised in both outcomes.
        /// </summary>
        private void tx_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            string str = GetText();
            Popup pop = GetPopup();
            if ((e.Key == Key.Tab) || (e.Key == Key.Return))
            {
                CompareString(DisplayColumnIndex,str);
                if (IsSelectedItemNew)
                {
                    pop.IsOpen = false;
            
                    if (tx != null)
                        tx.Focus();
                }

                RaiseSelectedEvent();

            }else if (e.Key == Key.Down && !pop.IsOpen)
            {
                // Down with the popup closed binds the full, unfiltered DataSource and activates
                // the first cell. The key-up that follows then runs Filter on the current text.
                pop.IsOpen = true;
                var grid = GetXamDataGrid();
                grid.DataSource = DataSource;
                grid.Focus();
                grid.ExecuteCommand(DataPresenterCommands.CellFirstOverall);
            }
        }

        private void tx_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            string str = GetText();
            Popup pop = GetPopup();

            // Once the text reaches 15 characters, key-ups other than Tab, Back and Delete are
            // marked handled; the rest of this method still runs.
            if (e.Key != Key.Tab && str.Length >= 15 && e.Key != Key.Back && e.Key != Key.Delete)
            {
                e.Handled = true;
            }

            // A Shift key-up on its own neither closes the popup nor filters.
            if ((e.Key ==Key.LeftShift) || (e.Key == Key.RightShift)){}
            else if ((e.Key == Key.Tab) || (e.Key == Key.Return))
            {
                if(null==pop)return;
                pop.IsOpen = false;
            }else if (DataSource != null)
            {
                if (null == pop) return;
                // Any other key-up, including arrows and characters, opens the popup and filters
                // by prefix. For example, the text "ab" keeps the items whose display property
                // starts with "AB" in any case.
                pop.IsOpen = true;
                Filter(str);
            }

            // Up or Down then moves focus into the grid at its first cell, so the arrow keys
            // continue in the list.
            if (e.Key == Key.Down || e.Key == Key.Up)
            {
                var grid = GetXamDataGrid();
                grid.Focus();
                grid.ExecuteCommand(DataPresenterCommands.CellFirstOverall); 
            }
        }

        /// <summary>
        /// Return or Alt+Up in the grid is the keyboard commit: the popup closes, the active row's
        /// text goes into the text box and Selected is raised. Any other key keeps the popup open.
        /// If the sender is not a XamDataGrid, the method returns before raising the event.
        /// </summary>
        private void xam_KeyDown(object sender, KeyEventArgs e)
        {
            XamDataGrid lp = sender as XamDataGrid;
            Popup pop = GetPopup();
            if ((e.Key == Key.Return )||(e.SystemKey == Key.Up && e.KeyboardDevice.Modifiers == ModifierKeys.Alt))
            {
                pop.IsOpen = false;

                if (tx != null)
                {

                    if (null == lp) return;

                    // A KeyValuePair<string, string> item shows its Key; any other item shows the
                    // value of its display column.
                    var activeItem = lp.ActiveDataItem;
                    if (activeItem is KeyValuePair<string, string>)
                        tx.Text = ((KeyValuePair<string, string>)activeItem).Key;
                    else if (activeItem != null)
                        tx.Text = GetSelectedItemProperty(activeItem, DisplayColumnIndex);

                    tx.Focus();
                }

                RaiseSelectedEvent();
                
            }else
                pop.IsOpen = true;
            
        }
 
        /// <summary>
        /// Without a DataSource the button is disabled, and it stays disabled until
        /// BindDataWithNoFilter or Filter enables it again. Otherwise the popup toggles, and the
        /// full data is bound even when the click closes it.
        /// </summary>
        void btn_Click(object sender, RoutedEventArgs e)
        {
            if (DataSource == null)
            {
                ToggleButton(false);
                return;
            }

            Popup p = GetPopup();
            p.IsOpen = !p.IsOpen;
            BindDataWithNoFilter();
        }

        public Popup GetPopup()
        {
            return GetTemplateChild(c_PopupName) as Popup;
        }
        /// <summary>
        /// Fetches the button part again rather than using the cached btn field.
        /// </summary>
        private void ToggleButton(bool toggleValue)
        {
            var btn = GetButton();
            btn.IsEnabled = toggleValue;
        }

        /// <summary>
        /// Shows all of DataSource, enables the button and reapplies column visibility and headers,
        /// then focuses the grid.
        /// </summary>
        private void BindDataWithNoFilter()
        {
            XamDataGrid xam = GetXamDataGrid();
            ToggleButton(true);
            xam.DataSource = DataSource;
            UpdateColumnDisplay();
            xam.Focus(); 
        }

        /// <summary>
        /// Empty text, or a prefix that matches no item, closes the popup and returns focus to the
        /// text box, and the grid keeps its previous DataSource. A match enables the button and
        /// shows only the matching items.
        /// </summary>
        private void Filter(string s)
        {

            XamDataGrid xam = GetXamDataGrid();

            var filter = string.IsNullOrEmpty(s) ? null : ApplyFilter(DisplayColumnIndex, s);

            if (filter == null)
            {
                GetPopup().IsOpen = false;
                if (tx != null)
                {
                    tx.Focus();
                }
                return;
            }

            ToggleButton(true);

            xam.DataSource = filter;
            UpdateColumnDisplay();
        }
        public void SetFocus()
        {
            GetTextBox().Focus();
        }

        /// <summary>
        /// Builds a new list of the items whose property at columnIndex, in reflection order,
        /// starts with compareValue; both strings are uppercased with the invariant culture. It
        /// returns null rather than an empty list so that Filter can close the popup. Example:
        /// "Apple", "apricot" and "Banana" with "ap" gives the first two. DataSource must not be
        /// null.
        /// </summary>
        public IEnumerable ApplyFilter(int columnIndex, string compareValue)
        {
            List<object> list = new List<object>();
            foreach (var item in DataSource)
            {
                string cellValue = GetSelectedItemProperty(item, columnIndex).ToUpperInvariant();

                // StartsWith without a comparison argument compares using the current culture.
                if (cellValue.StartsWith(compareValue.ToUpperInvariant()))
                {
                    list.Add(item);
                }
            }

            if (list.Count == 0)
                return null;
            return list; 
        }

        /// <summary>
        /// Selects the first item whose property equals compareValue ignoring case, using an
        /// ordinal compare of the uppercased text. SelectedText takes compareValue as typed, not
        /// the item's own casing. When no item matches, nothing changes.
        /// </summary>
        public void SetItemSelected(int columnIndex, string compareValue)
        {
            if (DataSource != null)
            {
                foreach (var item in DataSource)
                {
                    string cellValue = GetSelectedItemProperty(item, columnIndex).ToUpperInvariant();
                    if (string.Compare(cellValue, compareValue.ToUpperInvariant(), StringComparison.Ordinal) == 0)
                    {   
                        this.SelectedItem = item;
                        SelectedText = compareValue;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Walks DataSource in order. Each mismatch sets IsSelectedItemNew to true; the first exact
        /// match sets it false, selects the item, closes the popup and returns. Example: with
        /// "Loc1" and "Loc2" and the text "loc2", the first item sets true, the second sets false,
        /// and SelectedText becomes "loc2". No match, or a null DataSource, ends with
        /// IsSelectedItemNew true. An empty DataSource leaves IsSelectedItemNew at its previous
        /// value.
        /// </summary>
        public void CompareString(int columnIndex, string compareValue)
        {
            Popup pop = GetPopup();
            if (DataSource != null)
            {
                foreach (var item in DataSource)
                {
                    string cellValue = GetSelectedItemProperty(item, columnIndex).ToUpperInvariant();
                    if (string.Compare(cellValue, compareValue.ToUpperInvariant(), StringComparison.Ordinal) != 0)
                    {
 
                        IsSelectedItemNew = true;
                    }
                    else
                    {
                        IsSelectedItemNew = false;
                        SetItemSelected(columnIndex, compareValue);
                        SelectedText = compareValue;
                        pop.IsOpen = false;

                        if (tx != null)
                        {
                            tx.Focus();
                        }
                        return;
                    }
                }
            }
            else
            {
                IsSelectedItemNew = true;
            }

            SelectedText = compareValue;
        }

        /// <summary>
        /// Returns an empty string rather than null when the part is missing, so tx_PreviewKeyUp
        /// can read Length.
        /// </summary>
        private string GetText()
        {
            TextBox txt = GetTemplateChild(c_EditableTextBoxName) as TextBox;
            if (txt == null)
                return string.Empty;
            return txt.Text;
        }
        /// <summary>
        /// Gives callers the text box part, or null when the template lacks it.
        /// </summary>
        public TextBox TextBox()
        {
            TextBox txt = GetTemplateChild(c_EditableTextBoxName) as TextBox;
            if (txt == null)
                return null;
            return txt;
        }

        private XamDataGrid GetXamDataGrid()
        {
            return GetTemplateChild(c_GridName) as XamDataGrid;
        }

        /// <summary>
        /// Only the first selected record is used. The text comes from GetCellText, so it is the
        /// grid's display text rather than a reflected property value. The zero-count check returns
        /// early when the handler runs with nothing selected.
        /// </summary>
        void xam_SelectedItemsChanged(object sender, SelectedItemsChangedEventArgs e)
        {
            XamDataGrid xam = GetTemplateChild(c_GridName) as XamDataGrid;

            if (xam.SelectedItems.Records.Count == 0) return;

            DataRecord record = xam.SelectedItems.Records[0] as DataRecord;
            if (null == record) return;
            if (DisplayColumnIndex >= record.FieldLayout.Fields.Count) return;

            Field field = record.FieldLayout.Fields[DisplayColumnIndex];
            SelectedText = record.GetCellText(field);
            SelectedItem = record.DataItem;

            // SetDisplayText ignores whitespace-only text, so an empty cell leaves the text box as
            // it was while SelectedText still changes.
            SetDisplayText(SelectedText);

           GetPopup().IsOpen = false;

            if (tx != null)
            {
                tx.Focus();
            }

            RaiseSelectedEvent();
 

            // The pick has already been copied into the properties and the text box, so the grid
            // is left with no selected record.
            xam.SelectedItems.Records.Clear();

        }

        /// <summary>
        /// Trims before writing, so "  A1 " shows as "A1". Blank or whitespace-only input changes
        /// nothing.
        /// </summary>
        public void SetDisplayText(string s)
        {
            s = s.Trim();
            if (string.IsNullOrEmpty(s))
                return;
            GetTextBox().Text = s;
        }

        private TextBox GetTextBox()
        {
            return GetTemplateChild(c_EditableTextBoxName) as TextBox;
        }
        #endregion // Overrides

        /// <summary>
        /// Width is NaN unless it is set explicitly, in which case TextBoxWidth becomes NaN too.
        /// The KeyDown and TextChanged handlers here are added every time the template is applied,
        /// unlike the ones in InitControls.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            InitControls();
            this.TextBoxWidth = this.Width - GetButton().Width;

            TextBox txtBox = GetTemplateChild("PART_EditableTextBox") as TextBox;
            txtBox.KeyDown += textBox_KeyDown;
            txtBox.TextChanged += textBox_TextChanged;

        }

        /// <summary>
        /// Clearing the text clears SelectedText. Otherwise the text is copied only when
        /// SelectedText is exactly the empty string, so a null value, or a value set by a
        /// selection, is kept while typing.
        /// </summary>
        private void textBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox txtB = sender as TextBox;
            if (txtB == null)
                return;
            if (txtB.Text == string.Empty)
                SelectedText = string.Empty;
            else
            {
                if (SelectedText == string.Empty)
                    SelectedText = txtB.Text;
            }

        }

        /// <summary>
        /// Shift+Tab is taken over: focus moves to the element before this control and the key is
        /// marked handled. Escape closes an open popup without changing the selection.
        /// </summary>
        private void textBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Tab && Keyboard.Modifiers == ModifierKeys.Shift)
            {
                UIElement element = this;
                if (element != null)
                {
                    element.MoveFocus(new TraversalRequest(FocusNavigationDirection.Previous));
                }
                e.Handled = true;
            }

            /* Track the delete and back button events so that we can update
             * the selected text value for the combo box.
             * 
             * The other events will modify the selected text, but because this is so minor
             * we can track here.
             */
            if (e.Key == Key.Delete || e.Key == Key.Back)
                SelectedText = TextBox().Text;

            if (e.Key == Key.Escape && GetPopup().IsOpen)
                GetPopup().IsOpen = false;
        }
        /// <summary>
        /// Needs the grid to have a field layout. A field of the first layout stays visible only
        /// when some entry's name part equals its name exactly; its label becomes that entry's
        /// header, with wrapping. Every other field is collapsed. Example:
        /// "Loc_no:Location,Cust_no" labels Loc_no "Location" and Cust_no "Cust_no" and hides the
        /// rest. Nothing here makes a collapsed field visible again.
        /// </summary>
        private void UpdateColumnDisplay()
        {
            if (null == CommaSeparatedDisplayColumns)
                return;

            string[] colToDisplay = CommaSeparatedDisplayColumns.Split(',');
            if (colToDisplay.Length == 0)
                return;
            
            foreach (Field f in GetXamDataGrid().FieldLayouts[0].Fields)
            {
                bool _continue = false;
                string name;
                string header = string.Empty;
                for (int i = 0; i < colToDisplay.Length; i++)
                {
                    GetColNameDisplay(colToDisplay[i], out name, out header);
                    if (f.Name.Equals(name))
                    {
                        _continue = true;
                        break;
                    }
                }

                if (!_continue)
                {
                    f.Visibility = Visibility.Collapsed;
                }
                else
                {
                    f.Label = header;
                    f.Settings.LabelTextWrapping = TextWrapping.WrapWithOverflow;
                }

            }
        }

        /// <summary>
        /// Splits one entry at ':' into a field name and a header. Without ':' both are the whole
        /// entry. For "a:b:c" the name is "a", the header is "b" and the rest is dropped.
        /// </summary>
        private void GetColNameDisplay(string s, out string name, out string header)
        {
            string[] colsNames = s.Split(':');
            if (colsNames.Length == 0)
            {
                header = name = s;
                return;
            }

            if (1 == colsNames.Length)
            {
                name = header = colsNames[0];
                return;
            }
            name = colsNames[0];
            header = colsNames[1];
            return;
        }

        /// <summary>
        /// GotKeyboardFocus bubbles up from the template parts, so this also runs when focus moves
        /// inside the control. While the popup is closed, focus is sent to the text box.
        /// </summary>
        void GALDALINSimpleComboGrid_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (!GetPopup().IsOpen)
            {
                //first go to textbox
                SetFocus();
            }
        } 
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Detaches the grid, focus, preview-key and click handlers that InitControls attached,
        /// then clears the command bindings, the merged and local resources, and the style.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (null != xam)
                {
                    xam.SelectedItemsChanged -= xam_SelectedItemsChanged;
                    xam.KeyDown -= xam_KeyDown;
                    xam.LostKeyboardFocus -= xam_LostKeyboardFocus;
                }

                this.GotKeyboardFocus -= GALDALINSimpleComboGrid_GotKeyboardFocus;

                if (null != tx)
                {
                    tx.PreviewKeyDown -= tx_PreviewKeyDown;
                    tx.PreviewKeyUp -= tx_PreviewKeyUp;
                }
                if (null != btn)
                    btn.Click -= btn_Click;

                this.CommandBindings.Clear();
                this.Resources.MergedDictionaries.Clear();
                this.Resources.Clear();
                this.Style = null;


            }
        }
    }

        
}
