/*
 * Modal form that edits tick mark definitions in a grid bound to the controller's data list.
 * Loading fills the grid from the list's data set and a fixed column list, then hooks the
 * cell-edit and button-column handlers. Cell edits turn duplicate or blank names and blank
 * descriptions back into placeholder values, and the button column picks a bitmap, copies it into
 * the image directory and stores its bytes and file name in the row. Export zips the image files
 * of the rows plus Tickmark.mdb into an .azg archive, and import unpacks one over the image
 * directory and reloads. Closing validates, saves and releases the data set, or cancels the close.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

using DevExpress.XtraGrid.Views.Base;

using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.DataGridControl;
using Galdalin.TickMarkModel.Helper.Messages;


namespace Galdalin.TickMarkModel
{
    /// <summary>
    /// UI class for the tick mark definition.
    /// </summary>
    public partial class TickmarkDefinationUI : Form
    {
        #region Member variable declaration.

        /// <summary>
        /// Raised when help is requested.
        /// </summary>
        public event EventDisplayHelp OnDisplayHelp;
        /// <summary>
        /// Set once by the constructor; every handler reaches the data through its Data property,
        /// which creates an empty list if none exists.
        /// </summary>
        private TickMarkController m_TickMarkController;
        #endregion

        /// <summary>
        ///  Constructor.
        /// </summary>
        /// <param name="tickMarkController">Controller object for tickmark.</param>
        public TickmarkDefinationUI(TickMarkController tickMarkController)
        {
            FunctionTimer functionTracer = new FunctionTimer(3u);

            try
            {
                // Stored before InitializeComponent so the controller is in place before any
                // control exists; a null controller makes later handlers throw, which is caught
                // and logged.
                m_TickMarkController = tickMarkController;
                InitializeComponent();
                GaldalinResManager.SetThreadCulture();
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
            finally
            {
                if (functionTracer != null)
                {
                    functionTracer.Dispose();
                }
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            FunctionTimer functionTracer = new FunctionTimer(3u);

            try
            {
                // Rows are added on the data list, not the grid; the grid was bound in LoadGrid to
                // the data set from this same list.
                m_TickMarkController.Data.AddRows();
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
            finally
            {
                if (functionTracer != null)
                {
                    functionTracer.Dispose();
                }
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            FunctionTimer functionTracer = new FunctionTimer(3u);

            try
            {
                // The selected row is deleted only when the user answers Yes; any other answer
                // leaves the grid unchanged.
                if (AppMessageBox.ShowYesNo(Galdalin_TickMarkModel_MessageResources.MSG_DefenitionUI_DeleteConfirmation,
                    Galdalin_TickMarkModel_MessageResources.TITLE_KTStandAlone, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Removes whatever row the grid has selected, so nothing is deleted through
                    // the data list directly.
                    gridUserControl1.DeleteSelectedRow();
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
            finally
            {
                if (functionTracer != null)
                {
                    functionTracer.Dispose();
                }
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            FunctionTimer functionTracer = new FunctionTimer(3u);

            try
            {
                // Close raises FormClosing, which can cancel it when validation fails, so the form
                // may stay open.
                this.Close();
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
            finally
            {
                if (functionTracer != null)
                {
                    functionTracer.Dispose();
                }
            }
        }

        private void TickmarkDefinationUI_Load(object sender, EventArgs e)
        {
            // Runs when the form is first shown; an import calls LoadGrid again later.
            this.LoadGrid();
        }

        private void LoadGrid()
        {
            FunctionTimer functionTracer = new FunctionTimer(3u);

            try
            {
                // The data set and column list must both be set before PopulateGrid builds the
                // grid from them.
                gridUserControl1.GridDataSet = m_TickMarkController.Data.GetDataSet();
                gridUserControl1.GridControlColumnList = this.GetTickMarkGridColumnList();
                gridUserControl1.PopulateGrid();
                // These handlers are removed before being added on every LoadGrid call, so after
                // an import reloads the grid each event still runs its handler once.
                gridUserControl1.OnGridButtonClicked -= this.GridButtonClickedEvent;
                gridUserControl1.OnGridButtonClicked += this.GridButtonClickedEvent;
                // Same remove-then-add pattern as the button handler, so a reload does not make
                // each cell edit run the check twice.
                gridUserControl1.gridView1.CellValueChanged -= new CellValueChangedEventHandler(gridView1_CellValueChanged);
                gridUserControl1.gridView1.CellValueChanged += new CellValueChangedEventHandler(gridView1_CellValueChanged);
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
            finally
            {
                if (functionTracer != null)
                {
                    functionTracer.Dispose();
                }
            }
        }

        private void gridView1_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            try
            {
                bool dupCheck = false;
                // The duplicate check runs only for the Name column and only for values other than
                // the placeholder, so several new rows can all keep "<Name>" without an error.
                if ((e.Column.FieldName == "Name") && ((e.Value).ToString() != TickMarkStatic.DEFAULTNAME))
                {
                    dupCheck = m_TickMarkController.Data.CheckForDuplicate(e.Column.FieldName, (e.Value).ToString());
                }

                if (dupCheck)
                {
                    AppMessageBox.ShowError(Galdalin_TickMarkModel_MessageResources.MSG_DefenitionUI_UniqueName, Galdalin_TickMarkModel_MessageResources.TITLE_KTStandAlone);
                    // A duplicate name is replaced by the placeholder and the row is selected so
                    // the user sees which entry was reset.
                    gridUserControl1.gridView1.SetRowCellValue(e.RowHandle, e.Column, TickMarkStatic.DEFAULTNAME);
                    gridUserControl1.gridView1.SelectRow(e.RowHandle);
                }

                // A name that is empty or only whitespace is reset to the placeholder with an
                // error; for example "  " becomes "<Name>".
                if (e.Column.FieldName == "Name")
                {
                    if (e.Value == null || (e.Value).ToString().Trim() == string.Empty)
                    {
                        AppMessageBox.ShowError(string.Format(Galdalin_TickMarkModel_MessageResources.MSG_DefenitionUI_Null, e.Column.FieldName), Galdalin_TickMarkModel_MessageResources.TITLE_KTStandAlone);
                        gridUserControl1.gridView1.SetRowCellValue(e.RowHandle, e.Column, TickMarkStatic.DEFAULTNAME);
                        return;
                    }
                }
                if (e.Column.FieldName == "Description")
                {
                    if (e.Value == null || (e.Value).ToString().Trim() == string.Empty)
                    {
                        AppMessageBox.ShowError(string.Format(Galdalin_TickMarkModel_MessageResources.MSG_DefenitionUI_Null, e.Column.FieldName), Galdalin_TickMarkModel_MessageResources.TITLE_KTStandAlone);
                        // A blank description is reset to "<Description>" with an error, in the
                        // same way as a blank name.
                        gridUserControl1.gridView1.SetRowCellValue(e.RowHandle, e.Column, TickMarkStatic.DEFAULTDESC);
                    }
                }
            }
            catch (Exception exp)
            {
                // Failures here are only logged; the user sees no message.
                GaldalinTrace.WriteException(exp);
            }
        }

        /// <summary>
        /// Called with the row whose button was clicked in the FileName button column.
        /// </summary>
        private void GridButtonClickedEvent(System.Data.DataRow selectedRow)
        {
            FunctionTimer functionTracer = new FunctionTimer(3u);

            try
            {
                string fileName = string.Empty;
                OpenFileDialog openFileDialog = new OpenFileDialog();
                // Only .bmp files are offered, and the dialog starts in the tick mark image
                // directory.
                openFileDialog.Filter = "Pictures (*.bmp) | *.bmp";
                openFileDialog.InitialDirectory = m_TickMarkController.Data.TickMarkImageDirectory;
                openFileDialog.Multiselect = false;
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    fileName = openFileDialog.FileName;
                    FileInfo currentFileInfo = new FileInfo(fileName);
                    // The directories are compared as plain strings; a file picked from another
                    // folder, such as C:\pics\a.bmp, is copied into the image directory as a.bmp,
                    // overwriting any file of that name there.
                    if (currentFileInfo.DirectoryName != m_TickMarkController.Data.TickMarkImageDirectory)
                        File.Copy(fileName, System.IO.Path.Combine(m_TickMarkController.Data.TickMarkImageDirectory, currentFileInfo.Name), true);

                    // The bytes are read from the picked file's own path, not from the copy;
                    // GetByteFromImage stores them as BMP data.
                    selectedRow["Image"] = TickMarkStatic.GetByteFromImage(currentFileInfo.FullName);
                    // Only the bare file name is kept, so export and later loads depend on the
                    // file sitting in the image directory.
                    selectedRow["FileName"] = currentFileInfo.Name;
                }
            }
            catch (System.Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
            finally
            {
                if (functionTracer != null)
                {
                    functionTracer.Dispose();
                }
            }
        }

        /// <summary>
        /// This function returns the grid column list for the tick mark defination.
        /// </summary>
        /// <returns></returns>
        public GridColumnList GetTickMarkGridColumnList()
        {
            FunctionTimer functionTracer = new FunctionTimer(3u);
            try
            {
                GridColumnList dtRowList = new GridColumnList();
                // These field names must match the ones the handlers use: "Name" and "Description"
                // in the cell check, and "Image" and "FileName" in the button handler.
                dtRowList.Add(new GridColumnParameters("Image", GridColumnType.Image, true, 0, "", 20));
                dtRowList.Add(new GridColumnParameters("UID", GridColumnType.Text, false, 4, ""));
                dtRowList.Add(new GridColumnParameters("Name", GridColumnType.Text, true, 1, "Name"));
                dtRowList.Add(new GridColumnParameters("Description", GridColumnType.Text, true, 2, "Description"));
                dtRowList.Add(new GridColumnParameters("FileName", GridColumnType.Button, true, 3, "File Name"));
                return dtRowList;
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
                // On failure null is returned, and LoadGrid then passes a null column list to the
                // grid.
                return null;
            }
            finally
            {
                if (functionTracer != null)
                {
                    functionTracer.Dispose();
                }
            }
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            FunctionTimer functionTracer = new FunctionTimer(3u);

            try
            {
                saveFileDialog1.AddExtension = true;
                saveFileDialog1.CheckPathExists = true;
                saveFileDialog1.DefaultExt = ".azg";

                // Proposes tickmark.azg in the image directory; the user is asked before
                // overwriting an existing file and before creating a new one.
                saveFileDialog1.FileName = System.IO.Path.Combine(m_TickMarkController.Data.TickMarkImageDirectory, "tickmark.azg");
                saveFileDialog1.Filter = "tickmark(*.azg)|*.azg";
                saveFileDialog1.OverwritePrompt = true;
                saveFileDialog1.ValidateNames = true;
                saveFileDialog1.CreatePrompt = true;

                // Cancel leaves before any archive work starts.
                if (saveFileDialog1.ShowDialog() == DialogResult.Cancel) { return; }

                StringBuilder dirInfo = new StringBuilder();
                ZipUnZipWrapper zip = new ZipUnZipWrapper();

                char quote = '\"';
                // Each row's image path is wrapped in quotes and separated by a space so paths
                // containing spaces stay whole; rows a.bmp and b.bmp in directory D give "D\a.bmp"
                // "D\b.bmp" followed by "D\Tickmark.mdb".
                foreach (DataRow row in gridUserControl1.GridDataSet.Tables["TickMark"].Rows)
                {
                    dirInfo.Append(quote);
                    dirInfo.Append(System.IO.Path.Combine(m_TickMarkController.Data.TickMarkImageDirectory, row["FileName"].ToString()));
                    dirInfo.Append(quote);
                    dirInfo.Append(" ");
                }
                // The database file always goes last, so an archive with no rows still holds
                // Tickmark.mdb.
                dirInfo.Append(quote + System.IO.Path.Combine(m_TickMarkController.Data.TickMarkImageDirectory, "Tickmark.mdb") + quote);
                // The archive is written to the chosen path from the quoted, space-separated list.
                ZipUnZipWrapper.Zip(saveFileDialog1.FileName, dirInfo.ToString());
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
            finally
            {
                if (functionTracer != null)
                {
                    functionTracer.Dispose();
                }
            }
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            FunctionTimer functionTracer = new FunctionTimer(3u);

            try
            {
                openFileDialog1.CheckFileExists = true;
                openFileDialog1.CheckPathExists = true;
                openFileDialog1.AddExtension = true;
                openFileDialog1.Multiselect = false;
                openFileDialog1.ValidateNames = true;
                openFileDialog1.Filter = "tickmark(*.azg)|*.azg";
                openFileDialog1.DefaultExt = ".azg";
                openFileDialog1.FileName = System.IO.Path.Combine(m_TickMarkController.Data.TickMarkImageDirectory, "*.azg");
                // Cancel returns before the data set or connection is touched, so the current data
                // stays loaded.
                if (openFileDialog1.ShowDialog() == DialogResult.Cancel) { return; }

                // The data set is released and the connection closed before unpacking, so the
                // database file the archive may replace is not held open.
                m_TickMarkController.Data.DisposeDataSet();
                m_TickMarkController.Data.DatabaseConnection.Close();

                ZipUnZipWrapper.UnZip(openFileDialog1.FileName, m_TickMarkController.Data.TickMarkImageDirectory);

                // The connection is reopened before LoadGrid so the reload fetches a fresh data
                // set from the unpacked files.
                m_TickMarkController.Data.DatabaseConnection.Open();
                this.LoadGrid();
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
            finally
            {
                if (functionTracer != null)
                {
                    functionTracer.Dispose();
                }
            }
        }

        private void TickmarkDefinationUI_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                FunctionTimer functionTracer = new FunctionTimer(3u);

                try
                {
                    //check for validity of entry
                    TickError error = m_TickMarkController.Data.ValidateEntry();
                    // An invalid file name or an unchanged default entry cancels the close with a
                    // message, leaving the form open and nothing saved.
                    if (error == TickError.INVALIDFILENAME)
                    {
                        AppMessageBox.ShowError(Galdalin_TickMarkModel_MessageResources.MSG_DefenitionUI_InValidFileName, Galdalin_TickMarkModel_MessageResources.TITLE_KTStandAlone);
                        e.Cancel = true;
                        return;
                    }
                    else if (error == TickError.DEFAULTENTRYCHANGE)
                    {
                        AppMessageBox.ShowError(Galdalin_TickMarkModel_MessageResources.MSG_DefenitionUI_ValidEntry, Galdalin_TickMarkModel_MessageResources.TITLE_KTStandAlone);
                        e.Cancel = true;
                        return;
                    }
                    // Only a valid list reaches this point: invalid rows are dropped before the
                    // save, and the data set is released afterwards.
                    e.Cancel = false;
                    m_TickMarkController.Data.DiscardInvalidRow();
                    m_TickMarkController.Data.UpdateDataSet(true);

                    m_TickMarkController.Data.DisposeDataSet();
                }
                catch (Exception exp)
                {
                    GaldalinTrace.WriteException(exp);
                    AppMessageBox.ShowError(exp.Message, Galdalin_TickMarkModel_MessageResources.TITLE_KTStandAlone);
                    // A failed save shows its message and keeps the form open, so the user's edits
                    // are not lost when the form closes.
                    e.Cancel = true;
                }
                finally
                {
                    if (functionTracer != null)
                    {
                        functionTracer.Dispose();
                    }
                }
            }
            catch (Exception exp)
            {
                // Catches only failures outside the inner block, such as creating the timer;
                // Cancel is not set then, so the form still closes.
                GaldalinTrace.WriteException(exp);
            }
        }

        /// <summary>
        /// Displays the help.
        /// </summary>
        /// <param name="sender">Sender of the invocation.</param>
        /// <param name="e">Click argument.</param>
        private void btnHelp_Click(object sender, EventArgs e)
        {
            FunctionTimer functionTracer = new FunctionTimer(3u);

            try
            {
                // With no subscriber the click does nothing; ShowUI subscribes the controller's
                // handler.
                if (this.OnDisplayHelp != null)
                {
                    this.OnDisplayHelp();
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
            finally
            {
                if (functionTracer != null)
                {
                    functionTracer.Dispose();
                }
            }
        }
    }
}
