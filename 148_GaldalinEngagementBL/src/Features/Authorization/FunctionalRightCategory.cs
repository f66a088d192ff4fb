/*
 * Eight right groups, numbered implicitly from 0 (Staff) through 7 (KC).
 */
namespace Galdalin.Engagement.BL.Features.Authorization
{
    public enum FunctionalRightCategory
    {
        Staff,
        FileRoom,
        Client,
        Binder,
        WP,
        Note,
        SignOff,
        KC
    }
}
