using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ELDETEC.Axcess.Analytics.Support;
using System.Diagnostics;

namespace ELDETEC.Axcess.Analytics.Publisher
{
	/// <summary>
	/// Provides an interface implementation for logging events in alignment with Microsoft's ApplicationInsights engine
	/// </summary>
	internal class DebugViewAnalyticsProvider : IAnalyticsPublisher
	{
		/// <summary>
		/// Publishes the specified action or equivalent owner event asynchronously.
		/// </summary>
		/// <param name="actionOrOwner">The action or owner string.</param>
		/// <param name="options">The options (optional).</param>
		public void PublishAsync(String actionOrOwner, Dictionary<String, String> options)
		{
			if (String.IsNullOrWhiteSpace(actionOrOwner))
				return;

			StringBuilder str = new StringBuilder();
			str.Append(actionOrOwner);
			if (options != null && options.Any())
			{
				foreach (KeyValuePair<String, String> item in options)
				{
					AppendKeyValueToStringBuilder(str, item.Key, item.Value);
				}

				// Metadata is appended only when the event has options. An event without options
				// is traced by name alone.
				AppendKeyValueToStringBuilder(str, "ApplicationVersion", NonEventMetadata.Instance.ApplicationVersion);
				AppendKeyValueToStringBuilder(str, "OperatingSystem", NonEventMetadata.Instance.OperatingSystem);
				AppendKeyValueToStringBuilder(str, "DeviceType", NonEventMetadata.Instance.DeviceType);
				AppendKeyValueToStringBuilder(str, AnalyticsConstants.SUB_ENV_ANALYTICS_KEY, NonEventMetadata.Instance.SubEnvironment);
			}

			// The category argument puts "[ELDETEC.Axcess.Analytics] " before each line in the
			// trace.
			Trace.WriteLine(str, "[ELDETEC.Axcess.Analytics] ");
		}

		private static void AppendKeyValueToStringBuilder(StringBuilder builder, String key, String value)
		{
			if (builder == null)
				throw new ArgumentNullException(nameof(builder));

			builder.Append(String.Format("; {0} = '{1}'", key, value));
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
