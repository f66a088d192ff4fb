using System;
using Galdalin.TrialBalance.Conversion;
using Xunit;

namespace Galdalin.TrialBalance.Conversion.Tests
{
    public class ConversionTests
    {
        // A default conversion starts with the trial balance type, which every later step branches on.
        [Fact]
        public void DefaultConversionStartsWithTrialBalanceType()
        {
            var conversion = new TrialBalanceMDB(7, null, null, "LocalBin");

            var ex = Assert.Throws<Exception>(() => conversion.DefaultConvertToSQL());
            Assert.Equal("ERROR Convert_TBType: Require Access or SQL DAL object does not exists.", ex.Message);
        }

        // Converting from the conversion log needs the SQL DAL that holds the log.
        [Fact]
        public void ConversionFromLogNeedsSqlDal()
        {
            var conversion = new TemplateMDB(7, null, null, "LocalBin");

            var ex = Assert.Throws<NullReferenceException>(() => conversion.ConvertToSQL());
            Assert.Equal("ERROR ConvertToSQL: Require SQL DAL object does not exists.", ex.Message);
        }
    }
}
