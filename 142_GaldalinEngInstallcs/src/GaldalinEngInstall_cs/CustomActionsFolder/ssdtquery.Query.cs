namespace GaldalinEngInstall_cs.CustomActionsFolder
{
    internal partial class SsdtQuery
    {
        /// <summary>
        /// The large SSDT query text that this partial class holds is not in the tree (a missing payload).
        /// Until it is, Query stays null: the command then fails, and CompileAndCacheLargeSSDTQuery only
        /// traces the failure, as it does for any other.
        /// </summary>
        private static string Query;
    }
}
