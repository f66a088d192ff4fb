/*
 * Runs a delegate inside a new AppDomain and unloads that domain afterwards. The public
 * ExecuteInSeperateAppDomain overloads create the domain through the private
 * CreateAppDomainFromCurrent chain. That chain uses the current working directory as the
 * application base unless one is given. The overloads can store name/value pairs with SetData,
 * which the callback reads back through AppDomain.CurrentDomain.GetData, and then hand off to
 * DoCallBackAndUnload.
 */
namespace Hotfix.Infrastructure.Helpers
{
    using System;

    public static class AppDomainExtensions
    {
        /// <summary>
        /// Environment.CurrentDirectory is the process working directory, which need not be the
        /// folder the executable was started from.
        /// </summary>
        private static AppDomain CreateAppDomainFromCurrent()
        {
            return CreateAppDomainFromCurrent(Environment.CurrentDirectory);
        }

        private static AppDomain CreateAppDomainFromCurrent(string applicationBase)
        {
            var appDomainSetup = new AppDomainSetup { ApplicationBase = applicationBase };

            return CreateAppDomainFromCurrent(appDomainSetup);
        }

        private static AppDomain CreateAppDomainFromCurrent(AppDomainSetup appDomainSetup)
        {
            // A fresh GUID gives each created domain a distinct friendly name.
            var result = AppDomain.CreateDomain(Guid.NewGuid().ToString(), null, appDomainSetup);
            // When the unhandled exception object is an Exception, the handler rethrows it; other
            // objects are ignored.
            result.UnhandledException += (sender, e) =>
            {
                var exception = e.ExceptionObject as Exception;
                if (exception != null)
                {
                    throw exception;
                }
            };

            return result;
        }

        private static void DoCallBackAndUnload(this AppDomain appDomain, CrossAppDomainDelegate action)
        {
            // Unload sits in finally, so the domain is discarded even when the callback throws,
            // and the callback's exception still propagates to the caller.
            try
            {
                appDomain.DoCallBack(action);
            }
            finally
            {
                AppDomain.Unload(appDomain);
            }
        }

        public static void ExecuteInSeperateAppDomain(CrossAppDomainDelegate action)
        {
            CreateAppDomainFromCurrent().DoCallBackAndUnload(action);
        }

        public static void ExecuteInSeperateAppDomain(Tuple<string, object>[] paramNameValues, CrossAppDomainDelegate action)
        {
            AppDomain result = CreateAppDomainFromCurrent();

            // Keys must match the names the callback passes to GetData, and values must be
            // serializable or MarshalByRefObject to cross into the new domain.
            foreach (Tuple<string, object> eachParamNameValue in paramNameValues)
            {
                result.SetData(eachParamNameValue.Item1, eachParamNameValue.Item2);
            }

            result.DoCallBackAndUnload(action);
        }

        public static void ExecuteInSeperateAppDomain(Tuple<string, object>[] paramNameValues, CrossAppDomainDelegate action, string applicationBase)
        {
            AppDomain result = CreateAppDomainFromCurrent(applicationBase);

            foreach (Tuple<string, object> eachParamNameValue in paramNameValues)
            {
                result.SetData(eachParamNameValue.Item1, eachParamNameValue.Item2);
            }

            result.DoCallBackAndUnload(action);
        }
    }
}
