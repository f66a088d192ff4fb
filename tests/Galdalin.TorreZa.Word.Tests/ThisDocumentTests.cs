using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Galdalin.TorreZa.DataAccess;
using Galdalin.TorreZa.Word;
using Galdalin.TorreZa.Word.BusinessLogic;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using Xunit;
using WD = Microsoft.Office.Interop.Word;

namespace Galdalin.TorreZa.Word.Tests
{
    /// <summary>Word's objects as proxies whose properties sit in a dictionary (Word is not here).</summary>
    public class WordObject : RealProxy
    {
        public readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        private WordObject(Type type) : base(type) { }

        public static T Make<T>(out WordObject proxy)
        {
            proxy = new WordObject(typeof(T));
            return (T)proxy.GetTransparentProxy();
        }

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            object result = null;
            if (call.MethodName.StartsWith("get_") && call.ArgCount == 0)
                Values.TryGetValue(call.MethodName.Substring(4), out result);
            else if (call.MethodName.StartsWith("set_") && call.ArgCount == 1)
                Values[call.MethodName.Substring(4)] = call.Args[0];
            Type returnType = ((System.Reflection.MethodInfo)call.MethodBase).ReturnType;
            if (result == null && returnType.IsValueType && returnType != typeof(void))
                result = Activator.CreateInstance(returnType);
            return new ReturnMessage(result, call.Args, call.ArgCount, call.LogicalCallContext, call);
        }
    }

    /// <summary>Plays Word's VSTO runtime once per run: ThisDocument may be attached only once (Globals).</summary>
    public class WordHost : IRuntimeServiceProvider, IHostItemProvider
    {
        public readonly WordObject Application;
        public readonly WordObject Document;
        public readonly ThisDocument ThisDocument;

        public WordHost()
        {
            var application = WordObject.Make<WD.Application>(out Application);
            var document = WordObject.Make<WD.Document>(out Document);
            Application.Values["ScreenUpdating"] = true;
            Document.Values["FullName"] = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "Plain.doc");
            Document.Values["Name"] = "Plain.doc";
            Document.Values["Application"] = application;
            items["Application"] = application;
            items["ThisDocument"] = document;
            ThisDocument = new ThisDocument(this);
            IStartup startup = ThisDocument;
            startup.Initialize();
            startup.InitializeDataBindings();
            startup.FinishInitialization();
        }

        private readonly Dictionary<string, object> items = new Dictionary<string, object>();

        public object GetService(Type serviceType) { return serviceType == typeof(IHostItemProvider) ? this : null; }

        public object GetHostObject(Type primaryType, string primaryCookie) { return items[primaryCookie]; }
    }

    public partial class ThisDocumentTests : IClassFixture<WordHost>
    {
        private readonly WordHost host;

        public ThisDocumentTests(WordHost host) { this.host = host; }

        [Fact]
        public void StartupOfAPlainDocumentFindsNoTorreZaWorkpaperAndRestoresScreenUpdating()
        {
            Assert.Same(host.ThisDocument, Globals.ThisDocument);
            Assert.False(host.ThisDocument.IsThisDocumentKTDoc);
            Assert.False(host.ThisDocument.ErrorDuringStartup);
            Assert.Equal(true, host.Application.Values["ScreenUpdating"]);
        }
    }

    public class MergeRuleTests
    {
        [Fact]
        public void ACellDeltaIsKeptOnlyWhenItsKindIsKept()
        {
            var answer = new CustomizedCellDelta(null) { Kind = CellKind.Answer };
            var comment = new CustomizedCellDelta(null) { Kind = CellKind.Comment };
            var customization = new CustomizedCellDelta(null) { Kind = CellKind.Customization };
            var tickMark = new CustomizedCellDelta(null) { Kind = CellKind.TickMark };

            Assert.True(answer.IsValidCell(true, false, false));
            Assert.False(answer.IsValidCell(false, true, true));
            Assert.True(comment.IsValidCell(false, true, false));
            Assert.False(comment.IsValidCell(true, false, true));
            Assert.True(customization.IsValidCell(false, false, true));
            Assert.False(customization.IsValidCell(true, true, false));
            Assert.False(tickMark.IsValidCell(true, true, true));
        }

        [Fact]
        public void RowDeltasSortByTheirAbsolutePositionInTheTable()
        {
            var creator = new Galdalin.TorreZa.Compare.CompareKTWorkpaper();
            var deltas = new DeltaCollection(creator);
            foreach (int position in new[] { 3, 1, 2 })
                deltas.Add(new CustomizedRowDelta(creator) { AbsolutePositionIndex = position });

            deltas.SortByRowAbsolutePosition();

            Assert.Equal(new[] { 1, 2, 3 }, deltas.ConvertAll(d => ((CustomizedRowDelta)d).AbsolutePositionIndex));
        }
    }

    public class MergeCountTests
    {
        [Fact]
        public void TheTotalCountsEveryKindButOnlyDeltasLeftMakeACustomization()
        {
            var merge = new MergeCustomization { ModifiedRows = 2, DeletedRows = 1, InsertedRows = 3, DeletedTables = 1 };

            Assert.Equal(7, merge.TotalCustomizations);
            Assert.False(merge.HasCustomization);
            merge.ChangedDeltaList.Add(new CustomizedRowDelta(merge));
            Assert.True(merge.HasCustomization);
        }
    }

    public class ConsistencyErrorTests
    {
        [Fact]
        public void TheHeadingNamesTheTableAndSaysWhetherARowErrorIsResolved()
        {
            var table = new WorkpaperTable { TableGuid = new Guid("11111111-2222-3333-4444-555555555555") };
            var error = new ConsistencyError { DALTable = table, Specifier = ConsistencyErrorSpecifier.DocumentRow };

            Assert.Equal("Consistency error in Document Table {11111111-2222-3333-4444-555555555555}. Selected Row is missing in DAL. Error is not Resolved.", error.HeadingText);
            error.IsResolved = true;
            Assert.Equal("There was Consistency Error in Document Table {11111111-2222-3333-4444-555555555555}. Error is Resolved.", error.HeadingText);
            // A column error gets no resolved/not-resolved suffix.
            error.ColumnErrorSpecifier = ConsistencyErrorSpecifier.DalColumn;
            Assert.Equal("There was Consistency Error in Document Table {11111111-2222-3333-4444-555555555555}. ", error.HeadingText);
        }
    }
}

namespace Galdalin.TorreZa.Word.Tests
{
    /// <summary>The document's variables, as Word keeps them.</summary>
    public class DocVariables : WD.Variables
    {
        public readonly List<WD.Variable> Items = new List<WD.Variable>();

        public WD.Variable Add(string Name, ref object Value)
        {
            var variable = new DocVariable { Name = Name, Value = (string)Value };
            Items.Add(variable);
            return variable;
        }

        public System.Collections.IEnumerator GetEnumerator() { return Items.GetEnumerator(); }
    }

    public class DocVariable : WD.Variable
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public void Delete() { }
    }

    public partial class ThisDocumentTests
    {
        // As 011's workbook does, a client with no name or period shows placeholders in the document's fields.
        [Fact]
        public void AnEmptyNameAndPeriodAreWrittenAsTheirPlaceholders()
        {
            var variables = new DocVariables();
            host.Document.Values["Variables"] = variables;

            new StandAloneInfo { ClientName = "" }.UpdateStandAloneVariables();

            Assert.Equal(new[] { "KT_CLIENTNAME=[Client Name]", "KT_CPBDATE=[Beginning Date]", "KT_CPEDATE=[Ending Date]" },
                variables.Items.ConvertAll(v => v.Name + "=" + v.Value));
        }
    }

    /// <summary>The document's comments, as Word keeps them: deleting one moves the later ones up.</summary>
    public class DocComments : WD.Comments
    {
        public readonly List<WD.Comment> Items = new List<WD.Comment>();

        public int Count { get { return Items.Count; } }

        public WD.Comment this[int Index] { get { return Items[Index - 1]; } }

        public WD.Comment Add(WD.Range Range, ref object Text)
        {
            var comment = new DocComment(this) { Author = (string)Text };
            Items.Add(comment);
            return comment;
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            for (int i = 0; i < Items.Count; i++)
                yield return Items[i];
        }
    }

    public class DocComment : WD.Comment
    {
        private readonly DocComments owner;

        public DocComment(DocComments owner) { this.owner = owner; }

        public string Author { get; set; }
        public void Delete() { owner.Items.Remove(this); }
    }

    public partial class ThisDocumentTests
    {
        // Validating tags clears the comments it wrote before: two of them in a row both go, another author's stays.
        [Fact]
        public void RemovingAUsersCommentsRemovesEveryOneOfThem()
        {
            var comments = new DocComments();
            foreach (string author in new[] { "InvalidTip", "InvalidTip", "Reviewer", "InvalidTip" })
                comments.Items.Add(new DocComment(comments) { Author = author });
            host.Document.Values["Comments"] = comments;

            Galdalin.TorreZa.Word.Common.WordLibrary.RemoveAllCommentsByUser("InvalidTip");

            Assert.Equal(new[] { "Reviewer" }, comments.Items.ConvertAll(c => c.Author));
        }
    }

    public class MessageTests
    {
        // Every message the document shows has its text, and the one the code formats takes its values.
        [Fact]
        public void MessagesHaveTheirText()
        {
            Assert.Equal("TorreZa", Galdalin.TorreZa.Word.Helper.Resources.Resources.ApplicationName);
            Assert.Contains("not installed", Galdalin.TorreZa.Word.Helper.Messages.Galdalin_TorreZa_Word_MessageResources.Msg_StandAlone_NotInstalled);
            Assert.Contains("T.bmp", string.Format(Galdalin.TorreZa.Word.Helper.Messages.Galdalin_TorreZa_Word_MessageResources.Msg_WPTick_NotFound, "T.bmp"));
            Assert.True(WordCommandHandlerXml.LoadFromString(Galdalin.TorreZa.Word.Helper.Resources.Resources.WordCommands));
            Assert.Equal(WordCommandHandlerXml.Action.CustomHandler, WordCommandHandlerXml.GetAction("EditPaste"));
        }
    }

    /// <summary>A Word object whose every call is answered by a function of the call's name and arguments.</summary>
    public class WordCalls : RealProxy
    {
        private readonly Func<string, object[], object> answer;

        private WordCalls(Type type, Func<string, object[], object> answer) : base(type) { this.answer = answer; }

        public static T Make<T>(Func<string, object[], object> answer) { return (T)new WordCalls(typeof(T), answer).GetTransparentProxy(); }

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            object[] args = call.Args;
            return new ReturnMessage(answer(call.MethodName, args), args, args.Length, call.LogicalCallContext, call);
        }
    }

    public class WordRangeEvalTests
    {
        // A tip range from 100 to 200 ends with the last row (180 to 200) of a table starting at 140: the check
        // moves a range's start into that table, and the caller's range must stay where it was.
        [Fact]
        public void EndsWithEntireRowLeavesTheCallersRangeWhereItWas()
        {
            WD.Document document = null;
            Func<int, int, WD.Range> span = null;
            span = (start, end) => WordCalls.Make<WD.Range>((name, args) =>
            {
                switch (name)
                {
                    case "get_Start": return start;
                    case "get_End": return end;
                    case "get_Document": return document;
                    case "MoveStart": return start += (int)args[1];
                    case "get_Tables": return WordCalls.Make<WD.Tables>((n, a) => n == "get_Count" ? (object)1 : WordCalls.Make<WD.Table>((n2, a2) => span(140, 200)));
                    case "get_Rows": return WordCalls.Make<WD.Rows>((n, a) => n == "get_Count" ? (object)1 : WordCalls.Make<WD.Row>((n2, a2) => span(180, 200)));
                    default: return null;
                }
            });
            document = WordCalls.Make<WD.Document>((name, args) => span((int)args[0], (int)args[1]));
            WD.Range range = span(100, 200);

            Assert.True(Galdalin.TorreZa.Word.Common.WordRangeEval.EndsWithEntireRow(range));
            Assert.Equal(100, range.Start);
        }
    }
}
