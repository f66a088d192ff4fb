using System;
using System.Reflection;
using Galdalin.TrialBalance.BL.Entities;
using UpgradeHelpers.WinAPI.PInvoke;
using UpgradeHelpers.WinAPI.PInvoke.SafeNative;
using System.Runtime.InteropServices;

namespace Galdalin.TrialBalance.BL.TBTaxLink
{
	/// <summary>
	/// Connector for the desktop tax product, reached through its COM class ID.
	/// </summary>
	internal class FoundationTaxApplicationWrapper : ITaxApplicationWrapper
	{
		// our tax app guid
		private Guid _taxApplicationGuid = new Guid("75C07E03-E2DE-11CF-B4C3-444553540000");
		
		// gets the current instance of tax app if it already exists
		[DllImport("oleaut32.dll")]
		private static extern int GetActiveObject(ref Guid rclsid, IntPtr pvReserved, [MarshalAs(UnmanagedType.IUnknown)] out object ppunk);

		public bool IsTaxApplicationRunning()
		{
			// Window class differs from the cloud product's "CV_TopAppWindowNG".
			string tempRefParam = "CV_TopAppWindow32";
			var result = user32.FindWindow(ref tempRefParam, null) > 0;
			return result;
		}

		public object GetTaxApplication()
		{
			try
			{ 
				object taxApp = null;

				// first try to get an instance from a currently-running version of tax app
				try
				{
					// The HRESULT is ignored; a null taxApp is what signals that no instance was
					// found.
					GetActiveObject(ref _taxApplicationGuid, IntPtr.Zero, out taxApp);
				}
				catch
				{
					// do nothing	
				}

				if (taxApp == null)
				{
					// get a reference to our tax app 
					Type taxApplication = Type.GetTypeFromCLSID(_taxApplicationGuid);
					
					// if tax app is not already running the new controls class will not create an instance
					if (IsTaxApplicationRunning())
					{
						// create an instance of the tax app
						taxApp = Activator.CreateInstance(taxApplication);
					}
				}

				return taxApp;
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
				if (taxApplication == null)
				{
					return null;
				}
				// The same array is passed to both calls, so the third slot can carry the out
				// value from the check into the open call.
				var lOpenReturnWithUIArgs = new object[3];

				lOpenReturnWithUIArgs[0] = taxReturnId;
				// Same three-digit year form as the cloud connector, e.g. 2023 becomes "23".
				lOpenReturnWithUIArgs[1] = (taxYear % 1000).ToString();
				lOpenReturnWithUIArgs[2] = "";

				var parameterModifiers = new ParameterModifier[1];
				parameterModifiers[0] = new ParameterModifier(3);
				// Marks the third argument as by-reference so COM can write back into it.
				parameterModifiers[0][2] = true;

				object taxReturn = null;
				Type taxApplicationType = taxApplication.GetType();
				// The return is opened only when this check succeeds; otherwise null is returned.
				if ((bool)taxApplicationType.InvokeMember("CanOpenReturnWithUI", System.Reflection.BindingFlags.InvokeMethod,
							null, taxApplication, lOpenReturnWithUIArgs, parameterModifiers, null, null))
				{
					taxReturn = taxApplicationType.InvokeMember("OpenReturnWithUI",
						System.Reflection.BindingFlags.InvokeMethod, null, taxApplication, lOpenReturnWithUIArgs,
						parameterModifiers, null, null);
				}

				return taxReturn;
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
				taxReturn.GetType().InvokeMember("ProcessSmallVirtualCompFile", System.Reflection.BindingFlags.InvokeMethod, null, taxReturn, args1);
			}
			catch
			{
			}
		}
	}
}
