// The start-up of this part, which 009's, 085's and 103's start-ups and ExcelInProcGlobals call; declared nowhere in
// the tree. As its neighbours' start-ups (019, 009, 085) do, it starts once the assemblies it stands on: the Office
// common library (058), the trial balance business layer (019) and its infrastructure (117).
using System;
using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Office.Config
{
    public class AssemblyStartup : IStartup, IStartup2
    {
        private static readonly Lazy<IStartup> LazyInstance = new Lazy<IStartup>(() => new AssemblyStartup());

        private bool _started;

        private AssemblyStartup()
        {
        }

        public static IStartup Instance => LazyInstance.Value;

        public void Start()
        {
            if (!_started)
            {
                _started = true;
                Galdalin.CommonLibrary.Office.Config.AssemblyStartup.Instance.Start();
                Startup.Start(new IStartup[] { BL.Config.AssemblyStartup.Instance, Infrastructure.Config.AssemblyStartup.Instance });
            }
        }
    }
}
