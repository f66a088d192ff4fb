// The tickmark definitions dialog that TickmarkDefinitionOrchestrator shows, and the orchestrator's interface: their
// source is not in the tree. The dialog lists the tickmarks in a grid (new rows are added at the end and saved when
// the user leaves the row), and has buttons for a picture, delete, import, export and close; each asks the presenter.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Galdalin.TrialBalance.UI.MVP.TickmarkDefinition
{
    public interface ITickmarkDefinitionOrchestrator
    {
        bool Changed { get; }
        void RunWithStateMgr(bool bIsExcel = false);
    }

    public class TickmarkDefinitionView : Form, ITickmarkDefinitionView
    {
        private ITickmarkDefinitionPresenter _presenter;
        private readonly DataGridView _grid = new DataGridView { Name = "_grid", Dock = DockStyle.Fill, AutoGenerateColumns = false };
        private readonly FlowLayoutPanel _buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 32, FlowDirection = FlowDirection.RightToLeft };

        public TickmarkDefinitionView()
        {
            Text = "Tickmark Definitions";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(560, 360);
            _grid.Columns.Add(new DataGridViewImageColumn { Name = "Image", DataPropertyName = "Image", HeaderText = "Tickmark", Width = 70 });
            _grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "Name", DataPropertyName = "Name", HeaderText = "Name" });
            _grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "Description", DataPropertyName = "Description", HeaderText = "Description", AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill });
            _grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "Filename", DataPropertyName = "Filename", HeaderText = "Picture", ReadOnly = true });
            _grid.RowValidated += (s, e) => _presenter.SaveTickmark(_grid.Rows[e.RowIndex].DataBoundItem as TickmarkViewModel);
            var close = AddButton("_closeButton", "Close", (s, e) => Close());
            AddButton("_exportButton", "Export...", (s, e) => _presenter.ExportTickmarks());
            AddButton("_importButton", "Import...", (s, e) => _presenter.ImportTickmarks());
            AddButton("_deleteButton", "Delete", DeleteButton_Click);
            AddButton("_pictureButton", "Picture...", PictureButton_Click);
            Controls.Add(_grid);
            Controls.Add(_buttons);
            CancelButton = close;
        }

        private Button AddButton(string name, string text, EventHandler click)
        {
            var button = new Button { Name = name, Text = text, AutoSize = true };
            button.Click += click;
            _buttons.Controls.Add(button);
            return button;
        }

        private void DeleteButton_Click(object sender, EventArgs e)
        {
            var selected = _grid.SelectedRows.Cast<DataGridViewRow>().Select(row => row.DataBoundItem as TickmarkViewModel).ToList();
            if (_presenter.PrepareToDeleteTickmarks(selected))
            {
                _presenter.DeleteTickmarks(selected);
                _presenter.RefreshView();
            }
        }

        /// <summary>Copies a picture into the tickmark store and gives it to the current row.</summary>
        private void PictureButton_Click(object sender, EventArgs e)
        {
            var viewModel = _grid.CurrentRow?.DataBoundItem as TickmarkViewModel;
            if (viewModel == null) return;
            var result = _presenter.AddImageToDbFilesystem();
            if (!result.Item1) return;
            viewModel.Filename = result.Item2;
            viewModel.Image = _presenter.GetTickmarkImage(new ImageList(), result.Item2);
            _presenter.SaveTickmark(viewModel);
        }

        void ITickmarkDefinitionView.ShowDialog() { ShowDialog(); }

        public void ReloadGrid(BindingSource bindingSource)
        {
            _grid.DataSource = bindingSource;
        }

        // The presenter picks the file to import with SelectExportFile and the file to export to with
        // SelectImportFile, so the first opens an existing file and the second names a file to write.
        public string SelectImportFile(string initialDirectory, string fileName, string tickmarkExportFileFilter)
        {
            using (var dialog = new SaveFileDialog { InitialDirectory = initialDirectory, FileName = fileName ?? string.Empty, Filter = tickmarkExportFileFilter })
                return dialog.ShowDialog(this) == DialogResult.OK ? dialog.FileName : string.Empty;
        }

        public string SelectExportFile(string initialDirectory, string tickmarkExportFileFilter, string fileName = "")
        {
            using (var dialog = new OpenFileDialog { InitialDirectory = initialDirectory, FileName = fileName, Filter = tickmarkExportFileFilter })
                return dialog.ShowDialog(this) == DialogResult.OK ? dialog.FileName : string.Empty;
        }

        public Tuple<bool, string> SelectImageFile(string path, string imageFileFilter)
        {
            using (var dialog = new OpenFileDialog { InitialDirectory = path, Filter = imageFileFilter })
                return dialog.ShowDialog(this) == DialogResult.OK ? Tuple.Create(true, dialog.FileName) : Tuple.Create(false, string.Empty);
        }

        public void AttachPresenter(ITickmarkDefinitionPresenter presenter)
        {
            _presenter = presenter;
        }
    }
}
