/*
 * Declares one COM-visible Invoke call that takes sqlComputerName, frId, binderId, staffId and
 * isCentral.
 */
namespace Galdalin.Engagement.Facade {
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("1338961C-A04E-4B94-8D0F-9CB909339C5E")]
    public interface IEngagementOrganizerFacade {
        void Invoke(string sqlComputerName, string frId, string binderId, string staffId, bool isCentral);
    }
}
