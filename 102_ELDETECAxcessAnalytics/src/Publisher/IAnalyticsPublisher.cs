using System;
using System.Collections.Generic;

namespace ELDETEC.Axcess.Analytics.Publisher
{
    /// <summary>
    /// Interface for providing publishing behavior for a respective Analytics provider
    /// </summary>
    public interface IAnalyticsPublisher
    {
        /// <summary>
        /// Publishes the specified action or equivalent owner event asynchronously.
        /// </summary>
        /// <param name="actionOrOwner">The action or owner string.</param>
        /// <param name="options">The options (optional).</param>
        void PublishAsync(String actionOrOwner, Dictionary<String, String> options);

        /// <summary>
        /// Gets or sets a value indicating whether window should suppress publish if cancelled.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [suppress publish if window cancelled]; otherwise, <c>false</c>.
        /// </value>
        Boolean SuppressPublishIfWindowCancelled { get; set; }
    }
}
