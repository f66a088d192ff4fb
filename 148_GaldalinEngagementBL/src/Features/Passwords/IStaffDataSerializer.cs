/*
 * Declares converting StaffItemData to a string, and a string back to StaffItemData.
 */
using Galdalin.Engagement.BL.Features.Serialization;


namespace Galdalin.Engagement.BL.Features.Passwords
{
    public interface IStaffDataSerializer
    {
        string Serialize(StaffItemData staffdata);
        StaffItemData Deserialize(string text);
    }
}
