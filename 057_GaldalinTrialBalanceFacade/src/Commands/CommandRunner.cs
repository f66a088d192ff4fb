using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.Commands.Reports;
using Galdalin.TrialBalance.Commands.TB;
using Galdalin.TrialBalance.Commands.WM;
using Galdalin.TrialBalance.Facade.LegacyCom;
using Galdalin.TrialBalance.Facade.WordVbaFacade;
using Galdalin.TrialBalance.LegacyCommands;
using Galdalin.TrialBalance.UI;
using CommandId = Galdalin.TrialBalance.BL.Enums.CommandId;

namespace Galdalin.TrialBalance.Facade.Commands
{
    /// <summary>
    /// Public entry point that legacy clients use to run a command by id.
    /// </summary>
    public class CommandRunner
    {
        /// <summary>
        /// Run method to be called from legacy client and run as a command
        /// </summary>
        /// <param name="paramObjects">Passed by reference - where the first param is the command id, then operation specific parameters</param>
        public void Run(params object[] paramObjects)
        {
            // Hands the whole array to the COM runner unchanged; the first element must be the
            // command id, followed by that command's own arguments.
            new CommandRunnerCom().Run(paramObjects);
        }
    }


}
