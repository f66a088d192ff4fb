using System;
using Microsoft.Office.Core;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TorreZa.Word.Helper.Resources;
using Office = Microsoft.Office.Core;

namespace Galdalin.TorreZa.Word.BusinessLogic
{
    // The handler wiring that AddEventHandlers calls (not in the tree): each TorreZa command's click handler joins its
    // button on the TorreZa menu, Word's Help menu, the TorreZa toolbar and Word's right-click menus. The controls are
    // the ones Menu finds by the same captions (the first part of each '|'-separated resource text); a missing one is
    // logged by AddClickEventHandler and skipped.
    partial class WordCommandBarHandler
    {
        /// <summary>
        /// Returns the text before the first '|', so "A|B" gives "A" and text without '|' comes
        /// back whole. A null text throws NullReferenceException.
        /// </summary>
        private static string Caption(string strTexts)
        {
            return strTexts.Split('|')[0];
        }

        private static CommandBarControls MenuControls(CommandBarControls parent, string strTexts)
        {
            // The cast yields null when the caption names a control that is not a popup. Callers
            // treat null as an absent menu.
            CommandBarPopup popup = parent[Caption(strTexts)] as CommandBarPopup;
            return popup == null ? null : popup.Controls;
        }

        private static void Add_MenuHandlers()
        {
            // The bar is found by its command bar name, and its controls by caption.
            CommandBar cbMenuBar = Globals.ThisDocument.ThisApplication.CommandBars["Menu Bar"] as CommandBar;
            CommandBarControls menu = MenuControls(cbMenuBar.Controls, Resources.TorreZaMenuTexts);
            // Without the TorreZa menu, none of its items or submenus are wired. One trace line is
            // written and the method returns.
            if (menu == null)
            {
                GaldalinTrace.WriteLine("TorreZa menu not found");
                return;
            }
            // Each control goes by ref into its own field. The same command therefore uses
            // separate fields on the menu and the toolbar, for example m_SignoffMenu and
            // m_SignoffToolBarButton.
            AddClickEventHandler(menu, ref m_SignoffMenu, Caption(Resources.SignoffMenuTexts), Signoff_Click);
            AddClickEventHandler(menu, ref m_MarkAsNAMenu, Caption(Resources.MarkAsNAMenuTexts), MarkAsNA_Click);
            AddClickEventHandler(menu, ref m_DeleteSignOffMenu, Caption(Resources.DeleteSignOffMenuTexts), DeleteSignOff_Click);
            AddClickEventHandler(menu, ref m_ConfigureSignOffMenu, Caption(Resources.ConfigureSignOffMenuTexts), ConfigureSignOffMenu_Click);
            AddClickEventHandler(menu, ref m_ResetAnswerMenu, Caption(Resources.ResetAnswerMenuTexts), ResetAnswer_Click);
            AddClickEventHandler(menu, ref m_ViewTipsMenu, Caption(Resources.ViewTipsMenuTexts), ViewTips_Click);
            AddClickEventHandler(menu, ref m_WorkpaperPropertiesMenu, Caption(Resources.WorkpaperPropertiesMenuTexts), WorkpaperProperties_Click);
            AddClickEventHandler(menu, ref m_InsertRowAboveMenu, Caption(Resources.InsertRowAboveMenuTexts), InsertRowAbove_Click);
            AddClickEventHandler(menu, ref m_InsertRowBelowMenu, Caption(Resources.InsertRowBelowMenuTexts), InsertRowBelow_Click);
            AddClickEventHandler(menu, ref m_DeleteRowsMenu, Caption(Resources.DeleteRowsMenuTexts), DeleteRows_Click);
            AddClickEventHandler(menu, ref m_TrackChangesMenu, Caption(Resources.TrackChangesMenuTexts), TrackChanges_Click);
            AddClickEventHandler(menu, ref m_ShowAllReviewersMenu, Caption(Resources.ShowAllReviewersMenuTexts), ShowAllReviewers_Click);
            AddClickEventHandler(menu, ref m_AcceptAllChangesMenu, Caption(Resources.AcceptAllChangesMenuTexts), AcceptAllChangesMenu_Click);
            AddClickEventHandler(menu, ref m_ShowCustomizationPane, Caption(Resources.ShowCustomizationPane), ShowCustomizationPaneMenu_Click);
            AddClickEventHandler(menu, ref m_ClientInfo, Caption(Resources.StandAloneClientInfoTexts), ClientInfo_Click);
            AddClickEventHandler(menu, ref m_RefreshClientInfo, Caption(Resources.StandAloneRefreshClientInfoTexts), RefreshClientInfo_Click);

            // The submenus are optional. If one is absent, only its own items are skipped and the
            // rest of the menu stays wired.
            CommandBarControls clientData = MenuControls(menu, Resources.StandAloneInsertClientDataTexts);
            if (clientData != null)
            {
                AddClickEventHandler(clientData, ref m_ClientName, Caption(Resources.StandAloneClientNameTexts), ClientName_Click);
                AddClickEventHandler(clientData, ref m_ClientBeginDate, Caption(Resources.StandAloneClientBeginDateTexts), ClientBeginDate_Click);
                AddClickEventHandler(clientData, ref m_ClientEndDate, Caption(Resources.StandAloneClientEndDateTexts), ClientEndDate_Click);
            }
            CommandBarControls tickMarks = MenuControls(menu, Resources.StandAloneTickMarkTexts);
            if (tickMarks != null)
            {
                AddClickEventHandler(tickMarks, ref m_TickmarkDefination, Caption(Resources.StandAloneTickMarkDefinationTexts), TickMarkDefination_Click);
                AddClickEventHandler(tickMarks, ref m_Tickmark, Caption(Resources.StandAloneTickMarkToolbarTexts), TickMark_Click);
            }
        }

        private static void Add_HelpMenuHandlers()
        {
            CommandBar cbMenuBar = Globals.ThisDocument.ThisApplication.CommandBars["Menu Bar"] as CommandBar;
            // The lookup is by caption, ampersand included. A non-popup or absent control gives
            // null, and the help items are then skipped.
            CommandBarPopup help = cbMenuBar.Controls["&Help"] as CommandBarPopup;
            if (help == null)
            {
                GaldalinTrace.WriteLine("Unable to find Word's Help menu");
                return;
            }
            AddClickEventHandler(help.Controls, ref m_HelpKTGuidanceMenu, Caption(Resources.KTGuidanceTexts), HelpKTGuidance_Click);
            AddClickEventHandler(help.Controls, ref m_HelpAboutKTMenu, Caption(Resources.GaldalinTorreZaWebsite), HelpAboutKT_Click);
            AddClickEventHandler(help.Controls, ref m_HelpARMMenu, Caption(Resources.AccountResearchManagerTexts), HelpARM_Click);
        }

        private static void Add_ToolbarHandlers()
        {
            // The toolbar name is taken from the resource text's first part, just like the
            // captions of its buttons.
            CommandBar cbToolbar = Globals.ThisDocument.ThisApplication.CommandBars[Caption(Resources.TorreZaToolbarTexts)];
            if (cbToolbar == null)
            {
                GaldalinTrace.WriteLine("TorreZa toolbar not found");
                return;
            }
            CommandBarControls bar = cbToolbar.Controls;
            // The toolbar uses the same resource texts as the menu. Changing a text's first part
            // moves both lookups together.
            AddClickEventHandler(bar, ref m_SignoffToolBarButton, Caption(Resources.SignoffMenuTexts), Signoff_Click);
            AddClickEventHandler(bar, ref m_MarkAsNAToolBarButton, Caption(Resources.MarkAsNAMenuTexts), MarkAsNA_Click);
            AddClickEventHandler(bar, ref m_DeleteSignoffToolBarButton, Caption(Resources.DeleteSignOffMenuTexts), DeleteSignOff_Click);
            AddClickEventHandler(bar, ref m_ConfigureSignoffToolBarButton, Caption(Resources.ConfigureSignOffMenuTexts), ConfigureSignOffMenu_Click);
            AddClickEventHandler(bar, ref m_ResetAnswerToolBarButton, Caption(Resources.ResetAnswerMenuTexts), ResetAnswer_Click);
            AddClickEventHandler(bar, ref m_ViewTipsToolBarButton, Caption(Resources.ViewTipsMenuTexts), ViewTips_Click);
            AddClickEventHandler(bar, ref m_InsertRowAboveToolBarButton, Caption(Resources.InsertRowAboveMenuTexts), InsertRowAbove_Click);
            AddClickEventHandler(bar, ref m_InsertRowBelowToolBarButton, Caption(Resources.InsertRowBelowMenuTexts), InsertRowBelow_Click);
            AddClickEventHandler(bar, ref m_DeleteRowsToolBarButton, Caption(Resources.DeleteRowsMenuTexts), DeleteRows_Click);
            AddClickEventHandler(bar, ref m_ClientNameToolBarButton, Caption(Resources.StandAloneClientNameTexts), ClientName_Click);
            AddClickEventHandler(bar, ref m_ClientBeginDateToolBarButton, Caption(Resources.StandAloneClientBeginDateTexts), ClientBeginDate_Click);
            AddClickEventHandler(bar, ref m_ClientEndDateToolBarButton, Caption(Resources.StandAloneClientEndDateTexts), ClientEndDate_Click);
            AddClickEventHandler(bar, ref m_TickmarkToolBarButton, Caption(Resources.StandAloneTickMarkToolbarTexts), TickMark_Click);
            AddClickEventHandler(bar, ref m_RefreshClientToolBarButton, Caption(Resources.StandAloneRefreshClientInfoTexts), RefreshClientInfo_Click);
        }

        /// <summary>The TorreZa commands on one of Word's right-click menus (by its command bar name).</summary>
        private static void Add_PopupHandlers(string strMenuText)
        {
            // strMenuText is used as a command bar name directly, not passed through Caption.
            CommandBar cbMenu = Globals.ThisDocument.ThisApplication.CommandBars[strMenuText] as CommandBar;
            if (cbMenu == null)
            {
                GaldalinTrace.WriteLine("Context menu not found: " + strMenuText);
                return;
            }
            CommandBarControls items = cbMenu.Controls;
            // No field is passed here, so the same calls can run for several context menus in
            // turn.
            AddClickEventHandler(items, Caption(Resources.SignoffMenuTexts), Signoff_Click);
            AddClickEventHandler(items, Caption(Resources.MarkAsNAMenuTexts), MarkAsNA_Click);
            AddClickEventHandler(items, Caption(Resources.ResetAnswerMenuTexts), ResetAnswer_Click);
            AddClickEventHandler(items, Caption(Resources.ViewTipsMenuTexts), ViewTips_Click);
            // The row customization commands are wired only on context menus.
            AddClickEventHandler(items, Caption(Resources.AcceptRowCustomization), AcceptRowCustomization_Click);
            AddClickEventHandler(items, Caption(Resources.RejectRowCustomization), RejectRowCustomization_Click);
            AddClickEventHandler(items, Caption(Resources.AcceptAllRowCustomization), AcceptAllRowCustomization_Click);
            AddClickEventHandler(items, Caption(Resources.RejectAllRowCustomization), RejectAllRowCustomization_Click);
            // The popup versions of the client name and date items have their own resource texts
            // but share the click handlers of the menu and toolbar.
            AddClickEventHandler(items, Caption(Resources.StandAloneClientNamePopupTexts), ClientName_Click);
            AddClickEventHandler(items, Caption(Resources.StandAloneClientBeginDatePopupTexts), ClientBeginDate_Click);
            AddClickEventHandler(items, Caption(Resources.StandAloneClientEndDatePopupTexts), ClientEndDate_Click);
        }

        /// <summary>Word's Print Preview button (control 109 of the Standard toolbar) runs the workpaper's print preview.</summary>
        private static void Add_PrintPreviewHandler()
        {
            CommandBar cbStandard = Globals.ThisDocument.ThisApplication.CommandBars["Standard"];
            // A missing Standard bar returns without a trace line.
            if (cbStandard == null)
                return;
            // Type.Missing leaves Tag, Visible and Recursive at their defaults. Only the bar's
            // top-level controls are searched, and null comes back if none matches.
            m_PrintPreviewToolbarButton = cbStandard.FindControl(Office.MsoControlType.msoControlButton, 109, Type.Missing, Type.Missing, Type.Missing) as CommandBarButton;
            // A null result leaves Print Preview unwired without a trace line.
            if (m_PrintPreviewToolbarButton != null)
                m_PrintPreviewToolbarButton.Click += PrintPreview_Click;
        }
    }
}
