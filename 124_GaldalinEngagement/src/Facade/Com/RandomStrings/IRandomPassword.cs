/*
 * Declares a COM-visible generator that returns a string for a given integer length.
 */
namespace Galdalin.Engagement.Facade.Com.RandomStrings {
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("9C623E5B-81DE-4893-9F0F-5CE1161E687C")]
    public interface IRandomPassword {
        string GenerateRandomPassword(int length);
    }
}
