using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Galdalin.Ribbon.ExcelAddIn;
using Microsoft.Office.Core;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace Galdalin.Ribbon.ExcelAddIn.Tests
{
    // Plays Excel: starts the add-in the way the Office host does, then calls the ribbon's callbacks.
    public class ExcelHostTests
    {
        // Excel's objects answer by member name; every member the test does not name gives its type's default, so
        // the interop stand-in may grow without this test changing.
        private class Fake<T> : RealProxy
        {
            private readonly Func<string, object[], object> m_answer;
            private Fake(Func<string, object[], object> answer) : base(typeof(T)) { m_answer = answer; }
            public static T Make(Func<string, object[], object> answer) { return (T)new Fake<T>(answer).GetTransparentProxy(); }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                object result = m_answer(call.MethodName, call.InArgs);
                Type type = ((MethodInfo)call.MethodBase).ReturnType;
                // A null answer for a value-type return would fail when the proxy unboxes it, so
                // the type's default is returned instead. Void is excluded because it has no
                // instance.
                if (result == null && type.IsValueType && type != typeof(void)) result = Activator.CreateInstance(type);
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }

        /// <summary>
        /// Stands in for Office. It hands the add-in the fake Application and keeps the activation
        /// handler and the macros run, so the tests can raise the one and check the other.
        /// </summary>
        private class Host : IServiceProvider, IHostItemProvider
        {
            public Excel.Workbook Active;
            public ThisAddIn AddIn;
            public Excel.AppEvents_WorkbookActivateEventHandler WorkbookActivate;
            public readonly List<object> MacrosRun = new List<object>();
            public readonly Excel.Application Excel;
            public Host() { Excel = Fake<Excel.Application>.Make(Answer); }
            /// <summary>
            /// Only IHostItemProvider is served; every other service comes back null.
            /// </summary>
            public object GetService(Type serviceType) { return serviceType == typeof(IHostItemProvider) ? this : null; }
            public object GetHostObject(Type primaryType, string primaryCookie) { return primaryCookie == "Application" ? Excel : null; }

            private object Answer(string member, object[] args)
            {
                switch (member)
                {
                    case "get_Version": return "16.0";
                    case "get_ActiveWorkbook": return Active;
                    case "get_CommandBars":
                        // Command bars answer get_Item and Add with a bar whose members all give
                        // their defaults.
                        return Fake<CommandBars>.Make((m, a) => m == "get_Item" || m == "Add" ? Fake<CommandBar>.Make((m2, a2) => null) : null);
                    // The first argument is the macro name. "ran" is what the macro test expects
                    // back for an ordinary workbook.
                    case "Run": MacrosRun.Add(args[0]); return "ran";
                    // Excel's event subscription arrives as a method call, and keeping the handler
                    // lets the test fire the activation itself.
                    case "add_WorkbookActivate": WorkbookActivate += (Excel.AppEvents_WorkbookActivateEventHandler)args[0]; return null;
                    default: return null;
                }
            }
        }

        private static Excel.Workbook Workbook(string fullName)
        {
            return Fake<Excel.Workbook>.Make((member, args) =>
            {
                switch (member)
                {
                    case "get_FullName": return fullName;
                    case "get_Name": return System.IO.Path.GetFileName(fullName);
                    case "get_Path": return System.IO.Path.GetDirectoryName(fullName);
                    case "get_CustomDocumentProperties": return new object[0];
                    case "ExclusiveAccess": return true;
                    default: return null;
                }
            });
        }

        private static Host StartAddIn()
        {
            var host = new Host();
            // AddIn is set before Initialize so the tests hold the instance being started.
            // Initialize precedes FinishInitialization, the order the host uses.
            IEntryPoint addIn = host.AddIn = new ThisAddIn(null, host);
            addIn.Initialize(host);
            addIn.FinishInitialization();
            return host;
        }

        // Office calls a ribbon callback by name with the control (its id in the XML Office was handed).
        private static object Callback(object ribbon, string name, string customUI, string id)
        {
            MethodInfo method = ribbon.GetType().GetMethod(name);
            // The control's id in the custom UI may carry a prefix ending in an underscore and is
            // wrapped in AX…AX. The whole id is taken, e.g. "tabOutsideEngagement" matches
            // id="x_AXtabOutsideEngagementAX" and yields "x_AXtabOutsideEngagementAX".
            string controlId = System.Text.RegularExpressions.Regex.Match(customUI, "id=\"((?:[^\"]*_)?AX" + id + "AX)\"").Groups[1].Value;
            // The control is faked as the callback's first parameter type and answers only its Id.
            object control = typeof(Fake<>).MakeGenericType(method.GetParameters()[0].ParameterType).GetMethod("Make")
                .Invoke(null, new object[] { (Func<string, object[], object>)((m, a) => m == "get_Id" ? controlId : null) });
            return method.Invoke(ribbon, new[] { control });
        }

        // Excel asks the started add-in for its ribbon and its automation object; the workbook registers its handler
        // there, a workbook activation refreshes the ribbon's tabs, and a knowledge-coach button's click reaches the
        // registered handler through 093's dispatch.
        [Fact]
        public void TheAddInsRibbonRefreshesOnActivationAndDispatchesToTheRegisteredWorkbook()
        {
            Host host = StartAddIn();
            // Both entry points are non-public, so they are reached through reflection.
            object ribbon = typeof(ThisAddIn).GetMethod("CreateRibbonExtensibilityObject", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(host.AddIn, null);
            string customUI = ((ExcelRibbon)ribbon).GetCustomUI("Microsoft.Excel.Workbook");
            var automation = (Galdalin.CommonLibrary.ComInterfaces.ICommunicateOfficeToRibbon)typeof(ThisAddIn)
                .GetMethod("RequestComAddInAutomationService", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(host.AddIn, null);
            var calls = new List<string>();
            automation.RegisterDocument("c:\\Binder\\Risks.xlsx", Fake<Galdalin.CommonLibrary.ComInterfaces.ICommunicateRibbonToOffice>.Make(
                (m, a) => { if (m == "ExecuteMethod") calls.Add(a[0] + " " + a[1]); return null; }));
            host.Active = Workbook("c:\\Binder\\Risks.xlsx");

            // The tab stays hidden until a workbook is activated.
            Assert.False((bool)Callback(ribbon, "GetVisible", customUI, "tabOutsideEngagement"));
            host.WorkbookActivate(host.Active);
            Assert.True((bool)Callback(ribbon, "GetVisible", customUI, "tabOutsideEngagement"));

            Callback(ribbon, "HandleButtonEvent", customUI, "btnAddFinancialRisk");
            Assert.Equal(new[] { "AddFinancialRisk btnAddFinancialRisk" }, calls);
        }

        [Fact]
        public void RibbonNamesTheActiveWorkbookOfTheHost()
        {
            Host host = StartAddIn();
            host.Active = Workbook(" c:\\Binder\\Trial Balance.xlsx ");

            // The ribbon is not handed the host; it reaches the started add-in's Excel by itself.
            var ribbon = new ExcelRibbon();

            Assert.Equal("C:\\BINDER\\TRIAL BALANCE.XLSX", ribbon.GetDocumentName());
        }

        [Theory]
        [InlineData("c:\\Binder\\Trial Balance.xlsx", "ran")]
        [InlineData("c:\\Program\\Fensatia.xlam", null)]
        public void MacrosRunOnlyWhenTheOpenWorkbookIsNotAnAddInFile(string workbook, string expected)
        {
            Host host = StartAddIn();
            var ribbon = new ExcelRibbon();

            // An .xlam is an add-in file, so RunMacro gives null without Excel's Run being called.
            ribbon.CheckAddinLoaded(Workbook(workbook));

            Assert.Equal(expected, ribbon.RunMacro("GetActiveWorkSheetName"));
        }
    }
}
