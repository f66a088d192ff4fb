/*
 * Describes one program step as a set of editable text and flag properties plus tree links:
 * ChildProgramSteps holds the steps under it, and ParentProgramStepList holds the list that
 * contains it.
 */
using System.Collections.Generic;

namespace Galdalin.KnowledgeCoach.Interface
{
    public interface IProgramStepData
    {
        string ID { get; set; }
        string Name { get; set; }
        string Description { get; set; }
        string Assertion { get; set; }
        bool IsRecommended { get; set; }
        bool IsApplicable { get; set; }
        bool IsSelected { get; set; }
        bool IsCustomStep { get; set; }
        bool IsStepModified { get; set; }
        bool IsDeleted { get; set; }
        bool IsPSFromCSL { get; set; }
        bool IsConvertedStep { get; set; }
        string TMA { get; set; }
        
        BaseProgramStepDataList ChildProgramSteps { get; set; }
        BaseProgramStepDataList ParentProgramStepList { get; set; }
        /// <summary>
        /// Clone receives the list to use as the copy's parent.
        /// </summary>
        BaseProgramStepData Clone(BaseProgramStepDataList parentList);
        
        #region "Sign-off Legacy Code"
        /// <summary>
        /// Marked obsolete, so any use of AuditIds raises a compiler warning.
        /// </summary>
        [System.Obsolete]
        List<string> AuditIds { get; set; }
        #endregion "Sign-off Legacy Code"

    }
}
