/*
 * Carries whether a license update failed and its reason, which starts empty rather than null.
 */
namespace Galdalin.Engagement.BL.Features.License
{
    public class LicenseUpdateNotificationRequest
    {
        public LicenseUpdateNotificationRequest()
        {
            Reason = string.Empty;
        }
        public bool LicenseUpdateFailed { get; set; }
        public string Reason { get; set; }
    }
}
