/*
 * Builds a group's rights from its id and raw bytes.
 */
namespace Galdalin.Engagement.BL.Features.Authorization
{
    public interface IRightsBuilder
    {
        GroupRights BuildGroupRights(int groupId, byte[] fromBytes);
    }
}
