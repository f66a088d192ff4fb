/*
 * Read-only firm record with address fields and a FileRoomGuid link. Status, account number and
 * group code are nullable, so any of them may be absent.
 */
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Entities
{
    public interface IFirmEntity
    {
        FirmGuid FirmGuid { get; }
        FileRoomGuid FileRoomGuid { get; }
        string Name { get; }
        string Address { get; }
        string Address2 { get; }
        string City { get; }
        string State { get; }
        string ZipCode { get; }
        string Country { get; }
        string Url { get; }
        string Id { get; }
        short? Status { get; }
        int? AccountNumber { get; }
        int? GroupCode { get; }
    }
}
