namespace Galdalin.Engagement.Data.Enums
{
    /// <summary>
    /// Identifies which application a caller runs as; the explicit values suggest the numbers, not
    /// the names, are what get stored or compared.
    /// </summary>
    public enum ApplicationType
    {
        WorkpaperManagement = 0,
        /// <summary>
        /// The values are fixed so that renaming or reordering members does not change a stored
        /// number.
        /// </summary>
        TrialBalance = 1,
        KnowledgeCoach = 2,
        PBCManagement = 3,
        /// <summary>
        /// The name 148's bin manager gives the workpaper management application (binders shown in its explorer,
        /// whose bins are named by the binder guid).
        /// </summary>
        Explorer = WorkpaperManagement
    }
}
