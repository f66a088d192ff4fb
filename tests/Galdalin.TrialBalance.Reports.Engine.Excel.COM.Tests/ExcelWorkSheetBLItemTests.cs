using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Xml.Linq;
using Microsoft.Office.Core;
using Xunit;
using XL = Microsoft.Office.Interop.Excel;

namespace Galdalin.TrialBalance.Reports.Engine.Excel.COM.Tests
{
    public class ExcelWorkSheetBLItemTests
    {
        // Excel's objects answer by member name; other members give null.
        private class Fake<T> : RealProxy
        {
            private readonly Func<string, object> m_answer;
            private Fake(Func<string, object> answer) : base(typeof(T)) { m_answer = answer; }
            public static T Make(Func<string, object> answer) { return (T)new Fake<T>(answer).GetTransparentProxy(); }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                return new ReturnMessage(m_answer(call.MethodName), null, 0, call.LogicalCallContext, call);
            }
        }

        private class Property : DocumentProperty
        {
            public string Name { get; set; }
            public object Value { get; set; }
            public MsoDocProperties Type { get; set; }
            public void Delete() { }
        }

        [Fact]
        public void RefreshedSettingsTakeTheWorkbooksHideEmptyGroupsAndHideEmptyAccountsEachIntoItsOwnSetting()
        {
            var properties = new List<DocumentProperty>
            {
                new Property { Name = "bHideEmptyGroups", Value = true },
                new Property { Name = "bHideEmptyAccounts", Value = false },
            };
            var workbook = Fake<XL.Workbook>.Make(m => m == "get_CustomDocumentProperties" ? properties : null);
            var application = Fake<XL.Application>.Make(m => m == "get_ActiveWorkbook" ? workbook : null);
            var item = new ExcelWorkSheetBLItem();
            typeof(ExcelWorkSheetBLItem).GetField("m_Application", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(item, application);
            var settings = new XElement("commonSettings",
                new XElement("setting", new XAttribute("name", "HideEmptyGroupsandSubGroups"), new XAttribute("value", "False")),
                new XElement("setting", new XAttribute("name", "HideZeroAccountBalance"), new XAttribute("value", "False")));

            typeof(ExcelWorkSheetBLItem).GetMethod("RefreshPropertySettings", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(item, new object[] { new XElement("properties", settings) });

            Assert.Equal(new[] { "True", "False" }, settings.Elements("setting").Select(s => s.Attribute("value").Value));
        }
    }
}
