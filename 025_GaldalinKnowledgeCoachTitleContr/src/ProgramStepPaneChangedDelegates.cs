namespace Galdalin.KnowledgeCoach.TitleControlLibrary
{
    /// <summary>
    /// This delegate is required to be passed on the the Program setting Pane to update the Program step Library.
    /// </summary>
    public delegate void UpdateProgramStepLibrary();

    /// <summary>
    /// This delegate is to update the workpaper.
    /// </summary>
    public delegate bool UpdateWorkPaper();
}
