/*
 * Adds a major program list string, a string-based RefreshRisk overload next to the inherited
 * IRiskDetails one, and a compliance list for a program list string.
 */
using System.Collections.Generic;

namespace Galdalin.KnowledgeCoach.Interface
{
    public interface IKnowledgeCoachTitleExtension1:IKnowledgeCoachTitleExtension  
    {
        string GetMajorProgramList();
        void RefreshRisk(string strXML);
        List<IAuditArea> GetComplianceList(string strMajorProgramList);
    }      
}
