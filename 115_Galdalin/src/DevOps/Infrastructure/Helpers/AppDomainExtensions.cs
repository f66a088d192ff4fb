/*
 * Creates a throwaway application domain, optionally seeds it with named values through SetData,
 * runs one callback in it and unloads it. All three public entry points funnel into
 * DoCallBackAndUnload; they differ only in the probing base and whether values are set.
 */
using System;
using System.Security.Policy;

namespace Galdalin.DevOps.Infrastructure.Helpers
{
    public static class AppDomainExtensions
    {
        private static AppDomain CreateAppDomainFromCurrent()
        {
            // The probing base is the process's current working directory at the time of the call.
            return CreateAppDomainFromCurrent(Environment.CurrentDirectory);
        }

        private static AppDomain CreateAppDomainFromCurrent(string applicationBase)
        {
            return CreateAppDomainFromCurrent(new AppDomainSetup { ApplicationBase = applicationBase });
        }

        private static AppDomain CreateAppDomainFromCurrent(AppDomainSetup appDomainSetup)
        {
            // A GUID name keeps each domain's name unique; null evidence falls back to the current
            // domain's evidence.
            var appDomain = AppDomain.CreateDomain(Guid.NewGuid().ToString(), (Evidence)null, appDomainSetup);
            // Rethrows only Exception objects; any other thrown object is ignored here.
            appDomain.UnhandledException += (sender, e) =>
                {
                    var ex = e.ExceptionObject as Exception;
                    if (ex != null)
                    {
                        throw ex;
                    }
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
                // Unload runs even when the callback throws, and the exception then continues to
                // the caller.
                AppDomain.Unload(appDomain);
            }
        }

        public static void ExecuteInSeparateAppDomain(CrossAppDomainDelegate action)
        {
            CreateAppDomainFromCurrent().DoCallBackAndUnload(action);
        }

        public static void ExecuteInSeparateAppDomain(Tuple<string, object>[] paramNameValues, CrossAppDomainDelegate action)
        {
            var appDomain = CreateAppDomainFromCurrent();
            // SetData replaces on repeated names, so the last tuple with a given name wins.
            foreach (var paramNameValue in paramNameValues)
            {
                appDomain.SetData(paramNameValue.Item1, paramNameValue.Item2);
            }
            appDomain.DoCallBackAndUnload(action);
        }

        public static void ExecuteInSeparateAppDomain(Tuple<string, object>[] paramNameValues, CrossAppDomainDelegate action, string applicationBase)
        {
            var appDomain = CreateAppDomainFromCurrent(applicationBase);
            foreach (var paramNameValue in paramNameValues)
            {
                appDomain.SetData(paramNameValue.Item1, paramNameValue.Item2);
            }
            appDomain.DoCallBackAndUnload(action);
        }
    }
}
