/*
 * Runs a delegate inside a fresh AppDomain and unloads that domain afterwards. The public entry
 * points build the domain through a chain of private overloads: the working directory becomes an
 * AppDomainSetup's ApplicationBase. They can then store named values in the domain with SetData
 * and hand it to DoCallBackAndUnload, which runs the callback and unloads the domain whether or
 * not the callback throws.
 */
using System;

namespace Hotfix.Infrastructure.Helpers
{
    public static class AppDomainExtensions
    {
        private static AppDomain CreateAppDomainFromCurrent()
        {
            // The process's current working directory, not the executable's folder, becomes the
            // new domain's ApplicationBase, so the callback resolves assemblies from there.
            return CreateAppDomainFromCurrent(Environment.CurrentDirectory);
        }

        private static AppDomain CreateAppDomainFromCurrent(string applicationBase)
        {
            var appDomainSetup = new AppDomainSetup();
            appDomainSetup.ApplicationBase = applicationBase;

            return CreateAppDomainFromCurrent(appDomainSetup);
        }

        private static AppDomain CreateAppDomainFromCurrent(AppDomainSetup appDomainSetup)
        {
            // A new GUID as the friendly name keeps each created domain distinct; null is passed
            // as evidence.
            var appDomain = AppDomain.CreateDomain(Guid.NewGuid().ToString(), null, appDomainSetup);

            appDomain.UnhandledException +=
                delegate(object sender, UnhandledExceptionEventArgs e)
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
                // Unloading sits in finally so the domain is released even when the callback
                // throws; that exception then continues to the caller.
                AppDomain.Unload(appDomain);
            }
        }

        public static void ExecuteInSeperateAppDomain(CrossAppDomainDelegate action)
        {
            CreateAppDomainFromCurrent().DoCallBackAndUnload(action);
        }

        public static void ExecuteInSeperateAppDomain(Tuple<string, object>[] paramNameValues, CrossAppDomainDelegate action)
        {
            var appDomain = CreateAppDomainFromCurrent();
            foreach (var nameAndValue in paramNameValues)
            {
                // Values are stored before the callback runs, so code inside the domain can read
                // them by the same names through AppDomain.CurrentDomain.GetData.
                appDomain.SetData(nameAndValue.Item1, nameAndValue.Item2);
            }
            appDomain.DoCallBackAndUnload(action);
        }

        public static void ExecuteInSeperateAppDomain(Tuple<string, object>[] paramNameValues, CrossAppDomainDelegate action, string applicationBase)
        {
            var appDomain = CreateAppDomainFromCurrent(applicationBase);
            foreach (var nameAndValue in paramNameValues)
            {
                appDomain.SetData(nameAndValue.Item1, nameAndValue.Item2);
            }
            appDomain.DoCallBackAndUnload(action);
        }
    }
}
