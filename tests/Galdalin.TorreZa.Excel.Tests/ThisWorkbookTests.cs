using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using Xunit;
using XL = Microsoft.Office.Interop.Excel;

namespace Galdalin.TorreZa.Excel.Tests
{
    /// <summary>
    /// Startup of the workbook customization, run against property-bag proxies of Excel's objects
    /// so no Excel process is needed.
    /// </summary>
    public class ThisWorkbookTests
    {
        // Excel's objects: properties kept in a dictionary, value types default when unset.
        private class Fake : RealProxy
        {
            private readonly Dictionary<string, object> values = new Dictionary<string, object>();
            private readonly Type type;

            private Fake(Type type) : base(type) { this.type = type; }

            public static T Make<T>(params object[] namesAndValues)
            {
                // Arguments alternate name, value; an odd count throws IndexOutOfRangeException
                // when reading the value after the last name.
                var fake = new Fake(typeof(T));
                for (int i = 0; i < namesAndValues.Length; i += 2)
                    fake.values[(string)namesAndValues[i]] = namesAndValues[i + 1];
                return (T)fake.GetTransparentProxy();
            }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                object result = null;
                // Only parameterless getters and one-argument setters use the dictionary; indexed
                // properties and other methods fall through with no stored value.
                if (call.MethodName.StartsWith("get_") && call.ArgCount == 0)
                    values.TryGetValue(call.MethodName.Substring(4), out result);
                else if (call.MethodName.StartsWith("set_") && call.ArgCount == 1)
                    values[call.MethodName.Substring(4)] = call.Args[0];
                else if (call.MethodName == "GetType")
                    result = type;
                Type returnType = ((System.Reflection.MethodInfo)call.MethodBase).ReturnType;
                // An unset bool or int must still come back as false or 0, since a null return for
                // a value type fails; void has no instance to create.
                if (result == null && returnType.IsValueType && returnType != typeof(void))
                    result = Activator.CreateInstance(returnType);
                return new ReturnMessage(result, call.Args, call.ArgCount, call.LogicalCallContext, call);
            }
        }

        private class Host : IRuntimeServiceProvider, IHostItemProvider
        {
            public readonly Dictionary<string, object> Items = new Dictionary<string, object>();
            /// <summary>
            /// Only the host item service is offered; any other service request gets null.
            /// </summary>
            public object GetService(Type serviceType) { return serviceType == typeof(IHostItemProvider) ? this : null; }
            /// <summary>
            /// The runtime asks for each host item by cookie; an unregistered cookie throws
            /// KeyNotFoundException.
            /// </summary>
            public object GetHostObject(Type primaryType, string primaryCookie) { return Items[primaryCookie]; }
        }

        // Excel's VSTO runtime opens a plain workbook with the customization attached (no TorreZa metadata, the
        // engagement program not running): the workbook starts on Excel's objects, finds it is no TorreZa
        // workpaper and stops there without error, leaving Excel's screen updating as it was.
        [Fact]
        public void Startup_OfAPlainWorkbook_FindsNoTorreZaWorkpaper()
        {
            string path = Path.Combine(Path.GetTempPath(), "Plain.xls");
            // ScreenUpdating starts true so the last assert shows startup leaves it as it found
            // it.
            var application = Fake.Make<XL.Application>("ScreenUpdating", true, "DisplayAlerts", true);
            var host = new Host();
            host.Items["Application"] = application;
            host.Items["ThisWorkbook"] = Fake.Make<XL.Workbook>("FullName", path, "Name", "Plain.xls",
                "Path", Path.GetTempPath(), "Application", application);

            var workbook = new ThisWorkbook(host);
            IStartup startup = workbook;
            // The three IStartup calls follow the order the runtime uses.
            startup.Initialize();
            startup.InitializeDataBindings();
            startup.FinishInitialization();

            Assert.Same(application, workbook.ThisApplication);
            Assert.False(workbook.IsThisWorkbookKTDoc);
            Assert.False(workbook.ErrorDuringStartup);
            Assert.True(application.ScreenUpdating);
        }
    }
}
