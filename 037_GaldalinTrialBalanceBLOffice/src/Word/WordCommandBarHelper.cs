/*
 * Builds the engagement command bars in Word for a workpaper document: a toolbar docked at the
 * top, an Engagement popup on the main menu bar, and extra entries on eight right-click menus,
 * each wired to a macro by its OnAction name. CreateMenusAndToolbars is the only public entry. It
 * returns early for a non-workpaper or when the toolbar already exists. Otherwise it switches to
 * the normal customization context, removes stale items, builds the toolbar, menu and context
 * menus, clears OnAction on some built-in File and Standard controls, and restores the previous
 * context. The Name and Date popups are built by two shared helpers wherever they appear, so one
 * change alters every copy.
 */
namespace Galdalin.TrialBalance.BL.Office.Word
{
    using System;
    using Microsoft.Office.Core;
    using Microsoft.Office.Interop.Word;
    using Galdalin.CommonLibrary;
    using Galdalin.CommonLibrary.Tracing;
    using CommonLibrary.Office;
    using CommonLibrary.Office.Word;
    using Galdalin.TrialBalance.Infrastructure;
    using Galdalin.TrialBalance.Infrastructure.Helpers;

    /// <summary>
    /// Holds no state of its own: all members are static and work only through the Word application
    /// passed in, so what a call does depends on what already exists in Word's command bars.
    /// </summary>
    public static class WordCommandBarHelper
    {
        /// <summary>
        /// Name of Word's built-in main menu bar, used as a fixed English name in the delete, menu
        /// and override steps rather than taken from Localizer.
        /// </summary>
        private const string WordMenuBar = "Menu Bar";

        /// <summary>
        /// Requires commandContext and its WordApp to be non-null, since both are dereferenced
        /// before any check. If the engagement toolbar is already found, it is only shown again and
        /// nothing is rebuilt.
        /// </summary>
        public static void CreateMenusAndToolbars(ICommandContextWord commandContext)
        {
            // Both scopes are disposed on every exit path, including the two early returns, so
            // screen updating and the clipboard helper are handled the same way even when nothing
            // is built.
            using (new ScopeWordScreenUpdating(commandContext.WordApp))
            using (new ScopeEnhancedClipboardHelper())
            {
                // A non-workpaper document gets no engagement bars; only the tick mark toolbar is
                // removed, so it does not stay on screen from an earlier workpaper.
                if (!commandContext.IsWorkpaper)
                {
                    WordToolbar.DeleteTickMarkToolbar(commandContext.WordApp.CommandBars);

                    return;
                }

                var bar = commandContext.WordApp.GetCommandBarSafely(Localizer.MenuItem.EngagementToolsCommandBar);
                // An existing toolbar means the bars were built before. Rebuilding would stack a
                // second set of menu and right-click entries, so the bar is only made visible.
                if (bar != null)
                {
                    bar.Visible = true;

                    return;
                }

                // The changes are made in the normal customization context; the previous context
                // is kept so it can be put back afterwards.
                var oldCustomizationContext = commandContext.WordApp.SetNormalCustomizationContext();
                // Order matters: old items are removed and the legacy context menus reset before
                // the new toolbar, menu and right-click entries are added. The OnAction overrides
                // run last, against the finished menu bar.
                DeleteOldMenusAndToolbars(commandContext.WordApp);
                CreateEngagementToolBar(commandContext.WordApp);
                CreateEngagementMenu(commandContext.WordApp);
                PopulateRightClickMenus(commandContext.WordApp);
                OverrideOnActionForControls(commandContext.WordApp);

                // The old context is restored only when one was returned; on null the normal
                // context stays in effect.
                if (oldCustomizationContext != null)
                {
                    commandContext.WordApp.CustomizationContext = oldCustomizationContext;
                }
            }
        }

        /// <summary>
        /// Clears leftovers from earlier builds and from the legacy customization before the new
        /// bars are added.
        /// </summary>
        private static void DeleteOldMenusAndToolbars(_Application wordApp)
        {
            // The main menu bar is fetched once and reused for every deletion below.
            var menu = wordApp.GetCommandBarSafely(WordMenuBar);
            menu.DeleteCommandBarControlSafely(string.Empty);

            // Probes the Engagement popup for its column setup entry. If the cast, either lookup
            // or the caption read throws, the Engagement menu is treated as out of date and
            // deleted, so CreateEngagementMenu can add a fresh one.
            try
            {
                var current = ((CommandBarPopup)menu.GetCommandBarControlSafely(Localizer.MenuItem.Engagement))
                                                    .GetCommandBarControlSafely(Localizer.MenuItem.TbColumnSetup).Caption;
            }
            catch (Exception)
            {
                menu.DeleteCommandBarControlSafely(Localizer.MenuItem.Engagement);
            }

            // The presence of the "fensaTia Tools" bar marks an older customization. Its menu, Edit
            // and Help entries and the bar itself are removed, and the context menus it extended
            // are reset before PopulateRightClickMenus adds the new entries.
            if (wordApp.GetCommandBarSafely(@"fensaTia Tools") != null)
            {
                // This top-level entry, with a fixed caption, is removed from the main menu bar
                // only in the legacy case.
                menu.DeleteCommandBarControlSafely(@"e&Pace");

                // Five context menus are reset so their legacy entries go away.
                // PopulateRightClickMenus later adds new entries to them and to three more menus
                // that are not reset here.
                wordApp.ResetCommandBarSafely(@"Text");
                wordApp.ResetCommandBarSafely(@"Table Cells");
                wordApp.ResetCommandBarSafely(@"Table Text");
                wordApp.ResetCommandBarSafely(@"Tables");
                wordApp.ResetCommandBarSafely(@"Fields");

                // The Edit and Help captions are picked by Localizer.IsFrenchCanada, unlike
                // OverrideOnActionForControls, which picks French captions from Word's language
                // ID.
                var popup = menu.GetCommandBarControlSafely(Localizer.IsFrenchCanada ? Localizer.MenuItem.EditFrench : Localizer.MenuItem.Edit) as CommandBarPopup;
                popup.DeleteCommandBarControlSafely(Localizer.MenuItem.PasteTbLink);
                popup.DeleteCommandBarControlSafely(Localizer.MenuItem.InsertTbLink);
                popup.DeleteCommandBarControlSafely(Localizer.MenuItem.DrillDownTbLink);
                (menu.GetCommandBarControlSafely(Localizer.IsFrenchCanada ? Localizer.MenuItem.HelpFrench : Localizer.MenuItem.Help) as CommandBarPopup).DeleteCommandBarControlSafely(@"fensaTiaENGAGEMENT Help");
                // The legacy bar is deleted last. It is also the marker tested above, so a later
                // run no longer takes this branch.
                wordApp.DeleteCommandBarSafely(@"fensaTia Tools");
            }
        }

        /// <summary>
        /// Adds the engagement toolbar docked at the top and fills it in a fixed order: the Name
        /// and Date popups, fifteen icon buttons, an optional footnote button, then a built-in
        /// button added by ID in a disabled state.
        /// </summary>
        private static void CreateEngagementToolBar(_Application wordApp)
        {
            // Control ID of a built-in Word command, placed at the end of the toolbar.
            const int tmEditButtonId = 288;
            // The toolbar is created under the same localized name that CreateMenusAndToolbars
            // looks up, so the two must match for the early return to find it.
            var bar = wordApp.AddCommandBarSafely(Localizer.MenuItem.EngagementToolsCommandBar);
            bar.Position = MsoBarPosition.msoBarTop;
            bar.Visible = true;

            // beginGroup puts a separator before the Name popup, and the Date popup follows in the
            // same group.
            PopulateNamePopup(bar.AddCommandBarPopupSafely(
                    caption: Localizer.MenuItem.Name,
                    toolTip: Localizer.Tooltip.NameFunctions,
                    beginGroup: true));
            PopulateDatePopup(bar.AddCommandBarPopupSafely(
                    caption: Localizer.MenuItem.Date,
                    toolTip: Localizer.Tooltip.DateFunctions));

            // Each button shows only its bitmap icon, with a Localizer.Tooltip string as the first
            // argument, and runs the macro named by the fourth argument when clicked. The same
            // bitmaps and macro names recur in the Engagement menu and the right-click menus, so
            // renaming a macro means changing every copy.
            bar.AddCommandBarControl(Localizer.Tooltip.Refresh, MsoButtonStyle.msoButtonIcon, @"Refresh_magenta.bmp", @"Refresh_Links", @"0", false);
            bar.AddCommandBarControl(Localizer.Tooltip.PasteTbLink, MsoButtonStyle.msoButtonIcon, @"TBPaste_magenta.bmp", @"Get_Paste_TB_Link_For", @"0", false);
            bar.AddCommandBarControl(Localizer.Tooltip.InsertTbLink, MsoButtonStyle.msoButtonIcon, @"inslink_magenta.bmp", @"TBLinkFunction", @"0", false);
            bar.AddCommandBarControl(Localizer.Tooltip.DrillDownTbLink, MsoButtonStyle.msoButtonIcon, @"drilllink_magenta.bmp", @"TBLinkDrillDown", @"0", false);
            bar.AddCommandBarControl(Localizer.Tooltip.JeSummary, MsoButtonStyle.msoButtonIcon, @"JE_magenta.bmp", @"JE_Summary", @"0", false);
            bar.AddCommandBarControl(Localizer.Tooltip.AccountGroupings, MsoButtonStyle.msoButtonIcon, @"Grouping_magenta.bmp", @"COA_Grouping", @"0", false);
            bar.AddCommandBarControl(Localizer.Tooltip.TBColumnSetup, MsoButtonStyle.msoButtonIcon, @"Column_magenta.bmp", @"TB_Col_Setup", @"0", false);
            bar.AddCommandBarControl(Localizer.Tooltip.WriteUpJournalEntry, MsoButtonStyle.msoButtonIcon, @"wu_magenta.bmp", @"WU_JE", @"0", false);
            bar.AddCommandBarControl(Localizer.Tooltip.Consolidate, MsoButtonStyle.msoButtonIcon, @"consol_magenta.bmp", @"ImportConsolidate", @"0", false);
            bar.AddCommandBarControl(Localizer.Tooltip.TickmarkToolbar, MsoButtonStyle.msoButtonIcon, @"tm_magenta.bmp", @"ShowTickmark", @"0", false);
            bar.AddCommandBarControl(Localizer.Tooltip.InsertWPReference, MsoButtonStyle.msoButtonIcon, @"inswp_magenta.bmp", @"WPReference", @"0", false);
            bar.AddCommandBarControl(Localizer.Tooltip.OpenWPReference, MsoButtonStyle.msoButtonIcon, @"openwp_magenta.bmp", @"OpenWPRef", @"0", false);
            bar.AddCommandBarControl(Localizer.Tooltip.FreezeEngagementLinks, MsoButtonStyle.msoButtonIcon, @"freeze_magenta.bmp", @"FreezeLinkOnClick", @"0", false);
            bar.AddCommandBarControl(Localizer.Tooltip.UnfreezeEngagementLinks, MsoButtonStyle.msoButtonIcon, @"Unfreeze_magenta.bmp", @"UnFreezeLinkOnClick", @"0", false);
            bar.AddCommandBarControl(Localizer.Tooltip.CreateWorkpaperNote, MsoButtonStyle.msoButtonIcon, @"createnote_magenta.bmp", @"CreateWPNote", @"0", false);

            // The footnote button appears for English US or English Australia, or for a Canada
            // locale when the registry value reads exactly "1". A missing value falls back to the
            // empty default and counts as false, so for example a Canadian setup with "0" or no
            // value gets no button.
            var isMillerCanada = RegistryHelper.GetStringSafely(RegKeys.HKLM_WM, "MillerCanInstalled", string.Empty) == @"1" && Localizer.IsCanada;
            if ((Localizer.IsEnglishUS || Localizer.IsEnglishAustralia) | isMillerCanada)
            {
                bar.AddCommandBarControl(Localizer.Tooltip.InsertMillerFootnote, MsoButtonStyle.msoButtonIcon, @"InsertMillerFootnote5_magenta.bmp", @"InsertMillerFootNote", @"0", false);
            }

            // Added by control ID with setEnabled false, so the command shows on the bar but
            // starts disabled.
            bar.AddCommandBarButtonByIdSafely(tmEditButtonId, setEnabled: false);
            EnhancedClipboardHelper.SetText(string.Empty);
        }

        /// <summary>
        /// Adds the Engagement popup to the main menu bar. It is filled with buttons and with
        /// nested Journal Entry, Name, Date, Tickmark and Workpaper Reference popups, plus the
        /// optional footnote entry.
        /// </summary>
        private static void CreateEngagementMenu(_Application wordApp)
        {
            var bar = wordApp.GetCommandBarSafely(WordMenuBar);
            var engagementMenu = bar.AddCommandBarPopupSafely(Localizer.MenuItem.Engagement);

            // Logs the localized help caption, so a wrong caption for the current language can be
            // spotted in the trace.
            GaldalinTrace.WriteLineWithContext(@"help caption =" + Localizer.MenuItem.EngagementHelp);

            // The help entry and the three TB link entries after it are added to the menu bar
            // itself, not inside the Engagement popup.
            bar.AddCommandBarControl(caption: Localizer.MenuItem.EngagementHelp, buttonStyle: MsoButtonStyle.msoButtonCaption, pictureFileName: @"", onAction: @"fensaTia_Help");

            bar.AddCommandBarControl(caption: Localizer.MenuItem.PasteTbLink, buttonStyle: MsoButtonStyle.msoButtonIconAndCaption, pictureFileName: @"TBPaste_magenta.bmp", onAction: @"Get_Paste_TB_Link_For");
            bar.AddCommandBarControl(caption: Localizer.MenuItem.InsertTbLink, buttonStyle: MsoButtonStyle.msoButtonIconAndCaption, pictureFileName: @"inslink_magenta.bmp", onAction: @"TBLinkFunction");
            bar.AddCommandBarControl(caption: Localizer.MenuItem.DrillDownTbLink, buttonStyle: MsoButtonStyle.msoButtonIconAndCaption, pictureFileName: @"drilllink_magenta.bmp", onAction: @"TBLinkDrillDown");
            engagementMenu.AddCommandBarControl(caption: Localizer.MenuItem.TbColumnSetup, buttonStyle: MsoButtonStyle.msoButtonIconAndCaption, pictureFileName: @"column_magenta.bmp", onAction: @"TB_Col_Setup");
            // beginGroup places a separator above the import entry, splitting off column setup
            // from the import and consolidate entries.
            engagementMenu.AddCommandBarControl(caption: Localizer.MenuItem.ImportConversionWizard, buttonStyle: MsoButtonStyle.msoButtonCaption, pictureFileName: string.Empty, onAction: @"Paste_Import_Wizard", beginGroup: true);
            engagementMenu.AddCommandBarControl(caption: Localizer.MenuItem.ConsolidateTb, buttonStyle: MsoButtonStyle.msoButtonIconAndCaption, pictureFileName: @"consol_magenta.bmp", onAction: @"ImportConsolidate");
            // This caption is a fixed English string, not taken from Localizer, so it is not
            // translated. The & marks the letter used as the access key.
            engagementMenu.AddCommandBarControl(caption: @"&Funds Setup", buttonStyle: MsoButtonStyle.msoButtonIconAndCaption, pictureFileName: @"funds_setup_enabled.bmp", onAction: @"Funds_Setup", beginGroup: true);
            engagementMenu.AddCommandBarControl(caption: Localizer.MenuItem.Classifications, buttonStyle: MsoButtonStyle.msoButtonCaption, pictureFileName: @"", onAction: @"Classifications");
            engagementMenu.AddCommandBarControl(caption: Localizer.MenuItem.AccountGroup, buttonStyle: MsoButtonStyle.msoButtonIconAndCaption, pictureFileName: @"grouping_magenta.bmp", onAction: @"COA_Grouping");
            engagementMenu.AddCommandBarControl(caption: Localizer.MenuItem.ChartOfAccounts, buttonStyle: MsoButtonStyle.msoButtonCaption, pictureFileName: @"", onAction: @"AccountOperations");
            engagementMenu.AddCommandBarControl(caption: Localizer.MenuItem.QuickView, buttonStyle: MsoButtonStyle.msoButtonCaption, pictureFileName: @"", onAction: @"NetIncome");

            // Items added to jePopup appear in the Journal Entry submenu; beginGroup sets a
            // separator above that submenu.
            var jePopup = engagementMenu.AddCommandBarPopupSafely(caption: Localizer.MenuItem.JournalEntry, beginGroup: true);
            jePopup.AddCommandBarControl(caption: Localizer.MenuItem.JournalEntrySummary, buttonStyle: MsoButtonStyle.msoButtonIconAndCaption, pictureFileName: @"JE_magenta.bmp", onAction: @"JE_Summary");
            jePopup.AddCommandBarControl(caption: Localizer.MenuItem.AddJournalEntry, buttonStyle: MsoButtonStyle.msoButtonCaption, pictureFileName: @"", onAction: @"JE_Entry");
            jePopup.AddCommandBarControl(caption: Localizer.MenuItem.WriteupJournalEntry, buttonStyle: MsoButtonStyle.msoButtonIconAndCaption, pictureFileName: @"wu_magenta.bmp", onAction: @"WU_JE");

            // The same Name and Date popups as on the toolbar and right-click menus, built by the
            // shared helpers.
            PopulateNamePopup(engagementMenu.AddCommandBarPopupSafely(
                        caption: Localizer.MenuItem.Name,
                        toolTip: Localizer.Tooltip.NameFunctions,
                        beginGroup: true));
            PopulateDatePopup(engagementMenu.AddCommandBarPopupSafely(
                        caption: Localizer.MenuItem.Date,
                        toolTip: Localizer.Tooltip.DateFunctions));

            // The refresh, freeze and unfreeze entries use the same macro names as the matching
            // toolbar buttons.
            engagementMenu.AddCommandBarControl(caption: Localizer.MenuItem.RefreshMenu, buttonStyle: MsoButtonStyle.msoButtonIconAndCaption, pictureFileName: @"Refresh_magenta.bmp", onAction: @"Refresh_Links");
            engagementMenu.AddCommandBarControl(caption: Localizer.MenuItem.ReplaceTbLinkName, buttonStyle: MsoButtonStyle.msoButtonCaption, pictureFileName: @"", onAction: @"aowd.Replace_Links");
            engagementMenu.AddCommandBarControl(caption: Localizer.MenuItem.FreezeLink, buttonStyle: MsoButtonStyle.msoButtonIconAndCaption, pictureFileName: @"freeze_magenta.bmp", onAction: @"FreezeLinkOnClick");
            engagementMenu.AddCommandBarControl(caption: Localizer.MenuItem.UnfreezeLink, buttonStyle: MsoButtonStyle.msoButtonIconAndCaption, pictureFileName: @"unfreeze_magenta.bmp", onAction: @"UnFreezeLinkOnClick");
            engagementMenu.AddCommandBarControl(caption: Localizer.MenuItem.CreateWorkpaperNote, buttonStyle: MsoButtonStyle.msoButtonIconAndCaption, pictureFileName: @"viewnote_magenta.bmp", onAction: @"CreateWPNote");

            var tmPopup = engagementMenu.AddCommandBarPopupSafely(Localizer.MenuItem.Tickmark);
            tmPopup.AddCommandBarControl(caption: Localizer.MenuItem.TickmarkDefinition, buttonStyle: MsoButtonStyle.msoButtonIconAndCaption, pictureFileName: @"", onAction: @"Tickmark");
            tmPopup.AddCommandBarControl(caption: Localizer.MenuItem.TickmarkToolbar, buttonStyle: MsoButtonStyle.msoButtonIconAndCaption, pictureFileName: @"tm_magenta.bmp", onAction: @"ShowTickmark");
            // The tickmark toolbar entry is set to the up, unpressed state. It is found by its
            // localized caption, so that caption must match the one just added.
            tmPopup.SetCommandBarButtonStateSafely(Localizer.MenuItem.TickmarkToolbar, MsoButtonState.msoButtonUp);

            var wpPopup = engagementMenu.AddCommandBarPopupSafely(Localizer.MenuItem.WorkpaperReference);
            wpPopup.AddCommandBarControl(caption: Localizer.MenuItem.InsertWorkpaperReference, buttonStyle: MsoButtonStyle.msoButtonIconAndCaption, pictureFileName: @"inswp_magenta.bmp", onAction: @"WPReference");
            wpPopup.AddCommandBarControl(caption: Localizer.MenuItem.OpenWorkpaperReference, buttonStyle: MsoButtonStyle.msoButtonIconAndCaption, pictureFileName: @"openwp_magenta.bmp", onAction: @"OpenWPRef");
            // Same footnote condition as on the toolbar, with the registry read again; a change to
            // one condition needs the same change here.
            var isMillerCanada = RegistryHelper.GetStringSafely(RegKeys.HKLM_WM, "MillerCanInstalled", string.Empty) == @"1" && Localizer.IsCanada;
            if ((Localizer.IsEnglishUS || Localizer.IsEnglishAustralia) | isMillerCanada)
            {
                engagementMenu.AddCommandBarControl(caption: Localizer.MenuItem.InsertMillerFootnote, buttonStyle: MsoButtonStyle.msoButtonIconAndCaption, pictureFileName: @"InsertMillerFootnote5_magenta.bmp", onAction: @"InsertMillerFootNote");
            }
        }

        /// <summary>
        /// Adds the engagement entries to eight built-in context menus, looked up by their English
        /// command bar names. Nothing here checks for entries already present, so repeated builds
        /// are held off by the early return in CreateMenusAndToolbars.
        /// </summary>
        private static void PopulateRightClickMenus(_Application wordApp)
        {
            PopulateRightClickMenu(wordApp.GetCommandBarSafely(@"Text"));
            PopulateRightClickMenu(wordApp.GetCommandBarSafely(@"Table Cells"));
            PopulateRightClickMenu(wordApp.GetCommandBarSafely(@"Fields"));
            PopulateRightClickMenu(wordApp.GetCommandBarSafely(@"Table Text"));
            PopulateRightClickMenu(wordApp.GetCommandBarSafely(@"Tables"));
            PopulateRightClickMenu(wordApp.GetCommandBarSafely(@"Whole Table"));
            PopulateRightClickMenu(wordApp.GetCommandBarSafely(@"Comment"));
            PopulateRightClickMenu(wordApp.GetCommandBarSafely(@"Form Fields"));
        }

        /// <summary>
        /// Adds five link and workpaper reference buttons with icon and caption, then the shared
        /// Name and Date popups, with a separator before Name.
        /// </summary>
        private static void PopulateRightClickMenu(CommandBar mybar)
        {
            mybar.AddCommandBarControl(caption: Localizer.MenuItem.PasteTbLink, buttonStyle: MsoButtonStyle.msoButtonIconAndCaption, pictureFileName: @"TBPaste_magenta.bmp", onAction: @"Get_Paste_TB_Link_For");
            mybar.AddCommandBarControl(caption: Localizer.MenuItem.DrillDownTbLink, buttonStyle: MsoButtonStyle.msoButtonIconAndCaption, pictureFileName: @"drilllink_magenta.bmp", onAction: @"TBLinkDrillDown");
            mybar.AddCommandBarControl(caption: Localizer.MenuItem.InsertTbLink, buttonStyle: MsoButtonStyle.msoButtonIconAndCaption, pictureFileName: @"inslink_magenta.bmp", onAction: @"TBLinkFunction");
            mybar.AddCommandBarControl(caption: Localizer.MenuItem.OpenWorkpaperReference, buttonStyle: MsoButtonStyle.msoButtonIconAndCaption, pictureFileName: @"openwp_magenta.bmp", onAction: @"OpenWPRef");
            mybar.AddCommandBarControl(caption: Localizer.MenuItem.InsertWorkpaperReference, buttonStyle: MsoButtonStyle.msoButtonIconAndCaption, pictureFileName: @"inswp_magenta.bmp", onAction: @"WPReference");

            PopulateNamePopup(mybar.AddCommandBarPopupSafely(
                    caption: Localizer.MenuItem.Name,
                    toolTip: Localizer.Tooltip.NameFunctions,
                    beginGroup: true));
            PopulateDatePopup(mybar.AddCommandBarPopupSafely(
                    caption: Localizer.MenuItem.Date,
                    toolTip: Localizer.Tooltip.DateFunctions));
        }

        /// <summary>
        /// Sets the OnAction of selected built-in File menu and Standard toolbar controls to an
        /// empty macro name, finding each control by its caption.
        /// </summary>
        private static void OverrideOnActionForControls(_Application wordApp)
        {
            // French captions are chosen by Word's language ID, checked once per caption. The menu
            // bar and the Standard toolbar are then found by fixed English names.
            var fileText = wordApp.IsFrenchLanguageID() ? Localizer.MenuItem.FileFrench : Localizer.MenuItem.File;
            var saveText = wordApp.IsFrenchLanguageID() ? Localizer.MenuItem.SaveFrench : Localizer.MenuItem.Save;
            var printText = wordApp.IsFrenchLanguageID() ? Localizer.MenuItem.PrintFrench : Localizer.MenuItem.Print;
            var printPreviewText = wordApp.IsFrenchLanguageID() ? Localizer.MenuItem.PrintPreviewFrench : Localizer.MenuItem.PrintPreview;
            var menu = wordApp.GetCommandBarSafely(WordMenuBar);
            var bar = wordApp.GetCommandBarSafely(@"Standard");
            var fileMenu = menu.GetCommandBarControlSafely(fileText) as CommandBarPopup;

            // Upda&te and &Print... are fixed English captions, unlike the localized print preview
            // caption. Print preview is handled on both the File menu and the Standard toolbar.
            fileMenu.SetCommandBarControlOnActionSafely(@"Upda&te", @"");
            fileMenu.SetCommandBarControlOnActionSafely(@"&Print...", @"");
            fileMenu.SetCommandBarControlOnActionSafely(printPreviewText, @"");
            bar.SetCommandBarControlOnActionSafely(saveText, @"");
            bar.SetCommandBarControlOnActionSafely(printText, @"");
            bar.SetCommandBarControlOnActionSafely(printPreviewText, @"");
        }

        /// <summary>
        /// Builds three submenus under the given popup: engagement info with eleven buttons, client
        /// info with eighteen buttons plus an optional alternate tax ID, and firm info with ten
        /// buttons. Each OnAction names the macro for that field. Called ten times per build: for
        /// the toolbar, the Engagement menu and each of the eight context menus.
        /// </summary>
        private static void PopulateNamePopup(CommandBarPopup namePopup)
        {
            //Engagement Info Popup
            var infoPopup = namePopup.AddCommandBarPopupSafely(caption: Localizer.MenuItem.EngagementInfo);
            infoPopup.AddCommandBarButtonSafely(caption: Localizer.MenuItem.BinderName, onAction: @"Get_Project_Name");
            infoPopup.AddCommandBarButtonSafely(caption: Localizer.MenuItem.BinderIndex, onAction: @"Get_Binder_ID");
            infoPopup.AddCommandBarButtonSafely(caption: Localizer.MenuItem.BinderDescription, onAction: @"Get_BinderDesc");
            infoPopup.AddCommandBarButtonSafely(caption: Localizer.MenuItem.BinderDueDate, onAction: @"Get_BinderDelivDT");
            infoPopup.AddCommandBarButtonSafely(caption: Localizer.MenuItem.BinderType, onAction: @"Get_BinderType");
            infoPopup.AddCommandBarButtonSafely(caption: Localizer.MenuItem.BinderChargeCode, onAction: @"Get_BinderChrgCode");
            infoPopup.AddCommandBarButtonSafely(caption: Localizer.MenuItem.LeadPartner, onAction: @"Get_BinderLead");
            infoPopup.AddCommandBarButtonSafely(caption: Localizer.MenuItem.BinderDateOfReport, onAction: @"Get_BinderDateOfReport");
            infoPopup.AddCommandBarButtonSafely(caption: Localizer.MenuItem.BinderReportReleaseDate, onAction: @"Get_BinderReportReleaseDate");
            infoPopup.AddCommandBarButtonSafely(caption: Localizer.MenuItem.WorkpaperName, onAction: @"Get_Workpaper_Name");
            infoPopup.AddCommandBarButtonSafely(caption: Localizer.MenuItem.WorkPaperIndex, onAction: @"Get_Workpaper_Index");

            //Client Info Popup
            var clientInfoPopup = namePopup.AddCommandBarPopupSafely(caption: Localizer.MenuItem.ClientInfo);
            clientInfoPopup.AddCommandBarButtonSafely(caption: Localizer.MenuItem.ClientName1, onAction: @"Get_Client_Name");
            clientInfoPopup.AddCommandBarButtonSafely(caption: Localizer.MenuItem.ClientName2, onAction: @"Get_Client_Name2");
            clientInfoPopup.AddCommandBarButtonSafely(caption: Localizer.MenuItem.ClientIndex, onAction: @"Get_CLIENTID");
            clientInfoPopup.AddCommandBarButtonSafely(caption: Localizer.MenuItem.ClientAddress1, onAction: @"Get_CLIENTADDRESS1");
            clientInfoPopup.AddCommandBarButtonSafely(caption: Localizer.MenuItem.ClientAddress2, onAction: @"Get_CLIENTADDRESS2");
            clientInfoPopup.AddCommandBarButtonSafely(caption: Localizer.MenuItem.ClientCity, onAction: @"Get_CLIENTCITY");
            clientInfoPopup.AddCommandBarButtonSafely(caption: Localizer.MenuItem.ClientState, onAction: @"Get_CLIENTSTATE");
            clientInfoPopup.AddCommandBarButtonSafely(caption: Localizer.MenuItem.ClientZip, onAction: @"Get_CLIENTZIP");
            clientInfoPopup.AddCommandBarButtonSafely(caption: Localizer.MenuItem.ClientCountry, onAction: @"Get_CLIENTCountry");
            clientInfoPopup.AddCommandBarButtonSafely(caption: Localizer.MenuItem.ClientPhone, onAction: @"Get_CLIENTPHONE");
            clientInfoPopup.AddCommandBarButtonSafely(caption: Localizer.MenuItem.ClientFax, onAction: @"Get_CLIENTFAX");
            clientInfoPopup.AddCommandBarButtonSafely(caption: Localizer.MenuItem.ClientUrl, onAction: @"Get_CLIENTURL");
            clientInfoPopup.AddCommandBarButtonSafely(caption: Localizer.MenuItem.PrimaryEmail, onAction: @"Get_PRIMARY_EMAIL");
            clientInfoPopup.AddCommandBarButtonSafely(caption: Localizer.MenuItem.SecondaryEmail, onAction: @"Get_SECONDARY_EMAIL");
            clientInfoPopup.AddCommandBarButtonSafely(caption: Localizer.MenuItem.ClientEntityType, onAction: @"Get_CLIENTTYPE");
            clientInfoPopup.AddCommandBarButtonSafely(caption: Localizer.MenuItem.ClientIndustry, onAction: @"Get_CLIENTINDUSTRY");
            clientInfoPopup.AddCommandBarButtonSafely(caption: Localizer.MenuItem.ClientFederalId, onAction: @"Get_CLIENTFEIN");
            clientInfoPopup.AddCommandBarButtonSafely(caption: Localizer.MenuItem.ClientStateId, onAction: @"Get_CLIENTSTATEID");
            // The alternate tax ID button is added only when its localized caption is not the
            // literal "??", so a locale whose caption is "??" gets no such entry.
            if (Localizer.MenuItem.ClientAternateTaxId != @"??")
            {
                clientInfoPopup.AddCommandBarButtonSafely(caption: Localizer.MenuItem.ClientAternateTaxId, onAction: @"Get_CLIENTABN");
            }

            // Firm Info
            var firmInfoPopup = namePopup.AddCommandBarPopupSafely(caption: Localizer.MenuItem.FirmInfo);
            // The firm buttons, unlike the engagement and client ones, also set the tooltip to the
            // caption text.
            firmInfoPopup.AddCommandBarButtonSafely(caption: Localizer.MenuItem.FirmName, onAction: @"Get_FIRMNAME", toolTip: Localizer.MenuItem.FirmName);
            firmInfoPopup.AddCommandBarButtonSafely(caption: Localizer.MenuItem.FirmAddress1, onAction: @"Get_FIRMADDRESS1", toolTip: Localizer.MenuItem.FirmAddress1);
            firmInfoPopup.AddCommandBarButtonSafely(caption: Localizer.MenuItem.FirmAddress2, onAction: @"Get_FIRMADDRESS2", toolTip: Localizer.MenuItem.FirmAddress2);
            firmInfoPopup.AddCommandBarButtonSafely(caption: Localizer.MenuItem.FirmCity, onAction: @"Get_FIRMCITY", toolTip: Localizer.MenuItem.FirmCity);
            firmInfoPopup.AddCommandBarButtonSafely(caption: Localizer.MenuItem.FirmState, onAction: @"Get_FIRMSTATE", toolTip: Localizer.MenuItem.FirmState);
            firmInfoPopup.AddCommandBarButtonSafely(caption: Localizer.MenuItem.FirmZip, onAction: @"Get_FIRMZIP", toolTip: Localizer.MenuItem.FirmZip);
            firmInfoPopup.AddCommandBarButtonSafely(caption: Localizer.MenuItem.FirmCountry, onAction: @"Get_FIRMCountry", toolTip: Localizer.MenuItem.FirmCountry);
            firmInfoPopup.AddCommandBarButtonSafely(caption: Localizer.MenuItem.FirmPhone, onAction: @"Get_FIRMPHONE", toolTip: Localizer.MenuItem.FirmPhone);
            firmInfoPopup.AddCommandBarButtonSafely(caption: Localizer.MenuItem.FirmFax, onAction: @"Get_FIRMFAX", toolTip: Localizer.MenuItem.FirmFax);
            firmInfoPopup.AddCommandBarButtonSafely(caption: Localizer.MenuItem.FirmUrl, onAction: @"Get_FIRMURL", toolTip: Localizer.MenuItem.FirmUrl);
        }

        /// <summary>
        /// Builds the Date popup: a current year button, four submenus of 36 numbered buttons each,
        /// four current year and period buttons between them, and a closing period sequence button.
        /// Each call adds 4 × 36 = 144 numbered buttons, and the ten calls per build add 1,440.
        /// </summary>
        private static void PopulateDatePopup(CommandBarPopup datePopup)
        {
            datePopup.AddCommandBarButtonSafely(caption: Localizer.MenuItem.CurrentYear, onAction: @"Get_Current_Year", toolTip: Localizer.MenuItem.CurrentYear);
            var pyPopup = datePopup.AddCommandBarPopupSafely(caption: Localizer.MenuItem.PriorYear);
            // i runs from 1 to 36 inclusive, and the caption and macro name share the number. For
            // i = 3 the caption is the Py text followed by "3" and the OnAction is Get_PY_3, so
            // changing the bound adds or removes Get_PY_n entries.
            for (var i = 1; i <= 36; i++)
            {
                pyPopup.AddCommandBarButtonSafely(caption: Localizer.MenuItem.Py + i, onAction: @"Get_PY_" + i, toolTip: Localizer.MenuItem.Py + i);
            }

            // beginGroup puts a separator above the current year begin button, after the prior
            // year submenu.
            datePopup.AddCommandBarButtonSafely(caption: Localizer.MenuItem.CurrentYearBegin, onAction: @"Get_Current_Year_Beg", toolTip: Localizer.MenuItem.CurrentYearBegin, beginGroup: true);
            datePopup.AddCommandBarButtonSafely(caption: Localizer.MenuItem.CurrentYearEnd, onAction: @"Get_Current_Year_End", toolTip: Localizer.MenuItem.CurrentYearEnd);
            datePopup.AddCommandBarButtonSafely(caption: Localizer.MenuItem.CurrentPeriodBegin, onAction: @"Get_Current_Period_Beg", toolTip: Localizer.MenuItem.CurrentPeriodBegin);
            datePopup.AddCommandBarButtonSafely(caption: Localizer.MenuItem.CurrentPeriodEnd, onAction: @"Get_Current_Period_End", toolTip: Localizer.MenuItem.CurrentPeriodEnd);
            // pyPopup is reused for each later submenu, and each loop adds to the popup just
            // assigned.
            pyPopup = datePopup.AddCommandBarPopupSafely(caption: Localizer.MenuItem.PriorYearEnd);
            for (var i = 1; i <= 36; i++)
            {
                pyPopup.AddCommandBarButtonSafely(caption: Localizer.MenuItem.Pye + i, onAction: @"Get_PYE_" + i, toolTip: Localizer.MenuItem.Pye + i);
            }

            // The two prior period submenus pass string.Empty as their tooltip, unlike the prior
            // year and prior year end popups.
            pyPopup = datePopup.AddCommandBarPopupSafely(caption: Localizer.MenuItem.PriorPeriodBegin, toolTip: string.Empty);
            for (var i = 1; i <= 36; i++)
            {
                pyPopup.AddCommandBarButtonSafely(caption: Localizer.MenuItem.Ppb + i, onAction: @"Get_PPB_" + i, toolTip: Localizer.MenuItem.Ppb + i);
            }

            pyPopup = datePopup.AddCommandBarPopupSafely(caption: Localizer.MenuItem.PriorPeriodEnd, toolTip: string.Empty);
            for (var i = 1; i <= 36; i++)
            {
                pyPopup.AddCommandBarButtonSafely(caption: Localizer.MenuItem.Ppe + i, onAction: @"Get_PPE_" + i, toolTip: Localizer.MenuItem.Ppe + i);
            }

            // The period sequence button closes the Date popup, after the last prior period
            // submenu.
            datePopup.AddCommandBarButtonSafely(caption: Localizer.MenuItem.PeriodSequence, onAction: @"Get_PeriodSequence", toolTip: Localizer.MenuItem.PeriodSequence);
        }
    }
}
