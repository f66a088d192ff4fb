using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Data.Queries;
using Galdalin.Engagement.Data.Queries.KCAdmin;
using Galdalin.Engagement.Data.Queries.WmAdmin;
using Galdalin.Engagement.Data.Queries.WmBin;
using Galdalin.Engagement.Infrastructure.Guids;
using Xunit;

namespace Galdalin.Engagement.Data.Tests
{
    /// <summary>Stands in for an interface: records each call and answers it through a function (null by default).</summary>
    internal class Fake<T> : RealProxy
    {
        private readonly Func<IMethodCallMessage, object> _answer;
        public readonly List<string> Calls = new List<string>();

        public Fake(Func<IMethodCallMessage, object> answer = null) : base(typeof(T)) { _answer = answer ?? (m => null); }

        public T Object { get { return (T)GetTransparentProxy(); } }

        /// <summary>
        /// Every call on the proxied interface lands here. It is recorded as Name(arg1,arg2) and
        /// answered by the function.
        /// </summary>
        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            Calls.Add(call.MethodName + "(" + string.Join(",", call.InArgs) + ")");
            // No out arguments are passed back, so only the answer's return value reaches the
            // caller.
            return new ReturnMessage(_answer(call), null, 0, call.LogicalCallContext, call);
        }
    }

    public class KnowledgeCoachLookupTests
    {
        [Fact]
        public void KC_binder_search_goes_on_past_a_bin_database_that_cannot_be_opened()
        {
            // With no answer function, GetBinConnection returns null, which stands for a bin
            // database that cannot be opened.
            var context = new Fake<ISqlDataContext>();
            var bins = new Fake<IBinDataQueries>(m => new List<BinDataModel> { new BinDataModel { BinDBName = "Bin1" }, new BinDataModel { BinDBName = "Bin2" } });
            var queries = new KnowledgeCoachDataQueries(() => context.Object, bins.Object);

            Assert.Null(queries.Get(new KnowledgeCoachBinderGuid(Guid.NewGuid())));
            // Both bins are tried in order: a null connection for Bin1 must not end the search,
            // and nothing is found.
            Assert.Equal(new[] { "GetBinConnection(Bin1)", "GetBinConnection(Bin2)" }, context.Calls.Where(c => c.StartsWith("GetBinConnection")));
        }

        [Fact]
        public void KC_bin_connection_for_an_unknown_KC_binder_stays_null_on_later_calls()
        {
            var kcBinders = new Fake<IKCBinderDataQueries>();
            var factory = new Fake<IDataQueryFactory>(m => m.MethodName == "CreateKCBinderDataQueries" ? kcBinders.Object : null);
            // The DataContext constructor is not public, so it is built through reflection with
            // the fake factory and a null second argument.
            var context = (DataContext)Activator.CreateInstance(typeof(DataContext), BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { factory.Object, null }, null);

            Assert.Null(context.GetKCBinConnection(Guid.NewGuid()));
            // A second lookup after a miss must also give null, not a connection left over from
            // the first call.
            Assert.Null(context.GetKCBinConnection(Guid.NewGuid()));
        }
    }
}
