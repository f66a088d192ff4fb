using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Management;
using System.Windows.Forms;
using Melrilix.ProSystemFx.Security;

namespace ELDETEC.Axcess.Analytics.Support
{
	/// <summary>
	/// Provides non-event related metadata being logged
	/// </summary>
	public class NonEventMetadata
	{
		/// <summary>
		/// Gets the singleton instance
		/// </summary>
		public static NonEventMetadata Instance { get; private set; }

		/// <summary>
		/// Static constructor
		/// </summary>
		static NonEventMetadata()
		{
			// Built eagerly in the static constructor, so WMI, configuration and identity are read
			// once, on first use of this class.
			Instance = new NonEventMetadata();
		}

		/// <summary>
		/// Prevents a default instance of the <see cref="NonEventMetadata"/> class from being created.
		/// </summary>
		private NonEventMetadata()
		{
			ApplicationVersion = ConfigurationManager.AppSettings["HelpAboutReleaseVersion"];

			OperatingSystem = GetOSVersion();
			// Any battery status other than NoSystemBattery, including Unknown, is reported as
			// "Non-desktop".
			DeviceType = (SystemInformation.PowerStatus.BatteryChargeStatus == BatteryChargeStatus.NoSystemBattery ? "Desktop" : "Non-desktop");

			String consolidatedValue = ConfigurationManager.AppSettings["Env_ID"];
			if (String.IsNullOrWhiteSpace(consolidatedValue))
				consolidatedValue = "(default)";
			// A missing Env_ID becomes "(default)". Values are lower-cased so "QA " and "qa"
			// report the same.
			SubEnvironment = consolidatedValue.Trim().ToLower();

			EnvironmentType = GetEnviornmentType();

			// get user info
			try
			{
				// Identity lookup may fail before sign-in. The values then stay null until
				// OverrideUserInfo supplies them.
				AccountNumber = GaldalinUserAccessor.CurrentUser.GaldalinIdentity.Claims<String>("accountnumber");
				UserID = GaldalinUserAccessor.CurrentUser.GaldalinIdentity.Claims<String>("loginname");
			}
			catch { }

			try
			{
				ClientMachine = Environment.MachineName;
			}
			catch { }

			try
			{
				OSUser = Environment.UserName;
			}
			catch { }
		}

		/// <summary>
		/// Gets the type of the enviornment.
		/// </summary>
		/// <returns></returns>
		private static String GetEnviornmentType()
		{
			Boolean isCitrixOverrideSet;
			String envType;
			try
			{
				// SETCITRIX=true (parsed case-insensitively) forces "OVRD" whatever the session.
				if (Boolean.TryParse(Environment.GetEnvironmentVariable("SETCITRIX"), out isCitrixOverrideSet) && isCitrixOverrideSet == true)
					envType = "OVRD";
				else
				{
					String sessionName = Environment.GetEnvironmentVariable("SESSIONNAME");

					sessionName = (sessionName ?? String.Empty).Trim().ToUpperInvariant();
					// The session name is cut to three upper-case characters, for example
					// "RDP-Tcp#5" gives "RDP" and "Console" gives "CON". Empty gives "UNK".
					if (sessionName.Length > 3)
						sessionName = sessionName.Substring(0, 3);
					else if (String.IsNullOrWhiteSpace(sessionName))
						sessionName = "UNK";

					envType = sessionName;
				}
			}
			catch (Exception)
			{
				envType = "UNK";
			}
			return envType;
		}

		/// <summary>
		/// Gets the operating system version information based on the OS name and version
		/// </summary>
		/// <returns></returns>
		public static String GetOSVersion()
		{
			KeyValuePair<String, String> os = new KeyValuePair<String, String>();

			const String QUERY = "SELECT Caption, Version FROM Win32_OperatingSystem";
			ManagementObjectSearcher searcher = new ManagementObjectSearcher(QUERY);
			try
			{
				// When WMI returns several rows, the last one wins. A query failure falls through
				// to Environment.OSVersion.
				foreach (ManagementBaseObject item in searcher.Get())
				{
					String osVersion = item["Version"].ToString();
					String osName = item["Caption"].ToString();

					os = new KeyValuePair<String, String>(osName, osVersion);
				}
			}
			catch { }

			// Only the WMI Version value is returned. Caption is collected but not used.
			if (!String.IsNullOrWhiteSpace(os.Value))
				return os.Value;

			// Fallback...
			return Environment.OSVersion.VersionString;
		}

		internal void OverrideUserInfo(String accountNum, String userID)
		{
			// Only fills values that are still empty; an account number or user ID already set is
			// never replaced.
			if (String.IsNullOrWhiteSpace(AccountNumber) && !String.IsNullOrWhiteSpace(accountNum))
				AccountNumber = accountNum.Trim();
			if (String.IsNullOrWhiteSpace(UserID) && !String.IsNullOrWhiteSpace(userID))
				UserID = userID.Trim();
		}

		/// <summary>
		/// Gets the current application version (used for event logging).
		/// </summary>
		/// <value>
		/// The Application Version string
		/// </value>
		public String ApplicationVersion { get; private set; }

		/// <summary>
		/// Gets the operating system name and version (used for event logging).
		/// </summary>
		/// <value>
		/// The Operating System version
		/// </value>
		public String OperatingSystem { get; private set; }

		/// <summary>
		/// Gets the type of the device
		/// </summary>
		/// <value>
		/// The device type (either Desktop or Non-desktop)
		/// </value>
		public String DeviceType { get; private set; }

		/// <summary>
		/// Gets the (current) account number
		/// </summary>
		/// <value>
		/// The account number
		/// </value>
		public String AccountNumber { get; private set; }

		/// <summary>
		/// Gets the (current) user identifier.
		/// </summary>
		/// <value>
		/// The user identifier
		/// </value>
		public String UserID { get; private set; }

		/// <summary>
		/// Gets the sub-environment value...
		/// </summary>
		/// <value>
		/// The sub-environment value (typically DEV / QA / STAGE / PROD)
		/// </value>
		public String SubEnvironment { get; private set; }

		/// <summary>
		/// Gets the type of the environment.
		/// </summary>
		/// <value>
		/// The type of the environment.
		/// </value>
		public String EnvironmentType { get; private set; }

		/// <summary>
		/// Gets the client machine name
		/// </summary>
		/// <value>
		/// The client machine.
		/// </value>
		public String ClientMachine { get; private set; }

		/// <summary>
		/// Gets the OS user.
		/// </summary>
		/// <value>
		/// The OS user.
		/// </value>
		public String OSUser { get; private set; }
	}
}
