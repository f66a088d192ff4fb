using System;
using Xunit;

namespace Galdalin.Engagement.ComServer32.Tests
{
    // The server's start (what Main runs): it registers its class factories with COM before its message loop; COM
    // registration (ole32) is not on this machine, so the start stops at the first factory and can be made again.
    public class ExeComServerTests
    {
        [Fact]
        public void StartStopsAtComRegistrationAndCanBeRetried()
        {
            Assert.Throws<DllNotFoundException>(() => ExeComServer.Instance.Run());
            Assert.Throws<DllNotFoundException>(() => ExeComServer.Instance.Run());
            Assert.Equal(0, ExeComServer.Instance.GetLockCount());
        }
    }
}
