namespace Hotfix.Infrastructure.Hotfix
{
    /// <summary>
    /// Negative codes mean nothing was done. Positive codes are failures and get the error icon.
    /// </summary>
    public enum ResultCode
    {
        EngagementNotInstalled = -2,
        NotApplicable = -1,
        // No hotfix package matches the detected scenario: the hotfix does not apply to it.
        Incompatible = NotApplicable,
        // The selected package held no file for this installation, so nothing was deployed.
        FileProcessing_NothingToInstall = -3,
        Success = 0,
        FailureToInstall = 1,
        NotAdminstrator = 2,
        EngagementOrAdminRunning = 3
    }
}
