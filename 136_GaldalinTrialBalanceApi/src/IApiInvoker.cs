using System;

namespace Galdalin.TrialBalance.Api
{
    /// <summary>
    /// Interface defining a helper class used to perform the 'standard' checks
    /// carried out in the public method calls such as checking tokens are not expired
    /// and confirming that the user has the correct roles.  This service attempts to ensure
    /// that all the standard checks are only implemented once and are core/central to the
    /// way the API is operating.
    /// </summary>
    public interface IApiInvoker
    {
        /// <summary>
        /// Invokes an API operation which returns a result object and that commonly uses necessary boilerplate code
        /// </summary>
        /// <typeparam name="T">Result type.</typeparam>
        /// <param name="apiContext">The API context.</param>
        /// <param name="apiCall">A callback for the API operation to execute between the boilerplate code.</param>
        /// <param name="requireLicense">Whether or not to require the TB license (default is false).</param>
        /// <returns>The result of the API operation.</returns>
        T Invoke<T>(IApiContext apiContext, Func<T> apiCall, bool requireLicense = false);

        /// <summary>
        /// Invokes an API operation that commonly uses the necessary boilerplate code
        /// </summary>
        /// <param name="apiContext">The API context.</param>
        /// <param name="apiCall">A callback for the API operation to execute between the boilerplate code.</param>
        /// <param name="requireLicense">Whether or not to require the TB license (default is false).</param>
        void Invoke(IApiContext apiContext, Action apiCall, bool requireLicense = false);
    }
}
