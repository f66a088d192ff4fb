/*
 * Start modes Silent, Noisy or UserOption; Silent is 0, the default value.
 */
namespace MELRILIX.CommonUIFramework.Controls
{
    public enum SilentStart
    {
        Silent,
        Noisy,
        UserOption
    }
}
