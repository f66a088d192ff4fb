using System;
using System.Collections.Generic;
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

        private sealed class UnlicensedContext : IApiContext
        {
            public string MachineName => "localhost";
            public bool IsCentral => false;
            public Guid StaffGuid => Guid.NewGuid();
            public Galdalin.Engagement.BL.Features.Broker.IToken Token => null;
            public bool HasTbLicense => false;
            public void Dispose() { }
        }

        [Fact]
        public void A_caller_without_the_trial_balance_licence_is_refused_with_its_message()
        {
            // The licence is checked before the broker or any database is asked.
            var e = Assert.Throws<UnauthorizedAccessException>(() => ApiFactory.CreateSubGroupApi().GetAll(new UnlicensedContext(), new TrialBalanceGuid(Guid.NewGuid()), 1, 1));
            Assert.Equal("API Operation Failed: The license needed for trial balance has not been assigned to this staff.", e.Message);
        }

        [Fact]
        public void A_balance_keyed_by_account_is_found_by_its_id_and_number_whatever_its_description()
        {
            // GetAllBalances keys its dictionary by AccountDto, and Equals compares only the id and account number.
            var balances = new Dictionary<AccountDto, decimal?> { { new AccountDto { AccountIntId = 57, AccountCharNo = "1000", Description = "Cash" }, 125.5m } };
            Assert.Equal(125.5m, balances[new AccountDto { AccountIntId = 57, AccountCharNo = "1000" }]);
        }
    }
}
