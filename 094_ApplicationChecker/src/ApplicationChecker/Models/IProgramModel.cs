namespace ApplicationChecker.Models
{
    /// <summary>
    /// A program entry; every field, InstallDate included, is a string.
    /// </summary>
    public interface IProgramModel
    {
        string DisplayName { get; set; }
        string DisplayVersion { get; set; }
        string InstallDate { get; set; }
        string Publisher { get; set; }
    }
}
