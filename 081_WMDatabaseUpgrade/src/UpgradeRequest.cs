/*
 * Holds the result codes, which double as process exit codes from Success = 0 to UnknownError = 5,
 * and the request that CommandLine.Parse fills and ProcessUpgrade reads.
 */
namespace WMDatabaseUpgrade
{
    public enum ReturnValue
    {
        Success = 0,
        DatabaseVersionIsInvalidForUpgrade,
        FailedWithSqlError,
        InvalidArgument,
        SqlScriptFilesNotFound,
        UnknownError
    };

    public class UpgradeRequest
    {
        public bool SilentMode { get; set; }
        public string LogFilePath { get; set; }
        public string HostName { get; set; }
        public string FromVersionString { get; set; }
        public string TargetVersionString { get; set; }
        public string AdminScript { get; set; }
        public string BinScript { get; set; }
    }
}
