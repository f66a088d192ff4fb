using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Galdalin.CommonLibrary.Office.Excel;
using Xunit;
using XL = Microsoft.Office.Interop.Excel;

namespace Galdalin.CommonLibrary.Office.Tests
{
    /// <summary>
    /// The scopes that switch Excel's settings off around the product's work, against an Excel that only keeps the
    /// properties it is given (Excel is not here).
    /// </summary>
    public class ExcelScopeTests
    {
        private class PropertyBag : RealProxy
        {
            public readonly Dictionary<string, object> Values = new Dictionary<string, object>();

            public PropertyBag() : base(typeof(XL._Application)) { }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                // Property calls arrive as get_X or set_X. Both prefixes are four characters, so
                // Substring(4) leaves X.
                string name = call.MethodName.Substring(4);
                if (call.MethodName.StartsWith("set_"))
                {
                    Values[name] = call.InArgs[0];
                    return new ReturnMessage(null, null, 0, call.LogicalCallContext, call);
                }
                // Reading a property that was never set throws KeyNotFoundException, so the test
                // sets all three before the scopes start.
                return new ReturnMessage(Values[name], null, 0, call.LogicalCallContext, call);
            }
        }

        private class SheetProtection : RealProxy
        {
            /// <summary>
            /// Starts protected. Protect and Unprotect switch it, ProtectContents reports it, and
            /// every other call returns null.
            /// </summary>
            public bool Protected = true;

            public SheetProtection() : base(typeof(XL._Worksheet)) { }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                if (call.MethodName == "Protect" || call.MethodName == "Unprotect")
                    Protected = call.MethodName == "Protect";
                object result = call.MethodName == "get_ProtectContents" ? (object)Protected : null;
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }

        [Fact]
        public void AProtectedSheetIsOpenInsideTheScopeAndProtectedAgainAfterIt()
        {
            var protection = new SheetProtection();
            using (new ScopeExcelWorksheetProtection((XL._Worksheet)protection.GetTransparentProxy(), "NoSystem"))
            {
                Assert.False(protection.Protected);
            }
            Assert.True(protection.Protected);
        }

        [Fact]
        public void SettingsComeBackAsSavedOrAsExcelsDefaultByTheScopesBehavior()
        {
            var bag = new PropertyBag();
            var excel = (XL._Application)bag.GetTransparentProxy();
            // EnableEvents and ScreenUpdating start opposite to their values inside the scopes, so
            // both the change and the restore show. Manual calculation shows that the scope does
            // not restore it.
            excel.EnableEvents = false;
            excel.ScreenUpdating = true;
            excel.Calculation = XL.XlCalculation.xlCalculationManual;

            using (new ScopeExcelEnableEvents(excel, true))
            using (new ScopeExcelScreenUpdating(excel))
            using (new ScopeExcelCalculation(excel))
            {
                Assert.True(excel.EnableEvents);
                Assert.False(excel.ScreenUpdating);
            }

            // EnableEvents and ScreenUpdating restore what they found; Calculation goes back to automatic.
            Assert.False(excel.EnableEvents);
            Assert.True(excel.ScreenUpdating);
            Assert.Equal(XL.XlCalculation.xlCalculationAutomatic, excel.Calculation);
        }
    }
}
