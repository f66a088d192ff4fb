/*
 * Converts the database maintenance and backup alert option data to XML text and back.
 */
namespace Galdalin.Engagement.BL.Features.GlobalOptions
{
    public interface ISendAlertDatabaseMaintenanceAndBackupItemDataSerializer
    {
        string Serialize(SendAlertDatabaseMaintenanceAndBackupItemData data);
        SendAlertDatabaseMaintenanceAndBackupItemData Deserialize(string xmlText);
    }
}
