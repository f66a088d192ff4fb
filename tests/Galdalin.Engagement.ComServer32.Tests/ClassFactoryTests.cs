using System;
using System.Runtime.InteropServices;
using Xunit;

namespace Galdalin.Engagement.ComServer32.Tests
{
    // The class factories hand COM clients new objects of their class only: they refuse aggregation and any
    // interface but the class id, IDispatch and IUnknown, before any object is made. (The objects themselves wrap
    // 32-bit COM components, DSOFile, XceedZip and the link container, that are not on this machine.)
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
    }
}
