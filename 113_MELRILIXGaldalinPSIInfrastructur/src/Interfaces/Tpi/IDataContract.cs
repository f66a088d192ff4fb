/*
 * Adds the office and business-unit Guids to the SilentMode setting.
 */
namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    public interface IDataContract : IDataContractCommon
    {
        System.Guid OfficeGuid { get; set; }
        System.Guid BusinessUnitGuid { get; set; }
    }
}
