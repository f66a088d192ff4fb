using System;
using Galdalin.TrialBalance.Api;
using Galdalin.TrialBalance.Infrastructure;
using Xunit;

namespace Galdalin.TrialBalance.Api.Tests
{
    public class TrialBalanceApiTests
    {
        [Fact]
        public void Creating_the_context_signs_in_first_and_reports_the_failed_sign_in()
        {
            // No SQL Server here: the authenticator traces the connection failure and answers Fail.
            var e = Assert.Throws<Exception>(() => ApiFactory.CreateApiContext("localhost", false, "admin", "secret"));
            Assert.Equal("Authentication failure", e.Message);
            // The sign-in leaves the shared data context pointing nowhere, so no lookup runs on a half-made context.
            Assert.Null(Galdalin.Engagement.Data.DataContext.SingletonSqlComputerName);
        }

        [Fact]
        public void A_lookup_without_context_is_refused_before_anything_is_read()
        {
            var e = Assert.Throws<ArgumentNullException>(() => ApiFactory.CreateAccountClassApi().GetAll(null, new TrialBalanceGuid(Guid.NewGuid())));
            Assert.Equal("apiContext", e.ParamName);
        }
    }
}
