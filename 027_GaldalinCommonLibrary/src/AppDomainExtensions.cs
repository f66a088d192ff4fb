/*
 * Runs a cross-domain delegate inside a newly created AppDomain whose application base is the
 * current working directory, then unloads that domain whether or not the callback throws. The
 * overload taking name/value pairs stores each pair with SetData before the callback runs, so the
 * delegate can read them through GetData on its own domain.
 */
using System;
using System.Security.Policy;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.CommonLibrary
{
	public static class AppDomainExtensions
	{
		private static AppDomain CreateAppDomainFromCurrent()
		{
			var appDomainSetup = new AppDomainSetup
			{
				ApplicationBase = Environment.CurrentDirectory
			};

			// A fresh GUID gives every created domain a distinct name.
			var appDomainName = Guid.NewGuid();
			AppDomain appDomain = AppDomain.CreateDomain(appDomainName.ToString(), (Evidence)null, appDomainSetup);
			// Any unhandled Exception in the new domain is rethrown from this handler, while
			// non-Exception objects are ignored.
			appDomain.UnhandledException += (sender, e) =>
			{
				var ex = e.ExceptionObject as Exception;
				if (ex != null) throw ex;
			};

			return appDomain;
		}


		private static void DoCallBackAndUnload(this AppDomain appDomain, CrossAppDomainDelegate action)
		{
			try
			{
				appDomain.DoCallBack(action);
			}
			finally
			{
				// Unload sits in finally, so a callback that throws still has its domain released.
				AppDomain.Unload(appDomain);
			}
		}


		public static void ExecuteInSeperateAppDomain(CrossAppDomainDelegate action)
		{
			DoCallBackAndUnload(CreateAppDomainFromCurrent(), action);
		}


		public static void ExecuteInSeperateAppDomain(Tuple<string, object>[] paramNameValues, CrossAppDomainDelegate action)
		{
			AppDomain appDomain = CreateAppDomainFromCurrent();
			foreach (Tuple<string, object> paramNameValue in paramNameValues)
			{
				// A repeated name replaces the earlier value, so the last pair with that name
				// wins.
				appDomain.SetData(paramNameValue.Item1, paramNameValue.Item2);
			}
			DoCallBackAndUnload(appDomain, action);
		}
	}
}
