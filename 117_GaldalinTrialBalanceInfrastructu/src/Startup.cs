/*
 * Runs Start on each supplied IStartup in enumeration order; an exception from one Start stops the
 * remaining ones.
 */
using System.Collections.Generic;
using Galdalin.CommonLibrary;

namespace Galdalin.TrialBalance.Infrastructure
{
    public class Startup
    {
        public static void Start(IEnumerable<IStartup> startups)
        {
            foreach (var startup in startups)
            {
                startup.Start();
            }
        }
    }
}
