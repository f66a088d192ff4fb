using System;
using Galdalin.CommonLibrary;
using Galdalin.Engagement.Common;
using Microsoft.Office.Interop.Word;
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.TrialBalance.BL.Office.Word
{
	/// <summary>
	/// Class for setting field shading given a particular Command Context
	/// </summary>
	public class WordFieldShading
	{
		private static readonly string FieldShadingVersionLastSetValueName;

		/// <summary>
		/// Turns on word's "shade fields" option. Should only run once per version so as not to override the user's setting each time.
		/// </summary>
		/// <param name="commandContext">Command Context</param>
		public static void TurnOnOnce(ICommandContextWord commandContext)
		{
			try
			{
				// Without an active window and view there is nothing to set; the method returns
				// without touching the registry, so it tries again on a later call.
				if (!ValidateSet(commandContext))
					return;

				// The registry value holds the three-part version for which shading was last
				// forced on. A new version, or a missing value (which reads as an empty string),
				// turns shading on once more.
				if (!HasBeenSetBefore())
				{
					Set(commandContext, WdFieldShading.wdFieldShadingAlways);
					// The version is recorded only after Set succeeds; if Set throws, the next
					// call tries again.
					PreventSettingAgain();
				}
			}
			catch (Exception ex)
			{
				Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
				throw;
			}
		}

		/// <summary>
		/// Make sure that Word's present context is valid for setting the field shading.
		/// </summary>
		/// <param name="commandContext">Command Context to test for being valid for setting Word's field shading.</param>
		/// <returns>True if valid.</returns>
		private static bool ValidateSet(ICommandContextWord commandContext)
		{
			try
			{
				// Both checks are needed because Set dereferences ActiveWindow.View.
				return (commandContext.WordApp.ActiveWindow != null) && (commandContext.WordApp.ActiveWindow.View != null);
			}
			catch (Exception ex)
			{
				Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
				throw;
			}
		}

		/// <summary>
		/// Check the registry to see if the WM version has changed since shading has been turned on.
		/// </summary>
		/// <returns>True, if shading has been turned on for this WM version.</returns>
		private static bool HasBeenSetBefore()
		{
			try
			{
				return RegistryHelper.GetStringSafely(RegKeys.HKCU_WM, FieldShadingVersionLastSetValueName, string.Empty) == CommonRegistryLocalMachine.WMVersionInfo.Build3PartVersionString;
			}
			catch (Exception ex)
			{
				Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
				throw;
			}
		}

		/// <summary>
		/// Set the shading according to the passed in setting within the context of a particular Command Context.
		/// </summary>
		/// <param name="commandContext">Command Context to set the shading within.</param>
		/// <param name="setting">Setting to apply to shading.</param>
		private static void Set(ICommandContextWord commandContext, WdFieldShading setting)
		{
			try
			{
				// Writes only when the value differs, so a view that already has the wanted
				// setting is left alone.
				if (commandContext.WordApp.ActiveWindow.View.FieldShading != setting)
					commandContext.WordApp.ActiveWindow.View.FieldShading = setting;
			}
			catch (Exception ex)
			{
				Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
				throw;
			}
		}

		/// <summary>
		/// Save the current version build to prevent overriding after the first time
		/// </summary>
		private static void PreventSettingAgain()
		{
			try
			{
				RegistryHelper.SetStringSafely(RegKeys.HKCU_WM, FieldShadingVersionLastSetValueName, CommonRegistryLocalMachine.WMVersionInfo.Build3PartVersionString);
			}
			catch (Exception ex)
			{
				Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
				throw;
			}
		}

		static WordFieldShading()
		{
			try
			{
				FieldShadingVersionLastSetValueName = "FieldShadingVersionLastSet";
			}
			catch (Exception ex)
			{
				Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
				throw;
			}
		}
	}
}
