using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Serializing;
using DevExpress.XtraEditors.Controls;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.Data.Helpers;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Drawing;
using DevExpress.Accessibility;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Drawing;
using DevExpress.XtraGrid.Frames;
using DevExpress.XtraGrid.Blending;
using DevExpress.XtraGrid.ViewInfo;
using DevExpress.XtraGrid.Base;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.General;
using DevExpress.XtraGrid.Views.Grid.Drawing;
using DevExpress.XtraGrid.Views.Grid.Event;
using DevExpress.XtraGrid.Views.Grid.Frames;
using DevExpress.XtraGrid.Views.Grid.Handler;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Printing;
using DevExpress.XtraGrid.Views.Grid.Customization;
using DevExpress.XtraEditors.Filtering;
using DevExpress.XtraGrid.Views.Grid.Controls;
using DevExpress.XtraGrid.Views.Base.ViewInfo;
using DevExpress.XtraGrid.Views.Grid.Serializers;
using DevExpress.Data.Summary;
using DevExpress.XtraGrid.Views.Grid.Accessibility;
namespace DevExpress.XtraGrid.Views.Grid {
	#region GridView
	/// <summary>
	/// Represents a grid view.
	/// </summary>
	public partial class GridView : ColumnView, IGridDesignTime, IDataControllerRelationSupport, IDataControllerValidationSupport, IAccessibleGrid {

		#region Public properties

		#region Hints
		/// <summary>
		/// Creates a new column filter object
		/// </summary>
		/// <param name="column">A GridColumn object that represents the column used to create the filter</param>
		/// <param name="_value">A filter value</param>
		/// <returns>A newly created ColumnFilterInfo object</returns>
		private ColumnFilterInfo CreateFilterRowInfo(GridColumn column, object _value) {
			// A null value and a value whose text is empty both mean "no filter": the method
			// returns ColumnFilterInfo.Empty and builds no criteria.
			string filterStr = _value == null ? null : _value.ToString();
			if (_value == null || filterStr == string.Empty)
				return ColumnFilterInfo.Empty;
			// The repository item is looked up for the fixed row handle -999997 rather than a data
			// row, so the editor type that decides the condition comes from that handle.
			RepositoryItem repositoryItem = this.GetRowCellRepositoryItem(-999997, column);
			// Default is not a condition of its own. It resolves to Like, a prefix match on the
			// typed text.
			AutoFilterCondition condition = column.OptionsFilter.AutoFilterCondition;
			if (condition == AutoFilterCondition.Default)
				condition = AutoFilterCondition.Like;
			// Check, date, lookup and image-combo editors hold values that a text prefix cannot
			// match, so their columns always compare with Equals, whatever condition the column
			// requested.
			if (repositoryItem is RepositoryItemCheckEdit || 
				repositoryItem is RepositoryItemDateEdit ||
				repositoryItem is RepositoryItemLookUpEdit || 
				repositoryItem is RepositoryItemImageComboBox)
				condition = AutoFilterCondition.Equals;
			// When the column filters by display text, Like wins over every earlier choice,
			// including the forced Equals for the editor types above. The order of these two
			// checks decides the result.
			if (column.GetFilterMode() == ColumnFilterMode.DisplayText)
				condition = AutoFilterCondition.Like;
			CriteriaOperator autoFilterCriteria;
			// Equals compares against the raw typed value, keeping its type (for example a
			// DateTime or bool). Like compares against the text form with "%" appended, so typing
			// "Sm" matches every value that starts with "Sm".
			if (condition == AutoFilterCondition.Equals) {
				autoFilterCriteria = new BinaryOperator(column.FieldName, _value, BinaryOperatorType.Equal);
			} else {
				autoFilterCriteria = new BinaryOperator(column.FieldName, filterStr + "%", BinaryOperatorType.Like);
			}
			// The stored filter is the criteria serialized to a string. The original value is
			// passed along as well, so the typed value is kept next to its text form.
			string filterString = autoFilterCriteria.ToString();
			return new ColumnFilterInfo(filterString,
				GetAutoFilterDisplayText(column, _value, condition),
				_value, ColumnFilterType.AutoFilter);
		} 
		/// <summary>
		/// Builds the caption shown for an auto filter. "=" marks Equals and "~" marks Like. For a
		/// column captioned Name with typed value Sm this gives "[Name] ~ 'Sm'".
		/// </summary>
		string GetAutoFilterDisplayText(GridColumn column, object _value, AutoFilterCondition condition) {		
			string displayText = GetFilterDisplayTextByColumn(column, _value);
			string condText = string.Format("{0} '{1}'", condition == AutoFilterCondition.Equals ? "=" : "~", displayText);
			return string.Format("[{0}] {1}", column.Caption, condText);
		}

		/// <summary>
		/// Each ShouldSerialize method lets the options object decide whether it differs from its
		/// defaults, so only changed option groups are written out.
		/// </summary>
		internal bool ShouldSerializeOptionsBehavior() { return OptionsBehavior.ShouldSerializeCore(this); }
		///<summary>
		/// Gets the grid view behavior options.
		///</summary>
		[Category("Options")
		, XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.Cloneable)
		, DXDescription("DevExpress.XtraGrid.Views.Grid.GridView,OptionsBehavior")
		, DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public GridOptionsBehavior OptionsBehavior { get { return base.OptionsBehavior as GridOptionsBehavior; } }

		private bool ShouldSerializeOptionsHint() { return OptionsHint.ShouldSerializeCore(this); }
		/// <summary>
		/// Gets the settings specific to hints.
		/// </summary>
		[Category("Options"), DXDescription("DevExpress.XtraGrid.Views.Grid.GridView,OptionsHint")]
		[XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.Cloneable)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public GridOptionsHint OptionsHint { get { return _optionsHint; } }
		#endregion

		private bool ShouldSerializeOptionsDetail() { return OptionsDetail.ShouldSerializeCore(this); }
		/// <summary>
		/// Gets the grid view's options that specify how the view interacts with detail grids.
		/// </summary>
		[Category("Options"), DXDescription("DevExpress.XtraGrid.Views.Grid.GridView,OptionsDetail")]
		[XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.Cloneable)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public GridOptionsDetail OptionsDetail { get { return _optionsDetail; } }

		private bool ShouldSerializeOptionsCustomization() { return OptionsCustomization.ShouldSerializeCore(this); }
		/// <summary>
		/// Gets the grid view's options specific to grid customization.
		/// </summary>
		[Category("Options"), DXDescription("DevExpress.XtraGrid.Views.Grid.GridView,OptionsCustomization")]
		[XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.Cloneable)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public GridOptionsCustomization OptionsCustomization { get { return _optionsCustomization; } }

		private bool ShouldSerializeOptionsNavigation() { return OptionsNavigation.ShouldSerializeCore(this); }
		/// <summary>
		/// Gets the grid view's navigation style options.
		/// </summary>
		[Category("Options"), DXDescription("DevExpress.XtraGrid.Views.Grid.GridView,OptionsNavigation")]
		[XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.Cloneable)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public GridOptionsNavigation OptionsNavigation { get { return _optionsNavigation; } }

		private bool ShouldSerializeOptionsSelection() { return OptionsSelection.ShouldSerializeCore(this); }
		/// <summary>
		/// Gets the options that specify the selection style.
		/// </summary>
		[Category("Options"), DXDescription("DevExpress.XtraGrid.Views.Grid.GridView,OptionsSelection")]
		[XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.Cloneable)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public GridOptionsSelection OptionsSelection { get { return base.OptionsSelection as GridOptionsSelection; } }

		private bool ShouldSerializeOptionsView() { return OptionsView.ShouldSerializeCore(this); }
		/// <summary>
		/// Gets the settings that affect the View's visual appearance.
		/// </summary>
		[Category("Options"), DXDescription("DevExpress.XtraGrid.Views.Grid.GridView,OptionsView")]
		[XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.Cloneable)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content), XtraSerializablePropertyId(4)]
		public GridOptionsView OptionsView { get { return base.OptionsView as GridOptionsView; } }

		private bool ShouldSerializeOptionsMenu() { return OptionsMenu.ShouldSerializeCore(this); }
		/// <summary>
		/// Provides access to the grid view's menu options.
		/// </summary>
		[Category("Options"), DXDescription("DevExpress.XtraGrid.Views.Grid.GridView,OptionsMenu")]
		[XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.Cloneable)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public GridOptionsMenu OptionsMenu { get { return _optionsMenu; } }

		private bool ShouldSerializeOptionsPrint() { return OptionsPrint.ShouldSerializeCore(this); }
		/// <summary>
		/// Provides access to printer options.
		/// </summary>
		[Category("Options"), DXDescription("DevExpress.XtraGrid.Views.Grid.GridView,OptionsPrint")]
		[XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.Cloneable)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public GridOptionsPrint OptionsPrint { get { return _optionsPrint; } }

		/// <summary>
		/// Gets or sets the size of the focused row indent.
		/// </summary>
		[Category("Appearance"), DXDescription("DevExpress.XtraGrid.Views.Grid.GridView,FixedLineWidth")]
		[XtraSerializableProperty, DefaultValue(2)]
		public virtual int FixedLineWidth { 
			get { return fixedLineWidth;} 
			set {
				// Clamped to the range 1..12 rather than rejected. Setting 0 stores 1 and setting
				// 20 stores 12. Setting the current value causes no layout pass.
				if(value < 1) value = 1;
				if(value > 12) value = 12;
				if(this.FixedLineWidth == value) return;
				fixedLineWidth = value;
				LayoutChanged();
			}
		}
		/// <summary>
		/// Gets or sets the indicator width.
		/// </summary>
		[Category("Appearance"), DXDescription("DevExpress.XtraGrid.Views.Grid.GridView,IndicatorWidth")]
		[XtraSerializableProperty, DefaultValue(-1)]
		public virtual int IndicatorWidth {
			get { return indicatorWidth; }
			set {
				// Any value below 4 collapses to -1, the default, so widths 0 through 3 cannot be
				// stored. Setting 3 reads back as -1.
				if(value < 4) value = -1;
				if(this.IndicatorWidth == value) return;
				indicatorWidth = value;
				LayoutChanged();
			}
		}
		/// <summary>
		/// Gets or sets the column panel height.
		/// </summary>
		[Category("Appearance"), DXDescription("DevExpress.XtraGrid.Views.Grid.GridView,ColumnPanelRowHeight")]
		[XtraSerializableProperty, DefaultValue(-1)]
		public virtual int ColumnPanelRowHeight {
			get { return columnPanelRowHeight; }
			set {
				// -1 is the default and the lowest value kept. Anything below it is raised to -1,
				// while 0 and up are stored as given.
				if(value < -1) value = -1;
				if(this.ColumnPanelRowHeight == value) return;
				columnPanelRowHeight = value;
				LayoutChanged();
			}
		}
		/// <summary>
		/// Gets or sets the height of the separator.
		/// </summary>
		[Category("Appearance"), DXDescription("DevExpress.XtraGrid.Views.Grid.GridView,RowSeparatorHeight"),
		XtraSerializableProperty, DefaultValue(0)]
		public virtual int RowSeparatorHeight { 
			get { return rowSeparatorHeight;} 
			set {
				// Clamped to 0..100. Setting -5 stores 0 and setting 150 stores 100.
				if(value < 0) value = 0;
				if(value > 100) value = 100;
				if(this.RowSeparatorHeight == value) return;
				rowSeparatorHeight = value;  
				LayoutChanged();
			}
		}
		/// <summary>
		/// Gets or sets the footer height.
		/// </summary>
		[Category("Appearance"), DXDescription("DevExpress.XtraGrid.Views.Grid.GridView,FooterPanelHeight"),
		XtraSerializableProperty, DefaultValue(-1)]
		public virtual int FooterPanelHeight { 
			get { return footerPanelHeight;} 
			set {
				// Same rule as ColumnPanelRowHeight: values below -1 become -1, the default.
				if(value < -1) value = -1;
				if(this.FooterPanelHeight == value) return;
				footerPanelHeight = value;  
				LayoutChanged();
			}
		}
		
		/// <summary>
		/// Gets or sets whether the horizontal scrollbar is shown.
		/// </summary>
		[Category("Behavior"), DXDescription("DevExpress.XtraGrid.Views.Grid.GridView,HorzScrollVisibility"),
		XtraSerializableProperty, DefaultValue(Base.ScrollVisibility.Auto)]
		public DevExpress.XtraGrid.Views.Base.ScrollVisibility HorzScrollVisibility {
			get { return horzScrollVisibility;} 
			set {
				// The layout is recalculated only on an actual change, so repeated assignment of
				// the same visibility is free.
				if(HorzScrollVisibility == value) return;
				horzScrollVisibility = value;  
				LayoutChanged();
			}
		}
		/// <summary>
		/// Gets or sets the scrollbar's visibility.
		/// </summary>
		[Category("Behavior"), DXDescription("DevExpress.XtraGrid.Views.Grid.GridView,VertScrollVisibility"),
		XtraSerializableProperty, DefaultValue(Base.ScrollVisibility.Auto)]
		public DevExpress.XtraGrid.Views.Base.ScrollVisibility VertScrollVisibility {
			get { return vertScrollVisibility;} 
			set {
				if(VertScrollVisibility == value) return;
				vertScrollVisibility = value;  
				LayoutChanged();
			}
		}
		/// <summary>
		/// Gets or sets the value by which the row's height is changed.
		/// </summary>
		[Category("Appearance"), DXDescription("DevExpress.XtraGrid.Views.Grid.GridView,RowHeight"),
		XtraSerializableProperty, DefaultValue(-1)]
		public int RowHeight {
			get { return rowHeight;}
			set {
				// Every negative value, not just those below -1, is stored as -1, the default. 0
				// is a legal stored height.
				if(value < 0) value = -1;
				if(RowHeight != value) {
					rowHeight = value;
					LayoutChanged();
				}
			}
		}
		/// <summary>
		/// Gets or sets the height of the group row.
		/// </summary>
		[Category("Appearance"), DXDescription("DevExpress.XtraGrid.Views.Grid.GridView,GroupRowHeight"),
		XtraSerializableProperty, DefaultValue(-1)]
		public int GroupRowHeight {
			get { return groupRowHeight;} 
			set {
				// Negatives become -1 (the default) and the upper bound is 100, so 250 stores 100.
				// There is no lower bound other than 0.
				if(value < 0) value = -1;
				if(value > 100) value = 100;
				if(GroupRowHeight != value) {
					groupRowHeight = value;
					LayoutChanged();
				}
			}
		}
		/// <summary>
		/// Gets or sets the height of the Customization form.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), Obsolete("The Customization form can be resized at runtime. Use the CustomizationFormBounds property to specify the size of the form, in pixels.")]
		public int CustomizationRowCount {
			// Reads always return 7 and writes are ignored. The property survives so old callers
			// still compile; CustomizationFormBounds holds the form size.
			get { return 7; }
			set { }
		}
		/// <summary>
		/// Gets or sets the format of the string representing the group's value.
		/// </summary>
		[Category("Appearance"), DXDescription("DevExpress.XtraGrid.Views.Grid.GridView,GroupFormat"),
		Localizable(true), XtraSerializableProperty, DefaultValue("{0}: [#image]{1} {2}")]
		public string GroupFormat {
			// Default "{0}: [#image]{1} {2}". Null is accepted and stored as is, unlike the
			// field-name properties below.
			get { return groupFormat; } 
			set {
				if(GroupFormat != value) {
					groupFormat = value;
					LayoutChanged();
				}
			}
		}

		/// <summary>
		/// Gets or sets the grid level name, used to identify a detail grid within the master view.
		/// </summary>
		[Category("Appearance"), DXDescription("DevExpress.XtraGrid.Views.Grid.GridView,ChildGridLevelName"),
		Localizable(true), XtraSerializableProperty, DefaultValue("")]
		public string ChildGridLevelName {
			get { return childGridLevelName; } 
			set {
				if (ChildGridLevelName == value) return;
				childGridLevelName = value;
				LayoutChanged();
			}
		}

		/// <summary>
		/// Gets or sets the name of the column, the values of which are displayed in a scroll tip.
		/// </summary>
		[Category("Appearance"), DXDescription("DevExpress.XtraGrid.Views.Grid.GridView,VertScrollTipFieldName"),
		TypeConverter("DevExpress.XtraGrid.TypeConverters.FieldNameTypeConverter, DevExpress.XtraGrid3.Design"),
		Localizable(true), XtraSerializableProperty, DefaultValue("")]
		public string VertScrollTipFieldName {
			get { return vertScrollTipFieldName; } 
			set {
				// Null is turned into an empty string, so the getter never returns null. This
				// setter does not call LayoutChanged, as the tip is read only while scrolling.
				if (value == null) value = "";
				if (VertScrollTipFieldName == value) return;
				vertScrollTipFieldName = value;
			}
		}
		/// <summary>
		/// Gets or sets the column whose values are displayed in a preview row.
		/// </summary>
		[Category("Appearance"), DXDescription("DevExpress.XtraGrid.Views.Grid.GridView,PreviewFieldName"),
		TypeConverter("DevExpress.XtraGrid.TypeConverters.FieldNameTypeConverter, DevExpress.XtraGrid3.Design"),
		Localizable(true), XtraSerializableProperty, DefaultValue("")]
		public string PreviewFieldName {
			get { return previewFieldName; } 
			set {
				// Null is turned into an empty string. Changing the field also resets the cached
				// handle to -1, so the preview column is looked up again rather than using the old
				// field's handle.
				if (value == null) value = "";
				if (PreviewFieldName == value) return;
				previewFieldName = value;
				previewFieldHandle = -1;
				LayoutChanged();
			}
		}
		/// <summary>
		/// Gets the collection of settings that define how the grid view's groups are sorted.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public GroupSummarySortInfoCollection GroupSummarySortInfo { get { return groupSummarySortInfo; } }

		/// <summary>
		/// Gets or sets the text displayed in a group panel.
		/// </summary>
		[Category("Appearance"), DXDescription("DevExpress.XtraGrid.Views.Grid.GridView,GroupPanelText"),
		Localizable(true), XtraSerializableProperty, DefaultValue("")]
		public string GroupPanelText{
			get { return groupPanelText; } 
			set {
				if(GroupPanelText == value) return;
				groupPanelText = value;
				LayoutChanged();
			}
		}
		/// <summary>
		/// Gets or sets the text displayed within a new item row.
		/// </summary>
		[Category("Appearance"), DXDescription("DevExpress.XtraGrid.Views.Grid.GridView,NewItemRowText"),
		Localizable(true), XtraSerializableProperty, DefaultValue("")]
		public string NewItemRowText {
			get { return newItemRowText; } 
			set {
				if (NewItemRowText == value) return;
				newItemRowText = value;
				LayoutChanged();
			}
		}

		/// <summary>
		/// Gets or sets the group footer's visibility.
		/// </summary>
		[Category("Appearance"), DXDescription("DevExpress.XtraGrid.Views.Grid.GridView,GroupFooterShowMode")]
		[XtraSerializableProperty, DefaultValue(Grid.GroupFooterShowMode.VisibleIfExpanded)]
		public GroupFooterShowMode GroupFooterShowMode {
			get { return groupFooterShowMode;} 
			set {
				if (value == GroupFooterShowMode) return;
				groupFooterShowMode = value;
				LayoutChanged();
			}
		}
		/// <summary>
		/// Gets or sets the number of text lines to display in a preview text.
		/// </summary>
		[Category("Appearance"), DXDescription("DevExpress.XtraGrid.Views.Grid.GridView,PreviewLineCount"),
		XtraSerializableProperty, DefaultValue(-1)]
		public int PreviewLineCount {
			get { return previewLineCount;} 
			set {
				// Values below 1 become -1, the default. Any count of one or more lines is kept as
				// given.
				if(value < 1) value = -1;
				if(previewLineCount != value) {
					previewLineCount = value;
					LayoutChanged();
				}
			}
		}
		///<exclude/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false),
		Obsolete("You must use the OptionsBehavior, OptionsNavigation, OptionsDetail, OptionsSelection, OptionsCustomization properties instead")]
		public BehaviorOptionsFlags BehaviorOptions {
			// Reads always return None. Writes take effect only while the view is loading, where
			// the old flag set is split across the newer option objects; at any other time they
			// are ignored.
			get { return BehaviorOptionsFlags.None; }
			set {
				// RowAutoHeight and MultiSelect are copied bit by bit here because the OptionsView
				// and OptionsSelection conversions do not receive these flags.
				if(IsLoading) {
					OptionsBehavior.ConvertFromFlags(value);
					OptionsView.RowAutoHeight = ((value &  BehaviorOptionsFlags.RowAutoHeight) != 0);
					OptionsSelection.MultiSelect = ((value &  BehaviorOptionsFlags.MultiSelect) != 0);
					OptionsDetail.ConvertFromFlags(value);
					OptionsNavigation.ConvertFromFlags(value);
					OptionsCustomization.ConvertFromFlags(value);
				}
			}
		}
		///<exclude/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false),
		Obsolete("You must use the OptionsPrint property instead")]
		public PrintOptionsFlags PrintOptions {
			// Reads always return None. Writes take effect only while loading, where the flags are
			// converted into OptionsPrint.
			get { return PrintOptionsFlags.None; }
			set {
				if(IsLoading) {
					OptionsPrint.ConvertFromFlags(value);
				}
			}
		}
		///<exclude/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false),
		Obsolete("You must use the OptionsView property instead")]
		public ViewOptionsFlags ViewOptions {
			// Reads always return None. Writes take effect only while loading, where the flags are
			// converted into OptionsView.
			get { return ViewOptionsFlags.None;}
			set {
				if(IsLoading) {
					OptionsView.ConvertFromFlags(value);
				}
			}
		}
		///<exclude/>
		[Obsolete("You must use the OptionsMenu property instead")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public MenuOptionsFlags MenuOptions {
			// Reads always return None. Writes take effect only while loading, where the flags are
			// converted into OptionsMenu.
			get { return MenuOptionsFlags.None; }
			set {
				if(IsLoading) {
					OptionsMenu.ConvertFromFlags(value);
				}
			}
		}

		/// <summary>
		/// Gets styles that specify the appearance of individual elements displayed within the View.
		/// </summary>
		[Category("Appearance")]
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Editor("DevExpress.XtraGrid.Utils.GridStylesEditor, DevExpress.XtraGrid3.Design", typeof(System.Drawing.Design.UITypeEditor))]
		public override DevExpress.Utils.ViewStyles ViewStyles { get { return viewStyles; } }
		/// <summary>
		/// Gets or sets the maximum number of rows to take into account when calculating the column's best width (via the BestFitColumns() method and the double-click on the column header's break line, if the BestFitMode property is set to Default).
		/// </summary>
		[Category("Behavior"), DefaultValue(-1)]
		[XtraSerializableProperty]
		[DXDescription("DevExpress.XtraGrid.Views.Grid.GridView,BestFitMaxRowCount")]
		public int BestFitMaxRowCount {
			get { return bestFitMaxRowCount; }
			set {
				// Negatives become -1, the default. Because this only limits best-fit measuring,
				// the setter triggers no layout pass.
				if(value < 0) value = -1;
				bestFitMaxRowCount = value;
			}
		}
		/// <summary>
		/// Gets a value indicating whether the appearance of the current View is default.
		/// </summary>
		[Browsable(false)]
		public override bool IsDefaultState { get { return State == GridState.Normal; } }
		/// <summary>
		/// Gets a value indicating whether the View switched to its dragging mode. 
		/// </summary>
		[Browsable(false)]
		public override bool IsDraggingState { get { return (State == GridState.ColumnDragging) ? true : false;} }
		/// <summary>
		/// Gets a value indicating whether the View switched to its column, group detail or band sizing mode. 
		/// </summary>
		[Browsable(false)]
		public override bool IsSizingState { get { return (State == GridState.ColumnSizing) || (State == GridState.RowDetailSizing) || (State == GridState.RowSizing); } }
		/// <summary>
		/// Gets an editor's visibility status.
		/// </summary>
		[Browsable(false)]
		public override bool IsEditing { get { return State == GridState.Editing; } }

		/// <summary>
		/// Empty bounds mean the form picks its own size, so only explicitly set bounds are saved.
		/// </summary>
		bool ShouldSerializeCustomizationFormBounds() { return !CustomizationFormBounds.IsEmpty; }
		/// <summary>
		/// Gets or sets the Customization window's bounds.
		/// </summary>
		[XtraSerializableProperty, Browsable(false)]
		public System.Drawing.Rectangle CustomizationFormBounds {
			get { return customizationFormBounds; }
			set {
				// A nonempty rectangle whose width is below 200 is marked with width 0, and a
				// height below 100 is marked with height 0. These zeros mean "keep the open form's
				// size" further down. Location is still placed using at least 200 x 100; for
				// example 150 x 300 yields width 0, and placement uses a 200 x 300 size.
				if (value != Rectangle.Empty) {
					Size size = value.Size;
					if (value.Width < 200) value.Width = 0;
					if (value.Height < 100) value.Height = 0;
					size.Width = System.Math.Max(200, value.Width);
					size.Height = System.Math.Max(100, value.Height);
					value.Location = DevExpress.Utils.ControlUtils.CalcLocation(value.Location, value.Location, size);
				}
				// The comparison uses the adjusted rectangle, with the zeroed dimensions, so a
				// repeated tiny size still counts as unchanged.
				if (CustomizationFormBounds == value) return;
				customizationFormBounds = value;
				// Only an open form is resized. A 0 width or height is filled in from the form's
				// current bounds, while the stored value keeps the 0.
				if (CustomizationForm != null && !value.IsEmpty) {
					if (value.Width == 0) value.Width = CustomizationForm.Bounds.Width;
					if (value.Height == 0) value.Height = CustomizationForm.Bounds.Height;
					CustomizationForm.Bounds = value;
				}
			}
		}
		/// <summary>
		/// Gets the currently opened Customization form.
		/// </summary>
		[Browsable(false)]
		public DevExpress.XtraGrid.Views.Grid.Customization.CustomizationForm CustomizationForm {
			get { return customizationForm; }
		}

		/// <summary>
		/// Gets or sets the index of the default detail into which all newly created details are placed in.
		/// </summary>
		[Category("Behavior"), DXDescription("DevExpress.XtraGrid.Views.Grid.GridView,DefaultRelationIndex"),
		DefaultValue(0)]
		public virtual int DefaultRelationIndex {
			get { return defaultRelationIndex; }
			set {
				if(value < 0) value = 0;
				if (DefaultRelationIndex == value) return;
				defaultRelationIndex = value;
				LayoutChanged();
			}
		}
		/// <summary>
		/// Gets or sets the value being edited.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override object EditingValue {
			// Outside editing, or with no active editor, the getter returns null instead of
			// whatever the base class holds.
			get { return IsEditing && ActiveEditor != null ? base.EditingValue : null; }
			set { base.EditingValue = value; }
		}

		/// <summary>
		/// Gets or sets the column in focus.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override GridColumn FocusedColumn { 
			get { return fFocusedColumn; }
			set {
				// Assigning the focused column again does nothing, so the editor is not closed.
				if (FocusedColumn == value) return;
				GridColumn prevFocusedColumn = fFocusedColumn;
				// The editor is closed before the field changes, so any pending edit is committed
				// against the old column.
				CloseEditor();
				fFocusedColumn = value;
				// A null column clears focus without scrolling. The old cell is redrawn only while
				// its column still belongs to a view, which skips columns that have been removed.
				if (value != null) MakeColumnVisible(value);
				if (prevFocusedColumn != null && prevFocusedColumn.View != null)
					UpdateCellViewInfo(FocusedRowHandle, prevFocusedColumn, BaseViewInfo.EmptyPoint);
				UpdateCellViewInfo(FocusedRowHandle, fFocusedColumn, BaseViewInfo.EmptyPoint);
				DoFocusedColumnChanged(prevFocusedColumn, FocusedColumn);
			}
		}
		/// <summary>
		/// Gets a value that specifies whether a detail button is visible.
		/// </summary>
		[Browsable(false)] public bool IsShowDetailButtons{ get { return OptionsDetail.EnableMasterViewMode 
						  && OptionsView.ShowDetailButtons && GetDetailInfo(InvalidRowHandle, true) != null;} }

		/// <summary>
		/// Gets or sets the column's horizontal position.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int LeftCoord {
			// With ColumnAutoWidth the columns fit the view, so the position is always 0 whatever
			// was stored.
			get { return OptionsView.ColumnAutoWidth ? 0 : leftCoord; }
			set {
				// The largest allowed offset is the scroll range minus the visible panel width. If
				// the range is smaller than the panel this bound goes negative, and the next check
				// then raises it back to 0. For example, a range of 1000 with a panel of 600
				// allows at most 400.
				if (value > CalcHScrollRange() - ViewInfo.ViewRects.ColumnPanelWidth) 
					value = CalcHScrollRange() - ViewInfo.ViewRects.ColumnPanelWidth; 
				if (value < 0 || OptionsView.ColumnAutoWidth) value = 0;
				if (LeftCoord != value) {
					// Open editors are closed before scrolling so an editor is never left
					// positioned over a column that has moved.
					CloseEditor();
					leftCoord = value;
					DoLeftCoordChanged();
				}
			}
		}

		/// <summary>
		/// Gets the indent width between the column indicator area and an expand button.
		/// </summary>
		[Browsable(false)]
		public virtual int LevelIndent { get { return this.ViewInfo == null ? 
								 14 : this.ViewInfo.PlusMinusButtonSize.Width + 8; }}
		/// <summary>
		/// Gets a column whose header is pressed.
		/// </summary>
		[Browsable(false)]
		public GridColumn PressedColumn { get { return State == GridState.ColumnDown ? ((GridHandler)Handler).DownPointHitInfo.Column : null; } }
		/// <summary>
		/// Gets the indent width between a row indicator and the left side of the preview.
		/// </summary>
		[Browsable(false)]
		public virtual int PreviewIndent { get { return 20; } }
		#endregion
	}
	#endregion
}
