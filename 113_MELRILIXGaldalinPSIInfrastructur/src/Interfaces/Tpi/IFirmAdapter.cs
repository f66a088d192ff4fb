/*
 * Returns firm common attributes as a string for a reference type and filter.
 */
namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    public interface IFirmAdapter
    {
        string GetFirmCommonAttributes(string referenceType, string filter);
    }
}
