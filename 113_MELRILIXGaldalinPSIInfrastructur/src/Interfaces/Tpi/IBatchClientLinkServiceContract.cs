/*
 * Links batch clients. GetSourceProcessorSystemID returns an int that matches LinkEntities' first
 * parameter.
 */
namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    public interface IBatchClientLinkServiceContract
    {
        void AddBatchClientLinks();
        int GetSourceProcessorSystemID(string sourceProcessorName);
        string GetListOfSourceIDs();
        void LinkEntities(int sourceProcessorSystemID, int entityType, string importFilePath, int matchOption);
    }
}
