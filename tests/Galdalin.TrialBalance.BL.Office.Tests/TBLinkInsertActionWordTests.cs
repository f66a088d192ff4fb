using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Runtime.Serialization;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.BL.Office.Word;
using Galdalin.TrialBalance.BL.TBLink;
using Xunit;
using static Galdalin.TrialBalance.BL.Enums.TBLinkInsert;

namespace Galdalin.TrialBalance.BL.Office.Tests
{
    public class TBLinkInsertActionWordTests
    {
        // A Word command context the action only keeps (ReturnFormat asks nothing of it).
        private class WordContext : RealProxy
        {
            public WordContext() : base(typeof(ICommandContextWord)) { }
            public override IMessage Invoke(IMessage msg) => new ReturnMessage(null, null, 0, null, (IMethodCallMessage)msg);
        }

        // The format switch the insert appends to the field is rendered by WordRefresh on refresh (number style, sign,
        // negative and zero style each to their own output) and read back by 019's link dialog model when the link is
        // edited (sign, negative and zero style).
        [Theory]
        [InlineData(NumericStyle.Thousands, SignOptions.Actual, NegativeStyle.SignAfterNumber, ZeroStyle.Comma, -1234.5, "1,234.50-", "0.00")]
        [InlineData(NumericStyle.Currency, SignOptions.Reverse, NegativeStyle.Paranthesis, ZeroStyle.Hyphen, 1234.5, "($1,234.50)", "$-")]
        [InlineData(NumericStyle.Percent, SignOptions.Absolute, NegativeStyle.SignBeforeNumber, ZeroStyle.Blank, -0.5, "50.00%", "%")]
        public void ReturnFormat_WritesTheStylesSoRefreshShowsThemAndTheDialogReadsThemBack(NumericStyle numeric, SignOptions sign,
            NegativeStyle negative, ZeroStyle zero, double value, string shown, string zeroShown)
        {
            var request = new TBLinkInsertRequest { NumericStyle = numeric, SignOption = sign, NegativeStyle = negative, ZeroStyle = zero };
            var action = new TBLinkInsertActionWord((ICommandContextWord)new WordContext().GetTransparentProxy(), request);
            // The DOCVARIABLE field as Word holds it after the insert (Fields.Add with PreserveFormatting).
            var fieldCode = " DOCVARIABLE AO \\& TBLink(\"x\")\\*" + action.ReturnFormat() + " \\* MERGEFORMAT ";

            var format = WordRefresh.GetFormatFromFieldCode(fieldCode);
            Assert.Equal(shown, WordRefresh.FormatTbLink((decimal)value, format));
            Assert.Equal(zeroShown, WordRefresh.FormatTbLink(0m, format));

            var model = (TBLinkInsertModel)FormatterServices.GetUninitializedObject(typeof(TBLinkInsertModel));
            model.SetFormula(fieldCode);
            Assert.Equal(new object[] { sign, negative, zero, 2 }, new object[] { model.SignOption, model.NegativeStyle, model.ZeroStyle, model.RoundingPrecision });
        }
    }
}
