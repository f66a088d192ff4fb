using System.Reflection;
using Galdalin.Engagement.BL.Entities.Enums;
using Xunit;

namespace Galdalin.Engagement.API.Tests
{
    public class RollForwardBinderTests
    {
        // Rolling a binder forward moves its year end on a year only after the last period of its sequence:
        // a quarterly binder after its fourth quarter, not its second.
        [Theory]
        [InlineData(PeriodSequence.Quarterly, 2, false)]
        [InlineData(PeriodSequence.Quarterly, 4, true)]
        public void TheYearEndMovesOnlyAfterTheLastPeriod(PeriodSequence sequence, int period, bool rolls)
        {
            var rollBeyondYearEnd = typeof(ApiFactory).Assembly.GetType("Galdalin.Engagement.API.Binder.RollForward.RollForwardBinder")
                .GetMethod("RollBeyondYearEnd", BindingFlags.NonPublic | BindingFlags.Static);

            Assert.Equal(rolls, rollBeyondYearEnd.Invoke(null, new object[] { sequence, period }));
        }
    }
}
