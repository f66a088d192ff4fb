/*
 * Exposes one lazily built AssemblyStartup as an IStartup2, whose Start only sets a private flag.
 */
using System;
using Galdalin.CommonLibrary.Di;

namespace Galdalin.CommonLibrary.Config
{
    public class AssemblyStartup : IStartup2
    {
        /// <summary>
        /// Lazy&lt;T&gt; defaults to thread-safe creation, so concurrent first reads share one
        /// instance.
        /// </summary>
        private static readonly Lazy<IStartup2> LazyInstance = new Lazy<IStartup2>(() => new AssemblyStartup());
        private bool _started;

        private AssemblyStartup() { }

        public static IStartup2 Instance => LazyInstance.Value;

        public void Start()
        {
            if (!_started)
            {
                _started = true;
            }
        }
    }
}
