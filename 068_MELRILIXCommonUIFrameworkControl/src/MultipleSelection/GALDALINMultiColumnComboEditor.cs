/*
 * Wraps an Infragistics multi-column combo editor so its item list can be filtered by typed text,
 * either locally or by handlers that fetch data elsewhere. When a template is applied and a Style
 * is set, it creates a TimerHandler, raises OnBindSeedData and copies the DataContext into
 * SeedDataList. Each time the bind- or update-complete callback is raised, OnSeedDataLoaded
 * snapshots the DataContext into a backup list. DoLocalSearch filters that backup by display name,
 * reorders it and rebinds DataContext, ItemsSource and the selection. DoRemoteSearch only raises
 * OnBindRemoteData. ShowHeader controls header-cell visibility through a style added on Loaded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace MELRILIX.CommonUIFramework.Controls.MultipleSelection
{
    public class GALDALINMultiColumnComboEditor : Infragistics.Controls.Editors.XamMultiColumnComboEditor
    {
        /// <summary>
        /// Of these helpers, only _timerHandler is assigned in this class, in
        /// InitializeSupportingObjects, and only _textBlockHelper is read, by SetText.
        /// </summary>
        protected internal SpecializedTextBoxHelper _textBoxHelper;
        protected internal TextBlockHelper _textBlockHelper;
        protected internal TimerHandler _timerHandler;

        private IList _SeedDataList;
        public IList SeedDataList
        {
            get { return _SeedDataList; }
            set { _SeedDataList = value; }
        }

        /// <summary>
        /// Full item list captured by OnSeedDataLoaded. DoLocalSearch always filters from this copy
        /// rather than from DataContext, because it replaces DataContext with the filtered result.
        /// Without the copy, a shorter search text could not bring hidden items back.
        /// </summary>
        private object _seedDataListBackup;
        private object SeedDataListBackup
        {
            get { return _seedDataListBackup; }
            set { _seedDataListBackup = value; }
        }

        /// <summary>
        /// Public delegate fields raised through RaiseEvent. The constructor subscribes
        /// OnSeedDataLoaded to both complete callbacks.
        /// </summary>
        public EventHandler OnBindSeedData;
        public EventHandler OnBindSeedDataCompleteCallback;
        
        public EventHandler OnUpdateSeedData;
        public EventHandler OnUpdateSeedDataCompleteCallback;

        public EventHandler OnBindRemoteData;
        public EventHandler OnBindRemoteDataCompleteCallback;

        public EventHandler OnLocalSearchStartCallback;
        public EventHandler OnLocalSearchCompleteCallback;
        
        public static readonly DependencyProperty FilterTextProperty = DependencyProperty.Register("FilterText", typeof(string), typeof(GALDALINMultiColumnComboEditor), new UIPropertyMetadata(string.Empty));
        public static readonly DependencyProperty ShowInplaceErrorProperty = DependencyProperty.Register("ShowInplaceError", typeof(bool), typeof(GALDALINMultiColumnComboEditor), new UIPropertyMetadata(false));
        public static readonly DependencyProperty InplaceErrorMessageProperty = DependencyProperty.Register("InplaceErrorMessage", typeof(string), typeof(GALDALINMultiColumnComboEditor), new UIPropertyMetadata(string.Empty));
        public static readonly DependencyProperty ShowHeaderProperty = DependencyProperty.Register("ShowHeader", typeof(bool), typeof(GALDALINMultiColumnComboEditor), new UIPropertyMetadata(false));

        static GALDALINMultiColumnComboEditor()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(GALDALINMultiColumnComboEditor), 
                                                                      new FrameworkPropertyMetadata(typeof(GALDALINMultiColumnComboEditor)));
        }
        
        public GALDALINMultiColumnComboEditor()
        {
            this.DefaultStyleKey = typeof(GALDALINMultiColumnComboEditor);
            this.FilterMode = Infragistics.Controls.Editors.FilterMode.FilterOnPrimaryColumnOnly;
            this.Loaded += new RoutedEventHandler(GALDALINMultiColumnComboEditor_Loaded);
            this.OnBindSeedDataCompleteCallback += new EventHandler(this.OnSeedDataLoaded);
            this.OnUpdateSeedDataCompleteCallback += new EventHandler(this.OnSeedDataLoaded);
        }

        private void GALDALINMultiColumnComboEditor_Loaded(object sender, RoutedEventArgs e)
        {
            // The implicit style is keyed by type and added only once, so a repeated Loaded event
            // adds no duplicate resource.
            if (!this.Resources.Contains(typeof(Infragistics.Controls.Editors.ComboHeaderCellControl)))
            {
                Style headerStyle = new Style(typeof(Infragistics.Controls.Editors.ComboHeaderCellControl));
                // Header visibility follows ShowHeader through a converter. ShowHeader defaults to
                // false, so headers stay hidden until it is set.
                headerStyle.Setters.Add(new Setter(UIElement.VisibilityProperty,
                                              new Binding("ShowHeader") { Source = this, 
                                                                                        Converter=new System.Windows.Controls.BooleanToVisibilityConverter()
                                                                                        }));
                this.Resources.Add(typeof(Infragistics.Controls.Editors.ComboHeaderCellControl), headerStyle);
            }
        }
        
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // This setup runs on every template application that has a Style, and each run creates
            // a new TimerHandler.
            if (this.Style != null)
            {
                // The supporting objects, e.g., TimerHandler and the seed data, are initialized here
                this.InitializeSupportingObjects();

                this.InitializeTextBoxHelper();
            }
        }

        /// <summary>
        /// Empty hook that does nothing here. It runs after the TimerHandler already exists and is
        /// watching FilterText.
        /// </summary>
        public virtual void InitializeTextBoxHelper()
        {
        }

        private void InitializeSupportingObjects()
        {
            // Initializes the TimerHandler.
            this._timerHandler = new TimerHandler(this);

            //Load Seed Data.
            RaiseEvent(this.OnBindSeedData);
            // OnBindSeedData handlers run synchronously just before this check, so any DataContext
            // they assign is the one copied. A DataContext of any other type leaves SeedDataList
            // unchanged.
            if (this.DataContext is IEnumerable<IBindableItemLargeLists>)
            {
                _SeedDataList = new List<IBindableItemLargeLists>((IEnumerable<IBindableItemLargeLists>)this.DataContext);
            }
            else if (this.DataContext is IEnumerable<IBindableItemSmallLists>)
            {
                _SeedDataList = new List<IBindableItemSmallLists>((IEnumerable<IBindableItemSmallLists>)this.DataContext);
            }
        }

        internal void DoRemoteSearch()
        {
            // No search happens here. Subscribers to OnBindRemoteData do the work, and
            // TimerHandler calls this after its delay.
            RaiseEvent(OnBindRemoteData);
        }

        internal void OnSeedDataLoaded(object sender, EventArgs e)
        {
            if (this.DataContext != null)
            {
                // The cast works for a List of a reference item type through IEnumerable
                // covariance. A DataContext that is not an IEnumerable<object> throws
                // InvalidCastException.
                SeedDataListBackup = new List<object>((IEnumerable<object>)this.DataContext);
            }
        }

        /// <summary>
        /// Precondition: OnSeedDataLoaded must already have stored a backup, or the foreach over a
        /// null backup throws. TimerHandler calls this with trimmed text.
        /// </summary>
        internal void DoLocalSearch(string searchString)
        {
            RaiseEvent(OnLocalSearchStartCallback);
            
            List<object> metaData = new List<object>();
            List<object> selectedData = new List<object>();
            List<object> data = new List<object>();
            List<object> bindingCollection = new List<object>();
            List<object> SelectedItems = new List<object>();

            // For example, search "ab" over [metadata M, selected "Abc", "xAb", "zz"] yields [M,
            // Abc, xAb]. Matching is case-insensitive through ToLower, and a null or whitespace
            // search keeps every item. Items that are not IBindableItem are dropped.
            foreach (object listItem in (System.Collections.IEnumerable)SeedDataListBackup)
            {
                IBindableItem item_ = listItem as IBindableItem;
                if (item_ != null)
                {
                    if (item_.IsMetaDataItem)
                    {
                        metaData.Add(listItem);
                    }
                    else if (string.IsNullOrWhiteSpace(searchString) || (item_.DisplayName != null && item_.DisplayName.ToLower().Contains(searchString.ToLower())))
                    {
                        if (item_.IsSelected ?? false)
                        {
                            selectedData.Add(listItem);
                        }
                        else
                        {
                            data.Add(listItem);
                        }
                    }

                    // This runs whether or not the item matched the search, so SelectedItems
                    // collects every selected item. Selected metadata items are inserted at the
                    // front.
                    if (item_.IsSelected ?? false)
                    {
                        if (item_.IsMetaDataItem)
                        {
                            SelectedItems.Insert(0, listItem);
                        }
                        else
                        {
                            SelectedItems.Add(listItem);
                        }
                    }
                }
            }

            // Resulting order is metadata items first, then selected matches, then unselected
            // matches.
            bindingCollection.AddRange(metaData);
            bindingCollection.AddRange(selectedData);
            bindingCollection.AddRange(data);

            this.DataContext = bindingCollection;
            // ItemsSource is set to null before the new list is assigned.
            this.ItemsSource = null;
            this.ItemsSource = bindingCollection;
            OnPropertyChanged("DataContext");
            OnPropertyChanged("ItemsSource");
            // this.SelectedItems is the control's own collection, because the local list named
            // SelectedItems shadows it inside this method.
            this.SelectedItems.Clear();
            foreach (object si in SelectedItems)
                this.SelectedItems.Add(si);
            RaiseEvent(this.OnLocalSearchCompleteCallback);
        }

        public void RaiseEvent(EventHandler eHandler)
        {
            // A null delegate means nothing is subscribed, so nothing is raised.
            if (eHandler != null) 
                eHandler(this, new System.EventArgs());
        }

        protected void SetText(string text)
        {
            // Null text, or no text block helper, is ignored silently.
            if (_textBlockHelper != null && text != null)
                _textBlockHelper.SetText(text);
        }
        
        /// <summary>
        /// Bound two-way to the text box by SpecializedTextBoxHelper and watched by TimerHandler,
        /// so every edit to this property can start a search.
        /// </summary>
        public string FilterText
        {
            get
            {
                return (string)GetValue(FilterTextProperty);
            }
            set
            {
                SetValue(FilterTextProperty, value);
            }
        }

        public bool ShowInplaceError
        {
            get
            {
                return (bool)GetValue(ShowInplaceErrorProperty);
            }
            set
            {
                SetValue(ShowInplaceErrorProperty, value);
            }
        }

        public string InplaceErrorMessage
        {
            get
            {
                return (string)GetValue(InplaceErrorMessageProperty);
            }
            set
            {
                SetValue(InplaceErrorMessageProperty, value);
            }
        }

        /// <summary>
        /// Read only through the header style that the Loaded handler adds.
        /// </summary>
        public bool ShowHeader
        {
            get
            {
                return (bool)GetValue(ShowHeaderProperty);
            }
            set
            {
                SetValue(ShowHeaderProperty, value);
            }
        }
    }
}
