namespace Hotfix.Infrastructure.Hotfix
{
    /// <summary>
    /// Negative codes mean nothing was done. Positive codes are failures and get the error icon.
    /// </summary>
    public enum ResultCode
    {
        EngagementNotInstalled = -2,
        NotApplicable = -1,
        Success = 0,
        FailureToInstall = 1,
        NotAdminstrator = 2,
        EngagementOrAdminRunning = 3
    }
}
