using PostSharp.Aspects;
using PostSharp.Extensibility;

namespace Galdalin.TrialBalance.UI;

public static class ActiveNonmodalForms
{
    /// <summary>
    /// Window handles of open non-modal dialogs, kept so other code can find them.
    /// </summary>
    public static System.IntPtr HwndInsertWPRef;
    public static System.IntPtr HwndTBLinkInsert;     // Trial balance link insert window handle
}
