/*
 * Asks Word to run one of two validity-check macros by name, passing the type value and true, and
 * turns each reply into a bool; any failure during the call is traced and read as false.
 */
using System;
using Microsoft.Office.Interop.Word;

using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TrialBalance.BL.Office.Word
{
	public static class WordExternalMacroRunner
	{
		public static bool IsSelectionValidTargetKC(_Application wordApp, int iProType)
		{
			bool result;
			try
			{
				// Run returns an object, so Convert.ToBoolean interprets the reply; a reply it
				// cannot convert throws and lands in the catch.
				result = Convert.ToBoolean(wordApp.Run("GALDALIN_KC_IsSelectionValidTarget", iProType, true));
			}
			catch (Exception e)
			{
				GaldalinTrace.WriteException(e);
				result = false;
			}
			return result;
		}

		public static bool IsSelectionValidTargetKT(_Application wordApp, int iProType)
		{
			bool result;
			try
			{
				result = Convert.ToBoolean(wordApp.Run("GALDALIN_KT_IsSelectionValidTarget", iProType, true));
			}
			catch (Exception e)
			{
				GaldalinTrace.WriteException(e);
				result = false;
			}
			return result;
		}
	}
}
