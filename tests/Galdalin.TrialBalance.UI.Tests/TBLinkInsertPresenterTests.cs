using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Forms;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;
using Galdalin.TrialBalance.UI.MVP.IViews;
using Galdalin.TrialBalance.UI.MVP.Presenters;
using Xunit;
using static Galdalin.TrialBalance.BL.Enums.TBLinkInsert;

namespace Galdalin.TrialBalance.UI.Tests
{
    public class TBLinkInsertPresenterTests
    {
        /// <summary>An interface whose calls are answered by member name (the type's default where none is given).</summary>
        internal class Answering<T> : RealProxy
        {
            private readonly Dictionary<string, object> _answers;

            public Answering(Dictionary<string, object> answers) : base(typeof(T)) { _answers = answers; }

            /// <summary>
            /// Every call on this object reaches Invoke. Property reads arrive as accessor names
            /// such as get_Name, which is why the answers are keyed that way.
            /// </summary>
            public T Object => (T)GetTransparentProxy();

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                var type = ((MethodInfo)call.MethodBase).ReturnType;
                // A value-type return cannot be null, so an unanswered one gets the type's default
                // instance. Unanswered reference and void returns stay null.
                if (!_answers.TryGetValue(call.MethodName, out var answer) && type.IsValueType && type != typeof(void))
                    answer = Activator.CreateInstance(type);
                return new ReturnMessage(answer, null, 0, call.LogicalCallContext, call);
            }
        }

        // The dialog's selections, as the presenter reads them from its view.
        private sealed class DialogView : ITBLinkInsertView
        {
            public DataSet AccountGroupingsDataSource { get; set; }
            public string AccountGroupings { get; set; } = "3";
            public bool AccountGroupingsEnabled { get; set; }
            public DataSet GroupsDataSource { get; set; }
            public DataSet AccountTypeDataSource { get; set; }
            public DataSet AccountClassDataSource { get; set; }
            public DataSet RatioClassDataSource { get; set; }
            public DataSet AccountDetailDataSource { get; set; }
            public string AccountDescription { get; set; }
            public string AccountIndex { get; set; }
            public DataSet BalanceTypeDataSource { get; set; }
            public int BalanceType { get; set; } = 7;
            public FundLevelType FundLevel { get; set; }
            public DataSet FundLevelDataSource { get; set; }
            public bool FundLevelEnabled { get; set; }
            public DataSet FundIndexDataSource { get; set; }
            public string FundIndex { get; set; }
            public bool FundIndexEnabled { get; set; }
            public NegativeStyle NegativeStyle { get; set; }
            public NumericStyle NumericStyle { get; set; }
            public bool InsertButtonEnabled { get; set; }
            public bool ClearButtonEnabled { get; set; }
            public bool OpenButtonEnabled { get; set; }
            public bool SaveButtonEnabled { get; set; }
            public bool PasteButtonEnabled { get; set; }
            public DataSet PriorPeriodDataSource { get; set; }
            public int PriorPeriod { get; set; }
            public bool RoundingOption { get; set; }
            public decimal RoundingPrecision { get; set; }
            public bool RoundingPrecisionEnable { get; set; }
            public SignOptions SignOption { get; set; }
            public string TbLinkFormula { get; set; }
            public string TbLinkResultValueText { get; set; }
            public string TrialBalanceName { get; set; } = "TB1";
            public DataSet TrialBalanceDataSource { get; set; }
            public WorkpaperGuid TrialBalanceGuid { get; set; }
            public int LinkType { get; set; }
            public DataSet LinkTypeDataSource { get; set; }
            public int LinkTypeIndexOfSelectedRow { get; set; }
            public ZeroStyle ZeroStyle { get; set; }
            public IWin32Window Window => null;
            public void InitializeControlsEnableState(bool launchedFromWord) { }
            public void AttachToPresenter(TBLinkInsertPresenter presenter) { }
        }

        // Inserts the view's selection into an empty formula, against a binder (in place of the database) holding
        // trial balance TB1 with one column, CY (id 12: current period, balance type 7), a workpaper reference column,
        // which the link evaluator counts as 0 without reading balances.
        private static string Insert(int linkType, FundLevelType fundLevel, string fundIndex)
        {
            var workpaperGuid = new WorkpaperGuid(Guid.NewGuid());
            var columns = new List<IColumnEntity>();
            // The columns list is filled after tb exists because the column refers back to tb. The
            // proxy holds this same list, so the later Add is what tb returns.
            var tb = new Answering<ITrialBalanceEntity>(new Dictionary<string, object> { ["get_Name"] = "TB1", ["get_Columns"] = columns }).Object;
            columns.Add(new Answering<IColumnEntity>(new Dictionary<string, object>
            {
                ["get_Id"] = (short)12, ["get_Abbreviation"] = "CY", ["get_TrialBalance"] = tb,
                ["get_PriorPeriod"] = new Answering<IPriorPeriodEntity>(new Dictionary<string, object>()).Object,
                ["get_BalanceType"] = new Answering<IBalanceTypeEntity>(new Dictionary<string, object>
                {
                    ["get_BalanceTypeIntId"] = (short)7, ["get_Category"] = BalanceTypeCategory.WorkpaperReference,
                }).Object,
            }).Object);
            var workpaper = new Answering<IWorkpaperEntity>(new Dictionary<string, object>
            {
                ["get_Name"] = "TB1", ["get_WorkpaperGuid"] = workpaperGuid, ["get_IsTrialBalance"] = true,
            }).Object;
            var binder = new Answering<IBinderEntity>(new Dictionary<string, object> { ["get_Workpapers"] = new List<IWorkpaperEntity> { workpaper } }).Object;
            var context = new Answering<IContext>(new Dictionary<string, object> { ["GetBinder"] = binder, ["GetTrialBalance"] = tb }).Object;

            // Only the link type, fund level and fund index vary between tests. Account "1000",
            // grouping "3", balance type 7 and trial balance TB1 stay fixed.
            var view = new DialogView { LinkType = linkType, AccountDescription = "1000", FundLevel = fundLevel, FundIndex = fundIndex };
            // The context is served only inside this block, so the presenter is built and run
            // there.
            using (Context.Holder.InjectInstance(context))
            {
                var commandContext = CommandContextMock.CreateInstance(CommandId.None);
                // The model and the workpaper get the same guid, which ties the model to TB1.
                var model = new TBLinkInsertModel(commandContext, string.Empty, null) { TbWorkpaperGuid = workpaperGuid };
                var presenter = new TBLinkInsertPresenter(commandContext, model, view, null);
                presenter.HandleInsert();
            }
            // The formula starts empty, so the result is just the inserted link and its newline.
            return view.TbLinkFormula;
        }

        [Fact]
        public void Insert_writes_the_link_to_the_chosen_account_at_the_chosen_fund_level()
        {
            // Link type -12 with a fund type level gives the FT fund reference and the last
            // argument "3".
            Assert.Equal("TBLink(\"TB1.FT[10]\",\"CY[12]\",\"1000\",\"3\",\"3\")" + Environment.NewLine,
                Insert(-12, FundLevelType.FundType, "10"));
        }

        // The view's type codes (-7 account type, -10 account class, -11 ratio class) give the link types 019 numbers
        // -2, -1 and 0; its fund levels give no fund link, a fund subtype (FS) and a fund (FD).
        [Theory]
        [InlineData(-7, FundLevelType.None, "", "TB1", -2)]
        [InlineData(-10, FundLevelType.FundSubType, "10|2", "TB1.FS[10|2]", -1)]
        [InlineData(-11, FundLevelType.Fund, "7", "TB1.FD[7]", 0)]
        public void Insert_links_each_type_and_fund_level_as_the_tblink_model_numbers_it(int linkType, FundLevelType fundLevel, string fundIndex, string trialBalanceAndFund, int tbLinkType)
        {
            Assert.Equal($"TBLink(\"{trialBalanceAndFund}\",\"CY[12]\",\"1000\",\"3\",\"{tbLinkType}\")" + Environment.NewLine,
                Insert(linkType, fundLevel, fundIndex));
        }
    }
}
