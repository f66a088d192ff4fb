using System;
using Galdalin.Engagement.Data;
using Xunit;

namespace Galdalin.Engagement.API.Tests
{
    public class ApiFactoryTests
    {
        // An outside program signs in through the factory; credentials the server does not accept (here: no server
        // answers) give "Authentication failure", and the process-wide data settings are left cleared, not pointing at
        // the refused server.
        [Fact]
        public void RefusedSignInThrowsAndLeavesNoServerSet()
        {
            DataContext.SingletonSqlComputerName = "BEFORE";
            try
            {
                var e = Assert.Throws<Exception>(() => ApiFactory.CreateApiContext("localhost", true, "admin", "secret"));

                Assert.Equal("Authentication failure", e.Message);
                Assert.Null(DataContext.SingletonSqlComputerName);
                Assert.False(DataContext.SingletonIsCentral);
            }
            finally
            {
                DataContext.SingletonSqlComputerName = null;
            }
        }

        [Fact]
        public void CallsWithoutAContextOrRequestAreRefusedBeforeAnyDataAccess()
        {
            var none = Assert.Throws<ArgumentNullException>(() => ApiFactory.CreateClientApi().GetAll(null));
            Assert.Equal("apiContext", none.ParamName);
            var noRequest = Assert.Throws<ArgumentNullException>(() => ApiFactory.CreateStaffApi().Add(null, null));
            Assert.Equal("request", noRequest.ParamName);
        }

        // A staff member added without a rights group is refused as a bad request, before any data access, rather
        // than being created in group 0, the administrators' group.
        [Fact]
        public void AddingStaffWithoutARightsGroupIsRefused()
        {
            var request = new Galdalin.Engagement.API.Staff.StaffAddRequestDto { FirstName = "Ann", LastName = "Lee", Login = "alee" };

            var e = Assert.Throws<ArgumentException>(() => ApiFactory.CreateStaffApi().Add(null, request));

            Assert.Equal("The RightsGroupId field is required.", e.Message);
        }

        // The admin-only staff-rights-group calls refuse a caller whose rights cannot be established with the
        // API's own refusal text (a missing string table made every refusal a MissingManifestResourceException).
        [Fact]
        public void RightsGroupCallsRefuseACallerWithoutRightsWithTheirMessage()
        {
            var check = typeof(ApiFactory).Assembly.GetType("Galdalin.Engagement.API.Staff.StaffRightsGroup.StaffRightsGroupApi")
                .GetMethod("ValidateStaffRights", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);

            var e = Assert.Throws<System.Reflection.TargetInvocationException>(() => check.Invoke(null, new object[] { null, null }));

            var refusal = Assert.IsType<UnauthorizedAccessException>(e.InnerException);
            Assert.Equal("User does not have sufficient rights to perform this operation. Minimum required right is {0}.", refusal.Message);
        }
    }
}
