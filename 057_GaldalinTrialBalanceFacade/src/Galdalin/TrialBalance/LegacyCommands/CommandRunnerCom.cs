using System;
using System.Collections.Generic;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.Facade;

namespace Galdalin.TrialBalance.LegacyCommands
{
    /// <summary>
    /// Runs a command by its id for CommandRunner (declared nowhere in the tree; CommandRunner.cs imports this namespace).
    /// The tree numbers commands only in 019's CommandId aliases Command1..Command62, each of which ExcelVbaFacade.TrialBalanceCommands.cs
    /// runs from one method (Command17, 18 and 55 from two: here the one under the command's own name), so an id runs
    /// that facade method on a new facade, as CreateReportsCom does; none of them takes further parameters.
    /// </summary>
    internal class CommandRunnerCom
    {
        private static readonly Dictionary<CommandId, Action<ExcelVbaFacade>> CommandsById =
            new Dictionary<CommandId, Action<ExcelVbaFacade>>
            {
                { CommandId.Command1, f => f.COA_Grouping() },
                { CommandId.Command2, f => f.AccountOperations() },
                { CommandId.Command3, f => f.Classifications() },
                { CommandId.Command4, f => f.ImportConsolidate() },
                { CommandId.Command8, f => f.CheckSourceTB() },
                { CommandId.Command9, f => f.ImportTB() },
                { CommandId.Command16, f => f.Paste_Import_Wizard() },
                { CommandId.Command17, f => f.JE_Entry() },
                { CommandId.Command18, f => f.JE_Summary() },
                { CommandId.Command21, f => f.JE_WriteUp_Report() },
                { CommandId.Command24, f => f.QuickLink_ActivateUpdates() },
                { CommandId.Command29, f => f.TB_Col_Setup() },
                { CommandId.Command31, f => f.Copy_TB_Link() },
                { CommandId.Command37, f => f.Get_Paste_Tb_Link() },
                { CommandId.Command39, f => f.Replace_Links() },
                { CommandId.Command41, f => f.WU_JE() },
                { CommandId.Command51, f => f.LeadSheet_Property() },
                { CommandId.Command55, f => f.Refresh_OnClick() },
                { CommandId.Command56, f => f.SpellCheck_OnClick() },
                { CommandId.Command61, f => f.WPReference() },
                { CommandId.Command62, f => f.OpenWPRef() },
            };

        public void Run(object[] paramObjects)
        {
            // The legacy client passes the id as a number (a VB Integer or Long).
            CommandsById[(CommandId)Convert.ToInt32(paramObjects[0])](new ExcelVbaFacade());
        }
    }
}
