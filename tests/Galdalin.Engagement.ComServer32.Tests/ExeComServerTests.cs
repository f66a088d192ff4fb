using System;
using System.Reflection;
using System.Runtime.CompilerServices;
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

        // Each server object takes a lock when made and gives it back once it is collected, so the count falls
        // back and the server can end. (One more lock is held meanwhile: at zero the server posts its quit
        // message, and user32 is not on this machine.)
        [Fact]
        public void ServerObjectGivesItsLockBackWhenCollected()
        {
            var locks = ExeComServer.Instance.GetLockCount();
            ExeComServer.Instance.Lock();
            try
            {
                MakeAndDrop();
                Assert.Equal(locks + 2, ExeComServer.Instance.GetLockCount());
                GC.Collect();
                GC.WaitForPendingFinalizers();
                Assert.Equal(locks + 1, ExeComServer.Instance.GetLockCount());
            }
            finally
            {
                typeof(ExeComServer).GetField("_nLockCnt", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(ExeComServer.Instance, locks);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void MakeAndDrop()
        {
            new SupportGFXDynalink();
        }
    }
}
