/*
 * Single lookup that returns IDREData for a title ID and a data key string.
 */
namespace Galdalin.KnowledgeCoach.Interface
{
    public interface IDREContentLibrary
    {
        IDREData GetData(string titleID, string dataKey);
    }
}
