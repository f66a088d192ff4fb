/*
 * Declares turning an object into a string and restoring it from one.
 */
using Galdalin.KnowledgeCoach.Interface;

namespace Galdalin.KnowledgeCoach.Interface
{
    public interface ICollectedRiskDetailList
    {
        string Serialize();
        void Deserialize(string strXML);
    }
}
