using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.Commands.Office.Events;
using Galdalin.TrialBalance.Commands.Office.WM;
using Galdalin.TrialBalance.Infrastructure;
using Excel = Microsoft.Office.Interop.Excel;
using Word = Microsoft.Office.Interop.Word;
using Xunit;

// A host object that keeps what is set on it, answers indexed cells ("row,column") and enumerates a list.
internal class Bag : RealProxy
{
    readonly Dictionary<string, object> _values;
    Bag(Type type, Dictionary<string, object> values) : base(type) { _values = values; }
    public static T Of<T>(Dictionary<string, object> values) { return (T)new Bag(typeof(T), values).GetTransparentProxy(); }
    public override IMessage Invoke(IMessage msg)
    {
        var call = (IMethodCallMessage)msg;
        var returnType = ((MethodInfo)call.MethodBase).ReturnType;
        string name = call.MethodName;
        object value = null;
        // A setter's value is its last argument, because index arguments come before it. A later
        // get returns what the code under test wrote, which is how the link rewrite is seen
        // afterwards.
        if (name.StartsWith("set_")) _values[name.Substring(4)] = call.Args[call.Args.Length - 1];
        else if (name == "GetEnumerator") value = ((IEnumerable)_values["Items"]).GetEnumerator();
        else if (name == "get_Item" || name == "get__Default") _values.TryGetValue(string.Join(",", call.Args), out value);
        else _values.TryGetValue(name.StartsWith("get_") ? name.Substring(4) : name, out value);
        if (value == null && returnType.IsValueType && returnType != typeof(void)) value = Activator.CreateInstance(returnType);
        return new ReturnMessage(value, null, 0, call.LogicalCallContext, call);
    }
}

// 085's commands as 057's facades call them: the WP reference insert of the Excel ribbon and a Word workpaper's open.
public class WorkpaperOpenAndWPRefCommandsOfficeTests
{
    static Excel.Range Cell(object value) { return Bag.Of<Excel.Range>(new Dictionary<string, object> { { "Value", value } }); }

    static ICommandContextExcel LSReportAt(string columnId)
    {
        // Row 10 of an LS report holds its column ids, "-1" past the last column; row 13 is an account line.
        var cells = Bag.Of<Excel.Range>(new Dictionary<string, object> { { "10,7", Cell(columnId) }, { "13,1", Cell("42") } });
        // The active cell sits at row 13, column 7. The column id is therefore read from "10,7"
        // and the account line from "13,1".
        var cell = Bag.Of<Excel.Range>(new Dictionary<string, object> { { "Row", 13 }, { "Column", 7 } });
        return Bag.Of<ICommandContextExcel>(new Dictionary<string, object>
        {
            { "Workbook", Bag.Of<Excel._Workbook>(new Dictionary<string, object>()) },
            { "WorkpaperFullPath", @"c:\binder\LS.xlsx" },
            { "Workpaper", Bag.Of<IWorkpaperEntity>(new Dictionary<string, object> { { "IsLSReport", true } }) },
            { "Sheet", Bag.Of<Excel._Worksheet>(new Dictionary<string, object> { { "Cells", cells } }) },
            { "Cell", cell },
            { "ExcelApp", Bag.Of<Excel._Application>(new Dictionary<string, object> { { "ActiveCell", cell }, { "Selection", Bag.Of<Excel.Range>(new Dictionary<string, object> { { "Locked", false } }) } }) },
        });
    }

    [Fact]
    public void A_WP_reference_is_refused_in_a_computed_column_of_an_LS_report()
    {
        // Column id "12" is refused with the WP reference message, thrown as an
        // ErrorMessageException.
        var refused = Assert.Throws<ErrorMessageException>(() => WPRefInsertCommandExcel.InvokeNonmodal(LSReportAt("12")));
        Assert.Equal(MessageId.ErrMsgCannotModifyDocWPRefIncluded.ToString(), refused.Message);
        // The column past the last one is free.
        Galdalin.TrialBalance.BL.Office.WM.WPRefInsertValidationExcel.ValidatePreconditions(LSReportAt("-1"));
    }

    [Fact]
    public void On_a_workpaper_s_open_its_links_to_the_binder_s_workpapers_point_into_its_own_folder()
    {
        string binder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        Directory.CreateDirectory(binder);
        try
        {
            // The binder folder holds a file named like the moved link's source. Only the file's
            // name and presence are set up; its content is empty.
            File.WriteAllText(Path.Combine(binder, "Cash.xlsx"), "");
            File.WriteAllText(Path.Combine(binder, "Notes.docx"), "");
            var moved = Bag.Of<Word.LinkFormat>(new Dictionary<string, object> { { "SourceFullName", @"d:\old binder\Cash.xlsx" } });
            var foreign = Bag.Of<Word.LinkFormat>(new Dictionary<string, object> { { "SourceFullName", @"d:\elsewhere\Budget.xlsx" } });
            // Both fields are link fields whose LinkFormat keeps the SourceFullName that is
            // written to it.
            var fields = new[] { moved, foreign }.Select(link => Bag.Of<Word.Field>(new Dictionary<string, object> { { "Type", Word.WdFieldType.wdFieldLink }, { "LinkFormat", link } })).ToList();
            var document = Bag.Of<Word.Document>(new Dictionary<string, object>
            {
                { "FullName", Path.Combine(binder, "Notes.docx") },
                { "ProtectionType", Word.WdProtectionType.wdNoProtection },
                { "Fields", Bag.Of<Word.Fields>(new Dictionary<string, object> { { "Count", fields.Count }, { "Items", fields } }) },
            });
            var context = Bag.Of<ICommandContextWord>(new Dictionary<string, object>
            {
                { "IsWorkpaper", true },
                { "Document", document },
                { "Workpaper", Bag.Of<IWorkpaperEntity>(new Dictionary<string, object>()) },
                { "WordApp", Bag.Of<Word._Application>(new Dictionary<string, object>()) },
            });

            // The TB references' refresh that follows stops here at Word's window (Windows' user32 brings it forward).
            Record.Exception(() => WordApplicationEvents.DocumentOpen(context));

            // Cash.xlsx exists in the document's folder, so that link is repointed there.
            // Budget.xlsx does not, so its link keeps its path.
            Assert.Equal(Path.Combine(binder, "Cash.xlsx"), moved.SourceFullName);
            Assert.Equal(@"d:\elsewhere\Budget.xlsx", foreign.SourceFullName);
        }
        finally
        {
            // Recursive, so the files written into the folder go with it.
            Directory.Delete(binder, true);
        }
    }
}
