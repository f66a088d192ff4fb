namespace Galdalin.KnowledgeCoach.TitleControlLibrary
{
    /// <summary>
    /// This delegate is used to display recommended steps or all steps.
    /// </summary>
    public delegate void DisplayApplicableSteps(bool isShowRecommendedSteps);
}
