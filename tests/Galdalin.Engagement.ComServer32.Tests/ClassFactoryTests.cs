using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Xunit;

namespace Galdalin.Engagement.ComServer32.Tests
{
    // The class factories hand COM clients new objects of their class only: they refuse aggregation and any
    // interface but the class id, the class's own interface, IDispatch and IUnknown, before any object is made.
    // (The objects themselves wrap 32-bit COM components, DSOFile, XceedZip and the link container, that are not
    // on this machine.)
    public class ClassFactoryTests
    {
        [Theory]
        [InlineData(typeof(ComDsoFileWrapperClassFactory))]
        [InlineData(typeof(ComZipProviderWrapperClassFactory))]
        [InlineData(typeof(SupportGFXDynalinkClassFactory))]
        public void FactoryRefusesAggregationAndForeignInterfaces(Type factoryType)
        {
            var factory = (IClassFactory)Activator.CreateInstance(factoryType);
            var iidUnknown = new Guid("00000000-0000-0000-C000-000000000046");
            var foreign = new Guid("0000010C-0000-0000-C000-000000000046");
            IntPtr ppv;

            var aggregation = Assert.Throws<COMException>(() => factory.CreateInstance(new IntPtr(1), ref iidUnknown, out ppv));
            Assert.Equal(unchecked((int)0x80040110), aggregation.ErrorCode);

            var noInterface = Assert.ThrowsAny<Exception>(() => factory.CreateInstance(IntPtr.Zero, ref foreign, out ppv));
            Assert.Equal(unchecked((int)0x80004002), noInterface.HResult);
            Assert.Equal(0, factory.LockServer(true));
        }

        // A client may ask for the GFX dynalink object by its own interface id: it gets the object through that
        // interface. (Making the object takes a server lock, given back here.)
        [Fact]
        public void SupportGFXDynalinkFactoryAnswersItsOwnInterface()
        {
            var lockCount = typeof(ExeComServer).GetField("_nLockCnt", BindingFlags.NonPublic | BindingFlags.Instance);
            var locks = ExeComServer.Instance.GetLockCount();
            var iid = typeof(ISupportGFXDynalink).GUID;
            IntPtr ppv = IntPtr.Zero;
            try
            {
                Assert.Equal(0, new SupportGFXDynalinkClassFactory().CreateInstance(IntPtr.Zero, ref iid, out ppv));
                Assert.NotEqual(IntPtr.Zero, ppv);
            }
            finally
            {
                if (ppv != IntPtr.Zero)
                {
                    // Given back by hand, so the object is not to give it back again when collected.
                    GC.SuppressFinalize(Marshal.GetObjectForIUnknown(ppv));
                    Marshal.Release(ppv);
                }
                lockCount.SetValue(ExeComServer.Instance, locks);
            }
        }
    }
}
