/*
 * Import form. Its two link labels start a staff or client import through the attached presenter,
 * passing a progress object that writes into the status strip. It also supplies the file choice,
 * cursor and message methods that the presenter calls. AttachToPresenter must run before a link is
 * clicked, since the handlers use the stored presenter.
 */
namespace Galdalin.Engagement.UI.DataMigration.Import
{
    using System;
    using System.Windows.Forms;

    public partial class ImportDataView : Form, IImportDataView
    {
        private IImportDataPresenter _presenter;

        public ImportDataView()
        {
            InitializeComponent();
        }

        public void AttachToPresenter(IImportDataPresenter presenter)
        {
            this._presenter = presenter;
        }

        /// <summary>
        /// Explicit interface member that forwards to Form.ShowDialog, which blocks until the form
        /// closes.
        /// </summary>
        void IImportDataView.ShowDialog()
        {
            this.ShowDialog();
        }

        public string GetCsvFile()
        {
            // Clearing FileName stops an earlier choice from being returned again. Any result but
            // Cancel yields the chosen name.
            this.openFileDialogStaff.FileName = string.Empty;
            return this.openFileDialogStaff.ShowDialog() != DialogResult.Cancel ? this.openFileDialogStaff.FileName : string.Empty;
        }

        public void ShowWaitCursor()
        {
            this.UseWaitCursor = true;
        }

        public void HideWaitCursor()
        {
            this.UseWaitCursor = false;
        }

        public void ShowMessage(string message, string caption, MessageBoxIcon icon, MessageBoxButtons buttons)
        {
            MessageBox.Show(message, caption, buttons, icon);
        }

        private void linkLabelImportStaff_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The Progress is created here on the UI thread, so reports from the background import
            // are posted back to it before the label text is set.
            var progress = new Progress<string>(s => this.Invoke(new Action(() => this.toolStripStatusLabel1.Text = s)));
            this._presenter.ImportStaff(progress);
        }

        private void OnCloseClick(object sender, EventArgs e)
        {
            this.Close();
        }

        private void LinkLabelImportClients_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var progress = new Progress<string>(s => this.Invoke(new Action(() => this.toolStripStatusLabel1.Text = s)));
            this._presenter.ImportClients(progress);
        }
    }
}
