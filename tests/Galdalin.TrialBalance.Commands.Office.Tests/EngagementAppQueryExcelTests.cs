using System;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Galdalin.TrialBalance.Commands.Office.Queries;
using Microsoft.Office.Interop.Excel;
using Xunit;

public class EngagementAppQueryExcelTests
{
    // Plays an Excel workbook open from the given path.
    class OpenWorkbook : RealProxy
    {
        /// <summary>
        /// Only FullName is answered and every other member throws NotSupportedException, so the
        /// query has to work from the full name alone.
        /// </summary>
        readonly string _fullName;
        OpenWorkbook(string fullName) : base(typeof(Workbook)) { _fullName = fullName; }
        public static Workbook At(string fullName) { return (Workbook)new OpenWorkbook(fullName).GetTransparentProxy(); }
        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            if (call.MethodName == "get_FullName") return new ReturnMessage(_fullName, null, 0, call.LogicalCallContext, call);
            return new ReturnMessage(new NotSupportedException(call.MethodName), call);
        }
    }

    [Fact]
    public void The_binder_guid_of_a_workbook_is_the_name_of_its_binder_folder()
    {
        var wb = OpenWorkbook.At(@"C:\Binders\{0B0E8A39-3F0A-4F6E-9A0A-0C1D2E3F4A5B}\Trial Balance.xlsx");
        // The guid is the name of the folder holding the workbook, braces included.
        Assert.Equal("{0B0E8A39-3F0A-4F6E-9A0A-0C1D2E3F4A5B}", EngagementAppQueryExcel.InvokeGetBinderGuid(wb));
    }

    [Fact]
    public void A_workbook_outside_a_binder_or_none_has_no_binder_guid()
    {
        Assert.Equal("", EngagementAppQueryExcel.InvokeGetBinderGuid(OpenWorkbook.At(@"C:\Users\me\Documents\Book1.xlsx")));
        // Both a workbook outside a binder folder and a null workbook give "" rather than
        // throwing.
        Assert.Equal("", EngagementAppQueryExcel.InvokeGetBinderGuid(null));
    }
}
