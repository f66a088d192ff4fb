using PostSharp.Aspects;

using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.BL.Entities;

using Galdalin.TrialBalance.Commands.Aspects;

namespace Galdalin.TrialBalance.Commands.Office.Queries
{
    /// <summary> 
    /// This class provides functionality for Runtime/Load
    /// operations in the Microsoft Office Word Shell from the Application layer of Trial Balance.
    /// </summary>
    /// <remarks>
    /// These methods are partially implemented in VBA 
    /// (Personal.dot!Module1.Auto_Load, Personal.dot!Module1.Load) 
    /// and are referenced from managed code.
    /// </remarks>
    public static class EngagementAppQueryWord
    {
    	/// <summary>
        /// This function sets the toolbar freeze state when freezing or unfreezing the trial balance.
        /// </summary>
        /// <param name="commandContext"></param>
        /// <param name="workpaperIsFrozen"></param>
        /// <remarks>
        /// Function was converted from VBA to C#.
        /// <see cref="CommandBarHelper"/>
		/// Must manage to refresh the Freeze Unfreeze button in the toolbar status based on the IsWorkpaperFrozen Value
        /// </remarks>
        public static void InvokeSetToolBarFreeze(ICommandContextWord commandContext, bool workpaperIsFrozen)
        {
            // The button state comes only from the flag passed in, so callers must pass the freeze
            // state that holds after the freeze or unfreeze.
            CommandBarHelper.RefreshFreezeUnfreezeButtons(commandContext.WordApp, 
                                                          workpaperIsFrozen);
        }
    }
}
