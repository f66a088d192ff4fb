using System;

namespace ELDETEC.Axcess.Analytics.Support
{
	/// <summary>
	/// Class for common constatns used in the Analytics engine
	/// </summary>
	public static class AnalyticsConstants
	{
		/// <summary>
		/// The publish options key for follow-on qualifiers
		/// </summary>
		public const String OPTIONS_KEY = "Options";

		/// <summary>
		/// The window title key for window opening events
		/// </summary>
		public const String OWNER_TITLE_KEY = "Title";

		/// <summary>
		/// The window result (accepted / cancelled)
		/// </summary>
		public const String WINDOW_DIALOG_RESULT_KEY = "DialogResult";

		/// <summary>
		/// The elapsed time (in seconds) for a window being displayed
		/// </summary>
		public const String ELAPSED_TIME_IN_SEC_KEY = "ElapsedTimeSec";

		/// <summary>
		/// The owner type specified on (e.g.) WF and Form objects
		/// </summary>
		public const String OWNER_TYPE_KEY = "OwnerType";

		/// <summary>
		/// Keep in step with the trace category string used in DebugViewAnalyticsProvider, which
		/// writes the same literal.
		/// </summary>
		internal const String LOG_CATEGORY_PREFIX = "[ELDETEC.Axcess.Analytics] ";

		/// <summary>
		/// Account Number key (added to all events in AnalyticsProvider class, because .NET APIs do not exist)
		/// </summary>
		public const String ACCTNUM_KEY = "AccountNum"; // note that this has to be creaed in the rules (i.e. does not exist in the non-event metadata "options" container to create global values)

		/// <summary>
		/// User identifier key (added to all events in AnalyticsProvider class, because .NET APIs do not exist)
		/// </summary>
		public const String USER_ID_KEY = "UserID"; // note that this has to be creaed in the rules (i.e. does not exist in the non-event metadata "options" container to create global values)

		/// <summary>
		/// Configuration value for activating DebugView Analytics provider
		/// </summary>
		internal const String DEBUGVIEW_PROVIDER = "DEBUGVIEW";

		/// <summary>
		/// Configuration value for activating Microsoft Analytics provider
		/// </summary>
		internal const String MICROSOFT_ANALYTICS_PROVIDER = "AppInsight";

		/// <summary>
		/// Configuration value for activating Google Analytics provider
		/// </summary>
		internal const String GOOGLE_ANALYTICS_PROVIDER = "Google";

		/// <summary>
		/// The rules engine file name
		/// </summary>
		internal const String RULES_ENGINE_FILE_NAME = "ELDETEC.Axcess.Analytics.Rules.xml";

		/// <summary>
		/// The sub-environment analytics rules key
		/// </summary>
		internal const String SUB_ENV_ANALYTICS_KEY = "Sub-Environment";

		/// <summary>
		/// The environment type analytics rules key
		/// </summary>
		internal const String ENV_TYPE_ANALYTICS_KEY = "EnvironmentType";

		/// <summary>
		/// The client machine analytics rules key
		/// </summary>
		internal const String CLIENT_MACHINE_ANALYTICS_KEY = "ClientMachine";

		/// <summary>
		/// The os user analytics rules key
		/// </summary>
		internal const String OS_USER_ANALYTICS_KEY = "OSUser";
		
		/// <summary>
		/// The (Time In Seconds) threshold for duplicate events
		/// </summary>
		internal const Double DUPLICATE_AVOIDANCE_THRESHOLD_IN_SECONDS = 0.25;

		/// <summary>
		/// The initialization delimitation character
		/// </summary>
		internal const Char INITIALIZATION_DELIM = ':';
	}
}
