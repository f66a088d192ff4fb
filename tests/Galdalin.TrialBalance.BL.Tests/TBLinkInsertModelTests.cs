using System.Runtime.Serialization;
using Galdalin.TrialBalance.BL.Models;
using static Galdalin.TrialBalance.BL.Enums.TBLinkInsert;
using Xunit;

// A Word TB link reopened in the insert dialog: its FORMAT switch, as 037's Word action writes it, gives back the
// numeric style it was written with (a currency link is "[NC;NT]", a thousands link "[NT]").
public class TBLinkInsertModelTests
{
    [Theory]
    [InlineData("[NC;NT]", NumericStyle.Currency)]
    [InlineData("[NT]", NumericStyle.Thousands)]
    public void WordFormatSwitchGivesBackItsNumericStyle(string numericToken, NumericStyle expected)
    {
        // The parse reads only the field text: the model is taken without its host's settings.
        var model = (TBLinkInsertModel)FormatterServices.GetUninitializedObject(typeof(TBLinkInsertModel));

        model.SetFormula("=TBLink(\"\",\"Final [7]\",\"1000\",1)\\* FORMAT(" + numericToken + ",[NA],[SR],[ZB],[T0],[D2])");

        Assert.Equal(expected, model.NumericStyle);
    }
}
