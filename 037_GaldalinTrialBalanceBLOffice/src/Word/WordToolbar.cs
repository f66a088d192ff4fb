/*
 * Deletes every command bar named Tickmark Toolbar from the given collection, tracing and showing
 * any error, and returns true whether or not anything was deleted.
 */
using System;
using Microsoft.Office.Core;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Office;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TrialBalance.BL.Office.Word
{
	public static class WordToolbar
	{
		public static bool DeleteTickMarkToolbar(CommandBars cmdBars)
		{
			bool result;
			try
			{
				if (cmdBars.IsCommandBarExist("Tickmark Toolbar"))
				{
					CommandBars commandBars = cmdBars;
					if (commandBars != null)
					{
						// The whole collection is walked, so every bar with that name is deleted,
						// not just the first.
						foreach (CommandBar commandBar in commandBars)
						{
							if (commandBar.Name == "Tickmark Toolbar")
							{
								commandBar.Delete();
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
			}
			result = true;
			return result;
		}
	}
}
