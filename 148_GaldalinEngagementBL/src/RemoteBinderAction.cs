/*
 * Actions on a remote binder, with explicit values 0 to 3 that stay fixed if the members are
 * reordered.
 */
namespace Galdalin.Engagement.BL
{
    public enum RemoteBinderAction
    {
        Synchronize = 0,
        OpenLfr = 1,
        ViewBinder = 2,
        Cancel = 3
    }
}
