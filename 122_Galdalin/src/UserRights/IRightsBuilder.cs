/*
 * Contract for decoding a group's packed right bytes into GroupRights, or into one category's
 * rights.
 */
using System.Collections.Generic;

namespace UserRights
{
    public interface IRightsBuilder
    {
        GroupRights BuildGroupRights (int groupId, byte[] fromBytes);
        UserCategoryRights BuildRights(FunctionalRightCategory category, List<byte> fromBytes);
    }
}
