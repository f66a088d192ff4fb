/*
 * Builds and shows a Word command bar of tickmark buttons, one for each tickmark in the database
 * with a non-blank filename, and keeps the bar's visibility in step with a stored setting. Refresh
 * switches Word to the normal customization context, turns off screen updating, adds the buttons,
 * then puts back the previous context. Restore reads the setting and either rebuilds the bar or
 * hides it. Save writes the bar's current visibility back to the setting when the two differ.
 * Toggle hides a shown bar and raises its menu buttons, and otherwise rebuilds the bar.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using PostSharp.Aspects;

using Galdalin.CommonLibrary.Office;
using Galdalin.CommonLibrary.Office.Word;

using Galdalin.TrialBalance.BL.Tickmarks;
using Galdalin.TrialBalance.Infrastructure;
using MenuItem = Galdalin.TrialBalance.Infrastructure.Localizer.MenuItem;

namespace Galdalin.TrialBalance.BL.Office.Word
{
	public static class WordTickmarkToolbar
	{
		public const string TickmarkToolBarCaption = "Tickmark Toolbar";

		public static void Refresh(_Application application)
		{
			try
			{
				// The returned template is the previous context; the finally block restores it so
				// the switch to the normal context does not outlast the call.
				Template oldTemplate = application.Application.SetNormalCustomizationContext();
				try
				{
					using (new ScopeWordScreenUpdating(application))
					{
						CommandBar tickmarkCommandBar = application.AddCommandBarSafely(TickmarkToolBarCaption);
						ITickmarkData tmd = TickmarkDataFactory.CreateTickmarkData();
                        // With no database file on disk, the bar is created but gets no buttons
                        // and is not shown.
                        if (File.Exists(tmd.TickmarkMdbPath))
                        {
                            var tickmarkDatabaseFolder = tmd.TickmarkDatabaseDirectory;

                            var tickmarks = tmd.AllTickmarks();

                            // ensure that there are no empty filenames
                            foreach (var tickmark in tickmarks.Where(tickmark => !string.IsNullOrWhiteSpace(tickmark.Filename)))
                            {
                                var filePath = Path.Combine(tickmarkDatabaseFolder, tickmark.Filename);
                                // Each button is tied to the InsertTickMark action and carries the
                                // tickmark's id; its path is built from the database folder, so
                                // folder C:\Tm and filename a.bmp give C:\Tm\a.bmp.
                                CommandBarHelper.AddTickmarkButton(tickmarkCommandBar, filePath, tickmark.Description, "InsertTickMark", tickmark.Id);
                            }
                            application.ShowCommandBarSafely(TickmarkToolBarCaption, true);
                        }
					}
				}
				finally
				{
					if (oldTemplate != null)
					{
						application.CustomizationContext = oldTemplate;
					}
				}
			}
			catch (Exception ex)
			{
				throw;
			}
		}

		internal static bool IsTickmarkOn()
		{
			bool result;
			try
			{
				string tickmarkToolbarSettingForWord = TBSettings.GetTickmarkToolbarSettingForWord();
				// Any non-empty stored setting counts as on; only null or empty means off.
				result = !string.IsNullOrEmpty(tickmarkToolbarSettingForWord);
			}
			catch (Exception ex)
			{
				throw;
			}
			return result;
		}

		internal static void SetTickmarkOn(bool bTickmarkOn)
		{
			try
			{
				TBSettings.SetTickmarkToolbarSettingForWord(bTickmarkOn);
			}
			catch (Exception ex)
			{
				throw;
			}
		}

		public static void RestoreTickmarkToolbarState(_Application application)
		{
			try
			{
				if (IsTickmarkOn())
				{
					Refresh(application);
				}
				else
				{
					application.ShowCommandBarSafely(TickmarkToolBarCaption, false);
				}
			}
			catch (Exception ex)
			{
				throw;
			}
		}

		public static void SaveTickmarkToolbarState(_Application application)
		{
			try
			{
				bool isTickmarkOn = WordTickmarkToolbar.IsTickmarkOn();
				CommandBar commandBarSafely = application.GetCommandBarSafely(TickmarkToolBarCaption);
				bool visible = commandBarSafely != null && commandBarSafely.Visible;
				// The setting is written only when it disagrees with what the bar shows; a missing
				// bar counts as hidden.
				if (visible != isTickmarkOn)
				{
					WordTickmarkToolbar.SetTickmarkOn(visible);
				}
			}
			catch (Exception ex)
			{
				throw;
			}
		}

        /// <summary>
        /// Toggles the tickmark toolbar in Word.
        /// </summary>
        public static void ToggleTickmarkToolbarState(_Application application)
        {
            try
            {
                var tickmarkCommandBar = application.GetCommandBarSafely(TickmarkToolBarCaption);

                // The bar counts as shown only when it exists, has at least one control and is
                // visible; an empty or hidden bar is rebuilt by Refresh instead.
                if (tickmarkCommandBar != null && tickmarkCommandBar.Controls.Count > 0 && tickmarkCommandBar.Visible)
                {
                    tickmarkCommandBar.Visible = false;
                    application
                        .GetCommandBarSafely(MenuItem.EngagementToolsCommandBar)
                        .SetCommandBarButtonStateSafely(TickmarkToolBarCaption, MsoButtonState.msoButtonUp);

                    ((application.GetCommandBarSafely("Menu Bar")
                        .GetCommandBarControlSafely(MenuItem.Engagement) as CommandBarPopup)
                        .GetCommandBarControlSafely(MenuItem.Tickmark) as CommandBarPopup)
                        .SetCommandBarButtonStateSafely(MenuItem.TickmarkToolbar, MsoButtonState.msoButtonUp);
                }
                else
                {
                    WordTickmarkToolbar.Refresh(application);
                }
            }
            catch
            {
                throw;
            }
        }
	}
}
