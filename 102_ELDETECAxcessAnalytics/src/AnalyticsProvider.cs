using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using ELDETEC.Axcess.Analytics.Publisher;
using ELDETEC.Axcess.Analytics.RulesProcessing;
using ELDETEC.Axcess.Analytics.Support;

namespace ELDETEC.Axcess.Analytics
{
	/// <summary>
	/// Provides a framework for outbound event notification to a supported analytics provider
	/// </summary>
	public static class AnalyticsProvider
	{
		/// <summary>
		/// Gets a value indicating whether analytics events are allowed to be enabled/logged
		/// </summary>
		public static Boolean IsEnabled { get; private set; }

		/// <summary>
		/// Guards Initialize so only the first caller under the lock creates the publisher; later
		/// calls return early and change nothing.
		/// </summary>
		private static readonly object SYNC_OBJ = new Object();
		private static IAnalyticsPublisher _instance;
		private static String _initializationKey;
		/// <summary>
		/// Holds the time of the last publish accepted by the duplicate check; it is read and
		/// written outside the lock.
		/// </summary>
		private static DateTime? _prevPublishTime;

		/// <summary>
		/// Static constructor
		/// </summary>
		static AnalyticsProvider()
		{
			// Flushes the publisher at process exit so buffered Application Insights events are
			// sent. Any error is swallowed so shutdown is never blocked by telemetry.
			AppDomain.CurrentDomain.ProcessExit += (i, j) =>
			{
				try
				{
					(_instance as IDisposable)?.Dispose();
				}
				catch (Exception) { }
			};
		}

		/// <summary>
		/// Determines whether the analytic publish to DebugView should be forced
		/// </summary>
		/// <returns></returns>
		private static Boolean ForceUseDebugView()
		{
			// An "AnalyticsProvider" app setting equal to DEBUGVIEW (case-insensitive) overrides
			// whatever the caller passes to Initialize.
			String ap = System.Configuration.ConfigurationManager.AppSettings["AnalyticsProvider"];
			if (!String.IsNullOrWhiteSpace(ap) && String.Compare(ap, AnalyticsConstants.DEBUGVIEW_PROVIDER, StringComparison.InvariantCultureIgnoreCase) == 0)
				return true;

			return false;
		}

		/// <summary>
		/// Initializes the specified analytics provider by the specified account.
		/// </summary>
		/// <param name="isEnabled">if set to <c>true</c> [is enabled].</param>
		/// <param name="initializationKey">The initialization key.</param>
		/// <param name="accountNum">The account number to be use (optional).</param>
		/// <param name="userID">The user identifier to be user (optional).</param>
		public static void Initialize(Boolean isEnabled, String initializationKey, String accountNum = null, String userID = null)
		{
			lock (SYNC_OBJ)
			{
				// The DebugView override is applied before the already-initialized check, so it
				// only takes effect on the first call.
				if (ForceUseDebugView())
				{
					isEnabled = true;
					initializationKey = AnalyticsConstants.DEBUGVIEW_PROVIDER;
				}

				// Only the first call initializes. Later calls with other keys or user details are
				// ignored, including the account and user overrides.
				if (_instance != null)
					return;

				AnalyticsProvider.IsEnabled = isEnabled;
				// Caller values only fill gaps. Account and user taken from the signed-in identity
				// are kept when present.
				NonEventMetadata.Instance.OverrideUserInfo(accountNum, userID);
				_initializationKey = (initializationKey ?? String.Empty).Trim();
				// When disabled, the key is blanked so GetAnalyticsProvider returns the
				// passthrough publisher.
				_initializationKey = (isEnabled ? _initializationKey : String.Empty);
				try
				{
					_instance = GetAnalyticsProvider();
				}
				catch (Exception)
				{
					// Fallback to default behavior if it fails
					AnalyticsProvider.IsEnabled = false;
					// Any failure in building the provider (bad key format, Google, unknown
					// provider) disables publishing and falls back to a no-op publisher.
					_instance = new PassthroughAnalyticsProvider();
				}
			}
		}

		/// <summary>
		/// Writes the debug message only when building in DEBUG mode
		/// </summary>
		/// <param name="messageOrFormat">The message or format.</param>
		[Conditional("DEBUG")]
		internal static void WriteDebugMessage(String messageOrFormat, params Object[] args)
		{
			// Formats only when args are given, so a plain message containing braces is not passed
			// to String.Format and cannot throw.
			String msg = (args == null || args.Length == 0) ? messageOrFormat : String.Format(messageOrFormat, args);
			msg = "[ELDETEC.Axcess.Analytics] (NOT-LOGGED) " + msg;
			// Newlines are flattened to "; " to keep the message on one line. Environment.NewLine
			// is replaced first so "\r\n" becomes a single separator rather than two.
			msg = msg.Replace(Environment.NewLine, "; ");
			msg = msg.Replace("\r", "; ");
			msg = msg.Replace("\n", "; ");
		}

		/// <summary>
		/// Gets the analytics provider based on the specified initKey string
		/// </summary>
		/// <returns></returns>
		private static IAnalyticsPublisher GetAnalyticsProvider()
		{
			if (String.IsNullOrWhiteSpace(_initializationKey))
				return new PassthroughAnalyticsProvider();

			// The key has the form "provider:value[:bufferSize]", for example
			// "AppInsight:<key>:25" gives an instrumentation key and a buffer of 25.
			String[] keyParts = _initializationKey.Split(':');
			if (String.IsNullOrWhiteSpace(keyParts[0]))
				return new PassthroughAnalyticsProvider();

			// "DEBUGVIEW" alone or "DEBUGVIEW:anything" both select the trace publisher.
			if (String.Compare(_initializationKey, AnalyticsConstants.DEBUGVIEW_PROVIDER, StringComparison.InvariantCultureIgnoreCase) == 0 ||
				String.Compare(keyParts[0], AnalyticsConstants.DEBUGVIEW_PROVIDER, StringComparison.InvariantCultureIgnoreCase) == 0)
				return new DebugViewAnalyticsProvider();

			// -- GOOGLE ANALYTICS
			if (String.Compare(keyParts[0], AnalyticsConstants.GOOGLE_ANALYTICS_PROVIDER, StringComparison.InvariantCultureIgnoreCase) == 0)
			{
				String apiKey = null;
				if (keyParts.Length >= 2)
					apiKey = keyParts[1];

				if (String.IsNullOrWhiteSpace(apiKey))
					throw new InvalidOperationException(
						String.Format("Initialization key must be specified in Feature Manager in proper format. E.g. '{0}{1}{2}'",
							AnalyticsConstants.GOOGLE_ANALYTICS_PROVIDER, AnalyticsConstants.INITIALIZATION_DELIM, Guid.NewGuid().ToString("D")));

				// A Google key that is well formed still throws, so Initialize falls back to
				// passthrough and disables publishing.
				throw new NotImplementedException(
					String.Format("Initialization not implemented for {0}: {1}",
						AnalyticsConstants.GOOGLE_ANALYTICS_PROVIDER, _initializationKey));
			}


			// -- MICROSOFT ANALYTICS
			if (String.Compare(keyParts[0], AnalyticsConstants.MICROSOFT_ANALYTICS_PROVIDER, StringComparison.InvariantCultureIgnoreCase) == 0)
			{
				String instrumentationKey = null;
				UInt32 bufferSize = 0;
				if (keyParts.Length >= 2)
					instrumentationKey = keyParts[1];

				// A missing or non-numeric buffer part leaves the size at 0, which the publisher
				// treats as its default of 10.
				if (keyParts.Length >= 3 && !UInt32.TryParse(keyParts[2], out bufferSize))
					bufferSize = 0;

				if (String.IsNullOrWhiteSpace(instrumentationKey))
					throw new InvalidOperationException(
						String.Format("Initialization key must be specified in Feature Manager in proper format. E.g. '{0}{1}{2}'",
							AnalyticsConstants.MICROSOFT_ANALYTICS_PROVIDER, AnalyticsConstants.INITIALIZATION_DELIM, Guid.NewGuid().ToString("D")));

				instrumentationKey = instrumentationKey.Trim(); // remove any spaces before/after...
				return new MicrosoftApplicationInsightAnalyticsProvider(instrumentationKey, bufferSize);
			}

			WriteDebugMessage("Initialization key not supported by Analytics Provider: {0}", _initializationKey);
			throw new NotSupportedException(
				String.Format("Initialization key not supported by Analytics Provider: {0}", _initializationKey));
		}

		#region Publisher API
		/// <summary>
		/// Publishes the specified action or equivalent owner event asynchronously.
		/// </summary>
		/// <param name="actionOrOwner">The action or owner string.</param>
		/// <param name="options">The options (optional).</param>
		public static void PublishAsync(String actionOrOwner, Dictionary<String, String> options, Boolean ignoreDuplicateAvoidanceLogic = false)
		{
			if (!IsEnabled)
				return;

			if (String.IsNullOrWhiteSpace(actionOrOwner))
				return;

			Boolean suppressPublish;
			String aliasName;
			try
			{
				// A rules failure drops the event rather than publishing it unfiltered.
				RulesEngineProvider.Instance.Evaluate(actionOrOwner, options, out suppressPublish, out aliasName);
			}
			catch (Exception) { suppressPublish = true; aliasName = null; }

			if (suppressPublish)
				return;

			// Drops an event arriving within 0.25 s of the previous accepted one, whatever its
			// name. Events suppressed by rules do not reset the timer.
			if (!ignoreDuplicateAvoidanceLogic && _prevPublishTime.HasValue)
			{
				Double intervalInSeconds = (DateTime.Now - _prevPublishTime.Value).TotalSeconds;
				if (intervalInSeconds < AnalyticsConstants.DUPLICATE_AVOIDANCE_THRESHOLD_IN_SECONDS) // publish callback appear to be enganged twice already (first time to close dialog)
					return;
			}

			// The alias replaces the event name only after the rules are checked, so rules always
			// match on the original name.
			if (!String.IsNullOrWhiteSpace(aliasName))
			{
				// overrride value for publishing event name...
				actionOrOwner = aliasName;
			}

			if (options == null)
				options = new Dictionary<String, String>();
			// Account and user are always overwritten here, replacing any values the caller put in
			// these keys. The caller's dictionary is changed in place when one is passed.
			options[AnalyticsConstants.ACCTNUM_KEY] = NonEventMetadata.Instance.AccountNumber;
			options[AnalyticsConstants.USER_ID_KEY] = NonEventMetadata.Instance.UserID;

			// A new thread per event keeps publishing off the caller's thread. It is a foreground
			// thread, so a slow send can delay process exit.
			Thread t = new Thread(new ThreadStart(() => { AnalyticsPublisher.PublishAsync(actionOrOwner, options); }));
			t.Start();

			// The timestamp is taken after the thread starts, so the 0.25 s window is measured
			// from dispatch.
			_prevPublishTime = DateTime.Now;
		}

		/// <summary>
		/// Used to backwards-compatible calls to the analytics provider
		/// </summary>
		/// <param name="actionOrOwner"></param>
		/// <param name="options"></param>
		public static void PublishAsync(String actionOrOwner, String options)
		{
			// Legacy string options are wrapped under the "Options" key, so rules can still match
			// on them via OPTIONS_KEY.
			Dictionary<String, String> dict = new Dictionary<String, String>();
			dict.Add("Options", options);
			PublishAsync(actionOrOwner, dict, false);
		}

		private static IAnalyticsPublisher AnalyticsPublisher
		{
			get
			{
				// Publishing before Initialize throws on the background thread, not in the caller.
				if (_instance == null)
					throw new InvalidOperationException(String.Format(@"Invalid attempt to access {0} without invoking initialization through {1}", nameof(AnalyticsPublisher), nameof(Initialize)));

				return _instance;
			}
		}
		#endregion
	}
}
