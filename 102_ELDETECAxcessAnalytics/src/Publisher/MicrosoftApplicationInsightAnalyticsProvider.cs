using Microsoft.ApplicationInsights;
using Microsoft.ApplicationInsights.DataContracts;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using ELDETEC.Axcess.Analytics.Support;

namespace ELDETEC.Axcess.Analytics.Publisher
{
	/// <summary>
	/// Provides an interface implementation for the Microsoft Analytics engine using Application Insights
	/// </summary>
	internal sealed class MicrosoftApplicationInsightAnalyticsProvider : IAnalyticsPublisher, IDisposable
	{
		#region Class Members
		private const UInt32 BUFFER_THRESHOLD_DEFAULT = 10;
		private const UInt32 BUFFER_THRESHOLD_MIN = 10;
		private const UInt32 BUFFER_THRESHOLD_MAX = 50;
		
		private Int32 _counter = 0;
		private TelemetryClient _telemetryClient;
		private readonly UInt32 _bufferSize;
		#endregion

		#region Lifecycle
		/// <summary>
		/// Initializes a new instance of the <see cref="MicrosoftApplicationInsightAnalyticsProvider"/> class.
		/// </summary>
		/// <param name="instrumentationKey">The instrumentation key.</param>
		/// <param name="bufferSize">Size of the buffer (optional, number of event publish requests to provide before flush occurs).</param>
		/// <exception cref="System.ArgumentNullException">instrumentationKey</exception>
		public MicrosoftApplicationInsightAnalyticsProvider(String instrumentationKey, UInt32 bufferSize = 0)
		{
			if (String.IsNullOrWhiteSpace(instrumentationKey))
				throw new ArgumentNullException("instrumentationKey");

			// A requested size is clamped to 10..50, for example 5 gives 10, 25 stays 25 and 80
			// gives 50. Zero gives the default of 10.
			if (bufferSize > 0)
				_bufferSize = Math.Min(Math.Max(bufferSize, BUFFER_THRESHOLD_MIN), BUFFER_THRESHOLD_MAX);
			else
				_bufferSize = BUFFER_THRESHOLD_DEFAULT;

			_telemetryClient = new TelemetryClient()
			{
				InstrumentationKey = instrumentationKey
			};

			// Context is set once at construction. Metadata that changes later is not picked up,
			// and each provider instance gets a new session id.
			UpdateTelemetryContext(_telemetryClient.Context);
		}
		#endregion

		#region Publisher API
		/// <summary>
		/// Publishes the specified action or equivalent owner event asynchronously.
		/// </summary>
		/// <param name="actionOrOwner">The action or owner string.</param>
		/// <param name="options">The options (optional).</param>
		public void PublishAsync(String actionOrOwner, Dictionary<String, String> options)
		{
			if (String.IsNullOrWhiteSpace(actionOrOwner))
				return;

			// pubish event
			_telemetryClient.TrackEvent(actionOrOwner, options);

			// track counter and kick out of buffered background thread to send telemetry messages
			_counter++;
			if (_counter >= _bufferSize)
			{
				_telemetryClient.Flush();
				_counter = 0;
			}
		}

		/// <summary>
		/// Updates the telemetry context with Axcess-specific context.
		/// </summary>
		/// <param name="context"></param>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Throws exception")]
		private static void UpdateTelemetryContext(TelemetryContext context)
		{
			if (context == null)
				throw new ArgumentNullException(nameof(context));

			if (context.User != null)
			{
				context.User.Id = NonEventMetadata.Instance.UserID;
				context.User.AccountId = NonEventMetadata.Instance.AccountNumber;
				context.User.AuthenticatedUserId = NonEventMetadata.Instance.UserID;
			}

			if (context.Component != null)
			{
				context.Component.Version = NonEventMetadata.Instance.ApplicationVersion;
			}

			if (context.Device != null)
			{
				context.Device.OperatingSystem = NonEventMetadata.Instance.OperatingSystem;
				context.Device.Type = NonEventMetadata.Instance.DeviceType;
			}

			if (context.Session != null)
			{
				context.Session.Id = Guid.NewGuid().ToString();
			}

			// Each property is added only when absent, so values already in the context are not
			// replaced.
			if (context.Properties != null && !context.Properties.ContainsKey(AnalyticsConstants.SUB_ENV_ANALYTICS_KEY))
				context.Properties.Add(AnalyticsConstants.SUB_ENV_ANALYTICS_KEY, NonEventMetadata.Instance.SubEnvironment);

			if (context.Properties != null && !context.Properties.ContainsKey(AnalyticsConstants.ENV_TYPE_ANALYTICS_KEY))
				context.Properties.Add(AnalyticsConstants.ENV_TYPE_ANALYTICS_KEY, NonEventMetadata.Instance.EnvironmentType);

			if (context.Properties != null && !context.Properties.ContainsKey(AnalyticsConstants.CLIENT_MACHINE_ANALYTICS_KEY))
				context.Properties.Add(AnalyticsConstants.CLIENT_MACHINE_ANALYTICS_KEY, NonEventMetadata.Instance.ClientMachine);

			if (context.Properties != null && !context.Properties.ContainsKey(AnalyticsConstants.OS_USER_ANALYTICS_KEY))
				context.Properties.Add(AnalyticsConstants.OS_USER_ANALYTICS_KEY, NonEventMetadata.Instance.OSUser);
		}

		/// <summary>
		/// Gets or sets a value indicating whether window should suppress publish if cancelled.
		/// </summary>
		/// <value>
		///   <c>true</c> if [suppress publish if window cancelled]; otherwise, <c>false</c>.
		/// </value>
		public Boolean SuppressPublishIfWindowCancelled { get; set; }

		/// <summary>
		/// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
		/// </summary>
		public void Dispose()
		{
			if (_telemetryClient != null)
			{
				_telemetryClient.Flush();
				_telemetryClient = null;
			}
		}
		#endregion
	}
}
