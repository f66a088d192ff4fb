/*
 * Manages tick marks for stand-alone use: it holds a command bar, listens for tick mark data being
 * added or cleared, and inserts a tick mark image at the Word selection. Toolbar clicks and ribbon
 * labels both resolve to a TickMarkData entry in the inherited Data collection and then go through
 * InsertTickMark, which checks the image file and the selection before adding the picture. The
 * connection to the stand-alone tick mark database is opened on first read and kept for later
 * reads. The constructor and each method catch their exceptions, tracing or showing them, instead
 * of letting them reach Word.
 */
namespace Galdalin.TorreZa.Word.BusinessLogic
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Reflection;
    using System.Windows.Forms;
    using Galdalin.CommonLibrary;
    using Galdalin.CommonLibrary.Tracing;
    using Galdalin.TorreZa.Common;
    using Galdalin.TorreZa.Word.Common;
    using Galdalin.TorreZa.Word.Helper.Messages;
    using Galdalin.TorreZa.Word.Helper.Resources;
    using Galdalin.TickMarkModel;
    using Microsoft.Office.Core;

    /// <summary>
    /// Class derived from the TickMarkHandler class, implements stand alone behaviours.
    /// </summary>
    public partial class StandAloneTickMarkHandler : TickMarkController
    {
        #region Member Attributes

        private CommandBar m_TickMarkToolBar;
        private IDbConnection m_dbConnection;
        /// <summary>
        /// Kept in step with the toolbar's controls; ClearTickMarks removes from both together by
        /// position.
        /// </summary>
        private List<CommandBarButton> m_TickMarkButtonList;
        private CommandBarButton m_Button;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets Tickmark
        /// </summary>
        public CommandBar TickMark
        {
            get { return m_TickMarkToolBar; }
            set { m_TickMarkToolBar = value; }
        }
      
        #endregion

        /// <summary>
        /// Initializes a new instance of the StandAloneTickMarkHandler class.
        /// </summary>
        /// <param name="tickMarkToolBar">the toolbar to which tickmark is associated</param>
        public StandAloneTickMarkHandler(CommandBar tickMarkToolBar)
        {
            using (FunctionTimer tracer = new FunctionTimer((uint)TraceLevels.Level3))
            {
                try
                {
                    m_TickMarkToolBar = tickMarkToolBar;
                    m_TickMarkButtonList = new List<CommandBarButton>();

                    // Registers for tick mark data events as soon as the handler exists, so adds
                    // and clears in Data reach this handler.
                    Data.OnAddTickMark += new EventAddTickMark(AddTickMark);
                    Data.OnClearAllTickMark += new EventClearAllTickMarkData(ClearTickMarks);

                    if (m_TickMarkToolBar != null)
                    {
                        // The toolbar's visibility is restored from the current user's registry
                        // setting; a null toolbar is allowed and simply skipped.
                        m_TickMarkToolBar.Visible = KtRegistryCurrentUser.StandAloneWordTickmarkToolbarState;
                    }
                }

                catch (Exception ex)
                {
                    // Failures are only traced, so construction always completes, possibly without
                    // the event handlers attached.
                    GaldalinTrace.WriteException(ex);
                }
            }
        }



        /// <summary>
        /// Get the data base Connection
        /// </summary>
        public IDbConnection TickMarkDBConnection
        {
            get
            {
                using (FunctionTimer tracer = new FunctionTimer((uint)TraceLevels.Level3))
                {
                    try
                    {
                        string strAccessFile = null;

                        // Opened once and reused; later reads return the same connection without
                        // touching the file.
                        if (m_dbConnection == null)
                        {
                            // The database file is looked up in the stand-alone tick mark folder
                            // from the current user's registry.
                            strAccessFile = System.IO.Path.Combine( KtRegistryCurrentUser.TickmarkLocationStandAlone, "TickMark.mdb");
                            if (System.IO.File.Exists(strAccessFile))
                            {
                                m_dbConnection = new System.Data.OleDb.OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + strAccessFile);                           
                                m_dbConnection.Open();
                            }
                            else
                            {
                                // A missing file shows a message and leaves the connection null,
                                // so the next read checks again.
                                WordMessageBox.Show(Galdalin_TorreZa_Word_MessageResources.Msg_StandAlone_FileNotFound,
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Hand);
                            }
                        }
                    }

                    catch (Exception ex)
                    {
                        // Any error is shown to the user rather than traced.
                        MessageBox.Show(ex.Message);

                        // A connection that failed to open is not kept, so the next read tries again.
                        if (m_dbConnection != null)
                        {
                            m_dbConnection.Dispose();
                            m_dbConnection = null;
                        }
                    }

                    // Callers must handle null, which is returned when the file is missing or
                    // opening failed.
                    return m_dbConnection;
                }
            }
        }

        #region Methods

        /// <summary>
        /// tick mark control click event
        /// </summary>
        /// <param name="Ctrl">CommandBarButton control</param>
        /// <param name="CancelDefault">True to cancel the system tool bar font style</param>
        private void tickMarkControl_Click(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            using (FunctionTimer tracer = new FunctionTimer((uint)TraceLevels.Level3))
            {
                try
                {
                    // Command bar button indexes start at 1 and Data at 0, so button 3 maps to
                    // Data[2]; this assumes buttons were added in Data order.
                    TickMarkData tickMarkData = (TickMarkData)Data[Ctrl.Index - 1];
                    InsertTickMark(tickMarkData);
                }

                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        // Inserts a tickmarks.
        private void InsertTickMark(TickMarkData tickMarkData)
        {
            using (FunctionTimer tracer = new FunctionTimer((uint)TraceLevels.Level3))
            {
                try
                {

                    // The image must exist on disk; otherwise an error naming the file is shown
                    // and nothing is inserted.
                    if (!System.IO.File.Exists(tickMarkData.ImageFileName))
                    {
                        WordMessageBox.ShowError(string.Format(global::Galdalin.TorreZa.Word.Helper.Messages.Galdalin_TorreZa_Word_MessageResources.Msg_WPTick_NotFound,tickMarkData.ImageFileName));
                        return;
                    }

                    // The selection must be a valid target for the insert-tickmark operation, else
                    // the method returns quietly.
                    if (!Globals.ThisDocument.IsSelectionValidTarget((int)TBOperation.InsertTickmark, true)) return;

                    SelectionSnapshot selSnap = new SelectionSnapshot();

                    // Adding same picture timice to over come the effect "picture direcly on cell border" issue 
                    // on 1st time picture selection.

                    object oMissing = System.Reflection.Missing.Value;
                    object fileName = tickMarkData.ImageFileName;
                    object oTrue = true;
                    object oFalse = false;

                    // The picture is added as embedded rather than linked: LinkToFile is false and
                    // SaveWithDocument is true.
                    selSnap.Selection.InlineShapes.AddPicture((string)fileName, ref oFalse,ref oTrue, ref oMissing);
                    // The first picture is removed with a backspace, leaving only the second
                    // insert in the document.
                    selSnap.Selection.TypeBackspace();
                    Microsoft.Office.Interop.Word.InlineShape shape = selSnap.Selection.InlineShapes.AddPicture((string)fileName, ref oFalse, ref oTrue, ref oMissing);
                    // Gray pixels of the image are made transparent and the shape fill is hidden,
                    // so only the mark itself shows.
                    shape.PictureFormat.TransparentBackground = MsoTriState.msoTrue;
                    shape.PictureFormat.TransparencyColor = 12632256;//gray
                    shape.Fill.Visible = Microsoft.Office.Core.MsoTriState.msoFalse;
                }

                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        // Clears all the tickmarks from the toolbar
        /// <summary>
        /// Clears all the Tick Marks
        /// </summary>
        public void ClearTickMarks()
        {
            using (FunctionTimer tracer = new FunctionTimer((uint)TraceLevels.Level3))
            {
                try
                {
                    object oFalse = false;
                    object oZero = 0;

                    // Works from the last control down to the first, so deleting one never shifts
                    // the 1-based index of those still to delete.
                    for (int i = m_TickMarkToolBar.Controls.Count; i >= 1; i--)
                    {
                        oZero = i;
                        m_TickMarkToolBar.Controls[oZero].Delete(oFalse);
                        // The list is 0-based, so control i pairs with list entry i - 1.
                        m_TickMarkButtonList.RemoveAt(i - 1);
                    }
                }

                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Insert Tick Mark in Ribbon from the Toolbar.
        /// </summary>
        /// <param name="index">The Index of Item in Ribbon</param>
        /// <param name="label">The Label of Item in Ribbon</param>
        public void InsertTickMarkRibbon(int index, string label)
        {
            using (FunctionTimer tracer = new FunctionTimer((uint)TraceLevels.Level3))
            {
                try
                {
                    foreach (TickMarkData tickMarkdata in Data)
                    {
                        // Matching trims both names and ignores case; only the first match is
                        // inserted, and no match does nothing.
                        if (tickMarkdata.Name.Trim().ToUpper() == label.Trim().ToUpper())
                        {
                            InsertTickMark(tickMarkdata);
                            break;
                        }
                    }
                }

                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Shows the help
        /// </summary>
        protected override void DisplayHelp()
        {
            using (FunctionTimer tracer = new FunctionTimer((uint)TraceLevels.Level5))
            {
                try
                {
                    // The help file is expected in the application folder under the stand-alone
                    // help file name.
                    string helpFileName= System.IO.Path.Combine(Globals.ThisDocument.ApplicationPath, Resources.StandaloneHelpFileName);
                    HelpFileManager helpFileManadger = new HelpFileManager(helpFileName);

                    // Opens the compiled help at the stand-alone table of contents topic.
                    helpFileManadger.ShowHTMLHelp(Convert.ToInt32(HelpFileManager.KT_HH_HelpTopic.TOC_StandAlone_KT_for_Word), 0);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        #endregion
    }
}
