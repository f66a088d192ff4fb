/*
 * Drives the diagnostics pane for a workpaper. RegisterDiagnostic builds the grid through
 * PaneFactory, loads it, and registers it with the Word add-in through the base class. Later show,
 * hide and toggle calls reach the add-in by the same pane title. The locate, delete, refresh and
 * naming calls go straight to the grid, and double-clicks on the grid are passed to the Word
 * facade.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Office.Core;

using Galdalin.KnowledgeCoach.Interface;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.ContentLibrary;
using Galdalin.KnowledgeCoach.Services;
using Galdalin.CommonControls;


namespace Galdalin.KnowledgeCoach.Word {
    public class DiagnosticPaneController : BasePaneController {
        /// <summary>
        /// The key the add-in knows this pane by; registration and every show, hide and toggle call
        /// use this same string.
        /// </summary>
        private const string PANETITLEID = @"Document Actions";
        private IDiagnosticPaneHelper m_DiagnosticGrid;

        public void RegisterDiagnostic(IInfoToDiagnosticPane infoToPane, IDocumentCommands documentCommands) {
            //Set the Diagnostics Grid Infotopane Parameters before the Registration Routine
            m_DiagnosticGrid = PaneFactory.GetDiagnosticsPaneObject(infoToPane.TitleID);
            // The grid receives the active window caption of the workpaper document, so Word must
            // be set before this call.
            m_DiagnosticGrid.SetParameter(infoToPane.BinderID, infoToPane.TitleID, infoToPane.WorkpaperInstanceID, infoToPane.WorkpaperPath, Word.WorkPaperDocument.InnerObject.ActiveWindow.Caption);
            m_DiagnosticGrid.RefreshDiagnostics();
            if (RegisterAddin(infoToPane, documentCommands, m_DiagnosticGrid, PANETITLEID))
                {
                // RegisterAddin set PaneHelper to m_DiagnosticGrid, so the cast holds. Docking and
                // the double-click handler are added only after a successful registration, while
                // m_DiagnosticGrid stays set either way.
                PaneHelper.UI.Dock = DockStyle.Fill;
                ((IDiagnosticPaneHelper)PaneHelper).OnDiagnosticGridMouseDoubleClick += DiagnosticGrid_MouseDblClick;
            }
        }

        private void DiagnosticGrid_MouseDblClick(DiagnosticEventArgs args) {
            using (new FunctionTimer()) {

                try {
                    // Exceptions are traced and not rethrown, so a failure never travels back into
                    // the grid's event.
                    Word.DiagnosticMouseDoubleClick(args);
                } catch (Exception ex) {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }
        public void ShowHideDiagnosticPane(bool bShowPane) {
            try {
                // If registration never set m_AddinCommands, the resulting exception is traced and
                // swallowed, as in the two methods below.
                m_AddinCommands.ShowHideActionPane(PANETITLEID, bShowPane);
            } catch (Exception ex) {
                GaldalinTrace.WriteException(ex);
            }
        }

        public void ToggleDiagnosticGridPane(bool bStartBottom) {
            try {
                m_AddinCommands.ToggleActionPaneVisible(PANETITLEID, bStartBottom);
            } catch (Exception ex) {
                GaldalinTrace.WriteException(ex);
            }
        }

        public void ShowActonPane(bool bStartBottom) {
            try {
                m_AddinCommands.ShowActionPane(PANETITLEID, bStartBottom);
            }
            catch (Exception ex) {
                GaldalinTrace.WriteException(ex);
            }
        }

        public void LocateDiagnostic(string elementID, string rowID, string cellID) {
            // This and the grid calls below do nothing before RegisterDiagnostic has created
            // m_DiagnosticGrid.
            if (m_DiagnosticGrid != null)
                m_DiagnosticGrid.LocateDiagnostic(elementID, rowID, cellID);
        }

        public bool HasAnySelectedDiagnostics() {
            return m_DiagnosticGrid != null && m_DiagnosticGrid.HasAnySelectedDiagnostics;
        }

        public void DeleteDiagnosticSelected() {
            if (m_DiagnosticGrid != null) {
                m_DiagnosticGrid.DeleteDiagnosticSelected();
            }
        }

        public void RefreshDiagnostics() {
            if (m_DiagnosticGrid != null) {
                m_DiagnosticGrid.RefreshDiagnostics();
            }
        }

        public void SetWorkPaperName(string wpName) {
            if (m_DiagnosticGrid != null) {
                m_DiagnosticGrid.WorkPaperName = wpName;
            }
        }

        public Rectangle RectangleToScreen(Rectangle rect) {
            // Converts from grid client coordinates to screen coordinates; if the grid is not a
            // UserControl, an empty rectangle at the origin is returned.
            if (m_DiagnosticGrid != null && m_DiagnosticGrid is System.Windows.Forms.UserControl) {
                return (m_DiagnosticGrid as System.Windows.Forms.UserControl).RectangleToScreen(rect);
            }
            return new Rectangle(0, 0, 0, 0);
        }

        public void InsertMissingWP(string missingWPDefID) {
            if (m_DiagnosticGrid != null) {
                m_DiagnosticGrid.InsertMissingWP(missingWPDefID);
            }
        }
    }
}
