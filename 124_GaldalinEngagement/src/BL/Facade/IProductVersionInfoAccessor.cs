/*
 * Declares a COM-visible lookup that returns a string for a product and property pair.
 */
namespace Galdalin.Engagement.BL.Facade {
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("8CDB6DD5-6E3D-47C8-B8B4-DC92B4C05784")]
    public interface IProductVersionInfoAccessor {
        string Get(string product, string property);
    }
}
