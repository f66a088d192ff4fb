/*
 * Holds static, publicly settable delegate slots shared across the process. Each stays null until
 * some code assigns it, and any caller can replace it later.
 */
using static Galdalin.TrialBalance.Infrastructure.Delegates;

namespace Galdalin.TrialBalance.Infrastructure
{
    public static class DelegateInstances
    {
        public static DelegateCustom1ButtonError Custom1ButtonError { get; set; }
        /// <summary>
        /// The two- and three-button slots share one delegate type, so either accepts the same
        /// handler.
        /// </summary>
        public static DelegateCustomMultiButtonError Custom2ButtonError { get; set; }
        public static DelegateCustomMultiButtonError Custom3ButtonError { get; set; }
        public static DelegateProgressBarFactory ProgressBarFactory { get; set; }
        public static DelegateBringOfficeToTop BringOfficeToTop { get; set; }
        public static DelegateContextContainerInstanceGetter ContextContainerInstanceGetter { get; set; }
    }
}
