/*
 * Name and version text of one application, for display.
 */
namespace ApplicationChecker.ViewModels
{
    public class VersionsViewModel
    {
        public string ApplicationName { get; set; }
        public string Version { get; set; }
    }
}
