/*
 * Runs a modal WPF window where the user picks which grid columns are shown and in what order, and
 * writes that choice back to the grid's fields. When the template is applied, parts are found,
 * handlers hooked and two list boxes filled with field labels: hidden columns on the available
 * side, shown ones on the added side. Move, reorder, double-click and drop handlers shift labels
 * between the lists and recompute button states. OK maps each label back to a field by
 * case-insensitive label, sets visibility and column position, raises the column-selection event
 * and rebinds the data source. ShowDialog returns the chosen fields.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Infragistics.Windows.DataPresenter;
using MELRILIX.CommonUIFramework.Controls.PDFHelper;
using Melrilix.Galdalin.ResourceLibrary;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using System.Configuration;

namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// The template must supply every part named here. AttachToVisualTree looks each one up with an
    /// "as" cast, so a missing or wrongly typed part becomes null. Only the handler hookups check
    /// for null; SetButtonVisibility, EnableRestoreButton and the fill methods use the parts
    /// directly.
    /// </summary>
    [TemplatePart(Name = moveAllRightButtonName, Type = typeof(GALDALINButton))]
    [TemplatePart(Name = moveRightButtonName, Type = typeof(GALDALINButton))]
    [TemplatePart(Name = moveLeftButtonName, Type = typeof(GALDALINButton))]
    [TemplatePart(Name = moveAllLeftButtonName, Type = typeof(GALDALINButton))]
    [TemplatePart(Name = moveUpButtonName, Type = typeof(GALDALINButton))]
    [TemplatePart(Name = moveDownButtonName, Type = typeof(GALDALINButton))]
    [TemplatePart(Name = restoreDefaultButtonName, Type = typeof(GALDALINImageButton))]
    [TemplatePart(Name = okButtonName, Type = typeof(GALDALINButton))]
    [TemplatePart(Name = cancelButtonName, Type = typeof(GALDALINButton))]
    [TemplatePart(Name = availableColumnsListBoxName, Type = typeof(GALDALINListBox))]
    [TemplatePart(Name = addedColumnsListBoxName, Type = typeof(GALDALINListBox))]
    [TemplatePart(Name = helpButtonName, Type = typeof(GALDALINButton))]
	
	public class GALDALINColumnSelector : Window, IDisposable
	{
		#region Constants

		/// <summary>
		/// These names are used both in the TemplatePart attributes and in the GetTemplateChild
		/// lookups, so each must equal the x:Name of the matching element in the control template.
		/// </summary>
		private const string moveAllRightButtonName = "PART_btnMoveAllRight";
		private const string moveRightButtonName = "PART_btnMoveRight";
		private const string moveLeftButtonName = "PART_btnMoveLeft";
		private const string moveAllLeftButtonName = "PART_btnMoveAllLeft";
		private const string moveUpButtonName = "PART_btnMoveUp";
		private const string moveDownButtonName = "PART_btnMoveDown";
		private const string restoreDefaultButtonName = "PART_btnRestoreDefault";
		private const string okButtonName = "PART_Ok";
		private const string cancelButtonName = "PART_Cancel";
		private const string availableColumnsListBoxName = "PART_AvailableColumns";
        private const string addedColumnsListBoxName = "PART_AddedColumns";
        private const string helpButtonName = "PART_Help";
		#endregion
	
		#region Private Properties

		/// <summary>
		/// Both index lists are replaced with new lists on every fill. The grid-based fills add
		/// each field's Field.Index next to the label they place in the matching list box, so
		/// entries follow the order of the labels as first loaded.
		/// </summary>
		private List<int> availableColumnIndices = new List<int>();
		private List<int> addedColumnIndices = new List<int>();
		#endregion
      /// <summary>
      /// Constructor for the data presenter case. The exclusion list is stored only when non-null,
      /// so otherwise the empty list from the field initializer stays in place. With datagrid set
      /// to null, GetFieldsList adds nothing to either list, and okButton_Click does its write-back
      /// only when datagrid is set. Unlike the grid constructor, this one does not hook KeyDown or
      /// Loaded.
      /// </summary>
      public GALDALINColumnSelector(GALDALINDataPresenter dataPresenter, FieldLayoutCollection fieldLayoutCollection, List<Field> excludeColumnSelection)
        {
            this.fieldLayoutCollection = fieldLayoutCollection;
            this.Title = "Column Selection";
            this.SizeToContent = SizeToContent.WidthAndHeight;
            this.ResizeMode = System.Windows.ResizeMode.NoResize;
            if (excludeColumnSelection != null)
            {
                this.excludeColumnSelection = excludeColumnSelection;
            }
            this.dataPresenter = dataPresenter;
            // GetIcon rethrows any failure to load the icon, so a bad resource path makes the
            // constructor throw.
            this.Icon = GetIcon();
            
            this.datagrid = null;
                      
        }

      /// <summary>
      /// This constructor targets a GALDALINDataGrid. The exclusion list is stored as given, so it may
      /// be null; IsColumnExcluded and okButton_Click both check for that.
      /// </summary>
      public GALDALINColumnSelector(GALDALINDataGrid datagrid, FieldLayoutCollection fieldLayoutCollection, List<Field> excludeColumnSelection)
      {
          this.fieldLayoutCollection = fieldLayoutCollection;
          this.Title = "Column Selection";
          this.SizeToContent = SizeToContent.WidthAndHeight;
          this.ResizeMode = System.Windows.ResizeMode.NoResize;
          this.excludeColumnSelection = excludeColumnSelection;
          this.datagrid = datagrid;
          this.dataPresenter = null;
          this.Icon = GetIcon();
          // KeyDown handles F1 and the Alt shortcuts. Loaded switches SizeToContent to Manual once
          // the first layout has sized the window.
          this.KeyDown += new KeyEventHandler(GALDALINColumnSelector_KeyDown);
          this.Loaded += new RoutedEventHandler(GALDALINColumnSelector_Loaded);
      }

	    /// <summary>
	    /// Holds the result that ShowDialog returns. Every fill method clears it, and the grid
	    /// fills add each visible field. okButton_Click rebuilds it in final column order. After
	    /// Cancel it still holds the fields that were visible when the lists were last filled.
	    /// </summary>
	    private List<Field> listOfFieldsSelected = new List<Field>();
	    /// <summary>
	    /// Fields are matched against this list only by Name, ignoring case, in IsColumnExcluded.
	    /// Excluded fields never appear in either list box, but okButton_Click gives any excluded
	    /// field that is still visible the first column positions of its layout.
	    /// </summary>
	    List<Field> excludeColumnSelection = new List<Field>();
	 
        #region Overridden Methods

        /// <summary>
        /// Attaches the template parts when the default style is applied
        /// </summary>
		public override void OnApplyTemplate()
		{
			// Template children exist only once the template has been applied, so the parts are
			// looked up here, after the base call, and not in the constructor.
			base.OnApplyTemplate();
			AttachToVisualTree();
		}

        #endregion

        #region Events

        /// <summary>
        /// Defines event to provide help service
        /// </summary>
        public event RoutedEventHandler OnHelpEvent
        {
            // Handlers are stored on the bubbling routed event registered in the static
            // constructor, so they also receive instances of it raised by descendants of this
            // window.
            add { AddHandler(HelpEvent, value); }
            remove { RemoveHandler(HelpEvent, value); }
        }
        #endregion

        #region STATIC CONSTRUCTOR
        /// <summary>
        /// This method is used to initialize the properties
        /// </summary>
        static GALDALINColumnSelector()
        {
            // The event is registered once per type, with a bubbling strategy and the
            // RoutedEventHandler signature.
            HelpEvent = EventManager.RegisterRoutedEvent("OnHelpEvent", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(GALDALINColumnSelector));
            // Overriding the default style key makes WPF use the theme style for this type, which
            // must provide the template with the parts named above.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(GALDALINColumnSelector), new FrameworkPropertyMetadata(typeof(GALDALINColumnSelector)));
        }
        #endregion
        #region Public Methods

        /// <summary>
		/// Shows the dialog and returns the selected fields
		/// </summary>
		public List<Field> ShowDialog()
		{
			// The call blocks until Close. It hides Window.ShowDialog instead of overriding it, so
			// only a caller holding a GALDALINColumnSelector reference gets the field list, and
			// the bool? dialog result is discarded.
			base.ShowDialog();
			return listOfFieldsSelected;
		}

		#endregion
		#region Private Methods

		/// <summary>
		/// Attaches delegate handlers and fill buttons with images and tooltips
		/// </summary>
		private void AttachToVisualTree()
		{
			// Each lookup yields null when the part is absent or of another type; the checks below
			// only guard the event wiring.
			this.moveAllLeftButton = this.GetTemplateChild(moveAllLeftButtonName) as GALDALINButton;
			this.moveAllRightButton = this.GetTemplateChild(moveAllRightButtonName) as GALDALINButton;
			this.moveDownButton = this.GetTemplateChild(moveDownButtonName) as GALDALINButton;
			this.moveLeftButton = this.GetTemplateChild(moveLeftButtonName) as GALDALINButton;
			this.moveRightButton = this.GetTemplateChild(moveRightButtonName) as GALDALINButton;
			this.moveUpButton = this.GetTemplateChild(moveUpButtonName) as GALDALINButton;
			this.restoreDefaultButton = this.GetTemplateChild(restoreDefaultButtonName) as GALDALINImageButton;
			this.okButton = this.GetTemplateChild(okButtonName) as GALDALINButton;
			this.cancelButton = this.GetTemplateChild(cancelButtonName) as GALDALINButton;
            this.addedColumnsListBox = this.GetTemplateChild(addedColumnsListBoxName) as GALDALINListBox;
			this.availableColumnsListBox = this.GetTemplateChild(availableColumnsListBoxName) as GALDALINListBox;
            this.helpButton = this.GetTemplateChild(helpButtonName) as GALDALINButton;
			if (moveAllLeftButton != null)
			{
				moveAllLeftButton.Click += new RoutedEventHandler(moveAllLeftButton_Click);
			}

			if (moveAllRightButton != null)
			{
				moveAllRightButton.Click += new RoutedEventHandler(moveAllRightButton_Click);
			}
		
			if (moveDownButton != null)
			{
				moveDownButton.Click += new RoutedEventHandler(moveDownButton_Click);
			}

			if (moveRightButton != null)
			{
				moveRightButton.Click += new RoutedEventHandler(moveRightButton_Click);
			}

			if (moveLeftButton != null)
			{
				moveLeftButton.Click += new RoutedEventHandler(moveLeftButton_Click);
			}

			if (moveUpButton != null)
			{
				moveUpButton.Click += new RoutedEventHandler(moveUpButton_Click);
			}

			if (restoreDefaultButton != null)
			{
				restoreDefaultButton.Click += new RoutedEventHandler(restoreDefaultButton_Click);
			}
	
			if (okButton != null)
			{
				okButton.Click += new RoutedEventHandler(okButton_Click);
				// IsDefault lets Enter trigger the OK click from anywhere in the window.
				okButton.IsDefault = true;
			}
			
			if (cancelButton != null)
			{
				cancelButton.Click += new RoutedEventHandler(cancelButton_Click);
				// IsCancel lets Escape close the dialog; the Click handler also calls Close.
				cancelButton.IsCancel = true;
			}
		
			if (availableColumnsListBox != null)
			{
				availableColumnsListBox.SelectionChanged += new SelectionChangedEventHandler(availableColumnsListBox_SelectionChanged);
				// Extended mode allows Shift and Ctrl multi-selection. MoveColumnNames and
				// MoveUpDown walk all of SelectedItems.
				availableColumnsListBox.SelectionMode = SelectionMode.Extended;
				availableColumnsListBox.MouseDoubleClick += new MouseButtonEventHandler(availableColumnsListBox_MouseDoubleClick);
				availableColumnsListBox.Drop += new DragEventHandler(availableColumnsListBox_Drop);
			}
		
			if (addedColumnsListBox != null)
			{
				addedColumnsListBox.SelectionChanged += new SelectionChangedEventHandler(addedColumnsListBox_SelectionChanged);
				addedColumnsListBox.MouseDoubleClick += new MouseButtonEventHandler(addedColumnsListBox_MouseDoubleClick);
				addedColumnsListBox.SelectionMode = SelectionMode.Extended;
				addedColumnsListBox.Drop += new DragEventHandler(addedColumnsListBox_Drop);
			}

            if (helpButton != null)
            {
                helpButton.Click += new RoutedEventHandler(helpButton_Click);
            }
         
              // The lists are filled before the default fields are derived and before
              // setDefaultSettings is set below. That way the SetButtonVisibility call inside
              // GetFieldsList skips EnableRestoreButton, which needs defaultFields.
              GetFieldsList();
              if (datagrid != null)
              {
                  // The stored layouts are kept in dataGridFiledCollection. defaultFields is built
                  // from them using the stored Visibile flag, not the current field visibility.
                  dataGridFiledCollection = datagrid.DefaultGALDALINDataGridFieldLayouts();
                  GetDefaultFieldSettings(dataGridFiledCollection);
              }
              // Restore starts disabled because the lists have just been filled and nothing has
              // been changed yet.
              restoreDefaultButton.IsEnabled = false;

        // Reads the first layout, so the collection must hold at least one. For these two layout
        // descriptions setDefaultSettings is on from the start, so every SetButtonVisibility call
        // re-evaluates the restore button. For other layouts it turns on only with the first move
        // or reorder.
        if ((fieldLayoutCollection[0].Description == "ClientUIObject") || (fieldLayoutCollection[0].Description == "StaffUIObject"))
              {
                  setDefaultSettings = true;
              }
		}

        /// <summary>
        /// Loads the branding icon from the application's resources through a pack URI and returns
        /// the first frame of the decoded icon file. Any failure is rethrown unchanged.
        /// </summary>
        private ImageSource GetIcon()
        {
            try
            {
                IconBitmapDecoder ibd = new IconBitmapDecoder(
               new Uri("pack://application:,,," + BrandingMessages.AlphaSmartClientImagePath, UriKind.RelativeOrAbsolute),
               BitmapCreateOptions.None, BitmapCacheOption.Default);
                return ibd.Frames[0];
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// This method is used to enable the restore button
        /// </summary>
        private void EnableRestoreButton()
        {
            // Any hidden column left means the layout differs from a state with everything shown,
            // so restore is enabled.
            if (availableColumnsListBox.Items.Count > 0)
            {
                restoreDefaultButton.IsEnabled = true;
            }
            else
            {
                // Clearing the flag stops SetButtonVisibility from calling this method again until
                // a move or reorder sets it once more.
                setDefaultSettings = false;

                if ((fieldLayoutCollection[0].Description != "ClientUIObject") && (fieldLayoutCollection[0].Description != "StaffUIObject"))
                {
                    restoreDefaultButton.IsEnabled = false;
                }
                // This flag is never reset in the code shown, so after one move-all-right an empty
                // available list always keeps restore enabled.
                if (IsmoveAllRightButtonClicked)
                {
                    restoreDefaultButton.IsEnabled = true;
                }
            }
            // With equal counts, restore is enabled only when some added label matches a default
            // field's label at a different position. For example, defaults [A,B] and added [B,A]:
            // i=0 "B" matches j=1, so it enables. Added [A,B] matches only where i equals j, and
            // added [A,C] has C matching nothing, so both leave the state set above. A count
            // mismatch always enables.
            if (addedColumnsListBox.Items.Count == defaultFields.Count)
            {
                for (int i = 0; i < addedColumnsListBox.Items.Count; i++)
                {
                    bool exit = false;
                    for (int j = 0; j < defaultFields.Count; j++)
                    {
                       if (addedColumnsListBox.Items[i].ToString().Equals(defaultFields[j].Label.ToString()) && i != j )
                        {
                            exit = true;       
                            restoreDefaultButton.IsEnabled = true;
                        }
                        if (exit)
                            break;
                    }
                    if (exit)
                        break;
                }
            }
            else
            {
                restoreDefaultButton.IsEnabled = true;
            }
        }

		/// <summary>
		/// Sets Buttons Enable/Disable based on ListObjects
		/// </summary>
		private void SetButtonVisibility()
		{
            // The restore check runs first; the rules below then set the move, order and OK
            // buttons from the current counts and selections.
            if (setDefaultSettings)
            {
                EnableRestoreButton();
            }
			// Move-right needs both items and a selection in the available list.
			if (availableColumnsListBox.Items.Count == 0 || availableColumnsListBox.SelectedIndex == -1)
			{
				moveRightButton.IsEnabled = false;
			}
			else
			{
				moveRightButton.IsEnabled = true;
			}

			if (addedColumnsListBox.Items.Count == 0 || addedColumnsListBox.SelectedIndex == -1)
			{
				moveLeftButton.IsEnabled = false;
				// This disables OK whenever nothing in the added list is selected, but the block
				// further down re-enables it when the list has items. For example, three added
				// items with none selected end with OK enabled, so the net rule is that OK is off
				// only when the added list is empty.
				okButton.IsEnabled = false; // will work only if client and staff column selection uses this.
			}
			else
			{
				moveLeftButton.IsEnabled = true;
			}

		

			if (addedColumnsListBox.SelectedIndex == -1)
			{
				moveUpButton.IsEnabled = false;
				moveDownButton.IsEnabled = false;
			}
			else
			{
				moveUpButton.IsEnabled = true;
				moveDownButton.IsEnabled = true;
			}

			// These two checks can override each other. With one item selected at index 0 in a
			// one-item list, this block turns up off and down on, then the next (0 + 1 == 1) turns
			// down off and up off.
			if (addedColumnsListBox.SelectedIndex == 0)
			{
				moveUpButton.IsEnabled = false;
				moveDownButton.IsEnabled = true;
			}
			// With no selection and an empty list, -1 + 1 equals the count of 0, so this branch
			// also runs and turns both order buttons off.
			if (addedColumnsListBox.SelectedIndex + 1 == addedColumnsListBox.Items.Count)
			{
				moveDownButton.IsEnabled = false;
				if (addedColumnsListBox.Items.Count > 1)
				{
					moveUpButton.IsEnabled = true;
				}
				else
				{
					moveUpButton.IsEnabled = false;
				}
			}

			if (addedColumnsListBox.Items.Count == 0)
			{
				moveAllLeftButton.IsEnabled = false;
				moveUpButton.IsEnabled = false;
				moveDownButton.IsEnabled = false;
			}
			else
			{
				moveAllLeftButton.IsEnabled = true;
				okButton.IsEnabled = true; // will work only if client and staff column selection uses this.
			}

			if (availableColumnsListBox.Items.Count == 0)
			{
				moveAllRightButton.IsEnabled = false;
			}
			else
			{
				moveAllRightButton.IsEnabled = true;
			}
		}

       /// <summary>
       /// This holds the stored layouts from DefaultGALDALINDataGridFieldLayouts that defaultFields are
       /// derived from.
       /// </summary>
       private List<GALDALINDataGridFieldLayouts> dataGridFiledCollection;
       /// <summary>
       /// Rebuilds defaultFields from the stored layouts, in layout order, keeping each field whose
       /// Visibile flag is 0 and that is not excluded. EnableRestoreButton compares positions in
       /// this list against the added list, so its order matters. Layouts with a null
       /// FieldCollection are skipped.
       /// </summary>
       private void GetDefaultFieldSettings(List<GALDALINDataGridFieldLayouts> filedCollection)
       {
           defaultFields.Clear();
           for (int i = 0; i < filedCollection.Count; i++)
            {
                if (filedCollection[i].FieldCollection != null)
                {
                    foreach (GALDALINDataGridField field in filedCollection[i].FieldCollection)
                    {

                        if (field.Visibile == 0 && !IsColumnExcluded(field.Name))
                        {
                            defaultFields.Add(field);
                        }
                    }
                }
            }
       }

        /// <summary>
        /// Refills both lists from stored layouts: Visibile 0 goes to the added list and anything
        /// else to the available list, skipping excluded names. Unlike the parameterless overload
        /// it records no indices, adds nothing to listOfFieldsSelected and does not skip repeated
        /// labels. Exceptions are written to the console and rethrown.
        /// </summary>
        private void GetFieldsList(List<GALDALINDataGridFieldLayouts> filedCollection)
        {
            try
            {
                if (addedColumnsListBox != null)
                {
                    addedColumnsListBox.Items.Clear();
                }
                if (availableColumnsListBox != null)
                {
                    availableColumnsListBox.Items.Clear();
                }
                availableColumnIndices = new List<int>();
                addedColumnIndices = new List<int>();
                if (listOfFieldsSelected == null)
                {
                    listOfFieldsSelected = new List<Field>();
                }
                else
                {
                    listOfFieldsSelected.Clear();
                }
                for (int i = 0; i < filedCollection.Count; i++)
                {
                    if (filedCollection[i].FieldCollection != null)
                    {
                        foreach (GALDALINDataGridField field in filedCollection[i].FieldCollection)
                        {

                            if (field.Visibile == 0)
                            {
                                if (!IsColumnExcluded(field.Name))
                                {
                                    addedColumnsListBox.Items.Add(field.Label);

                                }
                            }
                            else
                            {
                                if (!IsColumnExcluded(field.Name))
                                {
                                    AddToAvailableColumn(field.Label);
                                }
                            }
                        }
                    }
                }
                SetButtonVisibility();
                // OK is forced on after the refresh even if the added list ended up empty.
                okButton.IsEnabled = true;
            }
            catch (Exception e)
            {

                Console.WriteLine(e.ToString()); 
                throw;
            }
        }
        /// <summary>
        /// Returns where a label should be inserted into the available list so that hidden columns
        /// keep the grid's default order. The key is the string passed in, which
        /// AddToAvailableColumn supplies as label text, and items are compared by ToString, so
        /// AllColumnDefualtIndex must be keyed by those strings. Example: defaults {A:0, B:1, C:2}
        /// and list [A,C]; inserting B finds C's 2 &gt; 1 at index 1, giving [A,B,C]. Datagrid must
        /// be set.
        /// </summary>
        private int GetFieldDefaultIndex(string fieldName)
        {
            if (datagrid.AlwaysShowInDefaultOrder && datagrid.AllColumnDefualtIndex != null && datagrid.AllColumnDefualtIndex.ContainsKey(fieldName))
            {
                int currIndex = datagrid.AllColumnDefualtIndex[fieldName];
                int listItemIndex = 0;
                foreach (object item in availableColumnsListBox.Items)
                {
                    string itemName = item.ToString();
                    if (datagrid.AllColumnDefualtIndex.ContainsKey(itemName) && datagrid.AllColumnDefualtIndex[itemName] > currIndex)
                    {
                        return listItemIndex;
                    }
                    listItemIndex++;
                }

            }
            // With the option off, an unknown key, or no later item found, the label is appended
            // at the end.
            return availableColumnsListBox.Items.Count;
        }
		/// <summary>
		/// populates the two list object with columns available and columns added
		/// </summary>
		private void GetFieldsList()
		{
			try
			{
				if (addedColumnsListBox != null)
				{
					addedColumnsListBox.Items.Clear();
				}
				
				if (availableColumnsListBox != null)
				{
					availableColumnsListBox.Items.Clear();
				}
				
				availableColumnIndices = new List<int>();
				addedColumnIndices = new List<int>();
                if (listOfFieldsSelected == null)
                {
                    listOfFieldsSelected = new List<Field>();
                }
                else
                {
                   listOfFieldsSelected.Clear();
                }

                // Only the grid path fills the lists here; with datagrid null both lists stay
                // empty.
                if (datagrid != null && datagrid.FieldLayouts != null && datagrid.FieldLayouts.Count > 0)
                {
                    for (int i = 0; i < datagrid.FieldLayouts.Count; i++)
                    {
                        if (datagrid.FieldLayouts[i].Fields != null && datagrid.FieldLayouts[i].Fields.Count > 0)
                        {
                            // Grouping by ActualPosition.Column and ordering by that key lists
                            // labels in the order the columns are shown. Fields that share a
                            // column keep their order within the Fields collection.
                            var field = from f in datagrid.FieldLayouts[i].Fields
                                        group f by f.ActualPosition.Column into g
                                        orderby g.Key
                                        select g;
                            var fields = field.ToArray();
                            for (int j = 0; j < fields.Count(); j++)
                            {
                                for(int k=0;k< fields[j].Count();k++)
                            {
                                var tempField = fields[j].ElementAt(k);

                            // A field is listed only if it has a non-empty label, is not of type
                            // Guid, has a name and is not excluded by name.
                            if (tempField.Label != null && !String.IsNullOrEmpty(tempField.Label.ToString()) && tempField.DataType.Name != "Guid" && tempField.Name != null && !IsColumnExcluded(tempField.Name))
                            {

                                if (tempField.Visibility == Visibility.Visible)
                                {
                                    // Labels are deduplicated by Equals on the label object, so
                                    // when several layouts share a label, the first field found
                                    // wins.
                                    if (addedColumnsListBox.Items.IndexOf(tempField.Label) == -1)
                                    {
                                        // The added list holds the Label object itself, while the
                                        // available list gets Label.ToString(). Code that later
                                        // matches items goes through ToString, so both forms map
                                        // back to fields.
                                        addedColumnsListBox.Items.Add(tempField.Label);
                                        addedColumnIndices.Add(tempField.Index);
                                        listOfFieldsSelected.Add(tempField);
                                    }
                                }
                                else
                                {
                                    if (availableColumnsListBox.Items.IndexOf(tempField.Label) == -1)
                                    {
                                        // Collapsed and Hidden fields both count as not visible
                                        // and go to the available list, in default order when the
                                        // grid asks for it.
                                        AddToAvailableColumn(tempField.Label.ToString());
                                        availableColumnIndices.Add(tempField.Index);
                                    }
                                }
                                }
                            }
                        }

                    }
                }
            }
                    SetButtonVisibility();
                    okButton.IsEnabled = true; // will work only if client and staff column selection uses this.
                
			}
			catch (Exception e)
			{

				Console.WriteLine(e.ToString()); 
				throw;
			}
		}

        private void AddToAvailableColumn(string fieldLabel)
        {
            availableColumnsListBox.Items.Insert(GetFieldDefaultIndex(fieldLabel), fieldLabel);
        }
        /// <summary>
        /// Rebuilds both lists from the grid's current layouts in Fields order, not display order.
        /// Fields whose names are in DefaultColumns go to the added list and the rest to available.
        /// If DefaultColumns is null or empty, every eligible field goes to the added list. It
        /// applies the same label, type, name and exclusion filters as GetFieldsList.
        /// </summary>
        private void RestoreToDefaultFields()
        {
            try
            {
                if (addedColumnsListBox != null)
                {
                    addedColumnsListBox.Items.Clear();
                }

                if (availableColumnsListBox != null)
                {
                    availableColumnsListBox.Items.Clear();
                }

                availableColumnIndices = new List<int>();
                addedColumnIndices = new List<int>();
                if (listOfFieldsSelected == null)
                {
                    listOfFieldsSelected = new List<Field>();
                }
                else
                {
                    listOfFieldsSelected.Clear();
                }
                if (datagrid != null && datagrid.FieldLayouts != null && datagrid.FieldLayouts.Count > 0)
                {
                    for (int i = 0; i < datagrid.FieldLayouts.Count; i++)
                    {
                        if (datagrid.FieldLayouts[i].Fields != null && datagrid.FieldLayouts[i].Fields.Count > 0)
                        {
                            for (int j = 0; j < datagrid.FieldLayouts[i].Fields.Count; j++)
                            {
                                Field tempField = datagrid.FieldLayouts[i].Fields[j];

                                if (tempField.Label != null && !String.IsNullOrEmpty(tempField.Label.ToString()) && tempField.DataType.Name != "Guid" && tempField.Name != null && !IsColumnExcluded(tempField.Name))
                                {
                                    if (datagrid.DefaultColumns != null && datagrid.DefaultColumns.Count > 0)
                                    {
                                        if (IsColumnDefault(tempField.Name))
                                        {
                                            // if it is a default column
                                            if (addedColumnsListBox.Items.IndexOf(tempField.Label) == -1)
                                            {
                                                addedColumnsListBox.Items.Add(tempField.Label);
                                                addedColumnIndices.Add(tempField.Index);
                                                listOfFieldsSelected.Add(tempField);
                                            }
                                        }
                                        else
                                        {
                                            if (availableColumnsListBox.Items.IndexOf(tempField.Label) == -1)
                                            {
                                                AddToAvailableColumn(tempField.Label.ToString());
                                                availableColumnIndices.Add(tempField.Index);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (addedColumnsListBox.Items.IndexOf(tempField.Label) == -1)
                                        {
                                            addedColumnsListBox.Items.Add(tempField.Label);
                                            addedColumnIndices.Add(tempField.Index);
                                            listOfFieldsSelected.Add(tempField);
                                        }
                                    }

                                }
                            }
                        }

                    }
                }


                // Because the restore handler disables the restore button after this call, any
                // enabling done here through EnableRestoreButton is overridden.
                SetButtonVisibility();
                okButton.IsEnabled = true; // will work only if client and staff column selection uses this.

            }
            catch (Exception e)
            {

                Console.WriteLine(e.ToString());
                throw;
            }

        }

		/// <summary>
		/// Populates the selected items in the added columns list
		/// </summary>
		private void GetFieldsListForClientStaff()
        {
            try
            {
                if (addedColumnsListBox != null)
                {
                    addedColumnsListBox.Items.Clear();
                }

                if (availableColumnsListBox != null)
                {
                    availableColumnsListBox.Items.Clear();
                }

                availableColumnIndices = new List<int>();
                addedColumnIndices = new List<int>();
                if (listOfFieldsSelected == null)
                {
                    listOfFieldsSelected = new List<Field>();
                }
                else
                {
                    listOfFieldsSelected.Clear();
                }
                // Every field with a non-Guid, non-empty label in the stored layout collection
                // goes to the added list, with no exclusion check and no deduplication; the
                // available list stays empty. A null Label throws here, and the exception is
                // logged and rethrown.
                for (int i = 0; i < this.fieldLayoutCollection.Count; i++)
                {
                    if (this.fieldLayoutCollection[i].Fields != null)
                    {
                        foreach (Field field in this.fieldLayoutCollection[i].Fields)
                        {

                            if (!String.IsNullOrEmpty(field.Label.ToString()) && field.DataType.Name != "Guid")
                            {


                                addedColumnsListBox.Items.Add(field.Label);
                                addedColumnIndices.Add(field.Index);
                                listOfFieldsSelected.Add(field);
                            }
                        }
                    }
                }
                SetButtonVisibility();
                okButton.IsEnabled = true; // will work only if client and staff column selection uses this.
            }
            catch (Exception e)
            {

                Console.WriteLine(e.ToString());
                throw;
            }
        }

		/// <summary>
		/// Returns field based on specified field name
		/// </summary>
		/// <param name="fieldLayout">fieldLayout for search</param>
		/// <param name="fieldName">field name</param>
		/// <returns>Field object</returns>
		private Field GetFieldFromName(FieldLayout fieldLayout, string fieldName)
		{
			// The match ignores case and the first field with that name wins. A null or empty
			// name, a null layout or a layout without fields gives null.
			if (!String.IsNullOrEmpty(fieldName) && fieldLayout != null && fieldLayout.Fields != null && fieldLayout.Fields.Count > 0)
			{
				for (int i = 0; i < fieldLayout.Fields.Count; i++)
				{
					if (!String.IsNullOrEmpty(fieldLayout.Fields[i].Name) && fieldLayout.Fields[i].Name.ToUpperInvariant() == fieldName.ToUpperInvariant())
					{
						return fieldLayout.Fields[i];
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Returns field based on specified field label
		/// </summary>
		/// <param name="fieldLayout">fieldLayout for search</param>
		/// <param name="fieldLabel">field label</param>
		/// <returns>Field object</returns>
		private Field GetFieldFromLabel(FieldLayout fieldLayout, object fieldLabel)
		{
			// The match compares label text, ignoring case, so the first field whose label matches
			// wins. Two fields sharing a label in one layout cannot be told apart.
			if (fieldLabel != null && !String.IsNullOrEmpty(fieldLabel.ToString()) && fieldLayout != null && fieldLayout.Fields != null && fieldLayout.Fields.Count > 0)
			{
				for (int i = 0; i < fieldLayout.Fields.Count; i++)
				{
					if (fieldLayout.Fields[i].Label != null && (fieldLayout.Fields[i].Label).ToString().ToUpperInvariant() == fieldLabel.ToString().ToUpperInvariant())
					{
						return fieldLayout.Fields[i];
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Is column excluded in column selection
		/// </summary>
		/// <param name="fieldLabel">fieldname</param>
		/// <returns>True or False</returns>
		private bool IsColumnExcluded(object fieldLabel)
		{
			// Callers pass field names. Each excluded field's Name is compared to the argument's
			// text, ignoring case, and entries with a null Name never match. A null list or
			// argument counts as not excluded.
			if (excludeColumnSelection != null && fieldLabel != null)
			{
                return excludeColumnSelection.Exists(f => f.Name != null ? f.Name.ToString().ToUpperInvariant().Equals(fieldLabel.ToString().ToUpperInvariant()) : false);
			}
			return false;
		}

        /// <summary>
        /// Is column default column
        /// </summary>
        /// <param name="fieldName">field Name</param>
        /// <returns>True or False</returns>
        private bool IsColumnDefault(string fieldName)
        {
            // Requires datagrid and its DefaultColumns to be set; RestoreToDefaultFields checks
            // DefaultColumns before calling this.
            return datagrid.DefaultColumns.Contains(fieldName);
        }

        /// <summary>
        /// Is column static column
        /// </summary>
        /// <param name="fieldName">field Name</param>
        /// <returns>True or False</returns>
        private bool IsStaticColumn(string fieldName)
        {
            // MoveColumnNames passes the item's label text, so StaticColumns must hold label texts
            // for this to match. It also requires datagrid and StaticColumns to be set.
            return datagrid.StaticColumns.Contains(fieldName);
        }

        /// <summary>
        /// Returns whether the column is already in the added columns list
        /// </summary>
        ///<param name="fieldLabel">fieldname</param>
        /// <returns>True if already added, otherwise false</returns>
        private bool IsColumnAlreadyAddded(object fieldLabel)
        {
            bool isAlreadyExist = false;
            // The check uses IndexOf on the added list, so the item must equal the stored entry; a
            // null list or argument gives false.
            if (addedColumnsListBox != null && fieldLabel != null && addedColumnsListBox.Items.IndexOf(fieldLabel) >= 0)
            {
                isAlreadyExist = true;

            }
            return isAlreadyExist; ;
        }

        private void DisplayWarningForNowColumnSelection()
        {
            // Warns only when the added list has become empty. Focus then returns to this window
            // after the message box closes.
            if (addedColumnsListBox.Items.Count == 0)
            {

                GALDALINMessageBoxN.Show(CommonMessages.GaldalinCustom287, CommonMessages.ColumnSelection, GALDALINMessageBoxButtons.OK, GALDALINMessageBoxImage.Warning);
            }
            this.Focus();
        }
		/// <summary>
		/// Move up or down in the addedcolumnslist box
		/// </summary>
		/// <param name="moveUp">true=up, false=down</param>
		private void MoveUpDown(bool moveUp)
		{
			try
			{
                int itemCount = 0;
                object selectItem;
                 // The temporary list box is never shown. It only holds the selected items in a
                 // fixed order and is disposed at the end of the block.
                 using (GALDALINListBox selectedColumnListBox = new GALDALINListBox())
                 {
					if (moveUp)
					{
                        // Setting SelectedIndex during a move leaves only one item selected, so
                        // the selection is first copied top to bottom. Items are matched by
                        // trimmed, upper-case text. Moving the topmost first keeps a block
                        // together: in [A,B,C,D] with B and C selected, B goes to index 0 giving
                        // [B,A,C,D], then C goes to index 1 giving [B,C,A,D].
                        for (int i = 0; i < addedColumnsListBox.Items.Count; i++)
                        {
                            for (int j = 0; j < addedColumnsListBox.SelectedItems.Count; j++)
                            {
                                if (string.Compare(addedColumnsListBox.Items[i].ToString().Trim().ToUpperInvariant(), addedColumnsListBox.SelectedItems[j].ToString().Trim().ToUpperInvariant(), StringComparison.Ordinal) == 0)
                                {
                                    selectedColumnListBox.Items.Add(addedColumnsListBox.SelectedItems[j]);
                                    break;
                                }
                            }
                        }
                        for (int x = 0; x < selectedColumnListBox.Items.Count; x++)
                        {
                            selectItem = selectedColumnListBox.Items[x];
                            for (int i = 0; i < addedColumnsListBox.Items.Count; i++)
                            {
                                if (string.Compare(addedColumnsListBox.Items[i].ToString().Trim().ToUpperInvariant(), selectItem.ToString().Trim().ToUpperInvariant(), StringComparison.Ordinal) == 0)
                                {
                                    itemCount = i;
                                    break;
                                }
                            }
                            // An item already at index 0 stays where it is; only items with an
                            // entry above them move.
                            if (selectItem != null && itemCount - 1 >= 0)
                            {
                                if (addedColumnsListBox.Items[itemCount - 1] != null)
                                {
                                    addedColumnsListBox.Items.RemoveAt(itemCount);
						addedColumnsListBox.Items.Insert(itemCount - 1, selectItem);
						addedColumnsListBox.SelectedIndex = itemCount - 1;
                                    // Every reorder sets the flag so that SetButtonVisibility
                                    // checks whether the order still matches the defaults.
                                    setDefaultSettings = true;
                                }
                                else
                                {
                                    // When the entry directly above is null, this walks further up
                                    // to the first non-null entry and inserts the item above it.
                                    for (int i = itemCount - 1; i > 0; i--)
                                    {
                                        if (addedColumnsListBox.Items[i - 1] != null)
                                        {
                                            addedColumnsListBox.Items.RemoveAt(itemCount);
                                            addedColumnsListBox.Items.Insert(i - 1, selectItem);
                                            addedColumnsListBox.SelectedIndex = i - 1;
                                            setDefaultSettings = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
					}
					else
					{
                        // For moving down the selection is copied bottom to top so that the lowest
                        // item moves first. In [A,B,C,D] with B and C selected, C moves to index 3
                        // giving [A,B,D,C], then B moves to index 2 giving [A,D,B,C].
                        for (int i = addedColumnsListBox.Items.Count - 1; i >= 0; i--)
                        {
                            for (int j = 0; j < addedColumnsListBox.SelectedItems.Count; j++)
                            {
                                if (string.Compare(addedColumnsListBox.Items[i].ToString().Trim().ToUpperInvariant(), addedColumnsListBox.SelectedItems[j].ToString().Trim().ToUpperInvariant(), StringComparison.Ordinal) == 0)
                                {
                                    selectedColumnListBox.Items.Add(addedColumnsListBox.SelectedItems[j]);
                                    break;
                                }
                            }
                        }
                        for (int x = 0; x < selectedColumnListBox.Items.Count; x++)
                        {
                            selectItem = selectedColumnListBox.Items[x];
                            for (int i = 0; i < addedColumnsListBox.Items.Count; i++)
                            {
                                if (string.Compare(addedColumnsListBox.Items[i].ToString().Trim().ToUpperInvariant(), selectItem.ToString().Trim().ToUpperInvariant(), StringComparison.Ordinal) == 0)
                                {
                                    itemCount = i;
                                    break;
                                }
                            }
                            // Only an item with an entry below it moves; the last item stays.
                            if (itemCount + 1 < addedColumnsListBox.Items.Count && itemCount != -1 && addedColumnsListBox.Items.Count != itemCount)
                            {
                                if (addedColumnsListBox.Items[itemCount + 1] != null)
                                {
                                    addedColumnsListBox.Items.RemoveAt(itemCount);
						addedColumnsListBox.Items.Insert(itemCount + 1, selectItem);
						addedColumnsListBox.SelectedIndex = itemCount + 1;
                                    setDefaultSettings = true;

					}
					else
					{
                                    for (int i = itemCount + 1; i < addedColumnsListBox.Items.Count; i++)
                                    {
                                        if (addedColumnsListBox.Items[i + 1] != null)
                                        {
                                            addedColumnsListBox.Items.RemoveAt(itemCount);
                                            addedColumnsListBox.Items.Insert(i + 1, selectItem);
                                            addedColumnsListBox.SelectedIndex = i + 1;
                                            setDefaultSettings = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
					}
					// After the loop only the last moved item is selected. Button states are
					// refreshed and that item is scrolled into view.
					SetButtonVisibility();
					addedColumnsListBox.ScrollIntoView(addedColumnsListBox.SelectedItem);
				}
			}
			catch (Exception e)
			{

				Console.WriteLine(e.ToString()); 
				throw;
			}
		}
        /// <summary>
        /// Moves column names between 2 listboxes
        /// </summary>
        private void MoveColumnNames(GALDALINListBox listBoxTobeAddedFrom, GALDALINListBox listBoxTobeAddedTo, bool isMoveAll)
        {
            try
            {
                // The flag is set before anything moves, so the SetButtonVisibility call at the
                // end always re-evaluates the restore button.
                setDefaultSettings = true;
                List<string> itemsToRemove = new List<string>();
                // Moving out of the added list is the only direction that checks static columns
                // and uses AddToAvailableColumn to keep default order; moves into the added list
                // append at the end.
                bool isaddedColumnsListBoxLeftToRight = listBoxTobeAddedFrom.Equals(addedColumnsListBox);
                if (!isMoveAll)
                {
                    if (listBoxTobeAddedFrom.SelectedItems != null)
                    {
                        if (listBoxTobeAddedFrom.SelectedItems != null && listBoxTobeAddedFrom.SelectedItems.Count != 0)
                        {
                            for (int selectIndex = 0; selectIndex < listBoxTobeAddedFrom.SelectedItems.Count; selectIndex++)
                            {
                                // A single move refuses each selected static column with its own
                                // warning and leaves it in the added list.
                                if (isaddedColumnsListBoxLeftToRight && IsStaticColumn(listBoxTobeAddedFrom.SelectedItems[selectIndex].ToString()))
                                {

                                    GALDALINMessageBoxN.Show(String.Format(CommonMessages.GaldalinCustom334, listBoxTobeAddedFrom.SelectedItems[selectIndex].ToString()), CommonMessages.ColumnSelection, GALDALINMessageBoxButtons.OK, GALDALINMessageBoxImage.Warning);

                                }
                                else if (listBoxTobeAddedTo.Items.IndexOf(listBoxTobeAddedFrom.SelectedItems[selectIndex]) == -1)
                                {
                                    if (isaddedColumnsListBoxLeftToRight)
                                    {
                                        AddToAvailableColumn(listBoxTobeAddedFrom.SelectedItems[selectIndex].ToString());
                                    }
                                    else
                                    {
                                        listBoxTobeAddedTo.Items.Add(listBoxTobeAddedFrom.SelectedItems[selectIndex]);
                                        
                                    }
                                    // Moved items are removed only after the loop, since removing
                                    // them while walking SelectedItems would change that
                                    // collection under the index.
                                    itemsToRemove.Add(listBoxTobeAddedFrom.SelectedItems[selectIndex].ToString());
                                }
                            }
                        }
                    }
                }
                else
				{
                    if (listBoxTobeAddedFrom.Items != null)
                    {
                        for (int selectItem = 0; selectItem < listBoxTobeAddedFrom.Items.Count; selectItem++)
					    {
                            // Move-all skips static columns without a warning. Items already
                            // present in the target, or null, also stay in the source.
                            if (!(isaddedColumnsListBoxLeftToRight) || !IsStaticColumn(listBoxTobeAddedFrom.Items[selectItem].ToString()))
                            {
                                if (listBoxTobeAddedTo.Items.IndexOf(listBoxTobeAddedFrom.Items[selectItem]) == -1 && listBoxTobeAddedFrom.Items[selectItem] != null)
							{
                                    if (isaddedColumnsListBoxLeftToRight)
                                    {
                                        AddToAvailableColumn(listBoxTobeAddedFrom.Items[selectItem].ToString());
                                    }
                                    else
                                    {
                                        listBoxTobeAddedTo.Items.Add(listBoxTobeAddedFrom.Items[selectItem]);
                                        
                                    }
                                    itemsToRemove.Add(listBoxTobeAddedFrom.Items[selectItem].ToString());
							}
						}
					}
				}
                    }

                if (itemsToRemove.Count != 0)
                {
                    for (int removeItem = 0; removeItem < itemsToRemove.Count; removeItem++)
                    {
                        // Removal passes the item's text, so it finds a list entry only when that
                        // entry equals its own ToString, as string labels do.
                        listBoxTobeAddedFrom.Items.Remove(itemsToRemove[removeItem]);
                    }
                }

			SetButtonVisibility();
		}
			catch (Exception e)
			{

				Console.WriteLine(e.ToString()); 
				throw;
			}


		}

		/// <summary>
		/// For a layout other than the presenter's default layout, returns the first expandable
		/// field of the default layout; for the default layout it returns null. okButton_Click uses
		/// this to show or hide that field along with fields of child layouts. The layout's
		/// DataPresenter must be set.
		/// </summary>
		private Field getParentField(FieldLayout fieldLayoutObject)
	{
		Field parentField = null;
		var defaultLayout = fieldLayoutObject.DataPresenter.DefaultFieldLayout;
		if (!fieldLayoutObject.Equals(fieldLayoutObject.DataPresenter.DefaultFieldLayout))
		{
			foreach (Field parentFieldTemp in defaultLayout.Fields)
			{
				if (parentFieldTemp.IsExpandableResolved)
				{
					parentField = parentFieldTemp;
					break;
				}
			}
		}
		return parentField;
	}

        /// <summary>
        /// Gets the listbox that contains the element by walking up the visual tree.
        /// </summary>

        private DependencyObject GetListBoxItem(DependencyObject obj)
        {
            // Walks up the visual tree from the drop target until it reaches a GALDALINListBox. It
            // returns null when the root is passed without one being found.
            if (obj is GALDALINListBox)
            {
                return obj;
            }
            if (obj == null)
            {
                return obj;
            }

            var parent = System.Windows.Media.VisualTreeHelper.GetParent(obj);
            return GetListBoxItem(parent);
        }
        #endregion
        # region Events
        /// <summary>
        /// Handler for the Loaded event.
        /// </summary>
        private void GALDALINColumnSelector_Loaded(object sender, RoutedEventArgs e)
        {
            // Once the first layout has sized the window to its content, switching to Manual fixes
            // that size, so later list changes do not resize it.
            this.SizeToContent = System.Windows.SizeToContent.Manual;
        }

        /// <summary>
        /// Handler for the KeyDown event.
        /// </summary>
        private void GALDALINColumnSelector_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F1)
            {
                ShowHelp(COLUMN_SELECTION);
                e.Handled = true;
            }

            // While Alt is held WPF reports letter keys through SystemKey, so the switch reads
            // that instead of Key. Alt+F and Alt+M focus the available or added list, selecting
            // the first item if none is selected.
            if (Keyboard.Modifiers == ModifierKeys.Alt)
                        {
                switch (e.SystemKey)
                {
                    case Key.F:
                            if (availableColumnsListBox.SelectedIndex < 0)
                        {
                                availableColumnsListBox.SelectedIndex = 0;
                            }
                            availableColumnsListBox.Focus();
                        break;
                    case Key.M:
                            if (addedColumnsListBox.SelectedIndex < 0)
                        {
                                addedColumnsListBox.SelectedIndex = 0;
                            }
                            addedColumnsListBox.Focus();
                        break;
                }
          }
        }

		/// <summary>
		/// displays selected columns added
		/// </summary>
		/// <param name="sender">sender object</param>
		/// <param name="e">selection changed event args</param>
		private void addedColumnsListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			SetButtonVisibility();
			// Any selection change turns off dropping onto this list.
			addedColumnsListBox.AllowDrop = false;
		}

		/// <summary>
		/// removes selected items from the added columns list
		/// </summary>
		/// <param name="sender">sender object</param>
		/// <param name="e">mouse button event args</param>
		private void addedColumnsListBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
            // Double clicks on the scrollbar chrome or on the list's background grid are ignored,
            // matched by the source's type name from ToString. Other double clicks press the
            // move-left button through its automation peer, which raises its Click handler. The
            // IsEnabled check comes first because invoking a disabled button's peer throws.
            if (e.OriginalSource.ToString() != "Microsoft.Windows.Themes.ScrollChrome" && e.OriginalSource.ToString()!= "System.Windows.Controls.Grid")
            {
                System.Windows.Automation.Peers.ButtonAutomationPeer peer = new System.Windows.Automation.Peers.ButtonAutomationPeer(moveLeftButton as Button);
                if (!peer.Owner.IsEnabled)
                    return;
                ((System.Windows.Automation.Provider.IInvokeProvider)(peer.GetPattern(System.Windows.Automation.Peers.PatternInterface.Invoke) as System.Windows.Automation.Provider.IInvokeProvider)).Invoke();
            }
		}

		/// <summary>
		/// adds selected item to the added columns list
		/// </summary>
		/// <param name="sender">sender object</param>
		/// <param name="e">mouse button event args</param>
		private void availableColumnsListBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
            if (e.OriginalSource.ToString() != "Microsoft.Windows.Themes.ScrollChrome" && e.OriginalSource.ToString() != "System.Windows.Controls.Grid")
            {
                System.Windows.Automation.Peers.ButtonAutomationPeer peer = new System.Windows.Automation.Peers.ButtonAutomationPeer(moveRightButton as Button);
                if (!peer.Owner.IsEnabled)
                    return;
		    ((System.Windows.Automation.Provider.IInvokeProvider)(peer.GetPattern(System.Windows.Automation.Peers.PatternInterface.Invoke) as System.Windows.Automation.Provider.IInvokeProvider)).Invoke();
		}
            
		}

         	/// <summary>
		/// displays selected columns to be added
		/// </summary>
		/// <param name="sender">sender object</param>
		/// <param name="e">selection changed event args</param>
		private void availableColumnsListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			SetButtonVisibility();
			availableColumnsListBox.AllowDrop = false;
		}
        /// <summary>
        /// Set only by the move-all-right handler and read by EnableRestoreButton.
        /// </summary>
        bool IsmoveAllRightButtonClicked = false;
        private void addedColumnsListBox_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            addedColumnsListBox.AllowDrop = false;
        }
        /// <summary>
        /// Moves the selected added items into the list box under the drop point. If the drop lands
        /// on an item's TextBlock, insertion starts at the first item with the same text; otherwise
        /// items are appended. Example: target [X,Y], dropped on Y, selection [A,B] gives
        /// [X,A,B,Y]. This inserts directly, without the default-order placement or the
        /// static-column check used by the buttons.
        /// </summary>
        private void availableColumnsListBox_Drop(object sender, DragEventArgs e)
        {
            int indexNo=-1;

            GALDALINListBox destListBox = (GALDALINListBox)GetListBoxItem(e.OriginalSource as DependencyObject);

            if (e.OriginalSource is TextBlock)
            {
                string sampleItem = ((TextBlock)e.OriginalSource).Text;

                for (int removeItemIndex = 0; removeItemIndex < destListBox.Items.Count; removeItemIndex++)
                {
                    if (destListBox.Items[removeItemIndex].ToString().Equals(sampleItem))
                        indexNo = removeItemIndex;
                    if (indexNo != -1)
                        break;
                }
            }
            if (addedColumnsListBox.SelectedItems != null)
            {
                for (int selectIndex = 0; selectIndex < addedColumnsListBox.SelectedItems.Count; selectIndex++)
                {
                    if (indexNo != -1)
                    {
                        destListBox.Items.Insert(indexNo, addedColumnsListBox.SelectedItems[selectIndex]);
                        indexNo++;
                    }
                    else
                        destListBox.Items.Add(addedColumnsListBox.SelectedItems[selectIndex]);
                }
                // Each item now in the target is removed from the added list, matched by Equals.
                for (int removeItem = 0; removeItem < destListBox.Items.Count; removeItem++)
                {
                    if (addedColumnsListBox.Items.Contains(destListBox.Items[removeItem]))
                    {
                        addedColumnsListBox.Items.Remove(destListBox.Items[removeItem]);
                    }
                }
                addedColumnsListBox.SelectedItems.Clear();
            }
            // Only the restore button is recomputed here; the move and order buttons keep their
            // previous states.
            EnableRestoreButton();
        }
        private void availableColumnsListBox_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            availableColumnsListBox.AllowDrop = false;
        }

        private void addedColumnsListBox_Drop(object sender, DragEventArgs e)
        {
            int indexNo = -1;

            GALDALINListBox destListBox = (GALDALINListBox)GetListBoxItem(e.OriginalSource as DependencyObject);

            if (e.OriginalSource is TextBlock)
            {
                string sampleItem = ((TextBlock)e.OriginalSource).Text;

                // The drop index is looked up in the added list, but items are inserted into
                // destListBox; the two agree when the drop lands on the added list.
                for (int removeItemIndex = 0; removeItemIndex < addedColumnsListBox.Items.Count; removeItemIndex++)
                {
                    if (addedColumnsListBox.Items[removeItemIndex].ToString().Equals(sampleItem))
                        indexNo = removeItemIndex;
                    if (indexNo != -1)
                        break;
                }
            }

            if (availableColumnsListBox.SelectedItems != null)
            {
                for (int selectIndex = 0; selectIndex < availableColumnsListBox.SelectedItems.Count; selectIndex++)
                {
                    if (indexNo != -1)
                    {
                        destListBox.Items.Insert(indexNo, availableColumnsListBox.SelectedItems[selectIndex]);
                        indexNo++;
                    }
                    else
                        destListBox.Items.Add(availableColumnsListBox.SelectedItems[selectIndex]);
                }
                for (int removeItem = 0; removeItem < destListBox.Items.Count; removeItem++)
                {
                    if (availableColumnsListBox.Items.Contains(destListBox.Items[removeItem]))
                    {
                        availableColumnsListBox.Items.Remove(destListBox.Items[removeItem]);
                    }
                }
                availableColumnsListBox.SelectedItems.Clear();
            }
            EnableRestoreButton();
        }
		/// <summary>
		/// close the dialog box and change attributes of fields
		/// </summary>
		/// <param name="sender">sender object</param>
		/// <param name="e">routed event args</param>
		private void okButton_Click(object sender, RoutedEventArgs e)
		{
            try
            {
                if (datagrid != null && datagrid.FieldLayouts != null)
                {
                    // One running column counter is kept per layout. The array is sized by the
                    // stored layout collection but indexed by the grid's layout position, so the
                    // stored collection must have at least as many layouts as the grid.
                    int[] columnIndices = new int[this.fieldLayoutCollection.Count];
                    // need to get list of fields in the right order.
                    listOfFieldsSelected.Clear();

                    // Excluded fields that are still visible are placed first, in exclusion-list
                    // order, taking the leftmost columns of their layout. Each field is taken from
                    // the first layout that contains it.
                    if (excludeColumnSelection != null && excludeColumnSelection.Count > 0)
                    {
                        for (int j = 0; j < excludeColumnSelection.Count; j++)
                        {
                            for (int i = 0; i < datagrid.FieldLayouts.Count; i++)
                            {

                                Field tempField = GetFieldFromName(datagrid.FieldLayouts[i], excludeColumnSelection[j].Name);
                                if (tempField != null && tempField.Visibility == Visibility.Visible)
                                {
                                    tempField.ActualPosition = new FieldPosition(columnIndices[i], tempField.ActualPosition.Row, tempField.ActualPosition.ColumnSpan, tempField.ActualPosition.RowSpan);
                                    Field parentField = getParentField(tempField.Owner);
                                    if (parentField != null)
                                    {
                                        parentField.Visibility = Visibility.Visible;
                                    }
                                    listOfFieldsSelected.Add(tempField);
                                    columnIndices[i]++;
                                    break;
                                }
                            }
                        }
                    }

                    // Each added label, in list order, goes to the first layout with a matching
                    // field that passes the filters. That field is shown, its primary flag is
                    // cleared and it gets the next column. Example: a visible excluded ID plus
                    // added [Name, Date] in layout 0 end up at columns 0, 1 and 2. Row and spans
                    // are kept.
                    if (addedColumnsListBox.Items.Count > 0)
                    {
                        for (int j = 0; j < addedColumnsListBox.Items.Count; j++)
                        {

                            for (int i = 0; i < datagrid.FieldLayouts.Count; i++)
                            {
                                Field tempField = GetFieldFromLabel(datagrid.FieldLayouts[i], addedColumnsListBox.Items[j]);
                                if (tempField != null && tempField.Label != null && !String.IsNullOrEmpty(tempField.Label.ToString()) && tempField.DataType.Name != "Guid" && !IsColumnExcluded(tempField.Name))
                                {
                                    if (tempField.IsPrimary)
                                    {
                                        tempField.IsPrimary = false;
                                    }
                                    tempField.Visibility = Visibility.Visible;
                                    tempField.ActualPosition = new FieldPosition(columnIndices[i], tempField.ActualPosition.Row, tempField.ActualPosition.ColumnSpan, tempField.ActualPosition.RowSpan);
                                    Field parentField = getParentField(tempField.Owner);
                                    if (parentField != null)
                                    {
                                        parentField.Visibility = Visibility.Visible;
                                    }
                                    listOfFieldsSelected.Add(tempField);
                                    columnIndices[i]++;
                                    break;
                                }
                            }

                        }
                    }

                    // Each available label collapses the first matching field. If that field is
                    // grouped, it is removed from the layout's SortedFields, and a parent field
                    // found by getParentField is collapsed and ungrouped the same way.
                    if (availableColumnsListBox.Items.Count != 0)
                    {
                        for (int j = 0; j < availableColumnsListBox.Items.Count; j++)
                        {
                            for (int i = 0; i < datagrid.FieldLayouts.Count; i++)
                            {
                                Field tempField = GetFieldFromLabel(datagrid.FieldLayouts[i], availableColumnsListBox.Items[j]);
                                if (tempField != null)
                                {
                                    tempField.Visibility = Visibility.Collapsed;

                                    // if the field is to be added in available columns
                                    if (tempField.IsGroupBy)
                                    {

                                        datagrid.FieldLayouts[i].SortedFields.RemoveAt(datagrid.FieldLayouts[i].SortedFields.IndexOf(tempField));
                                    }
                                    Field parentField = getParentField(tempField.Owner);
                                    if (parentField == null)
                                    {
                                        break;
                                    }
                                    else
                                    {
                                        if (parentField.IsGroupBy)
                                        {

                                            parentField.Owner.SortedFields.RemoveAt(parentField.Owner.SortedFields.IndexOf(parentField));
                                        }
                                        parentField.Visibility = Visibility.Collapsed;
                                        break;
                                    }
                                }

                            }
                        }
                    }
                }
                else
                {
                    // Without a grid nothing is written and the window stays open.
                    return;
                }
                // Close only ends the modal loop after this handler returns, so the events, the
                // rebind and the error handling below still run.
                this.Close();

                if (datagrid != null)
                {
                    datagrid.RaiseColumnSelectionChangedEvent(datagrid, new ColumnSelectionChangedEventArgs(listOfFieldsSelected));
                    // Fault records are read before the rebind and keyed by record Index, so they
                    // can be matched to the records that exist after it.
                    List<KeyValuePair<int, string>> faultRecords = GetFaultRecords();
                    var val = datagrid.DataSource;
                    // Assigning the same value would not count as a change; setting null and then
                    // the old source forces the grid to rebind with the new layout.
                    datagrid.DataSource = null;
                    datagrid.DataSource = val;
                    if (datagrid.HasError)
                    {
                        ClearInplaceErrorOnGrid();
                    

                        if (faultRecords != null)
                        {
                            ShowInplaceError(faultRecords);
                        }
                    
                    }
                }
                if (dataPresenter!=null)
                {
                    dataPresenter.RaiseColumnSelectionChangedEvent(dataPresenter, new ColumnSelectionChangedEventArgs(listOfFieldsSelected));

                    if (dataPresenter.DataSource != null)
                    {
                        var val = dataPresenter.DataSource;
                        dataPresenter.DataSource = null;
                        dataPresenter.DataSource = val;
                    }
                }
                else
                {
                    // The grid constructor sets dataPresenter to null, so this branch runs in the
                    // grid case and warns, after the window has closed, if no column was chosen.
                    DisplayWarningForNowColumnSelection();
                }
            }
            catch (ArgumentOutOfRangeException IsDefaultSetErr)
            {
                // An ArgumentOutOfRangeException anywhere above, such as RemoveAt(-1) when a
                // grouped field is not found in SortedFields, is logged and swallowed. Fields
                // changed before it keep their new state, and the window stays open if it was
                // thrown before Close.
                Console.WriteLine(IsDefaultSetErr.ToString());
               // ignore error in case we are trying to set restore default settings
            }
            catch (Exception exc)
            {
                Console.WriteLine(exc.ToString()); 
                throw;
            }
		}

        /// <summary>
        /// Clean up the inplace error
        /// </summary>
        public void ClearInplaceErrorOnGrid()
        {
            // Requires datagrid to be set; it is called only from the grid path of okButton_Click.
            if (datagrid.HasError)
            {
                datagrid.ClearInplaceError();
            }
        }

        /// <summary>
        /// Get the fault message and records
        /// </summary>
        /// <returns>list of faulty records</returns>
        private List<KeyValuePair<int, string>> GetFaultRecords()
        {
            // Turns each fault into a (record index, message) pair. It returns an empty list,
            // never null, when there are no faults.
            List<KeyValuePair<int, string>> faultRecordList = new List<KeyValuePair<int, string>>();
            if (datagrid.FaultRecordsCollection != null && datagrid.FaultRecordsCollection.Count > 0)
            {
                List<FaultRecords> faultRecords = new List<FaultRecords>();
                foreach (FaultRecords fl in datagrid.FaultRecordsCollection)
                {
                    KeyValuePair<int, string> kp = new KeyValuePair<int, string>(fl.ErrorRecord.Index, fl.FaultMessage);
                    faultRecordList.Add(kp);
                }
            }
            return faultRecordList;
        }

        /// <summary>
        /// Show inplace error on the grid
        /// </summary>
        private bool ShowInplaceError(List<KeyValuePair<int, string>> faultRecordList)
        {
            // Each pair is matched to the first record in datagrid.Records with the same Index;
            // pairs without a match are dropped. Returns true when the grid reports no error
            // afterwards.
            if (faultRecordList != null && faultRecordList.Count > 0)
            {
                List<FaultRecords> faultRecords = new List<FaultRecords>();
                foreach (KeyValuePair<int, string> kvp in faultRecordList)
                {
                    for (int record = 0; record < datagrid.Records.Count; record++)
                    {
                        if (datagrid.Records[record].Index == kvp.Key)
                        {
                            FaultRecords faultRecord = new FaultRecords(datagrid.Records[record], kvp.Value);
                            faultRecords.Add(faultRecord);
                            break;
                        }
                    }
                }
                if (faultRecords.Count > 0)
                {
                    datagrid.ShowInplaceError(faultRecords);
                }
            }
            return datagrid.HasError ? false : true;
        }


		/// <summary>
		/// Get field index
		/// </summary>
		/// <param name="fieldName">field name</param>
		/// <param name="fieldLayout">fieldlayout</param>
		private int GetFieldIndex(string fieldName, FieldLayout fieldLayout)
		{
			// Compares names ignoring case and returns the position, or -1 when none match. A
			// field with a null Name throws here.
			for (int i = 0; i < fieldLayout.Fields.Count; i++)
			{
				if (fieldLayout.Fields[i].Name.ToUpperInvariant() == fieldName.ToUpperInvariant())
				{
					return i;
				}
			}

			return -1;
		}

		/// <summary>
		/// restore default fields
		/// </summary>
		/// <param name="sender">sender object</param>
		/// <param name="e">routed event args</param>
        private void restoreDefaultButton_Click(object sender, RoutedEventArgs e)
		{

            try
            {
                RestoreToDefaultFields();
                // RestoreToDefaultFields may enable restore through SetButtonVisibility, so it is
                // disabled again afterwards, since the lists now show the defaults.
                restoreDefaultButton.IsEnabled = false;
            }
            catch (ArgumentOutOfRangeException IsDefaultSetErr)
            {
                Console.WriteLine(IsDefaultSetErr.ToString());
                // ignore error in case we are trying to set restore default settings
            }
            catch (Exception exc)
            {
                Console.WriteLine(exc.ToString());
                throw;
            }
        }
		/// <summary>
		/// moves selected columns up within added columns box
		/// </summary>
		/// <param name="sender">sender object</param>
		/// <param name="e">routed event args</param>
		private void moveUpButton_Click(object sender, RoutedEventArgs e)
		{
			MoveUpDown(true);
		}

		/// <summary>
		/// moves selected columns to be added column box
		/// </summary>
		/// <param name="sender">sender object</param>
		/// <param name="e">routed event args</param>
		private void moveRightButton_Click(object sender, RoutedEventArgs e)
		{
			MoveColumnNames(availableColumnsListBox, addedColumnsListBox,false);
            DisplayWarningForNowColumnSelection();
		}

		/// <summary>
		/// moves selected columns to be available column box
		/// </summary>
		/// <param name="sender">sender object</param>
		/// <param name="e">routed event args</param>
		private void moveLeftButton_Click(object sender, RoutedEventArgs e)
		{
			MoveColumnNames(addedColumnsListBox, availableColumnsListBox, false);
            DisplayWarningForNowColumnSelection();
		}

		/// <summary>
		/// moves selected columns with in added columns box
		/// </summary>
		/// <param name="sender">sender object</param>
		/// <param name="e">routed event args</param>
		private void moveDownButton_Click(object sender, RoutedEventArgs e)
		{
			MoveUpDown(false);
		}

		/// <summary>
		/// moves all columns to be added column box
		/// </summary>
		/// <param name="sender">sender object</param>
		/// <param name="e">routed event args</param>
		private void moveAllRightButton_Click(object sender, RoutedEventArgs e)
		{

            // The flag is set before the move, so EnableRestoreButton already sees it when the
            // available list empties during this call.
            IsmoveAllRightButtonClicked = true;
			MoveColumnNames(availableColumnsListBox, addedColumnsListBox, true);
            DisplayWarningForNowColumnSelection();
        }

		/// <summary>
		/// moves all columns to be available column box
		/// </summary>
		/// <param name="sender">sender object</param>
		/// <param name="e">routed event args</param>
		private void moveAllLeftButton_Click(object sender, RoutedEventArgs e)
		{
			MoveColumnNames(addedColumnsListBox, availableColumnsListBox, true);
            DisplayWarningForNowColumnSelection();
        }

		/// <summary>
		/// close dialog box
		/// </summary>
		/// <param name="sender">sender object</param>
		/// <param name="e">routed event args</param>
		private void cancelButton_Click(object sender, RoutedEventArgs e)
		{
			// Closing here writes nothing back, so ShowDialog returns the fields collected at the
			// last fill.
			this.Close();
		}
        /// <summary>
        /// handler for help button
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">routed event object</param>
        private void helpButton_Click(object sender, RoutedEventArgs e)
        {
            ShowHelp(COLUMN_SELECTION);
        }

        /// <summary>
        /// Used to show help
        /// </summary>
        public void ShowHelp(string contextID)
        {
            // Builds the help address from the HelpBaseURL app setting plus a fixed suffix. A "#"
            // is added when a context id is given, and the browser receives the id separately. A
            // missing setting makes the AppSettings lookup return null and ToString throw; the
            // exception is rethrown, as it is for a null contextID.
            StringBuilder URL = new StringBuilder();
            HelpBrowser helpWindow = new HelpBrowser();
            try
            {
                if (!string.IsNullOrEmpty(ConfigurationManager.AppSettings["HelpBaseURL"].ToString()))
                {
                    URL.Append(ConfigurationManager.AppSettings["HelpBaseURL"].ToString());
                    URL.Append("FAM");
                }
                if (!string.IsNullOrEmpty(contextID.Trim()))
                {
                    helpWindow.BaseURL = URL.ToString() + "#";
                }
                else
                {
                    helpWindow.BaseURL = URL.ToString();
                }
                helpWindow.SearchString = string.Empty;
                helpWindow.ID = contextID.Trim();
                helpWindow.OpenHelp();

            }
            catch
            {
                throw;
            }
        }

        #endregion Events

		#region IDisposable Members

		/// <summary>
		/// user defined dispose
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// With disposing true, detaches every handler, disposes the parts and drops the
		/// references. Removing with a fresh delegate works because delegates compare equal by
		/// target and method. Afterwards most methods here would hit null parts, so Dispose belongs
		/// after the window has closed.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (moveAllLeftButton != null)
				{
					moveAllLeftButton.Click -= new RoutedEventHandler(moveAllLeftButton_Click);
					moveAllLeftButton.Dispose();
					moveAllLeftButton = null;
				}

				if (moveAllRightButton != null)
				{
					moveAllRightButton.Click -= new RoutedEventHandler(moveAllRightButton_Click);
					moveAllRightButton.Dispose();
					moveAllRightButton = null;
				}

				if (moveDownButton != null)
				{
					moveDownButton.Click -= new RoutedEventHandler(moveDownButton_Click);
					moveDownButton.Dispose();
					moveDownButton = null;
				}

				if (moveRightButton != null)
				{
					moveRightButton.Click -= new RoutedEventHandler(moveRightButton_Click);
					moveRightButton.Dispose();
					moveRightButton = null;
				}

				if (moveLeftButton != null)
				{
					moveLeftButton.Click -= new RoutedEventHandler(moveLeftButton_Click);
					moveLeftButton.Dispose();
					moveLeftButton = null;
				}

				if (moveUpButton != null)
				{
					moveUpButton.Click -= new RoutedEventHandler(moveUpButton_Click);
					moveUpButton.Dispose();
					moveUpButton = null;
				}

				if (restoreDefaultButton != null)
				{
					restoreDefaultButton.Click -= new RoutedEventHandler(restoreDefaultButton_Click);
					restoreDefaultButton.Dispose();
					restoreDefaultButton = null;
				}

				if (okButton != null)
				{
					okButton.Click -= new RoutedEventHandler(okButton_Click);
					okButton.Dispose();
					okButton = null;
				}

				if (cancelButton != null)
				{
					cancelButton.Click -= new RoutedEventHandler(cancelButton_Click);
					cancelButton.Dispose();
					cancelButton = null;
				}

				if (availableColumnsListBox != null)
				{
					availableColumnsListBox.SelectionChanged -= new SelectionChangedEventHandler(availableColumnsListBox_SelectionChanged);
					availableColumnsListBox.MouseDoubleClick -= new MouseButtonEventHandler(availableColumnsListBox_MouseDoubleClick);
					availableColumnsListBox.Drop -= new DragEventHandler(availableColumnsListBox_Drop);
					availableColumnsListBox.PreviewMouseLeftButtonDown -= new MouseButtonEventHandler(availableColumnsListBox_PreviewMouseLeftButtonDown);
					availableColumnsListBox.Dispose();
					availableColumnsListBox = null;
				}

				if (addedColumnsListBox != null)
				{
					addedColumnsListBox.SelectionChanged -= new SelectionChangedEventHandler(addedColumnsListBox_SelectionChanged);
					addedColumnsListBox.MouseDoubleClick -= new MouseButtonEventHandler(addedColumnsListBox_MouseDoubleClick);
					addedColumnsListBox.SelectionMode = SelectionMode.Extended;
					addedColumnsListBox.PreviewMouseLeftButtonDown -= new MouseButtonEventHandler(addedColumnsListBox_PreviewMouseLeftButtonDown);
					addedColumnsListBox.Drop -= new DragEventHandler(addedColumnsListBox_Drop);
					addedColumnsListBox.Dispose();
					addedColumnsListBox = null;
				}
                if (helpButton != null)
                {
                    helpButton.Click -= new RoutedEventHandler(helpButton_Click);
                    helpButton.Dispose();
                    helpButton = null;
                }
				// Dropping the list, grid and presenter references lets them be collected even
				// while this window object is still referenced.
				if (availableColumnIndices != null)
				{
					availableColumnIndices = null;
				}

				if (addedColumnIndices != null)
				{
					addedColumnIndices = null;
				}

				if (fieldLayoutCollection != null)
				{
					fieldLayoutCollection = null;
				}

                if (datagrid != null)
                {
                    datagrid = null;
				}

                if (dataPresenter != null)
                {
                    dataPresenter = null;
                }
                if (defaultFields != null)
                {
                    defaultFields = null;
                }

                if (excludeColumnSelection != null)
                {
                    excludeColumnSelection = null;
                }
                if (dataGridFiledCollection != null)
                {
                    dataGridFiledCollection = null;
                }

			}
		}

		#endregion
     	#region Variable Declarations
		private GALDALINButton moveAllRightButton;
		private GALDALINButton moveRightButton;
		private GALDALINButton moveLeftButton;
		private GALDALINButton moveAllLeftButton;
		private GALDALINButton moveUpButton;
		private GALDALINButton moveDownButton;
		private GALDALINImageButton restoreDefaultButton;
		private GALDALINButton okButton;
		private GALDALINButton cancelButton;
		private GALDALINListBox availableColumnsListBox;
		private GALDALINListBox addedColumnsListBox;
		private GALDALINDataGrid datagrid;
		private GALDALINDataPresenter dataPresenter;
		private FieldLayoutCollection fieldLayoutCollection;
		private GALDALINButton helpButton;
		/// <summary>
		/// The help context id passed to ShowHelp by both F1 and the help button.
		/// </summary>
		public const string COLUMN_SELECTION = "10301";
		public static readonly RoutedEvent HelpEvent;
		/// <summary>
		/// Default-visible fields from the stored layouts, built by GetDefaultFieldSettings and
		/// compared with the added list by EnableRestoreButton. It stays empty when no grid is
		/// given.
		/// </summary>
		private List<GALDALINDataGridField> defaultFields = new List<GALDALINDataGridField>();
		#endregion
		/// <summary>
		/// Gates the call from SetButtonVisibility to EnableRestoreButton. Moves and reorders set
		/// it, the two client and staff layouts start with it set, and EnableRestoreButton clears
		/// it when the available list becomes empty.
		/// </summary>
		private bool setDefaultSettings;
	}
}
