using System;
using System.Data.Linq.Mapping;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using Galdalin.KnowledgeCoach.DAL;
using Galdalin.KnowledgeCoach.Interface;
using Xunit;

namespace Galdalin.KnowledgeCoach.DAL.Tests
{
    public class DataAccessTests
    {
        // Job: the binder store finds the KC admin database on a server (local or central/CFR admin catalog).
        [Theory]
        [InlineData("127.0.0.1", false, false, @"127.0.0.1\PROFXENGAGEMENT", "KC_LocalAdmin")]
        [InlineData("127.0.0.1", true, false, @"127.0.0.1\PROFXENGAGEMENT", "KC_CentralAdmin")]
        [InlineData("127.0.0.1", false, true, @"127.0.0.1\PROFXENGAGEMENT", "KC_CentralAdmin")]
        [InlineData("", false, false, @"127.0.0.1\PROFXENGAGEMENT", "KC_LocalAdmin")]
        public void AdminConnectionStringNamesServerInstanceAndAdminCatalog(string dataSource, bool isCfr, bool useCfrGlobally, string expectedServer, string expectedCatalog)
        {
            string oldComputer = CommonFunctions.LoggedComputerName;
            bool oldUseCfr = CommonFunctions.UseCFR;
            try
            {
                // An empty data source falls back to the logged computer name.
                CommonFunctions.LoggedComputerName = "127.0.0.1";
                CommonFunctions.UseCFR = useCfrGlobally;

                var builder = new SqlConnectionStringBuilder(new DBBinderDataStore().GetAdminConnectionString(dataSource, isCfr));

                Assert.Equal(expectedServer, builder.DataSource);
                Assert.Equal(expectedCatalog, builder.InitialCatalog);
                Assert.Equal("se", builder.UserID);
            }
            finally
            {
                CommonFunctions.LoggedComputerName = oldComputer;
                CommonFunctions.UseCFR = oldUseCfr;
            }
        }

        // Each CLR wrapper of the admin context calls a SqlProcedure of KCAdmin.Clr as USPC_KC_Admin_<Class>_<Method>.
        [Fact]
        public void ClrWrappersNameAKCAdminClrProcedureWithSameArity()
        {
            var wrappers = typeof(Galdalin_KnowlegeCoach_KCAdminADODataContext).GetMethods()
                .Select(m => new { Method = m, Function = m.GetCustomAttribute<FunctionAttribute>() })
                .Where(x => x.Function != null && x.Function.Name.StartsWith("dbo.USPC_KC_Admin_"))
                .ToList();
            Assert.NotEmpty(wrappers);

            Assembly clr = typeof(WindowsRegistry).Assembly;
            foreach (var w in wrappers)
            {
                string[] parts = w.Function.Name.Substring("dbo.USPC_KC_Admin_".Length).Split('_');
                Type clrClass = clr.GetType(parts[0]);
                Assert.NotNull(clrClass);
                MethodInfo proc = clrClass.GetMethod(parts[1], BindingFlags.Public | BindingFlags.Static);
                Assert.NotNull(proc);
                Assert.Equal(proc.GetParameters().Length, w.Method.GetParameters().Length);
            }
        }

        // A title version id that is not a guid is traced and gives no tip, without reaching the database.
        [Fact]
        public void TipLookupWithMalformedTitleVersionGivesNull()
        {
            Assert.Null(new DBContentLibrary().GetTipByRefTag("TIP_1", "not-a-guid"));
        }
    }
}
