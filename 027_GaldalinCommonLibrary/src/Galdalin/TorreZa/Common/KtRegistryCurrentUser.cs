/*
 * Loads the KT application's per-user switches and paths from the current user's registry into
 * static fields, which are filled once when the class is first used. The static constructor
 * assigns the registry value names and sets the string caches to empty. It then calls Read, which
 * opens the KT key read-only, copies each value it finds into its cache field, closes the key, and
 * always traces the resulting values. Most getters return those cached values, so later registry
 * edits go unseen by them, while a few switches re-read the registry on every get and refresh
 * their cache. Setters for the generate path and title GUIDs write through to the registry and
 * cache the helper's result, while the standalone setters change only memory.
 */
using System;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Microsoft.Win32;
using PostSharp.Aspects;
using PostSharp.Extensibility;
using PostSharp.Aspects.Advices;

namespace Galdalin.TorreZa.Common
{
	/// <summary>
	/// Centralized class for KT registry settings storage/retrieval
	/// </summary>
	public static class KtRegistryCurrentUser
	{
		#region Fields (42) 

        // Read
		static private readonly string REGVALUE_KT_GENERATE_WITHOUT_VALIDATING;
		/// <summary>
		/// Registry value names are assigned in the static constructor rather than inline, and Read
		/// depends on all of them being set before it runs.
		/// </summary>
		static private readonly string REGVALUE_KT_BUILD_MODE_FLOATIES_ENABLED;
		static private readonly string REGVALUE_KT_USE_MODE_PROTECTION_DISABLED;
		static private readonly string REGVALUE_KT_USE_MODE_VERIFY_RELATED_WORKPAPER_REFERENCES;
		static private readonly string REGVALUE_KT_MULTIPLE_WORD_EDITOR_RANGES;
		static private readonly string REGVALUE_KT_PAUSE_ON_STARTUP;
		static private readonly string REGVALUE_KT_GENERATE_SKIP_ENGAGEMENT;
		static private readonly string REGVALUE_KT_GENERATE_SKIP_STANDALONE;
		static private readonly string REGVALUE_KT_SAVE_DEBUG_WORKPAPER_XML;
		static private readonly string REGVALUE_KT_GENERATE_TEMPLATES_PATH;
		static private readonly string REGVALUE_KT_GENERATE_TITLE_GUID_ENGAGEMENT;
		static private readonly string REGVALUE_KT_GENERATE_TITLE_GUID_STANDALONE;
		/// <summary>
		/// Public names for the standalone values. Read loads only the template, tickmark,
		/// workpaper location and the two toolbar states from this group, so the initials and
		/// show-date/NA settings keep the constructor's defaults.
		/// </summary>
		public static readonly string REGVALUE_KT_WORKPAPERTEMPLATELOCATION_STANDALONE;
		public static readonly string REGVALUE_KT_TICKMARKLOCATION_STANDALONE;
		public static readonly string REGVALUE_KT_WORKPAPER_LOCATION_STANDALONE;
		public static readonly string REG_VALUE_KT_SIGNOFFINITIALS_STANDALONE;
		public static readonly string REG_VALUE_KT_SHOWDATEWITHINITIALS_STANDALONE;
		public static readonly string REG_VALUE_KT_SHOWDATEWITHNA_STANDALONE;
		public static readonly string REG_VALUE_KT_SHOWINITIALSWITHNA_STANDALONE;
		public static readonly string REG_VALUE_KT_WORDTICKMARKTOOLBARSTATE_STANDALONE;
		public static readonly string REG_VALUE_KT_EXCELTICKMARKTOOLBARSTATE_STANDALONE;

		// Cached
		static private bool m_bGenerateWithoutValidating;
		/// <summary>
		/// Caches filled by Read. When the KT key is missing they keep their starting values: false
		/// for the bools (the CLR default) and empty for the strings set in the constructor.
		/// </summary>
		static private bool m_bBuildModeFloatiesEnabled;
		static private bool m_bUseModeProtectionDisabled;
		static private bool m_bUseModeVerifyRelatedWorkpaperReferences;
		static private bool m_bMultipleWordEditorRanges;
		static private bool m_bPauseOnStartup;
		static private bool m_bGenerateSkipEngagement;
		static private bool m_bGenerateSkipStandalone;
		static private bool m_bSaveDebugWorkpaperXml;
		static private string m_strGenerateTemplatesPath;
		static private string m_strGenerateTitleGuidEngagement;
		static private string m_strGenerateTitleGuidStandalone;

		// Standalone Settings Cache
		static private string m_strWorkPaperTemplateLocationStandAlone;
		/// <summary>
		/// In-memory copies of the standalone settings; the properties below read and write only
		/// these fields, never the registry.
		/// </summary>
		static private string m_strTickmarkLocationStandAlone;
		static private string m_strWorkPaperLocationStandAlone;
		static private string m_strSASignOffInitials;
		static private bool m_bWordTickmarkToolbarState;
		static private bool m_bExcelTickmarkToolbarState;
		static private bool m_bShowDateOnStandaloneSignOffs;
		static private bool m_bShowDateOnStandaloneSignOffsNA;
		static private bool m_bShowInitialsOnStandaloneSignOffsNA;

        #endregion Fields 

		#region Properties (21) 

		/// <summary>
		/// Initials used for standalone signoffs
		/// </summary>
		public static string StandAloneSignOffInitials
		{
			// Returns the cached initials, which start as an empty string and change only through
			// the setter below, since Read does not load them.
			get
			{
				return m_strSASignOffInitials;
			}
			set
			{
				m_strSASignOffInitials = value;
			}
		}

		/// <summary>
		/// True if date should be added when initials are used for standalone signoffs
		/// </summary>
		public static bool StandAloneShowDateWithInitials
		{
			get
			{
				return m_bShowDateOnStandaloneSignOffs;
			}
			set
			{
				m_bShowDateOnStandaloneSignOffs = value;
			}
		}

		/// <summary>
		/// True if the standalone word tickmark toolbar should be displayed at startup
		/// </summary>
		public static bool StandAloneWordTickmarkToolbarState
		{
			get
			{
				return m_bWordTickmarkToolbarState;
			}
			set
			{
				m_bWordTickmarkToolbarState = value;
			}
		}

		/// <summary>
		/// True if the standalone Excel tickmark toolbar should be displayed at startup
		/// </summary>
		public static bool StandAloneExcelTickmarkToolbarState
		{
			get
			{
				return m_bExcelTickmarkToolbarState;
			}
			set
			{
				m_bExcelTickmarkToolbarState = value;
			}
		}

		/// <summary>
		/// True if date should be added when NA is used for standalone signoffs
		/// </summary>
		public static bool StandAloneShowDateWithNA
		{
			get
			{
				return m_bShowDateOnStandaloneSignOffsNA;
			}
			set
			{
				m_bShowDateOnStandaloneSignOffsNA = value;
			}
		}

		/// <summary>
		/// True if initials should be added when NA is used for standalone signoffs
		/// </summary>
		public static bool StandAloneShowInitialsWithNA
		{
			get
			{
				return m_bShowInitialsOnStandaloneSignOffsNA;
			}
			set
			{
				m_bShowInitialsOnStandaloneSignOffsNA = value;
			}
		}
			


		/// <summary>
		/// True if KT should generate without validating
		/// </summary>
		public static bool GenerateWithoutValidating
		{
			get
			{
				// Reads the registry on every get through RegKeys.HKCU_KT, so a change made while
				// the program runs is seen on the next access. The result also overwrites the
				// value Read cached, and a missing value yields false.
				m_bGenerateWithoutValidating = RegistryHelper.GetBoolSafely(RegKeys.HKCU_KT, REGVALUE_KT_GENERATE_WITHOUT_VALIDATING, false);
				return m_bGenerateWithoutValidating;
			}
		}

		/// <summary>
		/// True if to enable floaties in Build Mode
		/// </summary>
		public static bool BuildModeFloatiesEnabled
		{
			get
			{
				// Returns the value cached once by Read; registry edits made after the class was
				// first used are not picked up.
				return m_bBuildModeFloatiesEnabled;
			}
		}

		/// <summary>
		/// True if Use Mode Protection is disabled
		/// </summary>
		public static bool UseModeProtectionDisabled
		{
			get
			{
				return m_bUseModeProtectionDisabled;
			}
		}

		/// <summary>
		/// True if to enable saving Use Mode Protection Verify Related Workpaper References
		/// </summary>
		public static bool UseModeVerifyRelatedWorkpaperReferences
		{
			get
			{
				// Live re-read like GenerateWithoutValidating, falling back to false and
				// refreshing the cached field each time.
				m_bUseModeVerifyRelatedWorkpaperReferences = RegistryHelper.GetBoolSafely(RegKeys.HKCU_KT, REGVALUE_KT_USE_MODE_VERIFY_RELATED_WORKPAPER_REFERENCES, false);
				return m_bUseModeVerifyRelatedWorkpaperReferences;
			}
		}

		/// <summary>
		/// True to enable the creation of ranges spanning multiple Microsoft Word files
		/// </summary>
		public static bool MultipleWordEditorRanges
		{
			get
			{
				return m_bMultipleWordEditorRanges;
			}
		}

		/// <summary>
		/// True if to pause on start up
		/// </summary>
		public static bool PauseOnStartup
		{
			get
			{
				// Cached at type initialization, so it reflects the registry as it stood when this
				// class was first touched.
				return m_bPauseOnStartup;
			}
		}		

		/// <summary>
		/// True to skip Engagment Generate and Validation
		/// </summary>
		public static bool GenerateSkipEngagement
		{
			get
			{
				// Read from the registry on each access rather than taken from Read's cache; false
				// when the value is absent.
				m_bGenerateSkipEngagement = RegistryHelper.GetBoolSafely(RegKeys.HKCU_KT, REGVALUE_KT_GENERATE_SKIP_ENGAGEMENT, false);
				return m_bGenerateSkipEngagement;
			}
		}

		/// <summary>
		/// True to skip Standalone Generate and Validation
		/// </summary>
		public static bool GenerateSkipStandalone
		{
			get
			{
				// Same live re-read as the engagement switch, kept separate so standalone and
				// engagement skipping can differ.
				m_bGenerateSkipStandalone = RegistryHelper.GetBoolSafely(RegKeys.HKCU_KT, REGVALUE_KT_GENERATE_SKIP_STANDALONE, false);
				return m_bGenerateSkipStandalone;
			}
		}

		/// <summary>
		/// True to save a copy of generated workpaper XML as a file debugging purpose
		/// </summary>
		public static bool SaveDebugWorkpaperXml
		{
			get
			{
				// Live re-read; this switch is not among the values written to the trace by Read.
				m_bSaveDebugWorkpaperXml = RegistryHelper.GetBoolSafely(RegKeys.HKCU_KT, REGVALUE_KT_SAVE_DEBUG_WORKPAPER_XML, false);
				return m_bSaveDebugWorkpaperXml;
			}
		}

		/// <summary>
		/// Getter for Generate templates path
		/// </summary>
		public static string GenerateTemplatesPath
		{
			get
			{
				// Returns the value loaded by Read or the last value stored through the setter,
				// and empty if neither supplied one.
				return m_strGenerateTemplatesPath;
			}
			set
			{
				// Writes to the KT key and caches whatever SetStringSafely returns rather than the
				// raw input, so the getter reports the helper's result.
				m_strGenerateTemplatesPath = RegistryHelper.SetStringSafely(RegKeys.HKCU_KT, REGVALUE_KT_GENERATE_TEMPLATES_PATH, value);
			}
		}

		/// <summary>
		/// Getter for Generate Title Guid for engagements
		/// </summary>
		public static string GenerateTitleGuidEngagement
		{
			get
			{
				return m_strGenerateTitleGuidEngagement;
			}
			set
			{
				// Same write-through as GenerateTemplatesPath. Read loads this value through
				// GetGuidStringSafely, while the setter uses the plain string helper.
				m_strGenerateTitleGuidEngagement = RegistryHelper.SetStringSafely(RegKeys.HKCU_KT, REGVALUE_KT_GENERATE_TITLE_GUID_ENGAGEMENT, value);
			}
		}

		/// <summary>
		/// Getter for Generate Title
		/// </summary>
		public static string GenerateTitleGuidStandalone
		{
			get
			{
				return m_strGenerateTitleGuidStandalone;
			}
			set
			{
				// Write-through for the standalone title GUID, mirroring the engagement setter
				// above.
				m_strGenerateTitleGuidStandalone = RegistryHelper.SetStringSafely(RegKeys.HKCU_KT, REGVALUE_KT_GENERATE_TITLE_GUID_STANDALONE, value);
			}
		}

		/// <summary>
		/// Getter for Standalone WorkPaper Template Location
		/// </summary>
		public static string WorkPaperTemplateLocationStandAlone
		{
			get
			{
				return m_strWorkPaperTemplateLocationStandAlone;
			}
			set
			{
				// Changes only the cached field; nothing in this class persists it to the
				// registry.
				m_strWorkPaperTemplateLocationStandAlone = value;
			}
		}

		/// <summary>
		/// Getter for Standalone WorkPaper Location
		/// </summary>
		public static string WorkPaperLocationStandAlone
		{
			get
			{
				return m_strWorkPaperLocationStandAlone;
			}
			set
			{
				m_strWorkPaperLocationStandAlone = value;
			}
		}

		/// <summary>
		/// Getter for Standalone Tickmark Location
		/// </summary>
		public static string TickmarkLocationStandAlone
		{
			get
			{
				return m_strTickmarkLocationStandAlone;
			}
			set
			{
				m_strTickmarkLocationStandAlone = value;
			}
		}

        #endregion Properties 

        #region Constructors (1) 

		/// <summary>
		/// Static constructor
		/// </summary>
		static KtRegistryCurrentUser()
		{
			#region Action (2) 

			// Runs once, on first access to any member. If anything here throws, callers see a
			// TypeInitializationException, and the class stays unusable for the rest of that
			// application domain.
			try
			{
				//Read
				REGVALUE_KT_GENERATE_WITHOUT_VALIDATING = "KTGenerateWithoutValidating";
				REGVALUE_KT_BUILD_MODE_FLOATIES_ENABLED = "KTBuildModeFloatiesEnabled";
				REGVALUE_KT_USE_MODE_PROTECTION_DISABLED = "KTUseModeProtectionDisabled";
				REGVALUE_KT_USE_MODE_VERIFY_RELATED_WORKPAPER_REFERENCES = "KTUseModeVerifyRelatedWPRefs";
				REGVALUE_KT_MULTIPLE_WORD_EDITOR_RANGES = "KTMultipleWordEditorRanges";
				REGVALUE_KT_PAUSE_ON_STARTUP = "KTPauseOnStartup";
				REGVALUE_KT_GENERATE_SKIP_ENGAGEMENT = "KTGenerateSkipEngagement";
				REGVALUE_KT_GENERATE_SKIP_STANDALONE = "KTGenerateSkipStandalone";
				REGVALUE_KT_SAVE_DEBUG_WORKPAPER_XML = "KTSaveDebugWorkpaperXml";
				REGVALUE_KT_GENERATE_TEMPLATES_PATH = "KTGenerateTemplatesPath";
				REGVALUE_KT_GENERATE_TITLE_GUID_ENGAGEMENT = "KTGenerateTitleGuidEngagement";
				REGVALUE_KT_GENERATE_TITLE_GUID_STANDALONE = "KTGenerateTitleGuidStandalone";
				REGVALUE_KT_WORKPAPERTEMPLATELOCATION_STANDALONE = "KTStandaloneTemplatesPath";
				REGVALUE_KT_TICKMARKLOCATION_STANDALONE = "KTStandaloneTickmarkPath";

				REGVALUE_KT_WORKPAPER_LOCATION_STANDALONE = "KTStandaloneWPLocation";
				REG_VALUE_KT_SIGNOFFINITIALS_STANDALONE = "KTStandAloneSignOffInitials";
				REG_VALUE_KT_SHOWDATEWITHINITIALS_STANDALONE = "KTStandAloneShowDateWithInitials";
				REG_VALUE_KT_SHOWDATEWITHNA_STANDALONE = "KTStandAloneShowDateWithNA";
				REG_VALUE_KT_SHOWINITIALSWITHNA_STANDALONE = "KTStandAloneShowInitialsWithNA";
				REG_VALUE_KT_WORDTICKMARKTOOLBARSTATE_STANDALONE = "KTStandAloneWordTickmarkToolbarState";
				REG_VALUE_KT_EXCELTICKMARKTOOLBARSTATE_STANDALONE = "KTStandAloneExcelTickmarkToolbarState";

				// Strings start empty so getters return empty instead of null when the KT key or a
				// value is missing.
				m_strGenerateTemplatesPath = string.Empty;
				m_strGenerateTitleGuidEngagement = string.Empty;
				m_strGenerateTitleGuidStandalone = string.Empty;

				m_strWorkPaperTemplateLocationStandAlone = String.Empty;
				m_strTickmarkLocationStandAlone = String.Empty;
				m_strWorkPaperLocationStandAlone = String.Empty;
				m_strSASignOffInitials = String.Empty;
				// The bools are already false by default; these lines only make the starting
				// standalone sign-off state explicit.
				m_bShowInitialsOnStandaloneSignOffsNA = false;
				m_bShowDateOnStandaloneSignOffsNA = false;
				m_bShowDateOnStandaloneSignOffs = false;

				// Called last because Read needs every value name above to be assigned. It
				// overwrites the defaults only for values it actually finds.
				Read();
			}
			catch (Exception e)
			{
				// A bare throw rethrows the same exception with its stack trace intact.
				throw;
			}

			#endregion Action 
		}

		#endregion Constructors 

        #region Methods (1) 

		// Private Methods (1) 

		/// <summary>
		/// Read the KT settings from the registry
		/// </summary>
		static private void Read()
		{
			try
			{
				RegistryKey objKtKey;
				try
				{

					// OpenSubKey with only a name opens the key read-only and returns null instead
					// of throwing when the key does not exist.
					objKtKey = Registry.CurrentUser.OpenSubKey(RegKeys.KT);

					// Without a KT key every cache keeps its constructor default, and only the
					// trace in the finally block runs.
					if (objKtKey != null)
					{
						//Read/Cache in reg values
						m_bGenerateWithoutValidating = RegistryHelper.GetBoolSafely(objKtKey, REGVALUE_KT_GENERATE_WITHOUT_VALIDATING, false);
						// Each GetBoolSafely call passes false as the fallback used when the value
						// is missing.
						m_bBuildModeFloatiesEnabled = RegistryHelper.GetBoolSafely(objKtKey, REGVALUE_KT_BUILD_MODE_FLOATIES_ENABLED, false);
						m_bUseModeProtectionDisabled = RegistryHelper.GetBoolSafely(objKtKey, REGVALUE_KT_USE_MODE_PROTECTION_DISABLED, false);
						m_bUseModeVerifyRelatedWorkpaperReferences = RegistryHelper.GetBoolSafely(objKtKey, REGVALUE_KT_USE_MODE_VERIFY_RELATED_WORKPAPER_REFERENCES, false);
						m_bMultipleWordEditorRanges = RegistryHelper.GetBoolSafely(objKtKey, REGVALUE_KT_MULTIPLE_WORD_EDITOR_RANGES, false);
						m_bGenerateSkipEngagement = RegistryHelper.GetBoolSafely(objKtKey, REGVALUE_KT_GENERATE_SKIP_ENGAGEMENT, false);
						m_bGenerateSkipStandalone = RegistryHelper.GetBoolSafely(objKtKey, REGVALUE_KT_GENERATE_SKIP_STANDALONE, false);
						m_bPauseOnStartup = RegistryHelper.GetBoolSafely(objKtKey, REGVALUE_KT_PAUSE_ON_STARTUP, false);
						m_bSaveDebugWorkpaperXml = RegistryHelper.GetBoolSafely(objKtKey, REGVALUE_KT_SAVE_DEBUG_WORKPAPER_XML, false);
						// String values fall back to empty when absent, matching what the
						// constructor already set.
						m_strGenerateTemplatesPath = RegistryHelper.GetStringSafely(objKtKey, REGVALUE_KT_GENERATE_TEMPLATES_PATH, String.Empty);
						// Title GUIDs use a separate helper from the plain strings, with empty as
						// the fallback.
						m_strGenerateTitleGuidEngagement = RegistryHelper.GetGuidStringSafely(objKtKey, REGVALUE_KT_GENERATE_TITLE_GUID_ENGAGEMENT, String.Empty);
						m_strGenerateTitleGuidStandalone = RegistryHelper.GetGuidStringSafely(objKtKey, REGVALUE_KT_GENERATE_TITLE_GUID_STANDALONE, String.Empty);
						m_strTickmarkLocationStandAlone = RegistryHelper.GetStringSafely(objKtKey, REGVALUE_KT_TICKMARKLOCATION_STANDALONE, String.Empty);
						m_strWorkPaperTemplateLocationStandAlone = RegistryHelper.GetStringSafely(objKtKey, REGVALUE_KT_WORKPAPERTEMPLATELOCATION_STANDALONE, String.Empty);
						m_strWorkPaperLocationStandAlone = RegistryHelper.GetStringSafely(objKtKey, REGVALUE_KT_WORKPAPER_LOCATION_STANDALONE, String.Empty);
						// Unlike the other switches, these two are stored as text and parsed with
						// Boolean.TryParse, so only "true" or "false" (any case, surrounding spaces
						// allowed) are recognised. Any other stored text is read as false.
						Boolean.TryParse(RegistryHelper.GetStringSafely(objKtKey, REG_VALUE_KT_WORDTICKMARKTOOLBARSTATE_STANDALONE, "false"), out m_bWordTickmarkToolbarState);
						Boolean.TryParse(RegistryHelper.GetStringSafely(objKtKey, REG_VALUE_KT_EXCELTICKMARKTOOLBARSTATE_STANDALONE, "false"), out m_bExcelTickmarkToolbarState);						

						// Releases the key handle once all values are copied; the cached fields
						// need no open key afterwards.
						objKtKey.Close();
					}
				}
				finally
				{
					// Because this sits in a finally block, the values are traced even when
					// opening or reading the key throws. The trace shows whatever was in place at
					// that moment, for example all defaults if OpenSubKey failed.
					GaldalinTrace.WriteLine(REGVALUE_KT_GENERATE_WITHOUT_VALIDATING + ": " + m_bGenerateWithoutValidating);
					GaldalinTrace.WriteLine(REGVALUE_KT_BUILD_MODE_FLOATIES_ENABLED + ": " + m_bBuildModeFloatiesEnabled);
					GaldalinTrace.WriteLine(REGVALUE_KT_USE_MODE_PROTECTION_DISABLED + ": " + m_bUseModeProtectionDisabled);
					GaldalinTrace.WriteLine(REGVALUE_KT_USE_MODE_VERIFY_RELATED_WORKPAPER_REFERENCES + ": " + m_bUseModeVerifyRelatedWorkpaperReferences);
					GaldalinTrace.WriteLine(REGVALUE_KT_MULTIPLE_WORD_EDITOR_RANGES + ": " + m_bMultipleWordEditorRanges);
					GaldalinTrace.WriteLine(REGVALUE_KT_PAUSE_ON_STARTUP + ": " + m_bPauseOnStartup);
					GaldalinTrace.WriteLine(REGVALUE_KT_GENERATE_SKIP_ENGAGEMENT + ": " + m_bGenerateSkipEngagement);
					GaldalinTrace.WriteLine(REGVALUE_KT_GENERATE_SKIP_STANDALONE + ": " + m_bGenerateSkipStandalone);
					GaldalinTrace.WriteLine(REGVALUE_KT_GENERATE_TEMPLATES_PATH + ": " + m_strGenerateTemplatesPath);
					GaldalinTrace.WriteLine(REGVALUE_KT_GENERATE_TITLE_GUID_ENGAGEMENT + ": " + m_strGenerateTitleGuidEngagement);
					GaldalinTrace.WriteLine(REGVALUE_KT_GENERATE_TITLE_GUID_STANDALONE + ": " + m_strGenerateTitleGuidStandalone);
					GaldalinTrace.WriteLine(REGVALUE_KT_WORKPAPERTEMPLATELOCATION_STANDALONE + ":" + m_strWorkPaperTemplateLocationStandAlone);
					GaldalinTrace.WriteLine(REGVALUE_KT_WORKPAPER_LOCATION_STANDALONE + ":" + m_strWorkPaperLocationStandAlone);
					GaldalinTrace.WriteLine(REGVALUE_KT_TICKMARKLOCATION_STANDALONE + ":" + m_strTickmarkLocationStandAlone);
					GaldalinTrace.WriteLine(REG_VALUE_KT_WORDTICKMARKTOOLBARSTATE_STANDALONE + ":" + m_bWordTickmarkToolbarState);
					GaldalinTrace.WriteLine(REG_VALUE_KT_EXCELTICKMARKTOOLBARSTATE_STANDALONE + ":" + m_bExcelTickmarkToolbarState);
				}
			}
			catch (Exception e)
			{
				// Rethrows unchanged; raised during the static constructor, it becomes the type
				// initialization failure that callers see.
				throw;
			}
		}

        #endregion Methods 
	}
}
