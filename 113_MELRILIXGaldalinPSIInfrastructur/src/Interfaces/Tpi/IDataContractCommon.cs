/*
 * Base data contract; it holds only SilentMode, which the other data contracts extend.
 */
namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    public interface IDataContractCommon
    {
        bool SilentMode { get; set; }
    }
}
