using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Xunit;

namespace Galdalin.TrialBalance.ComServer32.Tests
{
    // The server objects are handed to COM clients by the class factories that ExeComServer registers: each request
    // makes a new object, which takes a lock on the server, and comes back as a pointer to the object's interface.
    // COM registration (ole32) is not here, so the tests call the factories as COM would.
    public class ComServerTests
    {
        static readonly Guid IidUnknown = new Guid("00000000-0000-0000-C000-000000000046");

        static object Create(IClassFactory factory)
        {
            var iid = IidUnknown;
            Assert.Equal(0, factory.CreateInstance(IntPtr.Zero, ref iid, out var ppv));
            Assert.NotEqual(IntPtr.Zero, ppv);
            // The object keeps its lock: were it to give it back when collected, the last one would post the server's
            // quit message through user32, which is not here.
            try { var o = Marshal.GetObjectForIUnknown(ppv); GC.SuppressFinalize(o); return o; }
            finally { Marshal.Release(ppv); }
        }

        [Fact]
        public void AoptxQueriesAreServedAndTheirQueryStopsAtTheAoptxDatabase()
        {
            var locks = ExeComServer.Instance.GetLockCount();

            var queries = Assert.IsAssignableFrom<IComAoptxQueries>(Create(new ComAoptxQueriesClassFactory()));

            Assert.Equal(locks + 1, ExeComServer.Instance.GetLockCount());
            // The tax vendors live in Aoptx.mdb under the install folder, read through Jet by a 32-bit process (a
            // 64-bit one asks this server by ProgID); neither is here, so the query fails before giving any vendor.
            Assert.ThrowsAny<Exception>(() => queries.GetAllTaxVendors());
        }

        [Fact]
        public void TickmarkDataThatCannotStartIsStillServedAndSaysSo()
        {
            string shown = null;
            object created = null;
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                foreach (var f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name.Contains("MessageBox")).ToList())
                {
                    shown = f.Text;
                    f.Close();
                }
            };
            timer.Start();
            try { created = Create(new ComTickmarkDataClassFactory()); } finally { timer.Stop(); }

            // The tickmark store could not be made (shown in a box captioned with the constructor's name); the object
            // is handed out all the same, and its members then fail.
            Assert.NotNull(shown);
            var tickmarks = Assert.IsAssignableFrom<IComTickmarkData>(created);
            Assert.Throws<NullReferenceException>(() => tickmarks.TickmarkMdbPath);
        }

        [Theory]
        [InlineData(typeof(ComAoptxQueriesClassFactory))]
        [InlineData(typeof(ComTickmarkDataClassFactory))]
        [InlineData(typeof(ComCsaImportClassFactory))]
        [InlineData(typeof(ComSyvofenImportClassFactory))]
        public void FactoriesRefuseAggregationAndForeignInterfaces(Type factoryType)
        {
            var factory = (IClassFactory)Activator.CreateInstance(factoryType, true);
            var iid = IidUnknown;
            var foreign = new Guid("0000010C-0000-0000-C000-000000000046");
            var locks = ExeComServer.Instance.GetLockCount();

            var aggregation = Assert.Throws<COMException>(() => factory.CreateInstance(new IntPtr(1), ref iid, out _));
            Assert.Equal(unchecked((int)0x80040110), aggregation.ErrorCode);
            var noInterface = Assert.ThrowsAny<Exception>(() => factory.CreateInstance(IntPtr.Zero, ref foreign, out _));
            Assert.Equal(unchecked((int)0x80004002), noInterface.HResult);
            Assert.Equal(locks, ExeComServer.Instance.GetLockCount());
        }
    }
}
