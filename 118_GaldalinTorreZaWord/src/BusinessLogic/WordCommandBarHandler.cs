/*
 * Wires Word menu, toolbar and shortcut-menu buttons to static click handlers, and carries out
 * each command against the active document. Most public commands first check that this document is
 * the active one and refuse to run while a merge customization is present
 * (ValidateCommonOperations). Editing commands also refuse while the workpaper is in the trash or
 * in conflict. Each then hands off to a business-logic class, timed by a FunctionTimer and usually
 * wrapped in a KTCriticalAction scope. Exceptions are traced, and most commands also show the
 * message to the user. Button references live in static fields and a static list, so all state
 * here is shared by the whole class rather than by instances.
 */
using System;
using System.Collections.Generic;

using WordTools = Microsoft.Office.Tools.Word;
using Office = Microsoft.Office.Core;
using Microsoft.Office.Core;

using Galdalin.CommonLibrary.Interfaces;
using System.IO;

using System.Diagnostics;
using System.Windows.Forms;



using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary;
using Galdalin.TorreZa.Common;
using Galdalin.TorreZa.Word.Common;
using Galdalin.TorreZa.Word.ContentHandlers;
using Galdalin.TorreZa.Word.InformationHandlers;
using Galdalin.TorreZa.CCW;
using Galdalin.TorreZa.Word.Helper.FloatyConstants;
using Galdalin.TorreZa.Word.Helper.Messages;

using Galdalin.TorreZa.Word.Properties;
using Galdalin.TorreZa.Word.Helper.Resources;

namespace Galdalin.TorreZa.Word.BusinessLogic
{
	using Word = Microsoft.Office.Interop.Word;
    partial class WordCommandBarHandler
    {
        #region -- Class-Level Declarations --

        /// <summary>
        /// Static references to the main menu buttons. Being static, they stay reachable for the
        /// life of the application domain and are shared by every caller of this partial class.
        /// </summary>
        private static Office.CommandBarButton m_PrintPreviewToolbarButton = null;
        private static Office.CommandBarButton m_SignoffMenu = null;
        private static Office.CommandBarButton m_MarkAsNAMenu = null;
        private static Office.CommandBarButton m_DeleteSignOffMenu = null;
        private static Office.CommandBarButton m_ConfigureSignOffMenu = null;
        private static Office.CommandBarButton m_ResetAnswerMenu = null;
        private static Office.CommandBarButton m_ViewTipsMenu = null;
        private static Office.CommandBarButton m_WorkpaperPropertiesMenu = null;
        private static Office.CommandBarButton m_InsertRowAboveMenu = null;
        private static Office.CommandBarButton m_InsertRowBelowMenu = null;
        private static Office.CommandBarButton m_DeleteRowsMenu = null;
        private static Office.CommandBarButton m_TrackChangesMenu = null;
        private static Office.CommandBarButton m_ShowAllReviewersMenu = null;
        private static Office.CommandBarButton m_AcceptAllChangesMenu = null;
        private static Office.CommandBarButton m_ShowCustomizationPane = null;

        /// <summary>
        /// Menu buttons for the client-information and tick-mark commands, each held in its own
        /// static field.
        /// </summary>
        private static Office.CommandBarButton m_ClientName = null;
        private static Office.CommandBarButton m_ClientBeginDate = null;
        private static Office.CommandBarButton m_ClientEndDate = null;
        private static Office.CommandBarButton m_TickmarkDefination = null;
        private static Office.CommandBarButton m_ClientInfo = null;
        private static Office.CommandBarButton m_Tickmark = null;
        private static Office.CommandBarButton m_RefreshClientInfo = null;

        /// <summary>
        /// Cached tick-mark toolbar. It is null until the TorreZaTickMarkToolBar getter first
        /// creates it, and is reused after that.
        /// </summary>
        private static CommandBar m_TorreZaTickMarkToolBar = null;

        /// <summary>
        /// Help menu buttons, held statically like the other button fields.
        /// </summary>
        private static CommandBarButton m_HelpKTGuidanceMenu = null;
        private static CommandBarButton m_HelpAboutKTMenu = null;
        private static CommandBarButton m_HelpARMMenu = null;

        /// <summary>
        /// Toolbar counterparts of the sign-off, answer, tips and row commands. A menu item and its
        /// toolbar button are distinct controls, so each has its own reference.
        /// </summary>
        private static CommandBarButton m_SignoffToolBarButton = null;
        private static CommandBarButton m_MarkAsNAToolBarButton = null;
        private static CommandBarButton m_DeleteSignoffToolBarButton = null;
        private static CommandBarButton m_ConfigureSignoffToolBarButton = null;
        private static CommandBarButton m_ResetAnswerToolBarButton = null;
        private static CommandBarButton m_ViewTipsToolBarButton = null;
        private static CommandBarButton m_InsertRowAboveToolBarButton = null;
        private static CommandBarButton m_InsertRowBelowToolBarButton = null;
        private static CommandBarButton m_DeleteRowsToolBarButton = null;

        /// <summary>
        /// Toolbar buttons for the client-information, tick-mark and refresh commands.
        /// </summary>
        private static CommandBarButton m_ClientNameToolBarButton = null;
        private static CommandBarButton m_ClientBeginDateToolBarButton = null;
        private static CommandBarButton m_ClientEndDateToolBarButton = null;
        private static CommandBarButton m_TickmarkToolBarButton = null;
        private static CommandBarButton m_RefreshClientToolBarButton = null;

        /// <summary>
        /// Every button wired by the list-based AddClickEventHandler overload. Holding a reference
        /// keeps each interop wrapper alive, and with it the Click subscription made on that
        /// wrapper.
        /// </summary>
        private static List<CommandBarButton> m_PopupMenuButtons = new List<CommandBarButton>();

        #endregion

        #region -- Properties --

        /// <summary>
        /// Lazily creates the tick-mark command bar, storing it against the active document, and
        /// returns the cached bar on every later read.
        /// </summary>
        public static CommandBar TorreZaTickMarkToolBar
        {
            get
            {
                // The bar is created only once. Later reads return the same bar even if another
                // document has become active since.
                if (m_TorreZaTickMarkToolBar == null)
                {
                    // Remembers the current customization context so it can be restored after the
                    // bar has been added.
                    object currentContext = Globals.ThisDocument.ThisApplication.CustomizationContext;
                    // Word stores new command bars in the current customization context. Pointing
                    // the context at the active document makes the new bar belong to that document
                    // rather than to a template.
                    if (Globals.ThisDocument.ThisApplication.CustomizationContext !=
                        Globals.ThisDocument.ThisApplication.ActiveDocument)
                    {
                        Globals.ThisDocument.ThisApplication.CustomizationContext =
                            Globals.ThisDocument.ThisApplication.ActiveDocument;
                    }
                    // The arguments are the bar name, docked at the top, not a menu bar, and not
                    // temporary. Because it is not temporary, the bar is kept in the customization
                    // context rather than discarded when Word closes.
                    m_TorreZaTickMarkToolBar = Globals.ThisDocument.ThisApplication.CommandBars.Add(
                        "Galdalin TorreZa TickMarks", Office.MsoBarPosition.msoBarTop, false, false);

                    // Restores the saved context. If the saved value was null, nothing is restored
                    // and the active document stays the context.
                    if (currentContext != null)
                    {
                        Globals.ThisDocument.ThisApplication.CustomizationContext = currentContext;
                    }
                }
                return m_TorreZaTickMarkToolBar;
            }
        }

        #endregion

        #region -- Methods --

        /// <summary>
        /// Registers all click handlers in a fixed order: main menus, help menu, toolbars, each
        /// named shortcut menu, then print preview. Returns true if no step threw, and false after
        /// tracing the first exception.
        /// </summary>
        public static bool AddEventHandlers()
        {
            using (FunctionTimer objFunctionTimer = new FunctionTimer())
            {
                try
                {
                    Add_MenuHandlers();
                    Add_HelpMenuHandlers();
                    Add_ToolbarHandlers();
                    // Each string names a built-in Word shortcut menu. The same popup registration
                    // is repeated for each of them, so the extra items respond on every listed
                    // right-click menu.
                    Add_PopupHandlers("Text");
                    Add_PopupHandlers("Table Cells");
                    Add_PopupHandlers("Fields");
                    Add_PopupHandlers("Table Text");
                    Add_PopupHandlers("Tables");
                    Add_PopupHandlers("Whole Table");
                    Add_PopupHandlers("Comment");
                    Add_PopupHandlers("Form Fields");
                    Add_PopupHandlers("Display Fields");
                    Add_PopupHandlers("Headings");
                    Add_PopupHandlers("Hyperlink Context Menu");
                    Add_PopupHandlers("Linked Text");
                    Add_PopupHandlers("Lists");
                    Add_PopupHandlers("Spelling");
                    Add_PopupHandlers("Track Changes");
                    Add_PrintPreviewHandler();
                    // Reached only when no exception escaped any registration step.
                    return true;
                }
                catch (System.Exception exc)
                {
                    // An exception skips every remaining step, so handlers after the failing one
                    // stay unregistered. The caller learns of this only through the false return
                    // value.
                    GaldalinTrace.WriteException(exc);
                    return false;
                }
            }
        }

        /// <summary>
        /// Finds a control by its text in the given collection, subscribes the handler to it and
        /// records the button in m_PopupMenuButtons. Any failure is traced and swallowed, so one
        /// bad item does not stop the caller's other registrations.
        /// </summary>
        private static void AddClickEventHandler(CommandBarControls controls, string strItemText, Office._CommandBarButtonEvents_ClickEventHandler handler)
        {
            try
            {
                // The collection indexer throws when no control has this name. The 'as' cast
                // yields null when the control is not a button, and the subscription on the next
                // line then throws into the catch.
                CommandBarButton oControl = controls[strItemText] as CommandBarButton;
                oControl.Click += handler;
                // Reached only after the subscription succeeded, so the list holds only buttons
                // that carry a handler.
                m_PopupMenuButtons.Add(oControl);
            }
            catch (Exception exc)
            {
                // The item text is logged before the exception, so the trace shows which control
                // failed.
                GaldalinTrace.WriteLine("Error adding click event handler:  " + strItemText);
                GaldalinTrace.WriteException(exc);
            }
        }

        /// <summary>
        /// Variant for buttons kept in named fields: the found button is written back through the
        /// ref parameter instead of being added to the list. On failure the field is left unchanged
        /// if the lookup threw, or set to null if the control was not a button; either way the
        /// error is only traced.
        /// </summary>
        private static void AddClickEventHandler(CommandBarControls controls, ref CommandBarButton button, string strItemText, Office._CommandBarButtonEvents_ClickEventHandler handler)
        {
            try
            {
                button = controls[strItemText] as CommandBarButton;
                button.Click += handler;
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteLine("Error adding click event handler:  " + strItemText);
                GaldalinTrace.WriteException(exc);
            }
        }

        #region -- Constructor  --

        /// <summary>
        /// Every member of this class is static, so an instance carries no state of its own.
        /// </summary>
        public WordCommandBarHandler()
        {
        }

        #endregion

        #region -- Event Handler Implementations --

        /// <summary>
        /// Click handlers in this file leave CancelDefault untouched and only forward to the
        /// matching public command, which toolbar code and other callers can also invoke directly.
        /// </summary>
        private static void ClientName_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            InsertClientName();
        }

        /// <summary>
        /// Does nothing unless this document is active and no customization is pending. There is no
        /// try block here, so an exception from the insert reaches the caller.
        /// </summary>
        public static void InsertClientName()
        {
            if (Globals.ThisDocument.IsActiveDocument)
            {
                if (ValidateCommonOperations() == false)
                    return;
                Globals.ThisDocument.StandAloneInfo.InsertClientName();
            }
        }

        /// <summary>
        /// Forwards to InsertClientBeginDate.
        /// </summary>
        private static void ClientBeginDate_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            InsertClientBeginDate();
        }

        /// <summary>
        /// Same guards as InsertClientName, then inserts the client begin date.
        /// </summary>
        public static void InsertClientBeginDate()
        {
            if (Globals.ThisDocument.IsActiveDocument)
            {
                if (ValidateCommonOperations() == false)
                    return;
                Globals.ThisDocument.StandAloneInfo.InsertClientBeginDate();
            }
        }

        /// <summary>
        /// Forwards to InsertClientEndDate.
        /// </summary>
        private static void ClientEndDate_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            InsertClientEndDate();
        }

        /// <summary>
        /// Same guards as InsertClientName, then inserts the client end date.
        /// </summary>
        public static void InsertClientEndDate()
        {
            if (Globals.ThisDocument.IsActiveDocument)
            {
                if (ValidateCommonOperations() == false)
                    return;
                Globals.ThisDocument.StandAloneInfo.InsertClientEndDate();
            }
        }

        /// <summary>
        /// Opens the tick-mark user interface after the active-document and customization checks.
        /// It has no try block of its own.
        /// </summary>
        private static void TickMarkDefination_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            if (Globals.ThisDocument.IsActiveDocument)
            {
                if (ValidateCommonOperations() == false)
                    return;
                Globals.ThisDocument.StandAloneTickMarkHandler.ShowUI();
            }
        }

        private static void TickMark_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            TickmarkToolbarClick();            
        }

        /// <summary>
        /// Toggles the tick-mark toolbar and saves the new state for the current user. Unlike most
        /// commands, it runs no customization or trash/conflict check.
        /// </summary>
        private static void TickmarkToolbarClick()
        {
            using (FunctionTimer objFunctionTimer = new FunctionTimer(3u))
            {
                try
                {
                    if (Globals.ThisDocument.IsActiveDocument)
                    {
                        // Visibility is set from the negated stored state before the state itself
                        // is flipped, so both end up at the same new value. For example, a stored
                        // true gives Visible = false, and the stored state then becomes false.
                        Globals.ThisDocument.StandAloneTickMarkHandler.TickMark.Visible =
                            !KtRegistryCurrentUser.StandAloneWordTickmarkToolbarState;
                        KtRegistryCurrentUser.StandAloneWordTickmarkToolbarState =
                            !KtRegistryCurrentUser.StandAloneWordTickmarkToolbarState;
                        // Writes the flipped state to the current user's registry key, opened
                        // writable, and closes the key. Any exception, including one from opening
                        // or writing the key, is only traced.
                        Microsoft.Win32.RegistryKey rkCurrentUser = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(
                            RegKeys.KT, true);
                        rkCurrentUser.SetValue(KtRegistryCurrentUser.
                            REG_VALUE_KT_WORDTICKMARKTOOLBARSTATE_STANDALONE,
                            KtRegistryCurrentUser.StandAloneWordTickmarkToolbarState);
                        rkCurrentUser.Close();
                    }
                }
                catch (System.Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                }
            }
        }

        /// <summary>
        /// Forwards to ClientInfo.
        /// </summary>
        private static void ClientInfo_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            ClientInfo();
        }

        /// <summary>
        /// Shows the client-information dialog and, on OK, applies the edits to the document.
        /// </summary>
        public static void ClientInfo()
        {
            using (FunctionTimer objFunctionTimer = new FunctionTimer(3u))
            {
                try
                {
                    if (Globals.ThisDocument.IsActiveDocument)
                    {
                        if (ValidateCommonOperations() == false)
                            return;

                        // The dialog is offered only when a non-blank folder name is known.
                        // Otherwise a not-available message is shown through MessageBox rather
                        // than WordMessageBox.
                        if (Globals.ThisDocument.StandAloneInfo.FolderName.Trim() != string.Empty)
                        {
                            // Only an OK result applies changes. The document variables are
                            // updated before the fields are refreshed, the same order
                            // RefreshClientInfo uses.
                            if (Globals.ThisDocument.StandAloneInfo.ShowUI(false,
                                Helper.Resources.Resources.StandAloneClientInfoText) ==
                                DialogResult.OK)
                            {
                                Globals.ThisDocument.StandAloneInfo.UpdateStandAloneVariables();
                                Globals.ThisDocument.StandAloneInfo.RefreshFields();
                            }
                        }
                        else
                        {
                            MessageBox.Show(Galdalin_TorreZa_Word_MessageResources.
                                Msg_StandAloneClientIno_NotAvaliable);
                        }
                    }
                }
                catch (System.Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                }
            }
        }

        private static void RefreshClientInfo_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            RefreshClientInfo();
        }

        /// <summary>
        /// Re-reads client information from disk for a .doc workpaper and pushes it into the
        /// document's variables and fields.
        /// </summary>
        public static void RefreshClientInfo()
        {
            using (FunctionTimer objFunctionTimer = new FunctionTimer(3u))
            {
                try
                {
                    if (Globals.ThisDocument.IsActiveDocument)
                    {
                        if (ValidateCommonOperations() == false)
                            return;

                        // The comparison is on the trimmed, upper-cased full name. For example,
                        // C:\Work\Paper.doc becomes C:\WORK\PAPER.DOC and matches. Paper.docx ends
                        // in .DOCX, does not match, and the method silently does nothing.
                        if (Globals.ThisDocument.FullName.Trim().ToUpper().EndsWith(".DOC"))
                        {
                            // Client information is read from the folder that contains the
                            // document. In the example above, that is C:\Work.
                            Globals.ThisDocument.StandAloneInfo.ReadClientInfo(Path.GetDirectoryName(Globals.ThisDocument.FullName));
                            Globals.ThisDocument.StandAloneInfo.UpdateStandAloneVariables();
                            Globals.ThisDocument.StandAloneInfo.RefreshFields();
                        }
                    }
                }
                catch (System.Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                }
            }
        }

        private static void Signoff_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            SignOff();
        }

        /// <summary>
        /// Signs off through SignoffBL once the document is active, no customization is pending,
        /// and the workpaper is neither in the trash nor in conflict.
        /// </summary>
        public static void SignOff()
        {
            using (FunctionTimer objFunctionTimer = new FunctionTimer())
            {
                try
                {
                    if (Globals.ThisDocument.IsActiveDocument)
                    {
                        // The checks run inside the critical-action scope, so an early return
                        // still disposes it.
                        using (KTCriticalAction criticalAction = new KTCriticalAction())
                        {
                            if (ValidateCommonOperations() == false)
                                return;
                            // Runs after the customization check. When both conditions hold, only
                            // the customization message is shown.
                            if (IsWorkpaperInTrashOrConflict() == true)
                                return;
                            SignoffBL.Signoff();
                        }
                    }
                }
                catch (System.Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    // Errors are traced and also shown to the user, so a failed sign-off is not
                    // silent.
                    WordMessageBox.ShowError(exc.Message);
                }
            }
        }

        private static void MarkAsNA_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            MarkNA();
        }

        /// <summary>
        /// Same guard sequence as SignOff, then marks the item as not applicable through SignoffBL.
        /// </summary>
        public static void MarkNA()
        {
            using (FunctionTimer objFunctionTimer = new FunctionTimer())
            {
                try
                {
                    if (Globals.ThisDocument.IsActiveDocument)
                    {
                        using (KTCriticalAction criticalAction = new KTCriticalAction())
                        {
                            if (ValidateCommonOperations() == false)
                                return;
                            if (IsWorkpaperInTrashOrConflict() == true)
                                return;
                            SignoffBL.MarkNA();
                        }
                    }
                }
                catch (System.Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    WordMessageBox.ShowError(exc.Message);
                }
            }
        }

        private static void DeleteSignOff_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            DeleteSignOff();
        }

        /// <summary>
        /// Same guard sequence as SignOff, then removes the sign-off.
        /// </summary>
        public static void DeleteSignOff()
        {
            using (FunctionTimer objFunctionTimer = new FunctionTimer())
            {
                try
                {
                    if (Globals.ThisDocument.IsActiveDocument)
                    {
                        using (KTCriticalAction criticalAction = new KTCriticalAction())
                        {
                            if (ValidateCommonOperations() == false)
                                return;
                            if (IsWorkpaperInTrashOrConflict() == true)
                                return;
                            SignoffBL.RemoveSignoff();
                        }
                    }
                }
                catch (System.Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    WordMessageBox.ShowError(exc.Message);
                }
            }
        }

        private static void ConfigureSignOffMenu_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            ConfigureSignOff();
        }

        /// <summary>
        /// Same guard sequence as SignOff, then opens sign-off configuration.
        /// </summary>
        public static void ConfigureSignOff()
        {
            using (FunctionTimer objFunctionTimer = new FunctionTimer())
            {
                try
                {
                    if (Globals.ThisDocument.IsActiveDocument)
                    {
                        using (KTCriticalAction criticalAction = new KTCriticalAction())
                        {
                            if (ValidateCommonOperations() == false)
                                return;
                            if (IsWorkpaperInTrashOrConflict() == true)
                                return;
                            SignoffBL.ConfigureSignoff();
                        }
                    }
                }
                catch (System.Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    WordMessageBox.ShowError(exc.Message);
                }
            }
        }

        private static void TrackChanges_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            PerformTrackChanges();
        }

        /// <summary>
        /// Toggles revision tracking on the document behind the usual three checks.
        /// </summary>
        public static void PerformTrackChanges()
        {
            using (FunctionTimer objFunctionTimer = new FunctionTimer())
            {
                try
                {
                    if (Globals.ThisDocument.IsActiveDocument)
                    {
                        using (KTCriticalAction criticalAction = new KTCriticalAction())
                        {
                            if (ValidateCommonOperations() == false)
                                return;
                            if (IsWorkpaperInTrashOrConflict() == true)
                                return;
                            // After the toggle, the attached template is flagged as saved, so Word
                            // treats it as unchanged and does not prompt to save it.
                            TrackChanges.ToggleTrackRevisions();
                            ((Microsoft.Office.Interop.Word.Template)Globals.ThisDocument.AttachedTemplate).Saved = true;
                        }
                    }
                }
                catch (System.Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    WordMessageBox.ShowError(exc.Message);
                }
            }
        }

        private static void ShowAllReviewers_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            ShowAllReviewers();
        }

        /// <summary>
        /// Toggles the display of revisions. Only the customization check applies here; unlike
        /// PerformTrackChanges, there is no trash/conflict check.
        /// </summary>
        public static void ShowAllReviewers()
        {
            using (FunctionTimer objFunctionTimer = new FunctionTimer())
            {
                try
                {
                    if (Globals.ThisDocument.IsActiveDocument)
                    {
                        using (KTCriticalAction criticalAction = new KTCriticalAction())
                        {
                            if (ValidateCommonOperations() == false)
                                return;

                            // The attached template is flagged as saved after the toggle, as in
                            // PerformTrackChanges.
                            TrackChanges.ToggleShowRevisions();
                            ((Microsoft.Office.Interop.Word.Template)Globals.ThisDocument.AttachedTemplate).Saved = true;
                        }
                    }
                }
                catch (System.Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    WordMessageBox.ShowError(exc.Message);
                }
            }
        }

        private static void AcceptAllChangesMenu_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            AcceptAllChanges();
        }

        private static void ShowCustomizationPaneMenu_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            ShowCustomizationPane();
        }

        /// <summary>
        /// Skips ValidateCommonOperations, which returns false whenever a customization is present.
        /// That is the only case in which this command opens the dialog; without a customization it
        /// shows an information message instead.
        /// </summary>
        public static void ShowCustomizationPane()
        {
            using (FunctionTimer objFunctionTimer = new FunctionTimer())
            {
                try
                {
                    if (Globals.ThisDocument.IsActiveDocument)
                    {
                        using (KTCriticalAction criticalAction = new KTCriticalAction())
                        {
                            if (Globals.ThisDocument.MergeCustomization != null &&
                                Globals.ThisDocument.MergeCustomization.HasCustomization)
                            {
                                Globals.ThisDocument.MergeCustomization.ShowUIDialog();
                            }
                            else
                            {
                                WordMessageBox.Show(Galdalin_TorreZa_Word_MessageResources.
                                    Msg_CustomizationNotAvailable, MessageBoxButtons.OK,
                                    MessageBoxIcon.Information);
                            }
                        }
                    }
                }
                catch (System.Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    WordMessageBox.ShowError(exc.Message);
                }
            }
        }

        /// <summary>
        /// Accepts all revisions behind the full guard sequence. Unlike the two toggles, it does
        /// not touch the template's saved flag.
        /// </summary>
        public static void AcceptAllChanges()
        {
            using (FunctionTimer objFunctionTimer = new FunctionTimer())
            {
                try
                {
                    if (Globals.ThisDocument.IsActiveDocument)
                    {
                        using (KTCriticalAction criticalAction = new KTCriticalAction())
                        {
                            if (ValidateCommonOperations() == false)
                                return;
                            if (IsWorkpaperInTrashOrConflict() == true)
                                return;
                            TrackChanges.AcceptAllRevisions();
                        }
                    }
                }
                catch (System.Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    WordMessageBox.ShowError(exc.Message);
                }
            }
        }

        private static void ResetAnswer_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            ResetAnswer();
        }

        /// <summary>
        /// Resets the answers in the currently selected floaties behind the full guard sequence.
        /// </summary>
        public static void ResetAnswer()
        {
            using (FunctionTimer objFunctionTimer = new FunctionTimer())
            {
                try
                {
                    if (Globals.ThisDocument.IsActiveDocument)
                    {
                        using (KTCriticalAction criticalAction = new KTCriticalAction())
                        {
                            if (ValidateCommonOperations() == false)
                                return;
                            if (IsWorkpaperInTrashOrConflict() == true)
                                return;
                            CellValues.ResetAnswerInSelectedFloaties();
                        }
                    }
                }
                catch (System.Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    WordMessageBox.ShowError(exc.Message);
                }
            }
        }

        private static void ViewTips_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            ViewTips();
        }

        /// <summary>
        /// Row-customization handlers run with no active-document check and no try block, and only
        /// when a merge customization object exists. Here the flag is true (accept) for the current
        /// item.
        /// </summary>
        private static void AcceptRowCustomization_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            if (Globals.ThisDocument.MergeCustomization != null)
            {
                Globals.ThisDocument.MergeCustomization.AcceptOrReject(true, string.Empty);
            }
        }

        /// <summary>
        /// Same as above, but passes true for every change at once.
        /// </summary>
        private static void AcceptAllRowCustomization_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            if (Globals.ThisDocument.MergeCustomization != null)
            {
                Globals.ThisDocument.MergeCustomization.AcceptOrRejectAllChanges(true, string.Empty);
            }
        }

        /// <summary>
        /// Passes false for every change at once, the reject counterpart of
        /// AcceptAllRowCustomization_Click.
        /// </summary>
        private static void RejectAllRowCustomization_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            if (Globals.ThisDocument.MergeCustomization != null)
            {
                Globals.ThisDocument.MergeCustomization.AcceptOrRejectAllChanges(false, string.Empty);
            }
        }

        /// <summary>
        /// Passes false for the current item only.
        /// </summary>
        private static void RejectRowCustomization_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            if (Globals.ThisDocument.MergeCustomization != null)
            {
                Globals.ThisDocument.MergeCustomization.AcceptOrReject(false, string.Empty);
            }
        }

        /// <summary>
        /// Shows the tip pane behind the full guard sequence.
        /// </summary>
        public static void ViewTips()
        {
            using (FunctionTimer objFunctionTimer = new FunctionTimer())
            {
                try
                {
                    if (Globals.ThisDocument.IsActiveDocument)
                    {
                        using (KTCriticalAction criticalAction = new KTCriticalAction())
                        {
                            if (ValidateCommonOperations() == false)
                                return;
                            if (IsWorkpaperInTrashOrConflict() == true)
                                return;
                            Globals.ThisDocument.ShowTipPane();
                        }
                    }
                }
                catch (System.Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    WordMessageBox.ShowError(exc.Message);
                }
            }
        }

        private static void WorkpaperProperties_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            WorkPaperProperties();
        }

        /// <summary>
        /// Shows the workpaper properties pane behind the full guard sequence.
        /// </summary>
        public static void WorkPaperProperties()
        {
            using (FunctionTimer objFunctionTimer = new FunctionTimer())
            {
                try
                {
                    if (Globals.ThisDocument.IsActiveDocument)
                    {
                        using (KTCriticalAction criticalAction = new KTCriticalAction())
                        {
                            if (ValidateCommonOperations() == false)
                                return;
                            if (IsWorkpaperInTrashOrConflict() == true)
                                return;
                            Globals.ThisDocument.ShowWorkpaperPropertiesPane();
                        }
                    }
                }
                catch (System.Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    WordMessageBox.ShowError(exc.Message);
                }
            }
        }

        private static void InsertRowAbove_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            InsertRowAbove();
        }

        /// <summary>
        /// Inserts a table row above the selection. The direction and the flag are passed straight
        /// to InsertHandler.
        /// </summary>
        public static void InsertRowAbove()
        {
            using (FunctionTimer objFunctionTimer = new FunctionTimer())
            {
                try
                {
                    if (Globals.ThisDocument.IsActiveDocument)
                    {
                        using (KTCriticalAction criticalAction = new KTCriticalAction())
                        {
                            if (ValidateCommonOperations() == false)
                                return;
                            if (IsWorkpaperInTrashOrConflict() == true)
                                return;
                            InsertHandler.InsertRow(InsertDirection.Above, true);
                        }
                    }
                }
                catch (System.Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    WordMessageBox.ShowError(exc.Message);
                }
            }
        }

        private static void InsertRowBelow_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            InsertRowBelow();
        }

        /// <summary>
        /// Inserts a table row below the selection, otherwise identical to InsertRowAbove.
        /// </summary>
        public static void InsertRowBelow()
        {
            using (FunctionTimer objFunctionTimer = new FunctionTimer())
            {
                try
                {
                    if (Globals.ThisDocument.IsActiveDocument)
                    {
                        using (KTCriticalAction criticalAction = new KTCriticalAction())
                        {
                            if (ValidateCommonOperations() == false)
                                return;
                            if (IsWorkpaperInTrashOrConflict() == true)
                                return;
                            InsertHandler.InsertRow(InsertDirection.Below, true);
                        }
                    }
                }
                catch (System.Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    WordMessageBox.ShowError(exc.Message);
                }
            }
        }

        private static void DeleteRows_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            DeleteRows();
        }

        /// <summary>
        /// Deletes the selected rows behind the full guard sequence.
        /// </summary>
        public static void DeleteRows()
        {
            using (FunctionTimer objFunctionTimer = new FunctionTimer())
            {
                try
                {
                    if (Globals.ThisDocument.IsActiveDocument)
                    {
                        using (KTCriticalAction criticalAction = new KTCriticalAction())
                        {
                            if (ValidateCommonOperations() == false)
                                return;
                            if (IsWorkpaperInTrashOrConflict() == true)
                                return;
                            // A false return from DeleteRow is reported as the selection being
                            // outside a table. Exceptions instead reach the generic handler, which
                            // shows their own message.
                            if (DeleteHandler.DeleteRow() == false)
                            {
                                WordMessageBox.ShowError(Galdalin_TorreZa_Word_MessageResources.Msg_TableNeeded_OutsideTable);
                            }
                        }
                    }
                }
                catch (System.Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    WordMessageBox.ShowError(exc.Message);
                }
            }
        }

        private static void UnprotectTable_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            UnProtectTable();
        }

        /// <summary>
        /// The customization check runs before, and outside, the critical-action scope. The scope
        /// and the trash/conflict check are entered only when multiple-editor protection is in use;
        /// otherwise a fixed error text is shown.
        /// </summary>
        public static void UnProtectTable()
        {
            using (FunctionTimer objFunctionTimer = new FunctionTimer())
            {
                try
                {
                    if (Globals.ThisDocument.IsActiveDocument)
                    {
                        if (ValidateCommonOperations() == false)
                            return;

                        if (DocumentProtectionMultipleEditors.IsUsed)
                        {
                            using (KTCriticalAction criticalAction = new KTCriticalAction())
                            {
                                if (IsWorkpaperInTrashOrConflict() == true)
                                    return;
                                DocumentProtectionMultipleEditors.UnprotectOnlyOneSTtable();
                            }
                        }
                        else
                        {
                            WordMessageBox.ShowError("This feature is obsolete and will be removed from the KT user interface in the next handoff.");  
                        }
                    }
                }
                catch (System.Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    WordMessageBox.ShowError(exc.Message);
                }
            }
        }

        private static void ProtectTable_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            ProtectTable();
        }

        /// <summary>
        /// Mirror of UnProtectTable that protects the single table instead of unprotecting it, with
        /// the same order of checks.
        /// </summary>
        public static void ProtectTable()
        {
            using (FunctionTimer objFunctionTimer = new FunctionTimer())
            {
                try
                {
                    if (Globals.ThisDocument.IsActiveDocument)
                    {
                        if (ValidateCommonOperations() == false)
                            return;

                        if (DocumentProtectionMultipleEditors.IsUsed)
                        {
                            using (KTCriticalAction criticalAction = new KTCriticalAction())
                            {
                                if (IsWorkpaperInTrashOrConflict() == true)
                                    return;
                                DocumentProtectionMultipleEditors.ProtectOnlyOneSTtable();
                            }
                        }
                        else
                        {
                            WordMessageBox.ShowError("This feature is obsolete and will be removed from the KT user interface in the next handoff.");
                        }
                    }
                }
                catch (System.Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    WordMessageBox.ShowError(exc.Message);
                }
            }
        }

        private static void HelpKTGuidance_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            HelpKTGuidance();
        }

        /// <summary>
        /// Opens the help file, replacing any help process started by an earlier click.
        /// </summary>
        public static void HelpKTGuidance()
        {
            using (FunctionTimer objFunctionTimer = new FunctionTimer())
            {
                try
                {
                    if (Globals.ThisDocument.IsActiveDocument)
                    {
                        using (KTCriticalAction criticalAction = new KTCriticalAction())
                        {
                            if (ValidateCommonOperations() == false)
                                return;
                            // A help process still running from an earlier click is asked to close
                            // its main window and given up to 10000 ms (10 s) to exit. After that,
                            // the code goes on regardless.
                            if (Globals.ThisDocument.HelpFileProcess != null)
                            {
                                if (Globals.ThisDocument.HelpFileProcess.HasExited == false)
                                {
                                    Globals.ThisDocument.HelpFileProcess.CloseMainWindow();
                                    Globals.ThisDocument.HelpFileProcess.WaitForExit(10000);
                                }
                            }
                            // The new process replaces the stored one. WaitForInputIdle then waits
                            // up to 10 s for it to be ready for input before the critical-action
                            // scope ends.
                            Globals.ThisDocument.HelpFileProcess = Process.Start(Globals.ThisDocument.HelpFilePath);
                            Globals.ThisDocument.HelpFileProcess.WaitForInputIdle(10000);
                        }
                    }
                }
                catch (System.Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    WordMessageBox.ShowError(exc.Message);
                }
            }
        }

        private static void HelpAboutKT_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            HelpAboutKT();
        }

        /// <summary>
        /// Launches iexplore.exe with a fixed web address as its argument. The Process object is
        /// not kept, unlike the help-file process.
        /// </summary>
        public static void HelpAboutKT()
        {
            using (FunctionTimer objFunctionTimer = new FunctionTimer())
            {
                try
                {
                    if (Globals.ThisDocument.IsActiveDocument)
                    {
                        using (KTCriticalAction criticalAction = new KTCriticalAction())
                        {
                            if (ValidateCommonOperations() == false)
                                return;
                            Process p = new Process();
                            p.StartInfo.FileName = "iexplore.exe";
                            p.StartInfo.Arguments = "http://tax.example/torreza/default";
                            p.Start();
                        }
                    }
                }
                catch (System.Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    WordMessageBox.ShowError(exc.Message);
                }
            }
        }

        private static void HelpARM_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            HelpARM();
        }

        /// <summary>
        /// Same pattern as HelpAboutKT with a different fixed address.
        /// </summary>
        public static void HelpARM()
        {
            using (FunctionTimer objFunctionTimer = new FunctionTimer())
            {
                try
                {
                    if (Globals.ThisDocument.IsActiveDocument)
                    {
                        using (KTCriticalAction criticalAction = new KTCriticalAction())
                        {
                            if (ValidateCommonOperations() == false)
                                return;
                            Process p = new Process();
                            p.StartInfo.FileName = "iexplore.exe";
                            p.StartInfo.Arguments = @"http://research.example";
                            p.Start();
                        }
                    }
                }
                catch (System.Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    WordMessageBox.ShowError(exc.Message);
                }
            }
        }

        private static void PrintPreview_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            PrintPreview();
        }

        /// <summary>
        /// Asks Word's Application.Run to execute FilePrintPreview. Only the active-document check
        /// applies; there are no customization or trash/conflict checks.
        /// </summary>
        public static void PrintPreview()
        {
            using (FunctionTimer objFunctionTimer = new FunctionTimer())
            {
                try
                {
                    if (Globals.ThisDocument.IsActiveDocument)
                    {
                        using (KTCriticalAction criticalAction = new KTCriticalAction())
                        {
                            // Application.Run takes a macro name plus 30 optional arguments, all
                            // passed by reference through interop. The same Type.Missing object
                            // fills all 30 to mark them as not supplied.
                            object unused2 = System.Type.Missing;
                            Globals.ThisDocument.ThisApplication.Run("FilePrintPreview", ref unused2, ref unused2, ref unused2, ref unused2, ref unused2, ref unused2, ref unused2, ref unused2,
                                ref unused2, ref unused2, ref unused2, ref unused2, ref unused2, ref unused2, ref unused2, ref unused2, ref unused2, ref unused2, ref unused2, ref unused2, ref unused2,
                                ref unused2, ref unused2, ref unused2, ref unused2, ref unused2, ref unused2, ref unused2, ref unused2, ref unused2);
                        }
                    }
                }
                catch (System.Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    WordMessageBox.ShowError(exc.Message);
                }
            }
        }

        /// <summary>
        /// Returns true, after showing an error, when the workpaper is in the trash or in conflict.
        /// Callers abort on true.
        /// </summary>
        private static bool IsWorkpaperInTrashOrConflict()
        {
            try
            {
                if (Globals.ThisDocument.IsWorkpaperInTrash || Globals.ThisDocument.IsWorkpaperInConflict)
                {
                    WordMessageBox.ShowError(Galdalin_TorreZa_Word_MessageResources.Msg_WorkpaperInConflictOrTrash);
                    return true;
                }
                return false;
            }
            catch
            {
                // If reading either flag throws, the workpaper is treated as usable and the caller
                // proceeds. Nothing is traced in this case.
                return false;
            }
        }

        /// <summary>
        /// Silent form of the customization test in ValidateCommonOperations: true only when a
        /// merge customization exists and reports one. An exception is traced and gives false.
        /// </summary>
        private static bool IsWorkPaperHasCustomization()
        {
            using (FunctionTimer objFunctionTimer = new FunctionTimer())
            {
                try
                {
                    if (Globals.ThisDocument.MergeCustomization != null &&
                        Globals.ThisDocument.MergeCustomization.HasCustomization)
                    {
                        return true;
                    }
                }
                catch (System.Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                }
                return false;
            }
        }

        /// <summary>
        /// Splits on '|' and returns the element at nIndex. For example, "Open|Close|Save" with
        /// index 1 gives "Close". An index at or past the element count throws
        /// IndexOutOfRangeException.
        /// </summary>
        private static string MenuTextsSplit(string strMenuTexts, int nIndex)
        {
            return strMenuTexts.Split(new char[] { '|' })[nIndex];
        }

        #endregion

        #region ---- Helpers ---- 

        /// <summary>
        /// Gate used by most commands. It returns false, after an optional information message,
        /// while a merge customization is present, and true otherwise.
        /// </summary>
        private static bool ValidateCommonOperations()
        {
            using (FunctionTimer objFunctionTimer = new FunctionTimer())
            {
                try
                {
                    if (Globals.ThisDocument.MergeCustomization != null &&
                        Globals.ThisDocument.MergeCustomization.HasCustomization)
                    {
                        // An empty resource string suppresses the message, while the command is
                        // still blocked by the false return.
                        if (Galdalin_TorreZa_Word_MessageResources.Msg_CustomizationAvailable != string.Empty)
                        {
                            WordMessageBox.Show(Galdalin_TorreZa_Word_MessageResources.Msg_CustomizationAvailable,
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        return false;
                    }
                }
                catch (System.Exception exc)
                {
                    // On an exception the error is traced and the method falls through to true, so
                    // the command is allowed to run.
                    GaldalinTrace.WriteException(exc);
                }
                return true;
            }
        }

        /// <summary>
        /// Makes the whole workpaper read-only under a fixed password. Errors are traced, not
        /// rethrown, so callers cannot tell whether protection was applied.
        /// </summary>
        public static void ProtectKTWorkPaper()
        {
            using (FunctionTimer objFunctionTimer = new FunctionTimer())
            {
                try
                {
                    object oStrPassword = "<protection-password>";
                    // The order matters: editable ranges for everyone are removed, then existing
                    // protection is cleared, so the read-only protection in the last step starts
                    // from an unprotected document.
                    WordLibrary.RemoveEditableRangesFromDocument(Microsoft.Office.Interop.Word.WdEditorType.wdEditorEveryone);
                    WordProtection.SetProtection(Microsoft.Office.Interop.Word.WdProtectionType.wdNoProtection);
                    WordProtection.SetProtectionWithPassword(Microsoft.Office.Interop.Word.WdProtectionType.wdAllowOnlyReading, oStrPassword);
                }
                catch (System.Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                }
            }
        }

        /// <summary>
        /// Reverses ProtectKTWorkPaper. Errors are traced only.
        /// </summary>
        public static void UnProtectKTWorkPaper()
        {
            using (FunctionTimer objFunctionTimer = new FunctionTimer())
            {
                try
                {
                    object oStrPassword = "<protection-password>";
                    // One editor is applied to the entire document first. Protection is then
                    // removed by passing wdNoProtection with the same password ProtectKTWorkPaper
                    // sets, so the two password values must stay identical.
                    DocumentProtection.ApplyOneEditorToEntireDocument();
                    WordProtection.SetProtectionWithPassword(Microsoft.Office.Interop.Word.WdProtectionType.wdNoProtection, oStrPassword);
                }
                catch (System.Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                }
            }
        }

        #endregion

        #endregion

    }
}
