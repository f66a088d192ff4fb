namespace Melrilix.Portal.UI.SDKCore.Common
{
    /// <summary>Constants the batch publish shares.</summary>
    internal static class CommonConstants
    {
        /// <summary>The error number a job that published without error reports.</summary>
        public const int ZERO_ERROR_NUMBER = 0;
    }
}
