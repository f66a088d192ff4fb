using Microsoft.VisualBasic;
using Galdalin.TrialBalance.Infrastructure.Interfaces;
using System.Windows.Forms;

namespace Galdalin.TrialBalance.Infrastructure
{
    public static class Delegates
    {
        /// <summary>
        /// Lets shared code reach the current context container without holding a reference to
        /// whoever supplies it.
        /// </summary>
        public delegate IFutureContextContainer DelegateContextContainerInstanceGetter();

        /// <summary>
        /// Filled in by the host so library code can raise the office application window without
        /// referencing it.
        /// </summary>
        public delegate void DelegateBringOfficeToTop();

        /// <summary>
        /// Each call is expected to hand back a progress bar for the caller to drive.
        /// </summary>
        public delegate IProgressBar DelegateProgressBarFactory();

        /// <summary>
        /// Displays a custom multi-button error with the given caption and message.
        /// This delegate to be filled in by a form.
        /// </summary>
        public delegate GlobalEnums.EnumMessageResult DelegateCustomMultiButtonError(string caption, string errMessage);

        /// <summary>
        /// Displays a custom single-button error with the given caption, message and style.
        /// This delegate to be filled in by a form.
        /// </summary>
        public delegate DialogResult DelegateCustom1ButtonError(string caption, string message, MsgBoxStyle msgBoxStyle,
            string optionKey, IWin32Window parentWindow);
    }
}
