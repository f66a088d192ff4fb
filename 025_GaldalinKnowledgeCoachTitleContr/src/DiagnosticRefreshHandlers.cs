namespace Galdalin.KnowledgeCoach.TitleControlLibrary
{
    /// <summary>
    /// This delegate refreshes the the control when the status changes.
    /// </summary>
    public delegate void DiagnosticRefreshHandler(object sender, DiagnosticRefreshArgs refreshargs);
}
