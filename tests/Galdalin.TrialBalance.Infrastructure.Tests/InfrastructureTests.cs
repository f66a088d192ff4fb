using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;
using Galdalin.TrialBalance.Infrastructure.Requests;
using Xunit;

namespace Galdalin.TrialBalance.Infrastructure.Tests
{
    /// <summary>
    /// SPrintF follows C printf rules for flags, width, precision, "%%" and backslash escapes in
    /// the format text.
    /// </summary>
    public class PrintFTests
    {
        /// <summary>
        /// "%-.3d" still gives "007" because precision pads the digits to three whatever the
        /// justify flag. "[%5.2f]" rounds 3.14159 to "3.14" and pads it to width 5. The format
        /// "a\\tb" holds a backslash and a t, which SPrintF turns into a tab.
        /// </summary>
        [Theory]
        [InlineData("%+d items", "5", "+5 items")]
        [InlineData("%-.3d", "7", "007")]
        [InlineData("%d", "-5", "-5")]
        [InlineData("[%5.2f]", "3.14159", "[ 3.14]")]
        [InlineData("[%-6s]", "ab", "[ab    ]")]
        [InlineData("%x", "255", "ff")]
        [InlineData("100%% of %s", "tb", "100% of tb")]
        [InlineData("a\\tb %s", "c", "a\tb c")]
        public void SPrintFFormatsLikeCPrintF(string format, string value, string expected)
        {
            Assert.Equal(expected, mdlPrintF.SPrintF(format, value));
        }
    }

    public class GroupingIdentityTests
    {
        [Fact]
        public void AGroupingIndexIsGroupDotSubgroupAndMoreLevelsAreDropped()
        {
            // Spaces around the parts are trimmed, and only the first two levels are kept: "4",
            // "2", and ".7" is dropped.
            var identity = GroupingIdentity.CreateFromGroupingIndex(" 4 . 2 .7");

            Assert.Equal("4", identity.GroupIndex);
            Assert.Equal("2", identity.SubgroupIndex);
            Assert.Equal("4.2", identity.GroupingIndex);
            Assert.True(identity.Equals(GroupingIdentity.Create("4", "2")));
            // An identity with only a group index never equals one that also has a subgroup.
            Assert.False(GroupingIdentity.CreateFromGroupIndex("4").Equals(identity));
        }
    }

    public class GuidListTests
    {
        [Fact]
        public void GuidListsKeepTheOrderAndANullArrayGivesAnEmptyList()
        {
            var first = Guid.NewGuid();
            var second = Guid.NewGuid();

            // Both the plain and the braced ("B") forms parse. An unparsable entry keeps its place
            // as Guid.Empty and is marked invalid rather than removed.
            var list = new BinderGuidList(new[] { second.ToString(), "bad", first.ToString("B") });

            Assert.Equal(new[] { second, Guid.Empty, first }, list.Select(g => g.Guid));
            Assert.False(list[1].IsValid);
            // A null array gives an empty list rather than an exception.
            Assert.Empty(new ClientGuidList(null));
        }
    }

    public class RequestSinkTests
    {
        private class Handler : IRegisterableRequestHandler<string>
        {
            private readonly List<string> _log;
            private readonly string _name;
            private readonly RequestResult _result;

            public Handler(List<string> log, string name, RequestResult result)
            {
                _log = log;
                _name = name;
                _result = result;
                HandlerId = Guid.NewGuid();
            }

            public Guid HandlerId { get; private set; }
            public RequestResult Handle(object request) { return Handle((string)request); }
            /// <summary>
            /// Each handler logs its name, so the test can see the order in which handlers ran.
            /// </summary>
            public RequestResult Handle(string request) { _log.Add(_name); return _result; }
            public void Dispose() { }
        }

        private class Factory : IRequestHandlerFactory
        {
            private readonly IRequestHandler _handler;
            public Factory(IRequestHandler handler) { _handler = handler; }
            /// <summary>
            /// Only string requests get the standard handler; any other request type gets null.
            /// </summary>
            public IRequestHandler CreateRequestHandler(Type requestType) { return requestType == typeof(string) ? _handler : null; }
        }

        /// <summary>
        /// Continue from the registered handler lets the standard one run and complete. Abort stops
        /// the chain before it, and Abort is what the sink returns.
        /// </summary>
        [Theory]
        [InlineData(RequestResult.Continue, "registered|standard", RequestResult.Completed)]
        [InlineData(RequestResult.Abort, "registered", RequestResult.Abort)]
        public void RegisteredHandlersRunBeforeTheStandardOneUntilOneDoesNotContinue(RequestResult registeredResult, string expectedOrder, RequestResult expected)
        {
            var log = new List<string>();
            var sink = new RequestSink(new Factory(new Handler(log, "standard", RequestResult.Completed)));
            sink.Register(new Handler(log, "registered", registeredResult));

            Assert.Equal(expected, sink.Handle("request"));
            Assert.Equal(expectedOrder.Split('|'), log);
        }

        [Fact]
        public void UnknownRequestsAndDoubleRegistrationsAreRefused()
        {
            var log = new List<string>();
            var sink = new RequestSink(new Factory(null));
            var handler = new Handler(log, "registered", RequestResult.Completed);
            sink.Register(handler);

            // An int request has neither a registered handler nor one from the factory.
            Assert.Throws<NotSupportedException>(() => sink.Handle(42));
            // Registering the same handler instance twice throws.
            Assert.Throws<Exception>(() => sink.Register(handler));
            sink.Unregister(handler.HandlerId);
            // Even a string request is refused when nothing is registered and the factory has no
            // handler.
            Assert.Throws<NotSupportedException>(() => new RequestSink(new Factory(null)).Handle("request"));
        }
    }

    public class StartupTests
    {
        private class Step : IStartup
        {
            private readonly List<int> _log;
            private readonly int _number;
            public Step(List<int> log, int number) { _log = log; _number = number; }
            public void Start()
            {
                // A negative number marks the step that fails.
                if (_number < 0) throw new InvalidOperationException();
                _log.Add(_number);
            }
        }

        [Fact]
        public void StartupsRunInOrderAndAFailureStopsTheRest()
        {
            var log = new List<int>();

            Assert.Throws<InvalidOperationException>(() =>
                Startup.Start(new IStartup[] { new Step(log, 1), new Step(log, 2), new Step(log, -1), new Step(log, 3) }));
            // The steps before the failure ran in order, and the step after it never ran.
            Assert.Equal(new[] { 1, 2 }, log);
        }
    }

    public class GlobalFunctionsTests
    {
        [Theory]
        [InlineData(AccountType.Assets, "A")]
        [InlineData(AccountType.Expenses, "X")]
        [InlineData((AccountType)999, "")]
        public void AccountTypesHaveOneLetterAbbreviations(AccountType type, string expected)
        {
            Assert.Equal(expected, GlobalFunctions.GetAccountTypeAbbrev(type));
        }

        [Fact]
        public void SqlTextIsEscapedAndSearchesGiveEmptyWhenNotFound()
        {
            Assert.Equal("O''Brien", GlobalFunctions.EscapeForSql("O'Brien"));
            // Null escapes to an empty string.
            Assert.Equal(string.Empty, GlobalFunctions.EscapeForSql(null));
            Assert.Equal("def", GlobalFunctions.FindAfter("abc=def", "="));
            // A missing marker gives an empty string, not null.
            Assert.Equal(string.Empty, GlobalFunctions.FindAfter("abcdef", "="));
        }
    }

    public class ApplicationEntryPointTests
    {
        /// <summary>
        /// Show.Never keeps the handler from displaying anything, so only the rethrow setting
        /// decides the outcome.
        /// </summary>
        private static void Run(ConfigurableExceptionHandler.Rethrow rethrow, Exception ex)
        {
            Action fail = () => throw ex;
            ApplicationEntryPoint.Invoke(fail, ConfigurableExceptionHandler.Show.Never, rethrow,
                ApplicationEntryPoint.UsingContextContainer.NotUsing);
        }

        [Fact]
        public void RethrowAlwaysHandsTheExceptionToTheCaller()
        {
            Assert.Throws<InvalidOperationException>(() => Run(ConfigurableExceptionHandler.Rethrow.Always, new InvalidOperationException()));
            // With Rethrow.Never the exception is swallowed and the call returns normally.
            Run(ConfigurableExceptionHandler.Rethrow.Never, new InvalidOperationException());
        }

        [Fact]
        public void RethrowIfNotErrorMessageExceptionHandsOnlyOtherExceptionsToTheCaller()
        {
            Assert.Throws<InvalidOperationException>(() => Run(ConfigurableExceptionHandler.Rethrow.IfNotErrorMessageException, new InvalidOperationException()));
            // An ErrorMessageException is handled and not passed on under this setting.
            Run(ConfigurableExceptionHandler.Rethrow.IfNotErrorMessageException, new ErrorMessageException(MessageId.SystemFailure));
        }
    }

    public class PartitionTests
    {
        [Fact]
        public void PartitionSplitsIntoBatchesWithAShortLastOne()
        {
            // Five items in batches of two give [1,2], [3,4] and [5].
            var batches = LinqHelper.Partition(Enumerable.Range(1, 5), 2).Select(b => b.ToArray()).ToArray();

            Assert.Equal(new[] { new[] { 1, 2 }, new[] { 3, 4 }, new[] { 5 } }, batches);
        }
    }
}

namespace Galdalin.TrialBalance.Infrastructure.Tests
{
    public class LocalizerTests
    {
        /// <summary>The programs run from their own folder, where the Localizer finds its text tables (no folder in the registry).</summary>
        private static void FromTheProgramFolder(Action action)
        {
            // The current folder is restored in finally, so a failing action does not leave other
            // tests in the program folder.
            string current = Environment.CurrentDirectory;
            Environment.CurrentDirectory = System.IO.Path.GetDirectoryName(typeof(Localizer).Assembly.Location);
            try { action(); } finally { Environment.CurrentDirectory = current; }
        }

        [Fact]
        public void TheShippedTablesGiveTheLocaleMessagesCaptionsAndTextualDates()
        {
            string locale = null;
            FromTheProgramFolder(() => locale = Localizer.Locale);

            Assert.Equal("en-US", locale);
            Assert.Equal("March 5, 2024", DateFunctions.LocalizeTextualDate("March 5, 2024"));
            Assert.Equal("System failure.", ErrorHandler.GetMessage(MessageId.SystemFailure, "x"));
            // The message text carries two placeholders, filled here with "Main" and 3.
            Assert.Equal("Grouping list Main has 3 ungrouped accounts.", string.Format(Localizer.GetMessage(MessageId.GroupingListHasUngroupedAccounts), "Main", 3));
            Assert.Equal("Copy TB link", Localizer.MenuItem.CopyTbLink);
            Assert.Equal("Prior year end balance", Localizer.MenuItem.Pye);
            Assert.Equal("Insert WP reference", Localizer.Tooltip.InsertWPReference);
            Assert.Equal("Next", Localizer.GetFormText(5600, 3200));
            // An unknown text id gives "??" instead of throwing.
            Assert.Equal("??", Localizer.GetFormText(5600, 1));
        }
    }
}
