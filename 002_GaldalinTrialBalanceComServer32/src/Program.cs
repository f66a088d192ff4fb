/*
 * Starts the COM server's message loop on a single-threaded apartment main thread.
 */
using System;

using PostSharp.Patterns.Diagnostics;

namespace Galdalin.TrialBalance.ComServer32
{
    internal class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            ExeComServer.Instance.Run();
        }
    }
}
