/*
 * Builds, shows and hides the tickmark command bar in Excel and keeps its on/off setting.
 * TickTool_bar only reveals a bar that already exists; otherwise it creates a new bar and fills it
 * through AddTickMarkTool. ChangeTickmark rebuilds an existing bar at its old position and
 * restores its prior visibility. AddTickMarkTool adds one button per tickmark from the tickmark
 * data. It makes a caption-only button when the tickmark has no file name, and an image button
 * otherwise. SetTickmarkToolbar applies the on/off choice for ordinary workpapers, while
 * IsTickmarkOn and SetTickmarkOn read and write the stored setting.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using Galdalin.TrialBalance.Infrastructure;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.Office;
using Galdalin.CommonLibrary.Office.Excel;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.BL.Queries;
using Galdalin.TrialBalance.BL.Tickmarks;
using System.IO;
using MenuItem = Galdalin.TrialBalance.Infrastructure.Localizer.MenuItem;

namespace Galdalin.TrialBalance.BL.Office.Excel
{
    using Excel = Microsoft.Office.Interop.Excel;

    public static class ExcelTickmarkToolbar
    {
        private const int TickmarkControlIndex = 16;

        /// <summary>
        /// Updated by SetTickmarkOn together with the stored setting.
        /// </summary>
        public static bool TickmarkToolBarOn;

        public static void TickTool_bar(Excel._Application excelApp)
        { 
            // Screen updating stays off for the whole build; the scope object is disposed on every
            // exit path, including the early returns.
            using (ScopeExcelScreenUpdating sdisableScreenUpdating = new ScopeExcelScreenUpdating(excelApp, false))
            {
                // An existing bar is only made visible here, not rebuilt; ChangeTickmark is the
                // path that rebuilds it.
                if(Galdalin.CommonLibrary.Office.ExtensionFunctions_CoreCommandBars.IsCommandBarExist(excelApp.CommandBars, MenuItem.TickmarkToolbarName))
                {
                    try
                    {
                        excelApp.CommandBars[MenuItem.TickmarkToolbarName].Visible = true;
                        return;
                    }
                    catch (Exception e)
                    {
                        GaldalinTrace.WriteException(e);
                        return;
                    }
                }
                // ResetTickMark returns msoBarTop when it finds no bar by that name, so a new bar
                // normally lands at the top; msoBarLeft is kept only if that call throws.
                var barPosition = Microsoft.Office.Core.MsoBarPosition.msoBarLeft;

                // Cannot Save, Set Tickmark, CB force add topbar
                try
                {
                    barPosition = ResetTickMark(excelApp);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }

                try
                {
                    // The final true makes the bar temporary. Each step has its own try, so later
                    // steps still run after an earlier one fails.
                    excelApp.CommandBars.Add(MenuItem.TickmarkToolbarName, barPosition, Type.Missing, true);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }

                try
                {
                    AddTickMarkTool(excelApp);
                    return;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    return;
                }
            }
        }

        /// <summary>
        /// Does nothing when the tickmark database file is absent. All exceptions are swallowed
        /// here without tracing, so the callers' catch blocks never see them.
        /// </summary>
        private static void AddTickMarkTool(Excel._Application excelApp)
        {
            try
            {
                var tickmarkData = TickmarkDataFactory.CreateTickmarkData();
                if (File.Exists(tickmarkData.TickmarkMdbPath))
                {
                    var tickmarkDatabaseDirectory = tickmarkData.TickmarkDatabaseDirectory;

                    Microsoft.Office.Core.CommandBar commandBar;
                    commandBar = excelApp.GetCommandBarSafely(MenuItem.TickmarkToolbarName);
                    foreach(var tickmark in tickmarkData.AllTickmarks())
                    {                        
                        // A tickmark without an image file gets a caption-only button that carries
                        // its Id as the parameter for the InsertTickmark action; a null result
                        // means the add failed, so the style is not set.
                        if (string.IsNullOrWhiteSpace(tickmark.Filename))
                        {
                            var tk = commandBar.AddCommandBarButtonSafely(tickmark.Name, "InsertTickmark", tickmark.Id.ToString(),
                                tickmark.Description, Microsoft.Office.Core.MsoButtonStyle.msoButtonCaption);
                            if(tk!=null)
                              tk.Style = Microsoft.Office.Core.MsoButtonStyle.msoButtonCaption;
                            continue;
                        }
                        // Image files are resolved relative to the tickmark database directory.
                        var fileName = Path.Combine(tickmarkDatabaseDirectory, tickmark.Filename);
                        CommandBarHelper.AddTickmarkButton(commandBar, fileName, tickmark.Description, "InsertTickmark", tickmark.Id);
                    }

                }
            }
            catch (Exception)
            {
                ;
            }
        }

        /// <summary>
        /// Matches bars by exact Name, reads the position before hiding and deleting the bar, and
        /// returns msoBarTop when none matches.
        /// </summary>
        public static Microsoft.Office.Core.MsoBarPosition ResetTickMark(Excel._Application excelApp)
        {
            var barPosition = Microsoft.Office.Core.MsoBarPosition.msoBarTop;
            if(excelApp.CommandBars.Cast< Microsoft.Office.Core.CommandBar>().Any(commandBar=>commandBar.Name == MenuItem.TickmarkToolbarName))
            {
                barPosition = excelApp.CommandBars[MenuItem.TickmarkToolbarName].Position;
                excelApp.CommandBars[MenuItem.TickmarkToolbarName].Visible = false;
                GaldalinTrace.WriteLineWithContext(5u, "Deleting CommandBar " + MenuItem.TickmarkToolbarName, 0);
                excelApp.CommandBars[MenuItem.TickmarkToolbarName].Delete();
            }
            return barPosition;
        }

        /// <summary>
        /// The purpose of this module is to re-build a customized toolbar. It prevents the case where
        /// the saved worbook is too big in file size caused by the "grown" Toolbar data in newer version of Excel.
        /// </summary>
        public static void ChangeTickmark(Excel._Application application)
        {
            // msoBarLeft survives only if ResetTickMark throws; otherwise the rebuilt bar keeps
            // the position of the bar it replaces.
            var barPosition = Microsoft.Office.Core.MsoBarPosition.msoBarLeft;

            bool showTickmarks = false;
            try
            {
                // Visibility must be read before the rebuild deletes the bar; if no bar exists the
                // lookup throws, which is traced, and showTickmarks stays false.
                if (application.CommandBars[MenuItem.TickmarkToolbarName].Visible == true)
                {
                    showTickmarks = true;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            // Only an existing bar is rebuilt; when none exists nothing is created.
            if (application.CommandBars.IsCommandBarExist(MenuItem.TickmarkToolbarName))
            {
                // Cannot Save, Set Tickmark, CB force add topbar
                try
                {
                    barPosition = ResetTickMark(application);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }

                try
                {
                    application.CommandBars.Add(MenuItem.TickmarkToolbarName, (int)barPosition, Type.Missing, true);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }

                try
                {
                    AddTickMarkTool(application);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }

                // The rebuilt bar is hidden first and shown again below only if the old bar was
                // visible.
                application.ShowCommandBarSafely(MenuItem.TickmarkToolbarName, false);
            }
            if(showTickmarks)
            {
                application.ShowCommandBarSafely(MenuItem.TickmarkToolbarName, true);
            }
        }

        public static void SetTickmarkToolbar(ICommandContextExcel commandContext, bool bIsTickmarkOn)
        {
            // Trial balance workpapers and shadow workpapers leave the toolbar untouched in both
            // directions.
            if (commandContext.Workpaper.IsTrialBalance || WorkpaperEntityQueries.IsShadowWorkpaper(commandContext.WorkpaperFullPath))
            {
                return;
            }
            if (bIsTickmarkOn)
            {
                // TickTool_bar creates and fills the bar when missing, and the next line ensures
                // it is shown.
                TickTool_bar(commandContext.ExcelApp);
                commandContext.ExcelApp.ShowCommandBarSafely(MenuItem.TickmarkToolbarName, true);
            }
            else
            {
                commandContext.ExcelApp.ShowCommandBarSafely(MenuItem.TickmarkToolbarName, false);
            }
        }

        public static bool IsTickmarkOn()
        {
            var toolbarState = TBSettings.GetTickmarkToolbarSettingForExcel();
            // The stored text may be "True" or "False"; anything else falls back to a numeric
            // conversion where a nonzero result means on.
            if (bool.TryParse(toolbarState, out bool result))
                return result;
            return Convert.ToBoolean(GaldalinConvert.ToDouble(toolbarState));
        }

        public static void SetTickmarkOn(bool bTickmarkOn)
        {
            // The persisted setting and the static flag are written together so they stay in step.
            TBSettings.SetTickmarkToolbarSettingForExcel(bTickmarkOn);
            TickmarkToolBarOn = bTickmarkOn;
        }
    }
}
