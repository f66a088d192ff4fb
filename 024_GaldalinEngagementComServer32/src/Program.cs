using System;

namespace Galdalin.Engagement.ComServer32
{
    internal class Program
    {
        /// <summary>
        /// The COM server runs in a single-threaded apartment, so calls arrive through this
        /// thread's message loop.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            ExeComServer.Instance.Run();
        }
    }
}
