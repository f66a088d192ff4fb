using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;

namespace ELDETEC.Axcess.Analytics.RulesProcessing
{
	/// <summary>
	/// Defines the rules engine for the analytics implementation
	/// </summary>
	public class RulesEngine : IRulesEngine
	{
		/// <summary>
		/// Gets or sets the file version.
		/// </summary>
		/// <value>
		/// The file version.
		/// </value>
		public uint FileVersion { get; set; }

		/// <summary>
		/// Gets or sets the matching rules.
		/// </summary>
		/// <value>
		/// The matching rules.
		/// </value>
		public MatchingRule[] MatchingRules { get; set; }
		/// <summary>
		/// Initializes a new instance of the <see cref="RulesEngine"/> class.
		/// </summary>
		public RulesEngine()
		{
			;
		}

		internal void InitializeRules()
		{
			try
			{
				String path;
				UInt32 version;
				// Takes the higher-versioned of the installed and the downloaded rules file.
				var rules = GetNewestRulesFile(out path, out version);

				this.MatchingRules = rules.MatchingRules;
				this.FileVersion = rules.FileVersion;
			}
			catch (FileNotFoundException)
			{
				// Any other exception propagates to RulesEngineProvider, which traces it and keeps
				// the engine with no rules.
				MatchingRules = null;
			}
		}

		internal static RulesEngine GetNewestRulesFile(out String path, out UInt32 version)
		{
			String defaultRulesFilePath = GetDefaultRulesFilePath();
			String overrideRulesFilePath = GetOverrideRulesFilePath();
			
			RulesEngine defaultRuleEngine = LoadRulesEngine(defaultRulesFilePath, throwError: false);
			RulesEngine overrideRuleEngine = LoadRulesEngine(overrideRulesFilePath, throwError: false);

			// With neither file readable, an empty engine of version 0 is returned, so any server
			// version above 0 triggers a download.
			if (defaultRuleEngine == null && overrideRuleEngine == null) {
				path = null;
				version = 0;
				return new RulesEngine();
			}
				

			Boolean useRuleFromDefaultFile;
			if (overrideRuleEngine == null)
				useRuleFromDefaultFile = true;
			else if (defaultRuleEngine == null)
				useRuleFromDefaultFile = false;
			else
				useRuleFromDefaultFile = (defaultRuleEngine.FileVersion >= overrideRuleEngine.FileVersion);

			if (useRuleFromDefaultFile)
			{
				path = defaultRulesFilePath;
				version = defaultRuleEngine.FileVersion;
				return defaultRuleEngine;
			}

			path = overrideRulesFilePath;
			version = overrideRuleEngine.FileVersion;
			return overrideRuleEngine;
		}

		internal static String GetDefaultRulesFilePath()
		{
			String assemblyLocation = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
			// Falls back to the working directory when the assembly location is empty.
			if (String.IsNullOrWhiteSpace(assemblyLocation))
				assemblyLocation = ".\\";

			// load rules from local AP folder to start with
			return Path.Combine(assemblyLocation, "ELDETEC.Axcess.Analytics.Rules.xml");
		}

		internal static String GetOverrideRulesFilePath()
		{
			String localAppDataPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
			
			return Path.Combine(localAppDataPath, "ELDETEC", "ELDETEC.Axcess.Analytics.Rules.xml");
		}

		/// <summary>
		/// Loads the rules engine.
		/// </summary>
		/// <param name="filePath">The file path.</param>
		/// <returns></returns>
		[SuppressMessage("Microsoft.Usage", "CA2202:Do not dispose objects multiple times", Justification = "Using static disposal...")]
		public static RulesEngine LoadRulesEngine(String filePath, Boolean throwError = true)
		{
			if (String.IsNullOrWhiteSpace(filePath))
				throw new ArgumentNullException(nameof(filePath));

			try
			{
				// Throws inside the try so the not-found case follows the same throwError handling
				// as a parse failure.
				if (File.Exists(filePath))
				{
					XmlSerializer xs = new XmlSerializer(typeof(RulesEngine));
					using (XmlReader xr = XmlReader.Create(filePath))
						return (RulesEngine)xs.Deserialize(xr);
				}

				throw new FileNotFoundException("Rules file not found", filePath);
			}
			catch (Exception)
			{
				// With throwError false, a missing file and a malformed file both return null and
				// cannot be told apart.
				if (throwError)
					throw;
				return null;
			}
		}

		/// <summary>
		/// Saves the rules engine
		/// </summary>
		/// <param name="rulesEngine">The rules engine.</param>
		/// <param name="filePath">The file path.</param>
		[SuppressMessage("Microsoft.Usage", "CA2202:Do not dispose objects multiple times", Justification = "Using static disposal...")]
		public static void SaveRulesEngine(RulesEngine rulesEngine, String filePath)
		{
			if (rulesEngine == null)
				throw new ArgumentNullException(nameof(rulesEngine));
			if (String.IsNullOrWhiteSpace(filePath))
				throw new ArgumentNullException(nameof(filePath));

			XmlSerializer xs = new XmlSerializer(typeof(RulesEngine));
			XmlWriterSettings settings = new XmlWriterSettings() { Indent = true, IndentChars = "\t" };
			using (XmlWriter xw = XmlWriter.Create(filePath, settings))
				xs.Serialize(xw, rulesEngine);
		}

		#region IRulesEngine Interface
		/// <summary>
		/// Evaluates the event, checking optionally for options
		/// </summary>
		/// <param name="actionOrOwner">The action or owner element.</param>
		/// <param name="options">The (optional) options.</param>
		/// <param name="suppressPublish">if set to <c>true</c> [suppress publish].</param>
		/// <param name="aliasName">The alias action.</param>
		public void Evaluate(String actionOrOwner, Dictionary<String, String> options, out Boolean suppressPublish, out String aliasName)
		{
			if (this.MatchingRules != null && this.MatchingRules.Length > 0)
			{
				// The first rule that matches decides the result, so more specific rules must come
				// before general ones in the file.
				for (int i = 0; i < this.MatchingRules.Length; i++)
				{
					MatchingRule rule = this.MatchingRules[i];
					if (rule == null)
						continue;

					if (rule.Evaluate(actionOrOwner, options))
					{
						suppressPublish = rule.SuppressPublish;
						aliasName = rule.AliasName;
						return;
					}
				}
			}
			// When no rule matches, the event is published under its own name.
			suppressPublish = false;
			aliasName = null;
		}
		#endregion
	}
}
