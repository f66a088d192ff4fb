/*
 * Declares risk operations keyed by risk ID: refresh, lookup, delete, default and duplicate-name
 * checks, a program step link query that returns a string, and the collected risk list.
 */
namespace Galdalin.KnowledgeCoach.Interface
{
    public interface IKnowledgeCoachTitleRiskExtension
    {
        void RefreshRisk(IRiskDetails riskDetails);
        string IsRiskLinkedInProgramSteps(string riskID);
        bool IsDuplicateRiskName(string riskID, string riskName);    
        IRiskDetails GetRiskDetail(string riskID);
        void DeleteRisk(string riskID);
        bool IsDefaultRisk(string riskID);
        ICollectedRiskDetailList GetCollectedRisk();
    }
}
