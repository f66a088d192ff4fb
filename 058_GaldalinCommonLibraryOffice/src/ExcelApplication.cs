using System;

using Microsoft.Win32;

using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.IO;
// Named ExcelInterop: Excel alone names this part's Galdalin.CommonLibrary.Office.Excel namespace here.
using ExcelInterop = Microsoft.Office.Interop.Excel;
using Core = Microsoft.Office.Core;

namespace Galdalin.CommonLibrary.Office
{
	/// <summary>
	/// Excel Application Extension Methods
	/// </summary>
	public static class ExcelApplication
	{
		/// <summary>
		/// Safely quits the application.
		/// </summary>
		/// <param name="appExcel">The APP excel.</param>
		public static void QuitCleanly(this ExcelInterop._Application appExcel)
		{
			// Failures outside the Quit call are traced and rethrown; only errors from Quit itself
			// are swallowed.
			try
			{
				// A null application is a no-op instead of an error.
				if (appExcel != null)
				{
					using (new FunctionTimer())
					{
						try
						{
							// Quit can fail while the application is busy or already gone; that
							// failure is traced and swallowed, so QuitCleanly does not throw on
							// it.
							appExcel.Quit();
						}
						catch (Exception ex)
						{
							GaldalinTrace.WriteException(ex);
						}
					}
				}
			}

			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				throw;
			}
		}

		public static bool IsSelectionProtected(this ExcelInterop._Application excelApp)
		{
			try
			{
				// Locked on a multi-area or mixed selection comes back as a variant rather than a
				// bool, so the cast can throw here; the exception is traced and rethrown.
				return (bool)(((ExcelInterop.Range)excelApp.Selection).Locked &&
					ExcelWorkbook.IsActiveSheetProtected(excelApp.ActiveWorkbook));
			}

			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				throw;
			}
		}


		/// <summary>
		/// Check whether the language is french.
		/// </summary>
		/// <param name="excelApp">The extended excel app.</param>
		/// <returns><c>true</c> is language is French, <c>false</c> otherwise.</returns>
		public static bool IsFrenchLanguageID(this ExcelInterop._Application excelApp)
		{
			try
			{
				return excelApp.LanguageSettings.IsFrenchLanguageID();
			}

			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				throw;
			}
		}


		/// <summary>
		/// Safely gets the command bar.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <returns></returns>
		public static Microsoft.Office.Core.CommandBar GetCommandBarSafely(this ExcelInterop._Application application, string name)
		{
			try
			{
				// The COM indexer throws rather than returning null when no bar has this name, so
				// a missing bar is turned into a null result below.
				return application.CommandBars[name];
			}

			catch (Exception ex)
			{
				// A missing bar is an expected outcome, so it is traced only in debug builds and
				// never rethrown.
				GaldalinTrace.WriteExceptionIfDebug(ex.Message);
				return null;
			}
		}


		/// <summary>
		/// Safely gets the command bar.
		/// </summary>
		/// <param name="index">The 1-based index.</param>
		/// <returns></returns>
		public static Microsoft.Office.Core.CommandBar GetCommandBarSafely(this ExcelInterop._Application application, int index)
		{
			try
			{
				// The index is 1-based, as with other Office collections; 0 or a value past the
				// count lands in the catch and yields null.
				return application.CommandBars[index];
			}

			catch (Exception ex)
			{
				GaldalinTrace.WriteExceptionIfDebug(ex.Message);
				return null;
			}
		}

		/// <summary>
		/// Enables the command bar safely.
		/// </summary>
		/// <param name="application">The application.</param>
		/// <param name="caption">The caption.</param>
		/// <param name="enabled">if set to <c>true</c> [enabled].</param>
		public static void EnableCommandBarSafely(this ExcelInterop._Application application, string caption, bool enabled)
		{
			try
			{
				if (application != null)
				{
					// GetCommandBarSafely yields null for an unknown caption, so a missing bar is
					// silently skipped.
					Core.CommandBar commandBar = application.GetCommandBarSafely(caption);
					if (commandBar != null)
					{
						// The property is only written when it differs, which avoids a needless
						// COM call when the state is already right.
						if (commandBar.Enabled != enabled)
						{
							commandBar.Enabled = enabled;
						}
					}
				}
			}

			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				throw;
			}
		}

		/// <summary>
		/// Shows the command bar safely.
		/// </summary>
		/// <param name="application">The application.</param>
		/// <param name="caption">The caption.</param>
		/// <param name="show">if set to <c>true</c> [show].</param>
		public static void ShowCommandBarSafely(this ExcelInterop._Application application, string caption, bool show)
		{
			try
			{
				if (application != null)
				{
					Core.CommandBar commandBar = application.GetCommandBarSafely(caption);
					if (commandBar != null)
					{
						// Unlike the enable path, visibility is set unconditionally.
						commandBar.Visible = show;
					}
				}
			}

			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				throw;
			}
		}

		/// <summary>
		/// Resets the command bar safely.
		/// </summary>
		/// <param name="application">The application.</param>
		/// <param name="caption">The caption.</param>
		public static void ResetCommandBarSafely(this ExcelInterop._Application application, string caption)
		{
			try
			{
				if (application != null)
				{
					Core.CommandBar commandBar = application.GetCommandBarSafely(caption);
					if (commandBar != null)
					{
						GaldalinTrace.WriteLineWithContext(EventLogEntryType.Information, "Resetting CommandBar " + caption);
						commandBar.Reset();
					}
				}
			}

			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				throw;
			}
		}

		/// <summary>
		/// Resets the command bar safely.
		/// </summary>
		/// <param name="application">The application.</param>
		/// <param name="index">The 1-based index.</param>
		public static void ResetCommandBarSafely(this ExcelInterop._Application application, int index)
		{
			try
			{
				if (application != null)
				{
					Core.CommandBar commandBar = application.GetCommandBarSafely(index);
					if (commandBar != null)
					{
						// The name is read from the bar itself because only the index was given.
						GaldalinTrace.WriteLineWithContext(EventLogEntryType.Information, "Resetting CommandBar " + commandBar.Name);
						commandBar.Reset();
					}
				}
			}

			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				throw;
			}
		}


		/// <summary>
		/// Adds the command bar safely.
		/// </summary>
		/// <param name="application">The application.</param>
		/// <param name="caption">The caption.</param>
		/// <returns>Return the added (or already existing) command bar.</returns>
		public static Core.CommandBar AddCommandBarSafely(this ExcelInterop._Application application, string caption)
		{
			try
			{
				// A null application returns null rather than throwing, matching the other
				// helpers.
				if (application == null)
				{
					return null;
				}

				// The lookup comes first so that an existing bar with this caption is returned
				// instead of adding a second bar of the same name.
				return application.GetCommandBarSafely(caption) ??
					application.CommandBars.Add(caption, Type.Missing, Type.Missing, Type.Missing);
			}

			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				throw;
			}
		}

		/// <summary>
		/// Deletes the command bar safely.
		/// </summary>
		/// <param name="application">The application.</param>
		/// <param name="caption">The caption.</param>
		public static void DeleteCommandBarSafely(this ExcelInterop._Application application, string caption)
		{
			try
			{
				if (application != null)
				{
					Core.CommandBar commandBar = application.GetCommandBarSafely(caption);
					if (commandBar != null)
					{
						GaldalinTrace.WriteLineWithContext("Deleting CommandBar: " + caption);
						commandBar.Delete();
					}
				}
			}

			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				throw;
			}
		}

		/// <summary>
		/// Gets the menu safely.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <returns></returns>
		public static Microsoft.Office.Interop.Excel.Menu GetMenuSafely(this ExcelInterop._Application application, string name)
		{
			try
			{
				// Only the worksheet menu bar is searched, so menus on other menu bars are not
				// found by this lookup.
				return application.MenuBars[ExcelInterop.XlSheetType.xlWorksheet].Menus[name];
			}

			catch (Exception ex)
			{
				GaldalinTrace.WriteExceptionIfDebug(ex.Message);
				return null;
			}
		}

		/// <summary>
		/// Enables the menu safely.
		/// </summary>
		/// <param name="application">The application.</param>
		/// <param name="name">The name.</param>
		/// <param name="enabled">if set to <c>true</c> [enabled].</param>
		public static void EnableMenuSafely(this ExcelInterop._Application application, string name, bool enabled)
		{
			try
			{
				if (application != null)
				{
					Microsoft.Office.Interop.Excel.Menu menu = application.GetMenuSafely(name);
					if (menu != null)
					{
						// As with command bars, the state is written only when it differs.
						if (menu.Enabled != enabled)
						{
							menu.Enabled = enabled;
						}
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
}
