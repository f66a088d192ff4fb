/*
 * Shows a help topic chosen by an integer context code, owned by a window handle.
 */
namespace Galdalin.TrialBalance.UI.MVP.GroupClassifications
{
    public interface IWrapChmHelper
    {
        void DisplayAndSaveEEMainHelpContext(System.IntPtr handle, int contextCode);
    }
}
