using Melrilix.Galdalin.Fam.Services.Proxy;
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Xml.Serialization;

namespace ELDETEC.Axcess.Analytics.RulesProcessing
{
	/// <summary>
	/// Implements a simply provider for retrieving instance of IRulesEngine
	/// </summary>
	internal class RulesEngineProvider
	{
		private static readonly Boolean _isClientSideProcessing;

		/// <summary>
		/// Initializes a new instance of the <see cref="RulesEngineProvider"/> class.
		/// </summary>
		static RulesEngineProvider()
		{
			// Rules are loaded synchronously the first time Instance is used, which is on the
			// first PublishAsync call.
			_isClientSideProcessing = IsClientSideProcessing;
			RulesEngine instance = new RulesEngine();
			try
			{
				instance.InitializeRules();
			}
			catch (Exception ex)
			{
				System.Diagnostics.Trace.WriteLine(String.Format("An error occurred while initializing {0}: {1}", typeof(RulesEngine).FullName, ex));
			}
			// Instance is set even if loading failed, so Evaluate still works and simply matches
			// nothing.
			Instance = instance;

			// attempt to synch rules file...
			if (_isClientSideProcessing)
			{
				// Background thread, so a stalled server call never keeps the process alive.
				Thread t = new Thread(new ThreadStart(() =>
				{
					RefreshRulesFileWithLatest();
				}));
				t.IsBackground = true;
				t.Start();
			}
		}

		/// <summary>
		/// Attempts to refresh the rules file with latest data from server.
		/// </summary>
		/// <returns></returns>
		private static Boolean RefreshRulesFileWithLatest()
		{
			try
			{
				// Short delay before contacting the server, keeping the download away from first
				// use.
				Thread.Sleep(1000);
				if (Instance == null)
					return false;

				UInt32 localFileVersion = Instance.FileVersion;
				UInt32 serverResourceRulesFileVersion = GetAnalyticsRulesFileVersionFromServer();

				// Only a strictly higher server version is fetched. The new file is written to
				// disk and takes effect from the next load; the rules in memory stay as they are.
				if (serverResourceRulesFileVersion > localFileVersion)
				{
					using (Stream sr = new DataViewQueryServiceSIChannel().GetAnalyticsRulesFileContentFromServer())
					{
						using (StreamReader esr = new StreamReader(sr))
						{
							String fileContents = esr.ReadToEnd();
							if (String.IsNullOrWhiteSpace(fileContents))
								return false;

							// lets check for validity first (avoid corrupting file); deserializing on string path is imporvised to avoid InvalidOperationException in sandbox release
							XmlSerializer xs = new XmlSerializer(typeof(RulesEngine));
							using (StringReader sr1 = new StringReader(fileContents))
							{
								// The content must deserialize before it is written, so a corrupt
								// download never replaces a good file.
								RulesEngine rulesEngine = (RulesEngine)xs.Deserialize(sr1);
								if (rulesEngine == null)
									return false;
							}

							String overrideRulesFilePath = RulesEngine.GetOverrideRulesFilePath();
							if (File.Exists(overrideRulesFilePath))
								File.Delete(overrideRulesFilePath);
							// The LocalApplicationData\ELDETEC folder is created first if it does
							// not exist yet.
							String overrideRulesFolder = Path.GetDirectoryName(overrideRulesFilePath);
							if (!String.IsNullOrEmpty(overrideRulesFolder))
								Directory.CreateDirectory(overrideRulesFolder);
							File.WriteAllText(overrideRulesFilePath, fileContents);
							return true;
						}
					}
				}
				return false;
			}
			catch (Exception) { return false; }
		}

		/// <summary>
		/// Gets the instance.
		/// </summary>
		/// <value>
		/// The instance.
		/// </value>
		public static IRulesEngine Instance { get; private set; }

		/// <summary>
		/// Gets a value indicating whether this instance is client side data publishing.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance is client side data publishing; otherwise, <c>false</c>.
		/// </value>
		private static Boolean IsClientSideProcessing
		{
			get
			{
				String isClientSide = System.Configuration.ConfigurationManager.AppSettings["IsClient"];
				// Only "IsClient" equal to "true", ignoring case, enables the server refresh.
				return (!String.IsNullOrWhiteSpace(isClientSide) && String.Compare(isClientSide, Boolean.TrueString, StringComparison.InvariantCultureIgnoreCase) == 0);
			}
		}

		/// <summary>
		/// Gets the analytics rules file version from server.
		/// </summary>
		/// <returns></returns>
		private static UInt32 GetAnalyticsRulesFileVersionFromServer()
		{
			Int32 retVal = new DataViewQueryServiceSIChannel().GetAnalyticsRulesFileVersionFromServer();
			// Negative server versions are treated as 0, so they never trigger a download.
			if (retVal < 0)
				return 0;
			return (UInt32)retVal;
		}
	}
}
