namespace ApplicationChecker.Models
{
    /// <summary>
    /// Outcome of a check; installation and validity are reported as separate flags.
    /// </summary>
    public interface IIsValidResponseModel
    {
        bool IsInstalled { get; set; }
        bool IsValid { get; set; }
        string Message { get; set; }
        object AdditionalInformation1 { get; set; }
        object AdditionalInformation2 { get; set; }
    }
}
