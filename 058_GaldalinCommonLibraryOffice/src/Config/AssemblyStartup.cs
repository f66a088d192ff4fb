/*
 * A lazily created singleton whose Start forwards once to the shared library's startup. The flag
 * is set only after that call returns, so if the inner Start throws, the next call tries again.
 */
using System;

namespace Galdalin.CommonLibrary.Office.Config
{
    public class AssemblyStartup : IStartup2
    {
        private static readonly Lazy<IStartup2> LazyInstance;
        private bool _started;

        static AssemblyStartup()
        {
            LazyInstance = new Lazy<IStartup2>(() => new AssemblyStartup());
        }

        private AssemblyStartup()
        {
        }

        public static IStartup2 Instance => LazyInstance.Value;

        public void Start()
        {
            if (!_started)
            {
                global::Galdalin.CommonLibrary.Config.AssemblyStartup.Instance.Start();
                _started = true;
            }
        }
    }
}
