/*
 * Shows, hides, enables and disables the add-in's Word command bar controls: the main menu popup
 * and its two submenus, the add-in toolbar, add-in items on Word's Help menu and fifteen named
 * right-click menus. Which controls are affected depends on the document's workpaper mode, its
 * license and whether it is stand-alone. SetMenuState is the entry point: three shared semaphore
 * tokens tell it whether a refresh is needed, and only then does it run the build-mode or use-mode
 * pass. The remaining public methods change visibility directly and do not use the tokens.
 */
using System;


using Galdalin.CommonLibrary.Tracing;

using Microsoft.Office.Interop.Word;
using Microsoft.Office.Core;
using Galdalin.CommonLibrary;
using Galdalin.TorreZa.Word.Helper.Resources;
using Galdalin.TorreZa.DataAccess;

namespace Galdalin.TorreZa.Word.UserInterface
{
    /// <summary>
    /// Holds only static state: the three semaphore fields keep their state across calls for the
    /// life of the application domain, so every caller shares the record of what was last applied.
    /// </summary>
    internal static class Menu
    {
        /// <summary>
        /// Returns true when a refresh ran or was not needed, and false when a pass threw. The
        /// exception is traced rather than rethrown, so every failure rethrown by the private
        /// passes below ends here as a false result.
        /// </summary>
        public static bool SetMenuState()
        {
            using (FunctionTimer t = new FunctionTimer())
            {
                try
                {
                    Globals.ThisDocument.ReactivateIfNotActive();

                    Boolean bRefreshCommandbars = false;

                    // The workpaper mode decides which pass runs and which mode token is taken.
                    // The other mode's token is given back, so that a later switch to that mode
                    // can take it again and trigger a refresh.
                    if (Globals.ThisDocument.KTWorkpaperMode == WorkpaperMode.Build)
                    {
                        // When WaitOne reports the build token taken, the menus were not last set
                        // up for build mode, so a rebuild is flagged and the use-mode token is
                        // handed back. When it reports the token already held, this step adds
                        // nothing, and the rebuild runs only if the license token below is free.
                        if (m_semBuildModeMenus.WaitOne())
                        {
                            m_semUseModeMenus.Release();
                            bRefreshCommandbars = true;
                        }

                        // In build mode the license token is only ever taken here and never given
                        // back. Holding it records that a refresh already ran. Only the use-mode
                        // branch returns it, and only when the license is missing.
                        if (m_semLicense.WaitOne())
                            bRefreshCommandbars = true;

                        // BuildModeMenus reads HasLicense itself, so one rebuild covers both
                        // reasons for refreshing.
                        if (bRefreshCommandbars)
                            BuildModeMenus();
                    }
                    else
                    {
                        // Mirror of the build-mode step: taking the use-mode token and releasing
                        // the build-mode token marks use mode as the last state applied.
                        if (m_semUseModeMenus.WaitOne())
                        {
                            m_semBuildModeMenus.Release();
                            bRefreshCommandbars = true;
                        }

                        // The license token records whether the last use-mode pass ran licensed.
                        // Free token and licensed: the token is kept and a refresh is flagged.
                        // Free token and unlicensed: the token is given straight back and this
                        // step flags nothing. Held token and still licensed: nothing to do. Held
                        // token and now unlicensed: see the else branch.
                        if (m_semLicense.WaitOne())
                        {
                            if (Globals.ThisDocument.HasLicense)
                                // Waited for a license. So as long as there's a license, refresh the menu.
                                bRefreshCommandbars = true;
                            else
                                m_semLicense.Release();
                        }
                        else
                        {

                            // Reached when the token was already held, so a licensed pass has
                            // already applied. Losing the license since then needs another pass to
                            // disable the controls, and the token is given back so a later
                            // licensed call can take it again.
                            if (!Globals.ThisDocument.HasLicense)
                            {
                                m_semLicense.Release();
                                bRefreshCommandbars = true;
                            }
                        }

                        // UseModeMenus runs first and ToggleMenuItems follows it. Both rethrow, so
                        // an error here also ends in the catch below.
                        if (bRefreshCommandbars)
                        {
                            UseModeMenus();
                            ToggleMenuItems();
                        }
                    }

                    return true;
                }
                catch (Exception ex)
                {
                    // The token changes made above are not undone when a pass fails. A failed
                    // refresh is therefore not repeated by the next call unless the mode or
                    // license state changes.
                    GaldalinTrace.WriteException(ex);
                    return false;
                }
            }
        }

        /// <summary>
        /// Named tokens, each created once with a count of 1 when the class is first used. The
        /// use-mode token is taken by use-mode refreshes and given back by build-mode ones.
        /// </summary>
        static Galdalin.CommonLibrary.SemaphoreHelper m_semUseModeMenus = new Galdalin.CommonLibrary.SemaphoreHelper("TorreZaUseModeMenus", 1);
        /// <summary>
        /// Taken by build-mode refreshes and given back by use-mode ones, so at most one of the two
        /// mode tokens is held after a refresh.
        /// </summary>
        static Galdalin.CommonLibrary.SemaphoreHelper m_semBuildModeMenus = new Galdalin.CommonLibrary.SemaphoreHelper("TorreZaBuildModeMenus", 1);
        /// <summary>
        /// Taken when a pass applies licensed state. Returned only from the use-mode branch when
        /// HasLicense is false.
        /// </summary>
        static Galdalin.CommonLibrary.SemaphoreHelper m_semLicense = new Galdalin.CommonLibrary.SemaphoreHelper("TorreZaMenuLicense", 1);


        /// <summary>
        /// Applies build-mode state to the main menu, the toolbar and fifteen built-in context
        /// menus. After a successful pass it marks the attached template and Normal as saved, so
        /// these command bar edits alone do not leave either template flagged as changed.
        /// </summary>
        private static void BuildModeMenus()
        {
            using (FunctionTimer t = new FunctionTimer())
            {
                try
                {
                    Globals.ThisDocument.ReactivateIfNotActive();

                    ((Application)Globals.ThisDocument.ThisApplication).CustomizationContext = (Template)Globals.ThisDocument.AttachedTemplate;

                    // The customization context set just above makes Word record the following
                    // command bar changes in the attached template rather than in Normal. It has
                    // to be set before any control is touched.
                    BuildModeMenu();
                    BuildModeToolbar();
                    // Each string is the name of a Word built-in context menu. A name Word does
                    // not recognise is skipped, because BuildModeRightClickMenu swallows the
                    // lookup failure.
                    BuildModeRightClickMenu("Text");
                    BuildModeRightClickMenu("Table Cells");
                    BuildModeRightClickMenu("Fields");
                    BuildModeRightClickMenu("Table Text");
                    BuildModeRightClickMenu("Tables");
                    BuildModeRightClickMenu("Whole Table");
                    BuildModeRightClickMenu("Comment");
                    BuildModeRightClickMenu("Form Fields");
                    BuildModeRightClickMenu("Display Fields");
                    BuildModeRightClickMenu("Headings");
                    BuildModeRightClickMenu("Hyperlink Context Menu");
                    BuildModeRightClickMenu("Linked Text");
                    BuildModeRightClickMenu("Lists");
                    BuildModeRightClickMenu("Spelling");
                    BuildModeRightClickMenu("Track Changes");

                    ((Template)Globals.ThisDocument.AttachedTemplate).Saved = true;
                    ((Application)Globals.ThisDocument.ThisApplication).NormalTemplate.Saved = true;
                }
                catch (Exception ex)
                {
                    // Traced and rethrown so that SetMenuState returns false. When a step throws,
                    // the two Saved flags are left as they were.
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Build mode keeps only authoring items on the main popup. Sign-off, review and
        /// stand-alone client items are hidden, while tips, properties and row insert/delete stay
        /// visible. Enabling is controlled at the popup level by license, because the
        /// three-argument ConfigItem leaves each item's Enabled as it was.
        /// </summary>
        private static void BuildModeMenu()
        {
            using (FunctionTimer t = new FunctionTimer(Level.function))
            {
                try
                {
                    Globals.ThisDocument.ReactivateIfNotActive();
                    CommandBar cbActiveMenuBar = null;
                    CommandBarPopup cbppTorreZaMenu = null, cbppStandAloneInsertClientDataMenu = null, cbppStandAloneTickMarkMenu = null;

                    try
                    {
                        // Any failure leaves the menu bar null, and every lookup that depends on
                        // it is then skipped.
                        cbActiveMenuBar = ((Application)Globals.ThisDocument.ThisApplication).CommandBars["Menu Bar"] as CommandBar;
                    }
                    catch
                    { }

                    try
                    {
                        if (cbActiveMenuBar != null)
                        {
                            // Controls are found by caption, taken from the part of the resource
                            // text before the first '|'; a text "A|B" looks up "A". If the main
                            // popup is not found, the next line throws, the empty catch absorbs
                            // it, and both submenus stay null.
                            cbppTorreZaMenu = cbActiveMenuBar.Controls[Resources.TorreZaMenuTexts.Split('|')[0]] as CommandBarPopup;
                            cbppStandAloneInsertClientDataMenu = cbppTorreZaMenu.Controls[Resources.StandAloneInsertClientDataTexts.Split('|')[0]] as CommandBarPopup;
                            cbppStandAloneTickMarkMenu = cbppTorreZaMenu.Controls[Resources.StandAloneTickMarkTexts.Split('|')[0]] as CommandBarPopup;
                        }
                    }
                    catch
                    { }

                    // Without the main popup the whole block is skipped, submenus included, and
                    // nothing is traced.
                    if (cbppTorreZaMenu != null)
                    {
                        // A disabled popup cannot be opened, so an unlicensed user is kept out of
                        // every item beneath it even though those items are only shown or hidden.
                        cbppTorreZaMenu.Enabled = Globals.ThisDocument.HasLicense;

                        ConfigItem(cbppTorreZaMenu.Controls, Resources.SignoffMenuTexts, false);
                        ConfigItem(cbppTorreZaMenu.Controls, Resources.MarkAsNAMenuTexts, false);
                        ConfigItem(cbppTorreZaMenu.Controls, Resources.DeleteSignOffMenuTexts, false);
                        ConfigItem(cbppTorreZaMenu.Controls, Resources.ConfigureSignOffMenuTexts, false);
                        ConfigItem(cbppTorreZaMenu.Controls, Resources.ResetAnswerMenuTexts, false);
                        ConfigItem(cbppTorreZaMenu.Controls, Resources.ViewTipsMenuTexts, true);
                        ConfigItem(cbppTorreZaMenu.Controls, Resources.WorkpaperPropertiesMenuTexts, true);
                        ConfigItem(cbppTorreZaMenu.Controls, Resources.InsertRowAboveMenuTexts, true);
                        ConfigItem(cbppTorreZaMenu.Controls, Resources.InsertRowBelowMenuTexts, true);
                        ConfigItem(cbppTorreZaMenu.Controls, Resources.DeleteRowsMenuTexts, true);
                        ConfigItem(cbppTorreZaMenu.Controls, Resources.TrackChangesMenuTexts, false);
                        ConfigItem(cbppTorreZaMenu.Controls, Resources.ShowAllReviewersMenuTexts, false);
                        ConfigItem(cbppTorreZaMenu.Controls, Resources.AcceptAllChangesMenuTexts, false);
                        ConfigItem(cbppTorreZaMenu.Controls, Resources.ShowCustomizationPane, false);

                        // In build mode the stand-alone client items are hidden whatever
                        // IsThisDocumentKTStandAlone says.
                        ConfigItem(cbppTorreZaMenu.Controls, Resources.StandAloneClientInfoTexts, false);
                        ConfigItem(cbppTorreZaMenu.Controls, Resources.StandAloneRefreshClientInfoTexts, false);

                        if (cbppStandAloneInsertClientDataMenu != null)
                        {
                            // The submenu itself is hidden as well as its items, so it does not
                            // appear as an empty entry.
                            cbppStandAloneInsertClientDataMenu.Visible = false;

                            ConfigItem(cbppStandAloneInsertClientDataMenu.Controls, Resources.StandAloneClientNameTexts, false);
                            ConfigItem(cbppStandAloneInsertClientDataMenu.Controls, Resources.StandAloneClientBeginDateTexts, false);
                            ConfigItem(cbppStandAloneInsertClientDataMenu.Controls, Resources.StandAloneClientEndDateTexts, false);
                        }

                        if (cbppStandAloneTickMarkMenu != null)
                        {
                            cbppStandAloneTickMarkMenu.Visible = false;

                            ConfigItem(cbppStandAloneTickMarkMenu.Controls, Resources.StandAloneTickMarkDefinationTexts, false);
                            ConfigItem(cbppStandAloneTickMarkMenu.Controls, Resources.StandAloneTickMarkToolbarTexts, false);
                        }
                    }

                    // Word's own Help menu is looked up by its "&Help" caption. If the lookup
                    // fails, the guidance item is left alone and the failure is traced.
                    CommandBarPopup cbppHelpMenu = null;
                    try
                    {
                        if (cbActiveMenuBar != null)
                            cbppHelpMenu = cbActiveMenuBar.Controls["&Help"] as CommandBarPopup;
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        GaldalinTrace.WriteLine("Unable to find Word's Help menu");
                    }

                    if (cbppHelpMenu != null)
                    {
                        CommandBarButton cbbChild = null;

                        try
                        {
                            // If the item is missing or is not a button, cbbChild is null and the
                            // Enabled write throws. The catch traces this and the method carries
                            // on.
                            cbbChild = cbppHelpMenu.Controls[Resources.KTGuidanceTexts.Split('|')[0]] as CommandBarButton;
                            // Both conditions must hold: licensed but without the help file still
                            // gives a disabled item.
                            cbbChild.Enabled = Globals.ThisDocument.HasLicense && Globals.ThisDocument.IsHelpFileExisted;
                        }
                        catch (Exception ex)
                        {
                            GaldalinTrace.WriteException(ex);
                            GaldalinTrace.WriteLine("Unable to initialize Help | Galdalin TorreZa Guidance");
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Failures outside the guarded lookups are traced and passed up to
                    // BuildModeMenus.
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Build-mode toolbar: sign-off and stand-alone buttons are hidden with Enabled untouched.
        /// Tips, research, guidance and row buttons are shown, but are enabled only with a license.
        /// </summary>
        private static void BuildModeToolbar()
        {
            using (FunctionTimer t = new FunctionTimer(Level.function))
            {
                try
                {
                    Globals.ThisDocument.ReactivateIfNotActive();
                    CommandBar cbToolbar = null;

                    try
                    {
                        // The toolbar is found by name among the application's command bars. A
                        // lookup failure is traced and the toolbar is left as it is.
                        cbToolbar = ((Application)Globals.ThisDocument.ThisApplication).CommandBars[Resources.TorreZaToolbarTexts.Split('|')[0]];
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        GaldalinTrace.WriteLine("Unable to find TorreZa toolbar");
                    }

                    if (cbToolbar != null)
                    {
                        bool bLicensed = Globals.ThisDocument.HasLicense;

                        ConfigItem(cbToolbar.Controls, Resources.SignoffMenuTexts, false);
                        ConfigItem(cbToolbar.Controls, Resources.MarkAsNAMenuTexts, false);
                        ConfigItem(cbToolbar.Controls, Resources.DeleteSignOffMenuTexts, false);
                        ConfigItem(cbToolbar.Controls, Resources.ConfigureSignOffMenuTexts, false);
                        ConfigItem(cbToolbar.Controls, Resources.ResetAnswerMenuTexts, false);
                        ConfigItem(cbToolbar.Controls, Resources.ViewTipsMenuTexts, true, bLicensed);
                        ConfigItem(cbToolbar.Controls, Resources.AccountResearchManagerTexts, true, bLicensed);
                        // Guidance needs both a license and an existing help file; either one
                        // missing leaves the button visible but disabled.
                        ConfigItem(cbToolbar.Controls, Resources.KTGuidanceTexts, true, bLicensed && Globals.ThisDocument.IsHelpFileExisted);
                        ConfigItem(cbToolbar.Controls, Resources.InsertRowAboveMenuTexts, true, bLicensed);
                        ConfigItem(cbToolbar.Controls, Resources.InsertRowBelowMenuTexts, true, bLicensed);
                        ConfigItem(cbToolbar.Controls, Resources.DeleteRowsMenuTexts, true, bLicensed);

                        ConfigItem(cbToolbar.Controls, Resources.StandAloneClientNameTexts, false);
                        ConfigItem(cbToolbar.Controls, Resources.StandAloneClientBeginDateTexts, false);
                        ConfigItem(cbToolbar.Controls, Resources.StandAloneClientEndDateTexts, false);
                        ConfigItem(cbToolbar.Controls, Resources.StandAloneTickMarkToolbarTexts, false);
                        ConfigItem(cbToolbar.Controls, Resources.StandAloneRefreshClientInfoTexts, false);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Sets up one built-in context menu, named by strMenuText, for build mode. A name that
        /// does not resolve is ignored silently, unlike the traced toolbar lookup.
        /// </summary>
        private static void BuildModeRightClickMenu(string strMenuText)
        {
            using (FunctionTimer t = new FunctionTimer(Level.function, strMenuText))
            {
                try
                {
                    Globals.ThisDocument.ReactivateIfNotActive();
                    CommandBar cbMenuBar = null;
                    try
                    {
                        cbMenuBar = ((Application)Globals.ThisDocument.ThisApplication).CommandBars[strMenuText] as CommandBar;
                    }
                    catch
                    { }

                    if (cbMenuBar != null)
                    {
                        bool bLicensed = Globals.ThisDocument.HasLicense;

                        ConfigItem(cbMenuBar.Controls, Resources.SignoffMenuTexts, false);
                        ConfigItem(cbMenuBar.Controls, Resources.MarkAsNAMenuTexts, false);
                        ConfigItem(cbMenuBar.Controls, Resources.ResetAnswerMenuTexts, false);
                        ConfigItem(cbMenuBar.Controls, Resources.ViewTipsMenuTexts, true, bLicensed);
                        // All four row-customization items are hidden here on every one of the
                        // fifteen menus. The use-mode pass touches them only on the three table
                        // menus.
                        ConfigItem(cbMenuBar.Controls, Resources.AcceptRowCustomization, false);
                        ConfigItem(cbMenuBar.Controls, Resources.RejectRowCustomization, false);
                        ConfigItem(cbMenuBar.Controls, Resources.AcceptAllRowCustomization, false);
                        ConfigItem(cbMenuBar.Controls, Resources.RejectAllRowCustomization, false);

                        // The stand-alone client popups are hidden in build mode regardless of the
                        // document's stand-alone flag.
                        ConfigItem(cbMenuBar.Controls, Resources.StandAloneClientNamePopupTexts, false);
                        ConfigItem(cbMenuBar.Controls, Resources.StandAloneClientBeginDatePopupTexts, false);
                        ConfigItem(cbMenuBar.Controls, Resources.StandAloneClientEndDatePopupTexts, false);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Follows the same sequence as BuildModeMenus: customization context, main menu, toolbar,
        /// the same fifteen context menus, then both templates marked saved. The difference is that
        /// it applies use-mode state.
        /// </summary>
        private static void UseModeMenus()
        {
            using (FunctionTimer t = new FunctionTimer())
            {
                try
                {
                    Globals.ThisDocument.ReactivateIfNotActive();

                    ((Application)Globals.ThisDocument.ThisApplication).CustomizationContext = (Template)(Globals.ThisDocument.AttachedTemplate);

                    UseModeMenu();
                    UseModeToolbar();
                    UseModeRightClickMenu("Text");
                    UseModeRightClickMenu("Table Cells");
                    UseModeRightClickMenu("Fields");
                    UseModeRightClickMenu("Table Text");
                    UseModeRightClickMenu("Tables");
                    UseModeRightClickMenu("Whole Table");
                    UseModeRightClickMenu("Comment");
                    UseModeRightClickMenu("Form Fields");
                    UseModeRightClickMenu("Display Fields");
                    UseModeRightClickMenu("Headings");
                    UseModeRightClickMenu("Hyperlink Context Menu");
                    UseModeRightClickMenu("Linked Text");
                    UseModeRightClickMenu("Lists");
                    UseModeRightClickMenu("Spelling");
                    UseModeRightClickMenu("Track Changes");

                    ((Template)Globals.ThisDocument.AttachedTemplate).Saved = true;
                    ((Application)Globals.ThisDocument.ThisApplication).NormalTemplate.Saved = true;
                }
                catch (Exception ex)
                {
                    // As in build mode, a failure leaves the Saved flags unset and reaches
                    // SetMenuState, which returns false.
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Use mode shows every sign-off and review item on the main popup and keeps the
        /// customization-pane item hidden. Stand-alone client items and both submenus appear only
        /// for stand-alone documents. As in build mode, the popup's Enabled follows the license.
        /// </summary>
        private static void UseModeMenu()
        {
            using (FunctionTimer t = new FunctionTimer(Level.function))
            {
                try
                {
                    Globals.ThisDocument.ReactivateIfNotActive();
                    CommandBar cbActiveMenuBar = null;
                    CommandBarPopup cbppTorreZaMenu = null, cbppStandAloneInsertClientDataMenu = null, cbppStandAloneTickMarkMenu = null;

                    // Unlike BuildModeMenu, all three lookups share one try. A failure at the menu
                    // bar or at the main popup ends the same way: whatever was not yet found stays
                    // null.
                    try
                    {
                        cbActiveMenuBar = ((Application)Globals.ThisDocument.ThisApplication).CommandBars["Menu Bar"] as CommandBar;
                        if (cbActiveMenuBar != null)
                        {
                            cbppTorreZaMenu = cbActiveMenuBar.Controls[Resources.TorreZaMenuTexts.Split('|')[0]] as CommandBarPopup;
                            cbppStandAloneInsertClientDataMenu = cbppTorreZaMenu.Controls[Resources.StandAloneInsertClientDataTexts.Split('|')[0]] as CommandBarPopup;
                            cbppStandAloneTickMarkMenu = cbppTorreZaMenu.Controls[Resources.StandAloneTickMarkTexts.Split('|')[0]] as CommandBarPopup;
                        }
                    }
                    catch
                    { }

                    if (cbppTorreZaMenu != null)
                    {
                        cbppTorreZaMenu.Enabled = Globals.ThisDocument.HasLicense;

                        ConfigItem(cbppTorreZaMenu.Controls, Resources.SignoffMenuTexts, true);
                        ConfigItem(cbppTorreZaMenu.Controls, Resources.MarkAsNAMenuTexts, true);
                        ConfigItem(cbppTorreZaMenu.Controls, Resources.DeleteSignOffMenuTexts, true);
                        ConfigItem(cbppTorreZaMenu.Controls, Resources.ConfigureSignOffMenuTexts, true);
                        ConfigItem(cbppTorreZaMenu.Controls, Resources.ResetAnswerMenuTexts, true);
                        ConfigItem(cbppTorreZaMenu.Controls, Resources.ViewTipsMenuTexts, true);
                        ConfigItem(cbppTorreZaMenu.Controls, Resources.WorkpaperPropertiesMenuTexts, true);
                        ConfigItem(cbppTorreZaMenu.Controls, Resources.InsertRowAboveMenuTexts, true);
                        ConfigItem(cbppTorreZaMenu.Controls, Resources.InsertRowBelowMenuTexts, true);
                        ConfigItem(cbppTorreZaMenu.Controls, Resources.DeleteRowsMenuTexts, true);
                        ConfigItem(cbppTorreZaMenu.Controls, Resources.TrackChangesMenuTexts, true);
                        ConfigItem(cbppTorreZaMenu.Controls, Resources.ShowAllReviewersMenuTexts, true);
                        ConfigItem(cbppTorreZaMenu.Controls, Resources.AcceptAllChangesMenuTexts, true);
                        // Hidden here; SetCustomizationReviewMenuState is what shows and enables
                        // this item directly.
                        ConfigItem(cbppTorreZaMenu.Controls, Resources.ShowCustomizationPane, false);

                        // These entries follow the stand-alone flag: true shows them and false
                        // hides them. They have no separate license check beyond the popup's own
                        // Enabled.
                        ConfigItem(cbppTorreZaMenu.Controls, Resources.StandAloneClientInfoTexts, Globals.ThisDocument.IsThisDocumentKTStandAlone);
                        ConfigItem(cbppTorreZaMenu.Controls, Resources.StandAloneRefreshClientInfoTexts, Globals.ThisDocument.IsThisDocumentKTStandAlone);

                        if (cbppStandAloneInsertClientDataMenu != null)
                        {
                            ConfigItem(cbppStandAloneInsertClientDataMenu.Controls, Resources.StandAloneClientNameTexts, Globals.ThisDocument.IsThisDocumentKTStandAlone);
                            ConfigItem(cbppStandAloneInsertClientDataMenu.Controls, Resources.StandAloneClientBeginDateTexts, Globals.ThisDocument.IsThisDocumentKTStandAlone);
                            ConfigItem(cbppStandAloneInsertClientDataMenu.Controls, Resources.StandAloneClientEndDateTexts, Globals.ThisDocument.IsThisDocumentKTStandAlone);

                            // The submenu's own visibility follows the same flag as its items, so
                            // a non-stand-alone document sees neither.
                            cbppStandAloneInsertClientDataMenu.Visible = Globals.ThisDocument.IsThisDocumentKTStandAlone;
                        }

                        if (cbppStandAloneTickMarkMenu != null)
                        {
                            ConfigItem(cbppStandAloneTickMarkMenu.Controls, Resources.StandAloneTickMarkToolbarTexts, Globals.ThisDocument.IsThisDocumentKTStandAlone);
                            ConfigItem(cbppStandAloneTickMarkMenu.Controls, Resources.StandAloneTickMarkDefinationTexts, Globals.ThisDocument.IsThisDocumentKTStandAlone);

                            cbppStandAloneTickMarkMenu.Visible = Globals.ThisDocument.IsThisDocumentKTStandAlone;
                        }
                    }

                    CommandBarPopup cbppHelpMenu = null;
                    try
                    {
                        if (cbActiveMenuBar != null)
                            cbppHelpMenu = cbActiveMenuBar.Controls["&Help"] as CommandBarPopup;
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        GaldalinTrace.WriteLine("Unable to find Word's Help menu");
                    }

                    if (cbppHelpMenu != null)
                    {
                        // The comparison ignores case, so "en-au" and "EN-AU" both give 0. Only
                        // for that locale is the website item touched, and it is made visible but
                        // disabled. For other locales it keeps whatever state it had.
                        if (string.Compare(Globals.ThisDocument.Locale, "EN-AU", true) == 0)
                        {
                            ConfigItem(cbppHelpMenu.Controls, Resources.GaldalinTorreZaWebsite, true, false);
                        }

                        // Here the four-argument overload sets Enabled. BuildModeMenu sets it on
                        // the button directly instead.
                        ConfigItem(cbppHelpMenu.Controls, Resources.KTGuidanceTexts, true, Globals.ThisDocument.HasLicense && Globals.ThisDocument.IsHelpFileExisted);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Use-mode toolbar: every add-in button is shown and enabled by license. The five
        /// stand-alone buttons are shown only for stand-alone documents, still enabled by license.
        /// </summary>
        private static void UseModeToolbar()
        {
            using (FunctionTimer t = new FunctionTimer(Level.function))
            {
                try
                {
                    Globals.ThisDocument.ReactivateIfNotActive();
                    CommandBar cbToolbar = null;

                    try
                    {
                        cbToolbar = ((Application)Globals.ThisDocument.ThisApplication).CommandBars[Resources.TorreZaToolbarTexts.Split('|')[0]];
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        GaldalinTrace.WriteLine("Unable to find TorreZa toolbar");
                    }

                    if (cbToolbar != null)
                    {
                        bool bLicensed = Globals.ThisDocument.HasLicense;
                        ConfigItem(cbToolbar.Controls, Resources.SignoffMenuTexts, true, bLicensed);
                        ConfigItem(cbToolbar.Controls, Resources.MarkAsNAMenuTexts, true, bLicensed);
                        ConfigItem(cbToolbar.Controls, Resources.DeleteSignOffMenuTexts, true, bLicensed);
                        ConfigItem(cbToolbar.Controls, Resources.ConfigureSignOffMenuTexts, true, bLicensed);
                        ConfigItem(cbToolbar.Controls, Resources.ResetAnswerMenuTexts, true, bLicensed);
                        ConfigItem(cbToolbar.Controls, Resources.ViewTipsMenuTexts, true, bLicensed);
                        ConfigItem(cbToolbar.Controls, Resources.AccountResearchManagerTexts, true, bLicensed);
                        // Same rule as in build mode: disabled unless licensed and the help file
                        // exists.
                        ConfigItem(cbToolbar.Controls, Resources.KTGuidanceTexts, true, bLicensed && Globals.ThisDocument.IsHelpFileExisted);
                        ConfigItem(cbToolbar.Controls, Resources.InsertRowAboveMenuTexts, true, bLicensed);
                        ConfigItem(cbToolbar.Controls, Resources.InsertRowBelowMenuTexts, true, bLicensed);
                        ConfigItem(cbToolbar.Controls, Resources.DeleteRowsMenuTexts, true, bLicensed);

                        // Visibility follows the stand-alone flag, while enabling follows the
                        // license. A licensed document that is not stand-alone therefore gets
                        // these buttons hidden but enabled.
                        ConfigItem(cbToolbar.Controls, Resources.StandAloneClientNameTexts, Globals.ThisDocument.IsThisDocumentKTStandAlone, bLicensed);
                        ConfigItem(cbToolbar.Controls, Resources.StandAloneClientBeginDateTexts, Globals.ThisDocument.IsThisDocumentKTStandAlone, bLicensed);
                        ConfigItem(cbToolbar.Controls, Resources.StandAloneClientEndDateTexts, Globals.ThisDocument.IsThisDocumentKTStandAlone, bLicensed);
                        ConfigItem(cbToolbar.Controls, Resources.StandAloneTickMarkToolbarTexts, Globals.ThisDocument.IsThisDocumentKTStandAlone, bLicensed);
                        ConfigItem(cbToolbar.Controls, Resources.StandAloneRefreshClientInfoTexts, Globals.ThisDocument.IsThisDocumentKTStandAlone, bLicensed);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Use-mode context menu: the sign-off, N/A, reset and tips items are shown and enabled by
        /// license, and the stand-alone client popups are shown for stand-alone documents. Here a
        /// menu that cannot be found is traced, whereas the build-mode version ignores it.
        /// </summary>
        private static void UseModeRightClickMenu(string strMenuText)
        {
            using (FunctionTimer t = new FunctionTimer(Level.function, strMenuText))
            {
                try
                {
                    Globals.ThisDocument.ReactivateIfNotActive();
                    CommandBar cbMenuBar = null;
                    try
                    {
                        cbMenuBar = ((Application)Globals.ThisDocument.ThisApplication).CommandBars[strMenuText];
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                    }

                    if (cbMenuBar != null)
                    {
                        bool bLicensed = Globals.ThisDocument.HasLicense;

                        ConfigItem(cbMenuBar.Controls, Resources.SignoffMenuTexts, true, bLicensed);
                        ConfigItem(cbMenuBar.Controls, Resources.MarkAsNAMenuTexts, true, bLicensed);
                        ConfigItem(cbMenuBar.Controls, Resources.ResetAnswerMenuTexts, true, bLicensed);
                        ConfigItem(cbMenuBar.Controls, Resources.ViewTipsMenuTexts, true, bLicensed);

                        ConfigItem(cbMenuBar.Controls, Resources.StandAloneClientNamePopupTexts, Globals.ThisDocument.IsThisDocumentKTStandAlone, bLicensed);
                        ConfigItem(cbMenuBar.Controls, Resources.StandAloneClientBeginDatePopupTexts, Globals.ThisDocument.IsThisDocumentKTStandAlone, bLicensed);
                        ConfigItem(cbMenuBar.Controls, Resources.StandAloneClientEndDatePopupTexts, Globals.ThisDocument.IsThisDocumentKTStandAlone, bLicensed);

                        // Only the three table menus have their row-customization items touched.
                        // They are hidden, with Enabled following the license, and
                        // SetAcceptRejectCustomizationMenuState is what can make them visible. On
                        // the other twelve menus these items keep their previous state.
                        if (strMenuText == "Table Text"
                            || strMenuText == "Tables"
                            || strMenuText == "Whole Table")
                        {
                            ConfigItem(cbMenuBar.Controls, Resources.AcceptRowCustomization, false, bLicensed);
                            ConfigItem(cbMenuBar.Controls, Resources.RejectRowCustomization, false, bLicensed);
                            ConfigItem(cbMenuBar.Controls, Resources.AcceptAllRowCustomization, false, bLicensed);
                            ConfigItem(cbMenuBar.Controls, Resources.RejectAllRowCustomization, false, bLicensed);
                        }
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }


        private static void ToggleMenuItems()
        {
            try
            {
                Globals.ThisDocument.ReactivateIfNotActive();

                CommandBar cbActiveMenuBar = null;

                CommandBarPopup cbppTorreZaMenu = null;

                try
                { cbActiveMenuBar = ((Application)Globals.ThisDocument.ThisApplication).CommandBars["Menu Bar"] as CommandBar; }
                catch
                { }
                try
                {
                    if (cbActiveMenuBar != null)
                        cbppTorreZaMenu = cbActiveMenuBar.Controls[Resources.TorreZaMenuTexts.Split('|')[0]] as CommandBarPopup;
                }
                catch
                { }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }



        /// <summary>
        /// Finds one control by the caption before the first '|' of strMenuItemTexts and sets both
        /// Visible and Enabled. Each property is written only when it differs from the current
        /// value, so a control already in the wanted state gets no property write.
        /// </summary>
        private static void ConfigItem(CommandBarControls controls, string strMenuItemTexts, bool bVisible, bool bEnabled)
        {
            try
            {
                // Split always returns at least one element, so a text without '|' is used whole
                // as the caption; "A|B" gives "A".
                CommandBarControl c = controls[strMenuItemTexts.Split('|')[0]];
                if (c.Visible != bVisible)
                    c.Visible = bVisible;
                if (c.Enabled != bEnabled)
                    c.Enabled = bEnabled;
            }
            catch (Exception ex)
            {
                // A missing control or a failed write is traced with the full resource text and
                // not rethrown. One absent item therefore never stops the remaining ConfigItem
                // calls or the pass around them.
                GaldalinTrace.WriteLine("Error configuring CommandBarControl: " + strMenuItemTexts);
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Visibility-only overload: Enabled keeps whatever state it had, and lookup and error
        /// handling match the four-argument version.
        /// </summary>
        private static void ConfigItem(CommandBarControls controls, string strMenuItemTexts, bool bVisible)
        {
            try
            {
                CommandBarControl c = controls[strMenuItemTexts.Split('|')[0]];
                if (c.Visible != bVisible)
                    c.Visible = bVisible;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteLine("Error configuring CommandBarControl: " + strMenuItemTexts);
                GaldalinTrace.WriteException(ex);
            }
        }


        /// <summary>
        /// Hides or shows the KT menu and toolbar
        /// </summary>
        public static void HideFromAddInsTab( Boolean bHideUnhideOption)
        {
            // The menu is handled first, then the toolbar, with the same flag for both. Each
            // helper traces its own errors, and nothing propagates to the caller.
            using (FunctionTimer t = new FunctionTimer())
            {
                try
                {
                    HideUnHideKnowledgeToolMenu(bHideUnhideOption);

                    HideUnHideToolBars(bHideUnhideOption);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }


        /// <summary>
        /// Sets the add-in toolbar's Enabled and Visible to the same flag, so a hidden toolbar is
        /// also disabled. A toolbar not found by name is traced and left alone.
        /// </summary>
        private static void HideUnHideToolBars(Boolean bHideUnhideOption)
        {
            using (FunctionTimer t = new FunctionTimer())
            {
                try
                {
                    CommandBar cbToolbar = null;

                    try
                    {
                        cbToolbar = ((Application)Globals.ThisDocument.ThisApplication).CommandBars[Resources.TorreZaToolbarTexts.Split('|')[0]];
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        GaldalinTrace.WriteLine("Unable to find TorreZa toolbar");
                    }

                    if (cbToolbar != null)
                    {
                        cbToolbar.Enabled = bHideUnhideOption;   
                        cbToolbar.Visible = bHideUnhideOption;
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }



        /// <summary>
        /// Shows or hides the main popup, its two stand-alone submenus and the add-in's three Help
        /// menu items, all with the one flag. Each Help item has its own try, so a missing guidance
        /// item does not stop the research and website items.
        /// </summary>
        private static void HideUnHideKnowledgeToolMenu(Boolean bHideUnhideOption)
        {
            using (FunctionTimer t = new FunctionTimer())
            {
                try
                {
                    Globals.ThisDocument.ReactivateIfNotActive();
                    CommandBar cbActiveMenuBar = null;

                    CommandBarPopup cbppTorreZaMenu = null, cbppStandAloneInsertClientDataMenu = null, cbppStandAloneTickMarkMenu = null;

                    try
                    {
                        cbActiveMenuBar = ((Application)Globals.ThisDocument.ThisApplication).CommandBars["Menu Bar"] as CommandBar;
                    }
                    catch
                    { }

                    try
                    {
                        if (cbActiveMenuBar != null)
                        {
                            // As in the mode passes, a missing main popup makes the next line
                            // throw, which leaves both submenus null.
                            cbppTorreZaMenu = cbActiveMenuBar.Controls[Resources.TorreZaMenuTexts.Split('|')[0]] as CommandBarPopup;
                            cbppStandAloneInsertClientDataMenu = cbppTorreZaMenu.Controls[Resources.StandAloneInsertClientDataTexts.Split('|')[0]] as CommandBarPopup;
                            cbppStandAloneTickMarkMenu = cbppTorreZaMenu.Controls[Resources.StandAloneTickMarkTexts.Split('|')[0]] as CommandBarPopup;
                        }
                    }
                    catch
                    { }

                    // Each part is changed only if it was found; parts that are absent are skipped
                    // without tracing.
                    if (cbppTorreZaMenu != null)
                        cbppTorreZaMenu.Visible = bHideUnhideOption;

                    if (cbppStandAloneInsertClientDataMenu != null)
                        cbppStandAloneInsertClientDataMenu.Visible = bHideUnhideOption;

                    if (cbppStandAloneTickMarkMenu != null)
                        cbppStandAloneTickMarkMenu.Visible = bHideUnhideOption;

                    CommandBarPopup cbppHelpMenu = null;


                    try
                    {
                        if (cbActiveMenuBar != null)
                            cbppHelpMenu = cbActiveMenuBar.Controls["&Help"] as CommandBarPopup;//THIS IS NOT PART OF keyboard short-cuts and is not ready to be language-safe
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        GaldalinTrace.WriteLine("Unable to find Word's Help menu");
                    }



                    if (cbppHelpMenu != null)
                    {
                        CommandBarButton cbbChild = null;


                        try
                        {
                            // A missing item or a non-button control leaves cbbChild null. The
                            // Visible write then throws and is traced with the item named in the
                            // message.
                            cbbChild = cbppHelpMenu.Controls[Resources.KTGuidanceTexts.Split('|')[0]] as CommandBarButton;
                            cbbChild.Visible = bHideUnhideOption;
                        }
                        catch (Exception ex)
                        {
                            GaldalinTrace.WriteException(ex);
                            GaldalinTrace.WriteLine("Unable to initialize Help | Galdalin TorreZa Guidance");
                        }

                        try
                        {
                            cbbChild = cbppHelpMenu.Controls[Resources.AccountResearchManagerTexts.Split('|')[0]] as CommandBarButton;
                            cbbChild.Visible = bHideUnhideOption;
                        }
                        catch (Exception ex)
                        {
                            GaldalinTrace.WriteException(ex);
                            GaldalinTrace.WriteLine("Unable to initialize Help | ARM");
                        }

                        try
                        {
                            cbbChild = cbppHelpMenu.Controls[Resources.GaldalinTorreZaWebsite.Split('|')[0]] as CommandBarButton;
                            cbbChild.Visible = bHideUnhideOption;
                        }
                        catch (Exception ex)
                        {
                            GaldalinTrace.WriteException(ex);
                            GaldalinTrace.WriteLine("Unable to initialize Help | Galdalin TorreZa Website");
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Only traced; callers never see an exception from this method.
                    GaldalinTrace.WriteException(ex);
                }
            }
        }


     
        /// <summary>
        /// Sets the customization-pane item on the main popup directly, without the semaphores used
        /// by SetMenuState. The lookups have no inner try, so a missing menu bar or popup throws
        /// into the outer catch and is only traced. Both flags are written without comparing them
        /// to the current values.
        /// </summary>
        public static void SetCustomizationReviewMenuState(bool bVisible, bool bEnabled)
        {
            using (FunctionTimer t = new FunctionTimer())
            {
                try
                {
                    CommandBar cbActiveMenuBar = null;
                    CommandBarPopup cbpTorreZaMenu = null;

                    cbActiveMenuBar = ((Application)Globals.ThisDocument.ThisApplication).CommandBars["Menu Bar"] as CommandBar;

                    if (cbActiveMenuBar != null)
                        cbpTorreZaMenu = cbActiveMenuBar.Controls[Resources.TorreZaMenuTexts.Split('|')[0]] as CommandBarPopup;

                    if (cbpTorreZaMenu != null)
                    {
                        CommandBarControls cbControls = cbpTorreZaMenu.Controls;
                        string strMenuItemTexts = Resources.ShowCustomizationPane.Split('|')[0];
                        // The cast gives null for a control that is not a button, and that case is
                        // skipped silently.
                        CommandBarButton cbPane = cbControls[strMenuItemTexts] as CommandBarButton;

                        if (cbPane != null)
                        {
                            cbPane.Visible = bVisible;
                            cbPane.Enabled = bEnabled;
                        }
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }
       

        #region Private Methods
        /// <summary>
        /// Applies the same visible and enabled pair to the four row-customization items on the
        /// three table context menus. Each menu is handled on its own, so a missing menu does not
        /// stop the others.
        /// </summary>
        public static void SetAcceptRejectCustomizationMenuState( bool bVisible, bool bEnabled)
        {
            ShowHidePopupMenu("Tables", bVisible, bEnabled);
            ShowHidePopupMenu("Whole Table", bVisible, bEnabled);
            ShowHidePopupMenu("Table Text", bVisible, bEnabled);
        }

        /// <summary>
        /// Returns true only when Word's version parses to 12.0 or higher and a COM add-in with the
        /// given ProgID can be retrieved. Example: "12.0" parses to 12.0, passes the check, and the
        /// add-in lookup decides; "11.0" returns false without any lookup. The invariant culture
        /// keeps '.' as the decimal separator whatever the user's regional settings.
        /// </summary>
        private static Boolean IsHideFromAddInsTab()
        {
            try
            {
                if (double.Parse(((Application)Globals.ThisDocument.ThisApplication).Version, System.Globalization.CultureInfo.InvariantCulture) >= 12.0)
                {
                    object addInId = ("Galdalin.Ribbon.WordAddIn");

                    try
                    {
                        // COMAddIns.Item raises an error when no add-in matches. The empty catch
                        // turns that into the false result at the end.
                        COMAddIn NewComAddin = ((Application)Globals.ThisDocument.ThisApplication).COMAddIns.Item(ref addInId);

                        if (NewComAddin != null)
                            return true;
                    }
                    catch
                    {
                    }
                }
            }
            catch (Exception ex)
            {
                // A version string that does not parse is traced and also leads to false.
                GaldalinTrace.WriteException(ex);
            }

            return false;
        }

      
        /// <summary>
        /// Finds a context menu by name and sets Visible and Enabled on its four accept/reject row
        /// items through ConfigItem. Failure to find the menu is swallowed without tracing, while
        /// ConfigItem traces its own per-item failures.
        /// </summary>
        private static void ShowHidePopupMenu(string strItemName, bool bVisible,bool bEnabled)
        {
            CommandBar cb = null;

            try
            {
                cb = ((Application)Globals.ThisDocument.ThisApplication).CommandBars[strItemName] as CommandBar;
            }
            catch
            { }

            try
            {
                if (cb != null)
                {
                    String strMenuItemTexts = string.Empty;
                    strMenuItemTexts = Resources.AcceptRowCustomization;
                    // The full resource text is passed, and ConfigItem takes the caption before
                    // the first '|' itself.
                    ConfigItem(cb.Controls, strMenuItemTexts, bVisible, bEnabled);

                    strMenuItemTexts = Resources.RejectRowCustomization;
                    ConfigItem(cb.Controls, strMenuItemTexts, bVisible, bEnabled);

                    strMenuItemTexts = Resources.AcceptAllRowCustomization;
                    ConfigItem(cb.Controls, strMenuItemTexts, bVisible, bEnabled);

                    strMenuItemTexts = Resources.RejectAllRowCustomization;
                    ConfigItem(cb.Controls, strMenuItemTexts, bVisible, bEnabled);
                }
            }

            catch
            { }
        }
        #endregion // #region Private Methods
    }
}
