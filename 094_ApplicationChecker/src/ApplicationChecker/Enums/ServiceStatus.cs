namespace ApplicationChecker.Enums
{
    /// <summary>
    /// What Services.IsServiceRunning found; Error when the service could not be queried.
    /// </summary>
    public enum ServiceStatus
    {
        Running,
        Stopped,
        Error
    }
}
