using System;
using System.Collections.Generic;

namespace ELDETEC.Axcess.Analytics.Publisher
{
	/// <summary>
	/// Provides an interface implementation for traceing/debugging
	/// </summary>
	internal class PassthroughAnalyticsProvider : IAnalyticsPublisher
	{
		/// <summary>
		/// Publishes the specified action or equivalent owner event asynchronously.
		/// </summary>
		/// <param name="actionOrOwner">The action or owner string.</param>
		/// <param name="options">The options (optional).</param>
		public void PublishAsync(String actionOrOwner, Dictionary<String, String> options)
		{
		}

		/// <summary>
		/// Gets or sets a value indicating whether [suppress publish if window cancelled].
		/// </summary>
		/// <value>
		///   <c>true</c> if [suppress publish if window cancelled]; otherwise, <c>false</c>.
		/// </value>
		public Boolean SuppressPublishIfWindowCancelled { get; set; }
	}

}
