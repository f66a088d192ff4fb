using System;
using System.Data.SqlClient;
using System.Reflection;
using Galdalin.Engagement.BL.Features.License;
using Xunit;

namespace Galdalin.Engagement.AutoUpdate.License.Tests
{
    public class LicenseAutoUpdateTests
    {
        [Fact]
        public void WithoutTheDatabaseTheRunFailsWhereItLogsItsOwnFailure()
        {
            var main = Assembly.Load("Galdalin.Engagement.AutoUpdate.License").GetType("Galdalin.Engagement.AutoUpdate.License.Program")
                .GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);

            // The update cannot read the office servers (that failure comes back as an unknown error code), the
            // admins' notification fails, and the catch's task-history entry cannot reach the database either: that
            // failure leaves the program. No licence is installed.
            var e = Assert.Throws<TargetInvocationException>(() => main.Invoke(null, new object[] { new string[0] }));
            Assert.IsType<SqlException>(e.InnerException);
        }

        [Fact]
        public void EachLicenceFailureComesBackAsTheCodeTheProgramReports()
        {
            // ProcessLicenseUpdate returns a failure's HResult; the program names the failure by these codes.
            Assert.Equal(PermKeyReturnCode.LicenseDownloadFailed, (PermKeyReturnCode)new PermKeyLicenseDownloadException("x").HResult);
            Assert.Equal(PermKeyReturnCode.ReadPermInfoFailed, (PermKeyReturnCode)new PermKeyLicenseReadPermInfoException(5).HResult);
            Assert.Equal(PermKeyReturnCode.ProductIdMismatch, (PermKeyReturnCode)new PermKeyLicenseProductIdMismatchException(1, 2).HResult);
            Assert.Equal(PermKeyReturnCode.BrandIdMismatch, (PermKeyReturnCode)new PermKeyLicenseBrandIdMismatchException(1, 2).HResult);
            Assert.Equal(PermKeyReturnCode.AccountNumberMismatch, (PermKeyReturnCode)new PermKeyLicenseAccountNumberMismatchException(1, 2).HResult);
        }
    }
}
