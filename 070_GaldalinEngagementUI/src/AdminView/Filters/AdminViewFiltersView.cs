/*
 * Shows filter conditions in a modal WinForms dialog with a DevExpress grid that has a read-only
 * name column and an editable value column. A value containing ':' is treated as a colon-separated
 * list of choices. For such rows, the Filters setter keeps the original rows aside, binds a copy
 * that shows only the first choice, and installs a combo box editor that is filled from the
 * original list each time it opens. FilterHeader shows or hides a red description label and moves
 * the grid to match. The presenter is only stored.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using Galdalin.Engagement.Contracts.Messages;
using Galdalin.Engagement.Infrastructure;
using Galdalin.Engagement.UI.Properties;
using DevExpress.XtraGrid.Views.Grid;

namespace Galdalin.Engagement.UI.AdminView.Filters
{

	public class AdminViewFiltersView : Form, IAdminViewFiltersView
	{
		private IAdminViewFiltersPresenter _presenter;
        private BindingList<AdminViewFilterViewModel> _filters;
		private List<AdminViewFilterViewModel> _dropdownRows = new List<AdminViewFilterViewModel>();

		private IContainer components;
		private GridControl _filtersGrid;
		private GridColumn FilterValue;
		private Button cancelButton;
		private Button _helpButton;
		private GridView _filtersView;
		private Label _descriptionLabel;
		private Label _importantLabel;

		public AdminViewFiltersView()
		{
			InitializeComponent();
		}

        public void AttachToPresenter(IAdminViewFiltersPresenter presenter)
        {
            _presenter = presenter;
        }

		public string FilterHeader
		{
			set
			{
				// With header text, the grid starts at y=74 below the label and is 300 high.
				// Without it, the grid moves up to y=54 and grows to 316 high.
				if (!String.IsNullOrWhiteSpace(value))
				{
					_descriptionLabel.Text = value;
					_filtersGrid.Location = new Point(12, 74);
					_filtersGrid.Height = 300;
					_descriptionLabel.Visible = true;
				}
				else
				{
					_descriptionLabel.Text = string.Empty;
					_filtersGrid.Location = new Point(12, 54);
					_filtersGrid.Height = 316;
					_descriptionLabel.Visible = false;
				}
			}
		}
	
		public BindingList<AdminViewFilterViewModel> Filters
		{
			get { return _filters;  }
			set
			{
				_filters = value;
                // Rows whose value contains ':' are kept here as the source of dropdown choices
                // for later editor openings.
                _dropdownRows = Filters.Where(val => val.FilterValue.Contains(":")).Select(sel => sel).ToList();

			    if (_dropdownRows.Any())
			    {
			        _filtersGrid.ForceInitialize();
			        var dropDown = new RepositoryItemComboBox();
			        _filtersGrid.RepositoryItems.Add(dropDown);

			        // Column index 1 is the value column. The combo editor applies to the whole
			        // column, so plain rows are also edited through a combo box.
			        _filtersView.Columns[1].ColumnEdit = dropDown;
			        _filtersView.OptionsView.ShowButtonMode = ShowButtonModeEnum.ShowAlways;
			        // For example, "Open:Closed" becomes a copy showing "Open", while the original
			        // row in _dropdownRows keeps the full list.
			        _filters = new BindingList<AdminViewFilterViewModel>(value.Select(vm =>
			        {
			            if (!vm.FilterValue.Contains(":"))
			            {
			                return vm;
			            }

			            var vm2 = new AdminViewFilterViewModel
			            {
			                FilterName = vm.FilterName,
			                FilterValue = vm.FilterValue.Split(':')[0]
			            };

			            return vm2;
			        }).ToList());
			    }
			    else
			    {
			        _filters = value;
			    }

				// The grid binds to the rebuilt list, so edits to dropdown rows land on the
				// copies, not on the objects the caller passed in.
				_filtersGrid.DataSource = Filters;
			}
		}

		private void HelpButton_Click(object sender, EventArgs e)
		{
            ChmHelper.DisplayContextHelp(Handle, ChmHelper.EeAdminChmPath, UiViewHelp.EngagementAdminFilters);
		}

        private void _filtersView_ShownEditor(object sender, EventArgs e)
        {
            var view = sender as GridView;
            if(view.FocusedColumn.FieldName != "FilterValue")
            {
                return;
            }
            
            // Converts the grid row handle to a list index, so the lookup still finds the right
            // row if the view is sorted.
            var selectedFilterViewModel = _filters[view.GetDataSourceRowIndex(view.FocusedRowHandle)];

            // Matches by FilterName, so when names repeat, every matching row uses the first row's
            // choices.
            var filterVM = _dropdownRows.FirstOrDefault(vm =>  vm.FilterName == selectedFilterViewModel.FilterName);

            if (filterVM == null)
            {
                return;
            }

            var edit = (ComboBoxEdit)view.ActiveEditor;
            edit.Properties.Items.Clear();
            // The items are refilled on every opening because one repository editor serves all
            // rows.
            edit.Properties.Items.AddRange(filterVM.FilterValue.Split(':'));
        } 

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The OK and Cancel buttons set DialogResult and are also the form's Accept and Cancel
		/// buttons, so Enter and Escape close the dialog with that result.
		/// </summary>
		private void InitializeComponent()
		{
			GridColumn filterNameColumn;
			Button okButton;
			ComponentResourceManager resources = new ComponentResourceManager(typeof(AdminViewFiltersView));
			_importantLabel = new Label();
			_descriptionLabel = new Label();
			_filtersView = new GridView();
			FilterValue = new GridColumn();
			_filtersGrid = new GridControl();
			cancelButton = new Button();
			_helpButton = new Button();
			filterNameColumn = new GridColumn();
			okButton = new Button();
			((ISupportInitialize)_filtersView).BeginInit();
			((ISupportInitialize)_filtersGrid).BeginInit();
			SuspendLayout();
			// 
			// filterNameColumn
			// 
			filterNameColumn.Caption = "Filter Condition";
			filterNameColumn.FieldName = "FilterName";
			filterNameColumn.Name = "FilterName";
			filterNameColumn.OptionsColumn.AllowEdit = false;
			filterNameColumn.OptionsColumn.AllowFocus = false;
			filterNameColumn.OptionsColumn.ReadOnly = true;
			filterNameColumn.OptionsColumn.TabStop = false;
			filterNameColumn.Visible = true;
			filterNameColumn.VisibleIndex = 0;
			// 
			// okButton
			// 
			okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			okButton.DialogResult = DialogResult.OK;
			okButton.Location = new Point(316, 381);
			okButton.Name = "okButton";
			okButton.Size = new Size(75, 23);
			okButton.TabIndex = 2;
			okButton.Text = "OK";
			okButton.UseVisualStyleBackColor = true;
			// 
			// _importantLabel
			// 
			_importantLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			_importantLabel.Location = new Point(12, 16);
			_importantLabel.Name = "_importantLabel";
			_importantLabel.Size = new Size(430, 31);
			_importantLabel.TabIndex = 5;
			_importantLabel.Text = "Enter Filter Condition Value(s) to limit the number of records to be retrieved.\r\nRefer to Help for guidance using the ? and * wildcards in the value.";
			// 
			// _descriptionLabel
			// 
			_descriptionLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			_descriptionLabel.ForeColor = Color.Red;
			_descriptionLabel.Location = new Point(12, 53);
			_descriptionLabel.Name = "_descriptionLabel";
			_descriptionLabel.Size = new Size(460, 18);
			_descriptionLabel.TabIndex = 3;
			_descriptionLabel.Text = "Custom text placeholder";
			// 
			// _filtersView
			// 
			_filtersView.Columns.AddRange(new GridColumn[] { filterNameColumn, FilterValue });
			_filtersView.GridControl = _filtersGrid;
			_filtersView.Name = "_filtersView";
			_filtersView.OptionsCustomization.AllowFilter = false;
			_filtersView.OptionsMenu.EnableColumnMenu = false;
			_filtersView.OptionsMenu.EnableFooterMenu = false;
			_filtersView.OptionsMenu.EnableGroupPanelMenu = false;
			_filtersView.OptionsView.ShowGroupPanel = false;
			_filtersView.ShownEditor += _filtersView_ShownEditor;
			// 
			// FilterValue
			// 
			FilterValue.Caption = "Value";
			FilterValue.FieldName = "FilterValue";
			FilterValue.Name = "FilterValue";
			FilterValue.Visible = true;
			FilterValue.VisibleIndex = 1;
			// 
			// _filtersGrid
			// 
			_filtersGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			_filtersGrid.Location = new Point(12, 74);
			_filtersGrid.MainView = _filtersView;
			_filtersGrid.Name = "_filtersGrid";
			_filtersGrid.Size = new Size(460, 301);
			_filtersGrid.TabIndex = 0;
			_filtersGrid.ViewCollection.AddRange(new BaseView[] { _filtersView });
			// 
			// cancelButton
			// 
			cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			cancelButton.DialogResult = DialogResult.Cancel;
			cancelButton.Location = new Point(397, 381);
			cancelButton.Name = "cancelButton";
			cancelButton.Size = new Size(75, 23);
			cancelButton.TabIndex = 1;
			cancelButton.Text = "Cancel";
			cancelButton.UseVisualStyleBackColor = true;
			// 
			// _helpButton
			// 
			_helpButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			_helpButton.FlatAppearance.BorderColor = SystemColors.Control;
			_helpButton.FlatAppearance.BorderSize = 0;
			_helpButton.FlatStyle = FlatStyle.Flat;
			_helpButton.Font = new Font("Microsoft Sans Serif", 0.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			_helpButton.Image = Resources.help_button_16;
			_helpButton.Location = new Point(448, 12);
			_helpButton.Name = "_helpButton";
			_helpButton.Size = new Size(24, 23);
			_helpButton.TabIndex = 4;
			_helpButton.Text = "&H";
			_helpButton.UseVisualStyleBackColor = true;
			_helpButton.Click += HelpButton_Click;
			// 
			// AdminViewFiltersView
			// 
			AcceptButton = okButton;
			AutoScaleDimensions = new SizeF(96f, 96f);
			AutoScaleMode = AutoScaleMode.Dpi;
			CancelButton = cancelButton;
			ClientSize = new Size(484, 416);
			Controls.Add(_importantLabel);
			Controls.Add(_helpButton);
			Controls.Add(_descriptionLabel);
			Controls.Add(okButton);
			Controls.Add(cancelButton);
			Controls.Add(_filtersGrid);
			Icon = (Icon)resources.GetObject("$this.Icon");
			Name = "AdminViewFiltersView";
			StartPosition = FormStartPosition.CenterParent;
			Text = "Filter Conditions";
			((ISupportInitialize)_filtersView).EndInit();
			((ISupportInitialize)_filtersGrid).EndInit();
			ResumeLayout(false);
		}
	}
}
