/*
 * Single lookup that returns IDREData for a binder ID and a data key, alongside
 * IDREContentLibrary's title-keyed lookup.
 */
namespace Galdalin.KnowledgeCoach.Interface
{
    public interface IDREEngagementData
    {
        IDREData GetData(string binderID, string dataKey);
    }
}
