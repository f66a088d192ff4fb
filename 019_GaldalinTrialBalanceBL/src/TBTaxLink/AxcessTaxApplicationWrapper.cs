/*
 * Connects to the tax application over COM. IsTaxApplicationRunning looks for a window by class
 * name, and GetTaxApplication attaches to a running instance or creates a new one. The object it
 * returns is passed to GetTaxReturn, and the resulting return object then goes to
 * HighlightInterViewField and ProcessSmallVirtualCompFile, which use late binding. Failures give
 * null or false, or are ignored, and are not thrown.
 */
using System;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.CommonLibrary.Tracing;
using Microsoft.VisualBasic;
using UpgradeHelpers.Helpers;
using UpgradeHelpers.WinAPI.PInvoke.SafeNative;

namespace Galdalin.TrialBalance.BL.TBTaxLink
{
	/// <summary>
	/// Connector for the cloud tax product, reached through the "GALDALIN.Application" ProgID.
	/// </summary>
	internal class AxcessTaxApplicationWrapper : ITaxApplicationWrapper
	{
		public bool IsTaxApplicationRunning()
		{
			string tempRefParam = "CV_TopAppWindowNG";
			// FindWindow returns a window handle, so a positive value means a window of that class
			// exists.
			var result = user32.FindWindow(ref tempRefParam, null) > 0;
			return result;
		}

		public object GetTaxApplication()
		{
			try
			{
				// An attached running instance is preferred; a new instance is created only when
				// attaching gives null.
				return GetExistingTaxApplication() ??
					CreateNewTaxApplication();
			}
			catch
			{
				return null;
			}
		}

		private object GetExistingTaxApplication()
		{
			try
			{
				// A null path with a class name returns the already-running object and throws if
				// none is registered.
				return Interaction.GetObject(null, "GALDALIN.Application");
			}
			catch
			{
				return null;
			}
		}

		private object CreateNewTaxApplication()
		{
			try
			{
				return Activator.CreateInstance(Type.GetTypeFromProgID("GALDALIN.Application"));
			}
			catch
			{
				return null;
			}
		}

		public object GetTaxReturn(object taxApplication, string taxReturnId, int taxYear)
		{
			try
			{
				string taxReturnFileID = null;
				// The year is reduced modulo 1000, so 2023 gives "23".
				string taxYearCD = (taxYear % 1000).ToString();

				try
				{
					return ((dynamic)taxApplication).OpenReturnWithUI(taxReturnId, taxYearCD, out taxReturnFileID);
				}
				catch (Exception ex)
				{
					// The failure is traced before null is returned.
					GaldalinTrace.WriteException(ex);
					return null;
				}
			}
			catch
			{
				return null;
			}
		}

		public bool HighlightInterViewField(object taxReturn, string taxLine)
		{
			try
			{
				var args1 = new object[] { taxLine };
				return (bool)taxReturn.GetType().InvokeMember("HighlightInterViewField", System.Reflection.BindingFlags.InvokeMethod, null, taxReturn, args1);
			}
			catch
			{
				return false;
			}
		}

		public void ProcessSmallVirtualCompFile(object taxReturn, int lineCount, string compData)
		{
			try
			{
				var args1 = new object[] { lineCount, compData };
				// Exceptions, including the one from a null taxReturn, are caught and ignored.
				taxReturn.GetType().InvokeMember("ProcessSmallVirtualCompFile", System.Reflection.BindingFlags.InvokeMethod, null, taxReturn, args1);
			}
			catch (Exception e)
			{
			}
		}
	}
}
