using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using MELRILIX.BackupRestoreUtil;
using Xunit;

namespace BackupRestoreUtil.Tests
{
    public class WizardConnectionTests
    {
        // The wizard's connection to the office server (<machine>\PROFXENGAGEMENT, not here) goes through
        // System.Data.SqlClient and fails at the network, as its callers report it; through Microsoft.Data.SqlClient
        // it failed under Mono before any socket (the SqlClientEventSource type initializer, kernel32).
        [Fact]
        public void ConnectToDB_reaches_the_network_and_fails_there()
        {
            // The wizard's constructor would look for the server and show its boxes; only its log is set here.
            var wizard = (BackupRestoreWizard)FormatterServices.GetUninitializedObject(typeof(BackupRestoreWizard));
            var log = (CLogApp)FormatterServices.GetUninitializedObject(typeof(CLogApp));
            System.GC.SuppressFinalize(wizard);
            System.GC.SuppressFinalize(log);
            var logFile = Path.GetTempFileName();
            using (var writer = new StreamWriter(logFile))
            {
                typeof(CLogApp).GetField("writer", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(log, writer);
                wizard.LogApp = log;

                // ConnectToDB(ref Server, ref <connection>, isCl: true), by reflection, so the test also builds
                // on the first commit's SMO connection type.
                var connectToDB = System.Linq.Enumerable.Single(typeof(BackupRestoreWizard).GetMethods(BindingFlags.NonPublic | BindingFlags.Instance),
                    m => m.Name == "ConnectToDB" && m.GetParameters().Length == 3);
                var e = Assert.Throws<TargetInvocationException>(() => connectToDB.Invoke(wizard, new object[] { null, null, true }));
                Assert.IsType<SqlException>(e.InnerException);
            }
            Assert.Contains("ConnectToDB started", File.ReadAllText(logFile));
            File.Delete(logFile);
        }
    }
}
