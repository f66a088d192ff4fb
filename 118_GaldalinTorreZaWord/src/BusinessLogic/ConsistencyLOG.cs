/*
 * A read-only dialog that turns the consistency errors in ConsistencyResolver.ErrorList into a
 * plain-text report. The constructor builds the controls and then sets the thread culture. The
 * Load event calls SetLogText, which writes one block per error: table GUID, table bookmark,
 * column or row kind, row details while unresolved, and status. The Close button just closes the
 * form. Exceptions in the handlers are traced and shown in a message box instead of being passed
 * on.
 */
using System;
using System.Windows.Forms;

using Galdalin.TorreZa.Word.Common;
using Galdalin.TorreZa.DataAccess;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Configuration;
using Galdalin.CommonLibrary.Security;
using Galdalin.CommonLibrary.Tracing;
using System.Text;


namespace Galdalin.TorreZa.Word.BusinessLogic
{
    public partial class ConsistencyLOG : Form
    {

        # region Events Routines

        // initialize form inside constructor
        public ConsistencyLOG()
        {
            // initialize form
            InitializeComponent();

            GaldalinResManager.SetThreadCulture();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }
        }

        private void ConsistencyLOG_Load(object sender, EventArgs e)
        {
            try
            {
                SetLogText();
            }
            catch (Exception ex)
            {
                // The text box is only assigned once the whole report is built, so a failure part
                // way through leaves its text unchanged.
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }
        }

        private void SetLogText()
        {
            ConsistencyErrorList errorsCollection = ConsistencyResolver.ErrorList;

            // With no list or no errors, the method returns and the text box keeps its designer
            // text.
            if (errorsCollection == null || errorsCollection.Count == 0)
                return;

            StringBuilder strLog = new StringBuilder();

            foreach (ConsistencyError error in errorsCollection)
            {
                strLog.Append("     Table GUID : {" + error.DALTable.TableGuid.ToString() + "}" + System.Environment.NewLine);
                // Uses the name of the first bookmark in the Word table's range whose name starts
                // with the PST_TBL_ prefix.
                strLog.Append("     Table Bookmark :" + WordLibrary.GetFirstBookmarkWithPrefix(error.DocumentTable.Range, GaldaLinConstants.PST_TBL_.ToString()).Name + System.Environment.NewLine);

                // The column check and the row check are separate, so one error can add both a
                // column line and a row line.
                if (error.ColumnErrorSpecifier == ConsistencyErrorSpecifier.DocumentColumn)
                    strLog.Append("     " + "Column consistency error in Word Document Table" + System.Environment.NewLine);
                else if (error.ColumnErrorSpecifier == ConsistencyErrorSpecifier.DalColumn)
                    strLog.Append("     " + "Column consistency error in DAL Table" + System.Environment.NewLine);

                if (error.Specifier == ConsistencyErrorSpecifier.DocumentRow)
                {
                    strLog.Append("     " + "Row consistency error in Word Document Table" + System.Environment.NewLine);
                    // The row position is listed only while the error is unresolved; a resolved
                    // error shows just its status.
                    if (error.IsResolved == false)
                        strLog.Append("     " + "Row Index : " + error.DocumentRow.Index + System.Environment.NewLine);
                    strLog.Append("     " + "Status : " + (error.IsResolved == true ? "Resolved" : "Not Resolved"));
                }
                else if (error.Specifier == ConsistencyErrorSpecifier.DalRow)
                {
                    strLog.Append("     " + "Row consistency in DAL Table" + System.Environment.NewLine);
                    if (error.IsResolved == false)
                    {
                        strLog.Append("     " + "Row GUID : " + error.DALRow.GUID + System.Environment.NewLine);
                        // DALRow is cast to WorkpaperBaseObject to read its bookmark name.
                        strLog.Append("     " + "Row Bookmark :" + ((WorkpaperBaseObject)error.DALRow).BookmarkName + System.Environment.NewLine);
                    }
                    strLog.Append("     " + "Status : " + (error.IsResolved == true ? "Resolved" : "Not Resolved"));

                }

                // The Status line has no newline of its own, so these two end it and leave a blank
                // line between error blocks, e.g. "Status : Resolved" followed by an empty line.
                strLog.Append(System.Environment.NewLine);
                strLog.Append(System.Environment.NewLine);

            }

            // set text of Consistency Error Log
            this.txtLogData.Text = strLog.ToString();

            // Moving the caret to the start keeps the report from showing as selected, and focus
            // then goes to the Close button.
            this.txtLogData.Select(0, 0);
            this.txtLogData.ReadOnly = true;

            this.btnClose.Focus();

        }

        #endregion

    }
}
