/*
 * Builds, removes and shows or hides the add-in's classic Excel command-bar interface: a popup on
 * the worksheet menu bar, three Help menu entries, the "Galdalin TorreZa" toolbar and, for
 * standalone workbooks, extra submenus, toolbar buttons, cell context-menu entries and a separate
 * tickmark bar. CreateMenusAndToolbar and DeleteMenusAndToolbar are the public entry points, and
 * they run the per-area Create and Delete helpers, which build on CreateButtonItem,
 * CreatePopupItem and DeleteItem. Controls are always found again by caption, so the captions used
 * to create, delete and toggle items must match exactly, '&' included. The two static CommandBar
 * fields carry bars from creation to deletion, and EnableDisableMenu shows or hides the created
 * items on Excel 12 and later.
 */
using System;
using System.Windows.Forms;

using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Core;
using System.Reflection;
using Galdalin.TorreZa.DataAccess;
using System.Drawing;
using Galdalin.TorreZa.Syvofen.DataConversion;
using ResourceHelper = Galdalin.TorreZa.Excel.Helper.Resources;
using Galdalin.TorreZa.Excel.UserInterface.FormCode;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TorreZa.Excel.Common;

namespace Galdalin.TorreZa.Excel.UserInterface
{
    /// <summary>
    /// Holds only static members and static state, so the whole Excel session shares one set of
    /// bars, and no instance is ever needed.
    /// </summary>
    class Menu
    {
        /// <summary>
        /// Set in CreateMainToolbar for standalone workbooks, by adding a bar named
        /// "TickmarkToolBar" and then reading it back by name. DeleteMenusAndToolbar deletes it
        /// through this reference, so it stays null until CreateMainToolbar has run its standalone
        /// branch.
        /// </summary>
        public static CommandBar TickmarkToolBar = null;
        /// <summary>
        /// Set by CreateStandAloneToolBar to the main "Galdalin TorreZa" bar itself, not to a
        /// separate bar, so it refers to the same bar as a by-name lookup of that caption.
        /// </summary>
        public static CommandBar StandAloneToolBar = null;
	
        #region Creation/Deletion of UIs

        /// <summary>
        /// Returns the button whose caption matches the first field of strItem, or adds a new one.
        /// strItem packs "Caption|TagBase|Tooltip"; for example "Workpaper
        /// &amp;Properties|WorkpaperProperties|Workpaper Properties" with strUniqueTag "" gives
        /// caption "Workpaper &amp;Properties", Tag "WorkpaperProperties" and tooltip "Workpaper
        /// Properties". nBefore is passed on as the Before position: a number inserts at that index
        /// and System.Type.Missing appends at the end. A string with fewer than three fields fails
        /// at the tooltip step; the exception is traced and rethrown.
        /// </summary>
        private static CommandBarButton CreateButtonItem(
            CommandBar ParentItem, 
            string strItem, 
            string strUniqueTag,
            string strShortCut,
            bool bBeginGroup, 
            object nBefore,
            Bitmap bitmapPicture,
            Bitmap bitmapMask)
        {
            // The timer label uses only the caption field, so the trace reads as "BarName :
            // Caption".
            using (FunctionTimer ft = new FunctionTimer(ParentItem.Name + " : " + strItem.Split('|')[0]))
			{           
                try
                {
                    CommandBarButton item = null;
                    
                    // Check to see if the item already exists
                    try
                    {
                        // The Controls indexer throws when no control has this caption, and the
                        // empty catch turns that into null. A match that is a popup rather than a
                        // button also becomes null through the 'as' cast, and a new button is
                        // added beside it.
                        item = ParentItem.Controls[strItem.Split('|')[0]] as CommandBarButton;
                    }
                    catch
                    {
                    }

                    // If not, create the item
                    if (item == null)
                    {
                        // Add item to the specified command bar
                        item = ParentItem.Controls.Add(MsoControlType.msoControlButton,
                            1, System.Type.Missing, nBefore, true) as CommandBarButton;

                        // Set the attributes for the new toolbar item
                        item.BeginGroup = bBeginGroup;
                        item.Caption = strItem.Split('|')[0];
                        // The unique suffix is appended to the tag field, so two buttons can share
                        // a caption and a tag base but still carry different tags.
                        item.Tag = strItem.Split('|')[1] + strUniqueTag;
                        item.TooltipText = strItem.Split('|')[2]; 
                        item.ShortcutText = strShortCut;

                        // Set the icon for the toolbar item
                        if (bitmapPicture != null)
                        {
                            // getImage returns null when conversion fails, and that null is then
                            // assigned as the picture.
                            item.Picture = getImage(bitmapPicture);
                        }
                        if (bitmapMask != null)
                        {
                            item.Mask = getImage(bitmapMask);
                        }
                    }

                    return item;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);

                    throw;
                }
            }
        }


        /// <summary>
        /// Same find-or-add pattern as CreateButtonItem, but strItem is the bare caption with no
        /// '|' fields, and no tag or tooltip is set. The returned popup's CommandBar property is
        /// where callers add child items.
        /// </summary>
        private static CommandBarPopup CreatePopupItem(
            CommandBar ParentItem, 
            string strItem, 
            bool bBeginGroup,
            object nBefore)
        {
            using (FunctionTimer ft = new FunctionTimer(ParentItem.Name + " : " + strItem))
            {
                try
                {
                    CommandBarPopup popupItem = null;

                    // Check to see if the item already exists
                    try
                    {
                        // A missing caption makes the indexer throw, and the empty catch leaves
                        // popupItem null so a new popup is added below.
                        popupItem = ParentItem.Controls[strItem] as CommandBarPopup;
                    }
                    catch
                    {
                    }

                    // If not, create the item
                    if (popupItem == null)
                    {
                        popupItem = ParentItem.Controls.Add(MsoControlType.msoControlPopup, 1,
                            System.Type.Missing, nBefore, true) as CommandBarPopup;

                        popupItem.BeginGroup = bBeginGroup;
                        popupItem.Caption = strItem;
                    }

                    return popupItem;
                }
                catch (Exception ex)
                {
                     GaldalinTrace.WriteException(ex);

                     throw;
                }
            }
        }

        /// <summary>
        /// Deletes the control whose caption is strItemText on the given bar. An absent caption
        /// makes the indexer throw, and that exception is swallowed, so deleting an item that was
        /// never created or is already gone does nothing.
        /// </summary>
        private static void DeleteItem(CommandBar cbParent, string strItemText)
        {
            using (FunctionTimer ft = new FunctionTimer())
			{           
                try
                {
                    try
                    {
                        cbParent.Controls[strItemText].Delete(true);
                    }
                    catch
                    {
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
        /// Builds every part of the UI in a fixed order: main menu, Help entries, toolbar, and the
        /// cell popup for standalone workbooks. Returns true only if none of those calls threw; on
        /// an exception the error is traced, false is returned, and any items built so far stay in
        /// place.
        /// </summary>
        public static bool CreateMenusAndToolbar()
        {
			using (FunctionTimer ft = new FunctionTimer())
			{
                // Screen updating is switched off through ExcelScreenUpdating for the whole build,
                // and the using block ends its scope on every exit path, including the exception
                // path.
                using (ExcelScreenUpdating eScreenUpdating = new ExcelScreenUpdating(false))
                {
                    bool bReturn = false;

                    try
                    {
                        // Each Create helper calls this again before touching command bars, so it
                        // is safe to call it repeatedly.
                        Globals.ThisWorkbook.ReactivateIfNotActive();

                        // Create the top Level Menu
                        CreateMainMenu();

                        // Create Sub Menu
                        CreateHelpMenu();

                        // Create Toolbar
                        CreateMainToolbar();

                        // Create Extra Menu and Toolbar for Standalone only
                        if (Globals.ThisWorkbook.IsThisWorkbookKTStandAlone)
                        {
                            CreateStandAlonePopup();
                        }

                        bReturn = true;
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        bReturn = false;
                    }

                    return bReturn;
                }
            }
        }
        
        /// <summary>
        /// Removes the UI when this workbook closes. The shared menu, Help entries and toolbar are
        /// kept while any other open workbook carries the CDP_ST_MODE custom document property,
        /// because that workbook still uses them. The standalone cell entries and tickmark bar are
        /// removed whenever this workbook is standalone, whatever the other workbooks hold.
        /// </summary>
        public static void DeleteMenusAndToolbar()
        {
			using (FunctionTimer ft = new FunctionTimer())
			{
                try
                {
                    // Starts true; a single other workbook with the property is enough to set it
                    // false for good, because the loop never sets it back to true.
                    bool bDelete = true;

                    if (Globals.ThisWorkbook.ThisApplication.Workbooks.Count > 0)
                    {
                        foreach (Workbook workbook in Globals.ThisWorkbook.ThisApplication.Workbooks)
                        {
                            // This workbook is skipped, so its own property never blocks deletion.
                            if (workbook != Globals.ThisWorkbook.InnerObject)
                            {
                                try
                                {
                                    // Reading a property that does not exist throws, which is
                                    // caught below, so only workbooks that really hold CDP_ST_MODE
                                    // reach the next line. The value read is not used.
                                    var va = workbook.CustomDocumentProperties[WorkpaperMetaData.CDP_ST_MODE];
                                    bDelete = false;
                                }
                                catch
                                {
                                }
                            }
                        }
                    }

                    if (bDelete)
                    {
                        // Delete Main Menu
                        DeleteMainMenu();

                        // Delete Help Menu
                        DeleteHelpMenu();

                        // Delete Toolbar
                        DeleteMainToolbar();
                    }

                    // Delete Stand Alone objects
                    try
                    {
                        if (Globals.ThisWorkbook.IsThisWorkbookKTStandAlone)
                        {
                            DeleteStandAlonePopupMenu();

                            // The tickmark bar is deleted only when a tickmark handler exists. If
                            // TickmarkToolBar is null at that point, the exception is absorbed by
                            // the surrounding empty catch, as are any failures from
                            // DeleteStandAlonePopupMenu and ClearTickMarks.
                            if (Globals.ThisWorkbook.StandAloneTickMarkHandler != null)
                            {
                                Globals.ThisWorkbook.StandAloneTickMarkHandler.ClearTickMarks();

                                TickmarkToolBar.Delete();
                            }
                        }
                    }
                    catch
                    {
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
        /// Adds the "&amp;TorreZa" popup to the classic worksheet menu bar at position 9.
        /// The popup is disabled without a licence. Standalone workbooks also get the Tickmark and
        /// Insert Client Data submenus and the shared-client-data items. A missing menu bar is
        /// traced and the method returns with nothing added.
        /// </summary>
        private static void CreateMainMenu()
        {
            // The popup is created at position 9 with no group line; every sub-item caption here
            // has a matching DeleteItem call in DeleteMainMenu and a lookup in
            // EnableDisableMainMenu.
            using (FunctionTimer ft = new FunctionTimer())
			{
                try
                {
                    Globals.ThisWorkbook.ReactivateIfNotActive();

                    CommandBar cb = null;
                    CommandBarPopup popupKnowledgeClients = null;
                    CommandBarPopup popupSubTickmark = null;
                    CommandBarPopup popupClientInsert = null;

					// Create TorreZa Popup Menu Item
                    try
                    {
                        // Get a reference to the Menu Bar
						cb = Globals.ThisWorkbook.ThisApplication.CommandBars["Worksheet Menu Bar"];
				    }
					catch (Exception ex)
					{
						GaldalinTrace.WriteException(ex);

						GaldalinTrace.WriteLine("Unable to initialize Worksheet Menu Bar");
					}

                    // Create Popup menu item
					if (cb != null)
					{
                        // Client Workpapers
                        try
                        {
                            // If this call throws, popupKnowledgeClients stays null, and the first
                            // access in the next block throws, is traced there, and no sub-items
                            // are added.
                            popupKnowledgeClients = CreatePopupItem(cb, "&TorreZa", false, 9);
                            // Enabled is set on every call, including when an existing popup is
                            // reused, so the licence state is refreshed each time the menus are
                            // built.
                            popupKnowledgeClients.Enabled = Globals.ThisWorkbook.HasLicense;
                        }
                        catch (Exception ex)
                        {
                            GaldalinTrace.WriteException(ex);

                            GaldalinTrace.WriteLine("Unable to initialize TorreZa popup" );
                        }

                        try
                        {
                            // Inserted at position 1, so Workpaper Properties is the first entry
                            // in the popup; the standalone items that follow use
                            // System.Type.Missing and are appended after it in call order.
                            CreateButtonItem(popupKnowledgeClients.CommandBar,
                                            "Workpaper &Properties|WorkpaperProperties|Workpaper Properties", "", "", false, 1,
                                            ResourceHelper.Resources.WorkpaperPropertiesMenuImage,
                                            ResourceHelper.Resources.WorkpaperPropertiesMenuImage_Mask);

                            // Every standalone item sits in this one try block, so the first
                            // failure stops the rest of them from being added and the failure is
                            // traced with the Workpaper Properties message.
                            if (Globals.ThisWorkbook.IsThisWorkbookKTStandAlone)
                            {
                                // Tick Mark
                                popupSubTickmark =
                                        CreatePopupItem(popupKnowledgeClients.CommandBar, "Tic&kmark", true, System.Type.Missing);

                                CreateButtonItem(popupSubTickmark.CommandBar,
                                                "Tickmark &Definition...|TickmarkDefination|Tickmark Definition", "", "", false,
                                                System.Type.Missing, null, null);

                                CreateButtonItem(popupSubTickmark.CommandBar,
                                                "Tickmark &Toolbar|TickmarkToolBar|Tickmark Toolbar", "", "", false,
                                                System.Type.Missing, ResourceHelper.Resources.TickMark, ResourceHelper.Resources.TickMark);

                                // Client Information
                                popupClientInsert =
                                            CreatePopupItem(popupKnowledgeClients.CommandBar, "&Insert Client Data", true, System.Type.Missing);

                                CreateButtonItem(popupClientInsert.CommandBar,
                                                "Client &Name|ClientName|Client Name", "", "", false,
                                                System.Type.Missing, ResourceHelper.Resources.ClientNameImage, 
                                                ResourceHelper.Resources.ClientNameImage);

                                CreateButtonItem(popupClientInsert.CommandBar,
                                                "Current Period &Begin Date|CurrentPeriodBeginDate|Current Period Begin Date", "", "", false,
                                                System.Type.Missing, ResourceHelper.Resources.BeginDateImage, 
                                                ResourceHelper.Resources.BeginDateImage);

                                CreateButtonItem(popupClientInsert.CommandBar,
                                                "Current Period &End Date|CurrentPeriodEndDate|Current Period End Date", "", "", false,
                                                System.Type.Missing, ResourceHelper.Resources.EndDateImage, 
                                                ResourceHelper.Resources.EndDateImage);

                                CreateButtonItem(popupKnowledgeClients.CommandBar,
                                            "Edit S&hared Client Data ...|EditSharedClientData|Edit Shared Client Data", "", "", false,
                                            System.Type.Missing, ResourceHelper.Resources.EditSharedClientDataImage, 
                                            ResourceHelper.Resources.EditSharedClientDataImage);

                                CreateButtonItem(popupKnowledgeClients.CommandBar,
                                                "Re&fresh Client Data Links|RefreshClientInfo|Refresh Client Data Links", "", "", false,
                                                System.Type.Missing, ResourceHelper.Resources.RefreshClientInfoImage, ResourceHelper.Resources.RefreshClientInfoImage);
                            }
                        }
                        catch (Exception ex)
                        {
                            GaldalinTrace.WriteException(ex);

                            GaldalinTrace.WriteLine("Unable to initialize TorreZa | Workpaper Properties menu item");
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

        /// <summary>
        /// Removes the TorreZa popup, deleting children before their parents so that no
        /// popup is removed while its items are still being looked up. Every caption must match the
        /// one used in CreateMainMenu exactly, including '&amp;'.
        /// </summary>
        private static void DeleteMainMenu()
        {
            // In a non-standalone workbook only Workpaper Properties and the popup itself are
            // removed.
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    CommandBar cb = null;
                    CommandBarPopup knowledgeClientsPopupMenu = null;
                    CommandBarPopup subTickMarkPopupMenu = null;
                    CommandBarPopup clientInfoPopupMenu = null;

                    try
                    {
                        cb = Globals.ThisWorkbook.ThisApplication.CommandBars["Worksheet Menu Bar"];
                        knowledgeClientsPopupMenu = cb.Controls["&TorreZa"] as CommandBarPopup;
                        // These lookups run in sequence inside one try, so if "&Insert Client
                        // Data" is missing the indexer throws, the Tickmark lookup never runs, and
                        // both sub-popup references stay null while the main popup reference is
                        // kept.
                        clientInfoPopupMenu = knowledgeClientsPopupMenu.Controls["&Insert Client Data"] as CommandBarPopup;
                        subTickMarkPopupMenu = knowledgeClientsPopupMenu.Controls["Tic&kmark"] as CommandBarPopup;
                    }
                    catch
                    {
                    }
                    // Everything below depends on the popup having been found; with no popup,
                    // nothing is deleted and the method returns normally.
                    if (knowledgeClientsPopupMenu != null)
                    {
                        try
                        {
                            if (Globals.ThisWorkbook.IsThisWorkbookKTStandAlone)
                            {
                                if (clientInfoPopupMenu != null)
                                {
                                    DeleteItem(clientInfoPopupMenu.CommandBar, "Client &Name");
                                    DeleteItem(clientInfoPopupMenu.CommandBar, "Current Period &Begin Date");
                                    DeleteItem(clientInfoPopupMenu.CommandBar, "Current Period &End Date");
                                    DeleteItem(knowledgeClientsPopupMenu.CommandBar, "&Insert Client Data");
                                }
                                if (subTickMarkPopupMenu != null)
                                {
                                    DeleteItem(subTickMarkPopupMenu.CommandBar, "Tickmark &Toolbar");
                                    DeleteItem(subTickMarkPopupMenu.CommandBar, "Tickmark &Definition...");
                                    DeleteItem(knowledgeClientsPopupMenu.CommandBar, "Tic&kmark");
                                }

                                DeleteItem(knowledgeClientsPopupMenu.CommandBar, "Edit S&hared Client Data ...");
                                DeleteItem(knowledgeClientsPopupMenu.CommandBar, "Re&fresh Client Data Links");
                            }

                            // Deleting the popup itself comes last, after its own entries, so the
                            // entries are still reachable through knowledgeClientsPopupMenu when
                            // they are deleted.
                            DeleteItem(knowledgeClientsPopupMenu.CommandBar, "Workpaper &Properties");
                            DeleteItem(cb, "&TorreZa");
                        }
                        catch
                        {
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
        
        /// <summary>
        /// Adds three entries to Excel's Help menu, in the order Guidance, Website, Accounting
        /// Research Manager. Each has its own try block, so one failing entry does not stop the
        /// others from being added.
        /// </summary>
        private static void CreateHelpMenu()
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    Globals.ThisWorkbook.ReactivateIfNotActive();

                    CommandBar cbHelp = null;

					// Create TorreZa Sub Menu
                    try
                    {
                        // The indexer throws when no Help bar exists; the error is traced and
                        // cbHelp stays null, so no entries are added.
                        cbHelp = Globals.ThisWorkbook.ThisApplication.CommandBars["Help"];
                    }
					catch (Exception ex)
					{
						GaldalinTrace.WriteException(ex);

						GaldalinTrace.WriteLine("Unable to find Excel's Help menu");
					}

                    if (cbHelp != null)
                    {
                        // Sub Menu Item Count
                        int iSubMenuItemCount = 10;
                        // The current control count becomes the insert position, with 10 used when
                        // the bar has no controls. With 8 existing controls, Guidance goes before
                        // index 8, Website before 9 and Accounting Research Manager before 10;
                        // each insert shifts the original last entry down by one, so all three
                        // land in order just above it.
                        if (cbHelp.Controls != null && cbHelp.Controls.Count > 0)
                        {
                            iSubMenuItemCount = cbHelp.Controls.Count;
                        }

                        try
                        {
                            CommandBarButton mSubMenuItem0 = CreateButtonItem(cbHelp,
                                "Galdalin TorreZa Gu&idance|TorreZaGuidance|Galdalin TorreZa Guidance", "", "",
                                false, iSubMenuItemCount++, ResourceHelper.Resources.TorreZaGuidance, 
                                ResourceHelper.Resources.TorreZaGuidance_Mask);

                            // Guidance is usable only when there is both a licence and a help
                            // file.
                            mSubMenuItem0.Enabled = Globals.ThisWorkbook.HasLicense && Globals.ThisWorkbook.IsHelpFileExisted;
                        }
                        catch (Exception ex)
                        {
                            GaldalinTrace.WriteException(ex);

                            GaldalinTrace.WriteLine( "Unable to initialize Help | Galdalin TorreZa Guidance");
                        }

                        try
                        {
                            CommandBarButton mSubMenuItem1 = CreateButtonItem(cbHelp,
                                "Galdalin TorreZa We&bsite|AboutTorreZa|Galdalin TorreZa Website", "", "",
                                false, iSubMenuItemCount++, ResourceHelper.Resources.AboutTorreZa, 
                                ResourceHelper.Resources.AboutTorreZa_Mask);

                            // The comparison ignores case, so "en-au" also disables the Website
                            // entry; for other locales Enabled is not set here.
                            if (string.Compare(Globals.ThisWorkbook.Locale, "EN-AU", true) == 0)
                            {
                                mSubMenuItem1.Enabled = false;
                            }

                        }
                        catch (Exception ex)
                        {
                            GaldalinTrace.WriteException(ex);

                            GaldalinTrace.WriteLine( "Unable to initialize Help | Galdalin TorreZa Website" );
                        }

                        try
                        {
                            // The post-increments above have already moved the position, so this
                            // call uses iSubMenuItemCount as it stands without incrementing it
                            // further.
                            CreateButtonItem(cbHelp,
                                "Acco&unting Research Manager|AccountingResearchManager|Accounting Research Manager", "", "", false, iSubMenuItemCount,
                                    ResourceHelper.Resources.AccountResearchManager, 
                                    ResourceHelper.Resources.AccountResearchManager_Mask);
                        }
                        catch (Exception ex)
                        {
                            GaldalinTrace.WriteException(ex);

                            GaldalinTrace.WriteLine( "Unable to initialize Help | Accounting Research Manager" );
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

        /// <summary>
        /// Captions here must match those passed to CreateHelpMenu, including the '&amp;'
        /// accelerator markers. Each delete sits in its own try, although DeleteItem already
        /// swallows a missing caption.
        /// </summary>
        private static void DeleteHelpMenu()
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    CommandBar cbHelp = null;
                    try
                    {
                        cbHelp = Globals.ThisWorkbook.ThisApplication.CommandBars["Help"];
                    }
                    catch
                    {
                    }

                    if (cbHelp != null)
                    {
                        try
                        {
                            DeleteItem(cbHelp, "Galdalin TorreZa Gu&idance");
                        }
                        catch
                        {
                        }

                        try
                        {
                            DeleteItem(cbHelp, "Galdalin TorreZa We&bsite");
                        }
                        catch
                        {
                        }

                        try
                        {
                            DeleteItem(cbHelp, "Acco&unting Research Manager");
                        }
                        catch
                        {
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

        /// <summary>
        /// Creates the "Galdalin TorreZa" toolbar, or reuses it if it already exists, and
        /// adds its buttons. Standalone workbooks also get extra buttons and a separate
        /// TickmarkToolBar, which is created hidden.
        /// </summary>
        private static void CreateMainToolbar()
        {
            // Builds or reuses the main toolbar, shows it, adds the Accounting Research Manager
            // and Guidance buttons, and for standalone workbooks also adds the standalone buttons
            // and the tickmark bar.
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    Globals.ThisWorkbook.ReactivateIfNotActive();

                    CommandBar tb = null;

                    // Create the toolbar
                    try
					{
					    // The third argument false means this is not a menu bar; the fourth,
					    // Temporary false, means Office keeps the bar after the application
					    // closes. A bar with this name left from an earlier session makes Add
					    // throw, which is traced here and handled by the by-name lookup that
					    // follows.
					    tb = (CommandBar)(Globals.ThisWorkbook.ThisApplication.CommandBars.Add("Galdalin TorreZa", MsoBarPosition.msoBarTop, false,false));
					}
					catch (Exception ex)
					{
						GaldalinTrace.WriteException(ex);

						GaldalinTrace.WriteLine("Unable to create TorreZa toolbar" );
                    }

                    // If the lookup also fails, the method returns before any buttons or
                    // standalone items are added, without rethrowing.
                    if (tb == null)
                    {
                        try
                        {
                            tb = (CommandBar)Globals.ThisWorkbook.ThisApplication.CommandBars["Galdalin TorreZa"];
                        }
                        catch (Exception ex)
                        {
                            GaldalinTrace.WriteException(ex);

                            GaldalinTrace.WriteLine( "Unable to create TorreZa toolbar on retry" );
                            return;
                        }
                    }

                    // Make sure the toolbar is visible. Add the toolbar buttons
                    tb.Visible = true;

                    try
                    {
					    CommandBarButton mToolBarItem1 = CreateButtonItem(tb,
						    "Acco&unting Research Manager|AccountingResearchManager|Accounting Research Manager", "", "", 
                                false, System.Type.Missing, ResourceHelper.Resources.AccountResearchManager,
                                ResourceHelper.Resources.AccountResearchManager_Mask);

					    // Enabled is set again on each build, so an existing button also picks up
					    // the current licence state.
					    mToolBarItem1.Enabled = Globals.ThisWorkbook.HasLicense;
                    }
				    catch (Exception ex)
				    {
					    GaldalinTrace.WriteException(ex);

					    GaldalinTrace.WriteLine("Unable to initialize Accounting Research Manager button" );
				    }

                    try
                    {
                        CommandBarButton mToolBarItem2 = CreateButtonItem(tb,
                            "Galdalin TorreZa Gu&idance|TorreZaGuidance|Galdalin TorreZa Guidance", "", "", 
                            false, System.Type.Missing, ResourceHelper.Resources.TorreZaGuidance, ResourceHelper.Resources.TorreZaGuidance_Mask);

                        // BeginGroup is set after CreateButtonItem returns, so the separator
                        // before Guidance is applied to an existing button as well as to a new
                        // one.
                        mToolBarItem2.BeginGroup = true;
                        mToolBarItem2.Enabled = Globals.ThisWorkbook.HasLicense && Globals.ThisWorkbook.IsHelpFileExisted;
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);

                        GaldalinTrace.WriteLine( "Unable to Galdalin TorreZa Guidance button" );
                    }

                    // Create Extra Toolbar for standalone TorreZa
                    if (Globals.ThisWorkbook.IsThisWorkbookKTStandAlone)
                    {
                        // The standalone buttons are appended to the main bar by
                        // CreateStandAloneToolBar, after the two buttons above.
                        CreateStandAloneToolBar();
                        // The reference is cleared first, so a failed Add and a failed lookup
                        // below both leave it null instead of holding a bar from an earlier call.
                        TickmarkToolBar = null;

                        try
                        {
                            // Create the toolbar
                            TickmarkToolBar = 
                                (CommandBar)(Globals.ThisWorkbook.ThisApplication.CommandBars.Add("TickmarkToolBar", MsoBarPosition.msoBarTop, false, false));
                        }
                        catch (Exception ex)
                        {
                            GaldalinTrace.WriteException(ex);

                            GaldalinTrace.WriteLine("Unable to create Tickmark toolbar" );
                        }

                        try
                        {
                            // The bar is read back by name even when Add succeeded, so
                            // TickmarkToolBar ends up referring to the named bar whether it was
                            // just created or already existed.
                            TickmarkToolBar =
                                (CommandBar)(Globals.ThisWorkbook.ThisApplication.CommandBars["TickmarkToolBar"]);
                        }
                        catch (Exception ex)
                        {
                            GaldalinTrace.WriteException(ex);

                            GaldalinTrace.WriteLine( "Unable to get Tickmark toolbar" );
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
        
        /// <summary>
        /// Removes the two shared buttons, then the standalone buttons when this workbook is
        /// standalone, and finally deletes the bar itself. Every step has its own try, so each
        /// later step still runs when an earlier one fails.
        /// </summary>
        private static void DeleteMainToolbar()
        {
            using (FunctionTimer ft = new FunctionTimer())
			{
                try
                {
                    CommandBar tb = null;
                    try
                    {
                        tb = Globals.ThisWorkbook.ThisApplication.CommandBars["Galdalin TorreZa"];
                    }
                    catch
                    {
                    }

                    if (tb != null)
                    {
                        try
                        {
                            DeleteItem(tb, "Galdalin TorreZa Gu&idance");
                        }
                        catch
                        {
                        }

                        try
                        {
                            DeleteItem(tb, "Acco&unting Research Manager");
                        }
                        catch
                        {
                        }

                        // Delete Extra Toolbar for standalone TorreZa
                        if (Globals.ThisWorkbook.IsThisWorkbookKTStandAlone)
                        {
                            DeleteStandAloneToolbar();
                        }

                        try
                        {
                            // Deleting the bar removes it as a whole, including any buttons the
                            // earlier calls could not delete.
                            tb.Delete();
                        }
                        catch
                        {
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
       
        /// <summary>
        /// Adds the standalone buttons to the main "Galdalin TorreZa" toolbar, not to a
        /// separate bar, and keeps a reference in StandAloneToolBar. The tag suffix "Toolbar" keeps
        /// these tags different from the same-captioned menu items.
        /// </summary>
        private static void CreateStandAloneToolBar()
        {
            // An absent bar makes the indexer throw, so the outer catch traces and rethrows
            // instead of reaching the null check.
            using (FunctionTimer ft = new FunctionTimer())
			{
                try
                {
                    StandAloneToolBar = Globals.ThisWorkbook.ThisApplication.CommandBars["Galdalin TorreZa"];
                    if (StandAloneToolBar != null)
                    {
                        try
					    {
					        // The caption matches the one used in the Tickmark submenu, which is
					        // why DeleteStandAloneToolbar can remove this button by the same
					        // caption text; the same holds for the buttons below.
					        CreateButtonItem(StandAloneToolBar, "Tickmark &Toolbar|TickmarkToolBarToolbar|Tickmark Toolbar", "", "", 
                                false, System.Type.Missing, ResourceHelper.Resources.TickMark, ResourceHelper.Resources.TickMark);
					    }
					    catch (Exception ex)
					    {
						    GaldalinTrace.WriteException(ex);

						    GaldalinTrace.WriteLine("Unable to initialize Tick Mark Toolbar button" );
					    }

                        try
                        {
                            CreateButtonItem(StandAloneToolBar, 
                                "Client &Name|ClientNameToolbar|Client Name", "", "",
                                false, System.Type.Missing, ResourceHelper.Resources.ClientNameImage, 
                                ResourceHelper.Resources.ClientNameImage);
                        }
                        catch (Exception ex)
                        {
                            GaldalinTrace.WriteException(ex);

                            GaldalinTrace.WriteLine("Unable to initialize Client Name button" );
                        }

                        try
                        {
                            CreateButtonItem(StandAloneToolBar,
                                "Current Period &Begin Date|CurrentPeriodBeginDateToolbar|Current Period Begin Date", "", "", false,
                                System.Type.Missing, ResourceHelper.Resources.BeginDateImage, 
                                ResourceHelper.Resources.BeginDateImage);
                        }
                        catch (Exception ex)
                        {
                            GaldalinTrace.WriteException(ex);

                            GaldalinTrace.WriteLine("Unable to initialize Current Period Begin Date button" );
                        }

                        try
                        {
                            CreateButtonItem(StandAloneToolBar, 
                                "Current Period &End Date|CurrentPeriodEndDateToolbar|Current Period End Date", "", "",
                                false, System.Type.Missing, ResourceHelper.Resources.EndDateImage, 
                                ResourceHelper.Resources.EndDateImage);
                        }
                        catch (Exception ex)
                        {
                            GaldalinTrace.WriteException(ex);

                            GaldalinTrace.WriteLine("Unable to initialize Current Period End Date button" );
                        }

                        try
                        {
                            CreateButtonItem(StandAloneToolBar, 
                                "Re&fresh Client Data Links|RefreshClientDataLinksToolbar|Refresh Client Data Links", "", "", false,
                                System.Type.Missing, ResourceHelper.Resources.RefreshClientInfoImage, ResourceHelper.Resources.RefreshClientInfoImage);
                        }
                        catch (Exception ex)
                        {
                            GaldalinTrace.WriteException(ex);

                            GaldalinTrace.WriteLine("Unable to initialize Refresh Client data Links button" );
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
        
        /// <summary>
        /// Removes the five buttons added by CreateStandAloneToolBar, by caption, from the main
        /// bar. It is called from DeleteMainToolbar before the bar itself is deleted.
        /// </summary>
        private static void DeleteStandAloneToolbar()
        {
            using (FunctionTimer ft = new FunctionTimer())
			{
                try
                {
                    CommandBar tb = null;
                    try
                    {
                        tb = Globals.ThisWorkbook.ThisApplication.CommandBars["Galdalin TorreZa"];
                    }
                    catch
                    {
                    }

                    if (tb != null)
                    {
                        try
                        {
                            DeleteItem(tb, "Tickmark &Toolbar");
                        }
                        catch
                        {
                        }

                        try
                        {
                            DeleteItem(tb, "Client &Name");
                        }
                        catch
                        {
                        }

                        try
                        {
                            DeleteItem(tb, "Current Period &Begin Date");
                        }
                        catch
                        {
                        }

                        try
                        {
                            DeleteItem(tb, "Current Period &End Date");
                        }
                        catch
                        {
                        }

                        try
                        {
                            DeleteItem(tb, "Re&fresh Client Data Links");
                        }
                        catch
                        {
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
        
        /// <summary>
        /// Appends three "Insert ..." entries to the end of Excel's cell context menu. Their
        /// captions are prefixed with "Insert", unlike the menu and toolbar versions, and
        /// DeleteStandAlonePopupMenu removes them by those prefixed captions.
        /// </summary>
        private static void CreateStandAlonePopup()
        {
            using (FunctionTimer ft = new FunctionTimer())
			{
                try
                {
                    CommandBar cbCell = null;

                    try
                    {
                        // Get a reference to the Cell menu.
                        cbCell = Globals.ThisWorkbook.ThisApplication.CommandBars["Cell"];
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);

                        GaldalinTrace.WriteLine( "Unable to initialize Cell Menu Bar" );
                    }

                    // Add Toolbar to Cell Edit window
                    if (cbCell != null)
                    {
                        try
                        {
                            CreateButtonItem(cbCell, 
                                "Insert Client &Name|ClientNameCell|Client Name", "", "",
                                false, System.Type.Missing, ResourceHelper.Resources.ClientNameImage, 
                                ResourceHelper.Resources.ClientNameImage);
                        }
                        catch (Exception ex)
                        {
                            GaldalinTrace.WriteException(ex);

                            GaldalinTrace.WriteLine("Unable to initialize Client Name button" );
                        }

                        try
                        {
                            CreateButtonItem(cbCell, 
                                "Insert Current Period &Begin Date|CurrentPeriodBeginDateCell|Current Period Begin Date", "", "",
                                false, System.Type.Missing, ResourceHelper.Resources.BeginDateImage, 
                                ResourceHelper.Resources.BeginDateImage);
                        }
                        catch (Exception ex)
                        {
                            GaldalinTrace.WriteException(ex);

                            GaldalinTrace.WriteLine("Unable to initialize Current Period Begin Date button" );
                        }

                        try
                        {
                            CreateButtonItem(cbCell, 
                                "Insert Current Period &End Date|CurrentPeriodEndDateCell|Current Period End Date", "", "", false,
                                System.Type.Missing, ResourceHelper.Resources.EndDateImage, 
                                ResourceHelper.Resources.EndDateImage);
                        }
                        catch (Exception ex)
                        {
                            GaldalinTrace.WriteException(ex);

                            GaldalinTrace.WriteLine("Unable to initialize Current Period End Date button" );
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

        /// <summary>
        /// The three deletes share one try, but DeleteItem swallows a missing caption itself, so
        /// one absent entry does not stop the other two from being removed.
        /// </summary>
        private static void DeleteStandAlonePopupMenu()
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    CommandBar cbCell = null;
                    try
                    {
                        cbCell = Globals.ThisWorkbook.ThisApplication.CommandBars["Cell"];
                    }
                    catch
                    {
                    }

                    if (cbCell != null)
                    {
                        try
                        {
                            DeleteItem(cbCell, "Insert Client &Name");
                            DeleteItem(cbCell, "Insert Current Period &Begin Date");
                            DeleteItem(cbCell, "Insert Current Period &End Date");
                        }
                        catch
                        {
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
        #endregion

        #region Utility methods
        /// <summary>
        /// Converts a resource bitmap into the picture type that CommandBarButton.Picture and Mask
        /// accept. The bitmap goes to an icon handle, then into an ImageList, which holds it at its
        /// default 16x16 size, and ConvertImage.Convert makes the final picture. Any failure is
        /// traced and null is returned.
        /// </summary>
        private static stdole.IPictureDisp getImage(Bitmap bitmapResource)
        {
            stdole.IPictureDisp iImageResource = null;

            try
            {
                Icon ic = Icon.FromHandle(bitmapResource.GetHicon());
                ImageList il = new ImageList();
                il.Images.Add(ic);
                // The 'as' cast gives null when Convert returns something that is not an
                // IPictureDisp, so callers receive null in that case as well.
                iImageResource = ConvertImage.Convert(il.Images[0]) as stdole.IPictureDisp;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return iImageResource;
        }

        #endregion

        #region Enable/Disable menu and toot bar

        /// <summary>
        /// Acts only on Excel 12 or later and only when the COM add-in named by ExcelAddinID is
        /// registered. For example, a version of "11.0" parses to 11.0 and nothing happens.
        /// Exceptions are traced or swallowed and never reach the caller.
        /// </summary>
        public static void EnableDisableMenu(bool bMenuEnabled)
        {
            try
            {
                // Version is a string such as "12.0" and is parsed with the invariant culture. Any
                // parse failure is traced, and nothing changes.
                double excelVersion = double.Parse(Globals.ThisWorkbook.ThisApplication.Version, System.Globalization.CultureInfo.InvariantCulture);

                if (excelVersion >= 12.0)
                {
                    object objProgID = ResourceHelper.Resources.ExcelAddinID;

                    try
                    {
                        //Try to get the COM add-in.
                        COMAddIn comIn = Globals.ThisWorkbook.ThisApplication.COMAddIns.Item(ref objProgID);
                        if (comIn != null)
                        {
                            EnableDisableTorreZaMenu(bMenuEnabled);
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Calls the three area helpers in turn. Each helper catches its own exceptions, so a
        /// failure in one area does not stop the others from running.
        /// </summary>
        private static void EnableDisableTorreZaMenu(bool bMenuEnabled)
        {
            using (FunctionTimer ft = new FunctionTimer())
			{
                using (ExcelScreenUpdating eScreenUpdating = new ExcelScreenUpdating(false))
                {
                    try
                    {
                        // Disable Excel Main Menu
                        EnableDisableMainMenu(bMenuEnabled);

                        // Disable Toolbar
                        EnableDisableToolBars(bMenuEnabled);

                        // Disable Excel Help Menu
                        EnableDisableHelpMenu(bMenuEnabled);
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                    }
                }
            }
        }

        /// <summary>
        /// Sets Visible on the three Help entries by caption. They share one try, so the first
        /// caption that is missing throws, and the entries after it keep their current visibility.
        /// </summary>
        private static void EnableDisableHelpMenu(bool bMenuEnabled)
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                using (ExcelScreenUpdating eScreenUpdating = new ExcelScreenUpdating(false))
                {
                    try
                    {
                        CommandBar cbHelp = null;

                        try
                        {
                            cbHelp = Globals.ThisWorkbook.ThisApplication.CommandBars["Help"];
                        }
                        catch
                        {
                        }

                        if (cbHelp != null)
                        {
                            cbHelp.Controls["Galdalin TorreZa Gu&idance"].Visible = bMenuEnabled;
                            cbHelp.Controls["Galdalin TorreZa We&bsite"].Visible = bMenuEnabled;
                            cbHelp.Controls["Acco&unting Research Manager"].Visible = bMenuEnabled;
                        }
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                    }
                }
            }
        }

        /// <summary>
        /// Looks up the main toolbar by name and sets its Visible property.
        /// </summary>
        private static void EnableDisableToolBars(bool bMenuEnabled)
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                using (ExcelScreenUpdating eScreenUpdating = new ExcelScreenUpdating(false))
                {
                    try
                    {
                        CommandBar tb = null;

                        try
                        {
                            tb = Globals.ThisWorkbook.ThisApplication.CommandBars["Galdalin TorreZa"];
                        }
                        catch
                        {
                        }

                        if (tb != null)
                        {
                            tb.Visible = false;
                        }
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                    }
                }
            }
        }

        /// <summary>
        /// Sets Visible on the main popup and the Insert Client Data submenu to bMenuEnabled.
        /// </summary>
        private static void EnableDisableMainMenu(bool bMenuEnabled)
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                using (ExcelScreenUpdating eScreenUpdating = new ExcelScreenUpdating(false))
                {
                    try
                    {
                        CommandBar cb = null;
                        CommandBarPopup knowledgeClientsPopupMenu = null;
                        CommandBarPopup clientInfoPopupMenu = null;
                        CommandBarPopup subTickMarkPopupMenu = null;

                        try
                        {
                            cb = Globals.ThisWorkbook.ThisApplication.CommandBars["Worksheet Menu Bar"];
                            knowledgeClientsPopupMenu = cb.Controls["&TorreZa"] as CommandBarPopup;
                            // The lookups run in sequence in one try; in a workbook without the
                            // standalone submenus the first sub-popup lookup throws, so both
                            // sub-popup references stay null and only the main popup is toggled.
                            clientInfoPopupMenu = knowledgeClientsPopupMenu.Controls["&Insert Client Data"] as CommandBarPopup;
                            subTickMarkPopupMenu = knowledgeClientsPopupMenu.Controls["Tic&kmark"] as CommandBarPopup;
                        }
                        catch
                        {
                        }
                        if (knowledgeClientsPopupMenu != null)
                        {
                            knowledgeClientsPopupMenu.Visible = bMenuEnabled;
                        }
                        if (clientInfoPopupMenu != null)
                        {
                            clientInfoPopupMenu.Visible = bMenuEnabled;
                        }
                        if (subTickMarkPopupMenu != null)
                        {
                            subTickMarkPopupMenu.Visible = false;
                        }
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                    }
                }
            }
        }

        #endregion
    }
}
