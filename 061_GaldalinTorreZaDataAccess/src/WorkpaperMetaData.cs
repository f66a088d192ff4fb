/*
 * Mirrors a fixed set of custom document properties of a workpaper file into typed fields and
 * writes them back. InitializeMetaDataArray builds an array of 44 slots, each holding a property
 * name and type. ReadMetaData has DsoFileWrapper fill that array from a file, then
 * PopulateMetaData copies each slot that has a value into the field whose property name matches.
 * The public properties read and write only the fields, so SaveMetaData first runs PrepareToSave
 * to copy the fields back into the slots and then has the wrapper write the slots. Any property
 * the read leaves null keeps its field's current value, and failures are traced and rethrown.
 */
using System;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;


namespace Galdalin.TorreZa.DataAccess
{
    /// <summary>
    /// Each instance owns its own slot array, because the array is created by a field initializer,
    /// so two instances never share slots unless a caller passes around the reference from
    /// GetMetaDataArray.
    /// </summary>
    public class WorkpaperMetaData
    {
        /// <summary>
        /// Must equal the number of assignments in InitializeMetaDataArray, which is 44 (groups of
        /// 12, 7, 8, 8, 5, 2 and 2). Adding a slot there without raising this value overflows the
        /// array, and construction then fails.
        /// </summary>
        private const int m_nNumberOfCustomDocValues = 44;

        /// <summary>
        /// Length of the workpaper GUID ("{...}" form) at the start of an engagement workpaper's file name, which the
        /// TorreZa workbooks read back (011 reads Name.Substring(0, 38)).
        /// </summary>
        public const int SIZE_OF_GUID_IN_FILENAME = 38;
        /// <summary>
        /// Bridge between the typed fields and DsoFileWrapper. Names and types are set once at
        /// construction, values arrive from the file on read, and PrepareToSave writes the field
        /// values into it before a save. It is passed by ref to the wrapper, so the reference
        /// itself can change.
        /// </summary>
        private CustomPropertyValue[] m_arrCustomPropValues = new CustomPropertyValue[WorkpaperMetaData.m_nNumberOfCustomDocValues];

        // ST = Specific Template properties
        public static readonly string CDP_ST_TAG_VALIDATION_DATE = "KTTagValidationDate";
        public static readonly string CDP_ST_UNDEFINED_TAGS = "KTUndefinedTags";
        public static readonly string CDP_ST_INVALID_TIP_ASSOC = "KTInvalidTipAssoc";
        public static readonly string CDP_ST_INVALID_LIST_ASSOC = "KTInvalidListAssoc";
        public static readonly string CDP_ST_TAG_VALIDATION_OTHER_ERRORS = "KTTagValidationOtherErrors";
        public static readonly string CDP_ST_UNTAGGED_TABLES = "KTUntaggedTables";
        public static readonly string CDP_ST_VALID_TIP_ASSOC = "KTValidTipAssoc";
        public static readonly string CDP_WP_TEMPLATE_PATH_RECENT = "WPTemplatePathRecent";
        public static readonly string CDP_WP_TEMPLATE_PATH_ORIGIN = "WPTemplatePathOrigin";
        public static readonly string CDP_ST_TITLE_LICENSE_GUID = "_KTTitleLicenseGUID";
        public static readonly string CDP_ST_WP_TEMPLATE_GUID = "_KTWPTemplateGUID";
        public static readonly string CDP_ST_PARENT_TITLE_LICENSE_GUID = "_KTParentTitleLicenseGUID";
        public static readonly string CDP_ST_PARENT_WP_TEMPLATE_GUID = "_KTParentWPTemplateGUID";
        public static readonly string CDP_WP_COPYRIGHT = "WorkpaperCopyright";
        public static readonly string CDP_ST_TITLE_NAME = "KTTitleName";
        public static readonly string CDP_ST_TITLE_NAME_EX = "KTTitleNameEx";
        public static readonly string CDP_ST_TITLE_RELEASE_DATE = "KTTitleReleaseDate";
        public static readonly string CDP_ST_TITLE_VERSION = "_KTTitleVersion";
        public static readonly string CDP_ST_TITLE_HELP_CHM_FILE = "KTTitleHelpCHMFile";

        /// <summary>
        /// The names here, including the underscore-prefixed ones, are used exactly as written when
        /// slots are built, so the leading underscore is part of the stored property name.
        /// </summary>
        public static readonly string CDP_GENERATE_TEMPLATE_DATE_RECENT = "GenerateTemplateDateRecent";
        public static readonly string CDP_KT_NOT_MODIFIED_SINCE_LAST_VALIDATION = "_KTNotModifiedSinceLastValidation";
        public static readonly string CDP_ST_IS_FIRST_OPENED = "_KTIsFirstOpened";
        public static readonly string CDP_ST_MODE = "KTMode";
        public static readonly string CDP_ST_BUILD_MODE_VERSION = "_KTBuildModeVersion";
        public static readonly string CDP_ST_TAXONOMY_VERSION = "_KTTaxonomyVersion";
        public static readonly string CDP_ST_TAXONOMY_XML_SCHEMA_VERSION = "_KTTaxonomyXMLSchemaVersion";
        public static readonly string CDP_ST_WP_XML_SCHEMA_VERSION = "_KTWorkpaperXMLSchemaVersion";
        public static readonly string CDP_ST_REFRESH_CONTENT = "_KTRefreshContent";
        public static readonly string CDP_ST_STYLE_VERSION = "KTStyleVersion";
        public static readonly string CDP_ST_PROGSTEP_SIGNOFF_OPTIONS = "_KTProgStepSignOffOptions";
        public static readonly string CDP_ST_TRACKCHANGES_ON = "_KTTrackChangesOn";
        public static readonly string CDP_ST_ALLREVIEWERS_ON = "_KTAllReviewersOn";
        public static readonly string CDP_KT_STANDALONE_DOCUMENT = "KTStandAloneDocument";
        public static readonly string CDP_KT_RX101 = "_KTRX101";
        public static readonly string CDP_KT_RX102 = "_KTRX102";
        public static readonly string CDP_KT_RX103 = "_KTRX103";
        public static readonly string CDP_KT_RX104 = "_KTRX104";

        /// <summary>
        /// Several fields for this group start with non-empty text defaults. Those defaults survive
        /// whenever a read leaves the matching slot null, so a file without these properties still
        /// reports the built-in values.
        /// </summary>
        public static readonly string CDP_ST_WP_TYPE = "KTWorkpaperType";
        public static readonly string CDP_WP_DESCRIPTION = "WorkpaperDescription";
        public static readonly string CDP_ST_INDUSTRY = "KTIndustry";
        public static readonly string CDP_ST_ENGAGEMENT_TYPE = "KTEngagementType";
        public static readonly string CDP_ST_WP_SOURCE = "KTWorkpaperSource";
        public static readonly string CDP_ST_TITLE_HELP_HTML_PAGE = "KTTitleHelpHTMLPage";
        public static readonly string CDP_WP_HASTEMPLATEEMBEDDED = "KTHasTemplateEmbedded";
        public static readonly string CDP_WP_HASDELTA = "KTHasDelta";

        // TagValidationDate
        private string m_strSTTagValidationDT;
        /// <summary>
        /// Kept as text because its slot is typed String. The getter parses with DateTime.TryParse
        /// under the current culture and returns DateTime.MinValue when the text is null, empty or
        /// not a date, so a workpaper never validated reads as MinValue rather than throwing.
        /// </summary>
        public DateTime STTagValidationDate
        {
            get
            {
                DateTime dtMinDate;
                if (DateTime.TryParse(m_strSTTagValidationDT, out dtMinDate) == false)
                {
                    dtMinDate = DateTime.MinValue;
                }

                return dtMinDate;
            }
            set
            {
                // The "s" format writes the sortable yyyy-MM-ddTHH:mm:ss pattern with no offset,
                // which TryParse reads back. Fractional seconds and the DateTime Kind are lost on
                // the round trip, so a value set and read back can differ by less than a second.
                m_strSTTagValidationDT = value.ToString("s");
            }
        }

        // UndefinedTags
        private int m_nSTUndefinedTags;
        /// <summary>
        /// Mirrors a Number-typed slot. Like the other int counters below, it starts at 0 and stays
        /// 0 when the file supplies no value. No range check is done, so negative values pass
        /// through both ways.
        /// </summary>
        public int STUndefinedTags
        {
            get
            {
                return m_nSTUndefinedTags;
            }
            set
            {
                m_nSTUndefinedTags = value;
            }
        }

        // InvalidTipAssoc
        private int m_nSTInvalidTipAssoc;
        /// <summary>
        /// Same plain int mirror as STUndefinedTags, populated by the int overload of
        /// PopulateIfNameMatches and saved by the int overload of SaveIfNameMatches.
        /// </summary>
        public int STInvalidTipAssoc
        {
            get
            {
                return m_nSTInvalidTipAssoc;
            }
            set
            {
                m_nSTInvalidTipAssoc = value;
            }
        }

        // InvalidListAssoc
        private int m_nSTInvalidListAssoc;
        public int STInvalidListAssoc
        {
            get
            {
                return m_nSTInvalidListAssoc;
            }
            set
            {
                m_nSTInvalidListAssoc = value;
            }
        }

        // TagValidationOtherErrors
        private int m_nSTTagValidationOtherErrors;
        public int STTagValidationOtherErrors
        {
            get
            {
                return m_nSTTagValidationOtherErrors;
            }
            set
            {
                m_nSTTagValidationOtherErrors = value;
            }
        }

        // UntaggedTables
        private int m_nSTUntaggedTables;
        public int STUntaggedTables
        {
            get
            {
                return m_nSTUntaggedTables;
            }
            set
            {
                m_nSTUntaggedTables = value;
            }
        }

        // ValidTipAssoc
        private int m_nSTValidTipAssoc;
        public int STValidTipAssoc
        {
            get
            {
                return m_nSTValidTipAssoc;
            }
            set
            {
                m_nSTValidTipAssoc = value;
            }
        }

        // WPTemplatePathRecent
        private string m_strWPTemplatePathRecent = String.Empty;
        /// <summary>
        /// Path strings start as String.Empty rather than null, so callers can use them without a
        /// null check when the file lacks them. They are saved with String.Empty as the extra
        /// SaveIfNameMatches argument.
        /// </summary>
        public string WPTemplatePathRecent
        {
            get
            {
                return m_strWPTemplatePathRecent;
            }
            set
            {
                m_strWPTemplatePathRecent = value;
            }
        }

        // WPTemplatePathOrigin
        private string m_strWPTemplatePathOrigin = String.Empty;
        public string WPTemplatePathOrigin
        {
            get
            {
                return m_strWPTemplatePathOrigin;
            }
            set
            {
                m_strWPTemplatePathOrigin = value;
            }
        }

        // TitleLicenseGUID
        private Guid m_guidSTTitleLicense = Guid.Empty;
        /// <summary>
        /// Held as a Guid although its slot is typed String. The ref Guid overload of
        /// PopulateIfNameMatches and the Guid overload of SaveIfNameMatches carry it between the
        /// two forms, and Guid.Empty is the value when the file has none.
        /// </summary>
        public Guid STTitleLicenseGUID
        {
            get
            {
                return m_guidSTTitleLicense;
            }
            set
            {
                m_guidSTTitleLicense = value;
            }
        }

        // ParentTitleLicenceGUID
        private string m_sSTParentTitleLicence = string.Empty;
        /// <summary>
        /// Unlike STTitleLicenseGUID, the parent licence GUID is kept as raw text. No parsing
        /// happens, so malformed text passes through unchanged, and an absent value reads as an
        /// empty string rather than Guid.Empty.
        /// </summary>
        public string STParentTitleLicenceGUID
        {
            get
            {
                return m_sSTParentTitleLicence;
            }
            set
            {
                m_sSTParentTitleLicence = value;
            }
        }

        // WPTemplateGUID
        private Guid m_guidSTWPTemplate = Guid.Empty;
        /// <summary>
        /// Guid mirror of the template GUID slot, handled the same way as STTitleLicenseGUID and
        /// Guid.Empty until a read supplies a value.
        /// </summary>
        public Guid STWPTemplateGUID
        {
            get
            {
                return m_guidSTWPTemplate;
            }
            set
            {
                m_guidSTWPTemplate = value;
            }
        }

        // ParentWPTemplateGUID
        private string m_sSTParentWPTemplate = String.Empty;
        /// <summary>
        /// Raw-text parent template GUID, handled like STParentTitleLicenceGUID. It defaults to
        /// String.Empty and is saved with String.Empty as the extra argument.
        /// </summary>
        public string STParentWPTemplateGUID
        {
            get
            {
                return m_sSTParentWPTemplate;
            }
            set
            {
                m_sSTParentWPTemplate = value;
            }
        }

        // WPCopyright
        private string m_strWPCopyright = String.Empty;
        public string WPCopyright
        {
            get
            {
                return m_strWPCopyright;
            }
            set
            {
                m_strWPCopyright= value;
            }
        }

        // TitleName
        private string m_strSTTitleName = String.Empty;
        public string STTitleName
        {
            get
            {
                return m_strSTTitleName;
            }
            set
            {
                m_strSTTitleName = value;
            }
        }

        // TitleReleaseDate
        private string m_strSTTitleReleaseDT;
        /// <summary>
        /// Release date stays free text with no parsing, unlike STTagValidationDate. Its field has
        /// no initializer, so it is null until a read supplies a value, and it is saved with null
        /// as the extra argument.
        /// </summary>
        public string STTitleReleaseDate
        {
            get
            {
                return m_strSTTitleReleaseDT;
            }
            set
            {
                m_strSTTitleReleaseDT = value;
            }
        }

        // TitleNameEx
        private string m_strSTTitleNameEx = String.Empty;
        public string STTitleNameEx
        {
            get
            {
                return m_strSTTitleNameEx;
            }
            set
            {
                m_strSTTitleNameEx = value;
            }
        }

        // TitleVersion
        private int m_nSTTitleVersion;
        /// <summary>
        /// Int mirror of a Number-typed slot. It is 0 when the file has no title version.
        /// </summary>
        public int STTitleVersion
        {
            get
            {
                return m_nSTTitleVersion;
            }
            set
            {
                m_nSTTitleVersion = value;
            }
        }

        // TitleHelpCHMFile
        private string m_strSTTitleHelpCHMFile = String.Empty;
        public string STTitleHelpCHMFile
        {
            get
            {
                return m_strSTTitleHelpCHMFile;
            }
            set
            {
                m_strSTTitleHelpCHMFile = value;
            }
        }

        // GenerateTemplateDateRecent
        private string m_strGenerateTemplateRecentDT;
        /// <summary>
        /// Unparsed date text, null until a read supplies it. Like the other date strings, it is
        /// saved with null as the extra SaveIfNameMatches argument.
        /// </summary>
        public string GenerateTemplateRecentDate
        {
            get
            {
                return m_strGenerateTemplateRecentDT;
            }
            set
            {
                m_strGenerateTemplateRecentDT = value;
            }
        }

        // KTIsFirstOpened
        private bool m_bSTFirstOpened;
        /// <summary>
        /// Mirrors a Bool-typed slot and is false unless the file stores true.
        /// </summary>
        public bool STIsFirstOpened
        {
            get
            {
                return m_bSTFirstOpened;
            }
            set
            {
                m_bSTFirstOpened = value;
            }
        }

        // Mode
        private string m_strSTMode = WorkpaperMode.Use.ToString();
        /// <summary>
        /// Defaults to the member name of WorkpaperMode.Use, since enum ToString yields the member
        /// name, so a file without a mode reads as that mode. The setter accepts any string and
        /// does not check it against the enum.
        /// </summary>
        public string STMode
        {
            get
            {
                return m_strSTMode;
            }
            set
            {
                m_strSTMode = value;
            }
        }

        // BuildModeVersion
        private string m_strSTBuildModeVersion = "0.0.0.0";
        public string STBuildModeVersion
        {
            get
            {
                return m_strSTBuildModeVersion;
            }
            set
            {
                m_strSTBuildModeVersion = value;
            }
        }

        // TaxonomyVersion
        private string m_strSTTaxonomyVersion = "0.0.0.0";
        public string STTaxonomyVersion
        {
            get
            {
                return m_strSTTaxonomyVersion;
            }
            set
            {
                m_strSTTaxonomyVersion = value;
            }
        }

        // TaxonomyXMLSchemaVersion
        private string m_strSTTaxonomyXMLSchemaVersion = "0.0.0.0";
        public string STTaxonomyXMLSchemaVersion
        {
            get
            {
                return m_strSTTaxonomyXMLSchemaVersion;
            }
            set
            {
                m_strSTTaxonomyXMLSchemaVersion = value;
            }
        }

        // WorkpaperXMLSchemaVersion
        private string m_strSTWPXMLSchemaVersion = "0.0.0.0";
        public string STWPXMLSchemaVersion
        {
            get
            {
                return m_strSTWPXMLSchemaVersion;
            }
            set
            {
                m_strSTWPXMLSchemaVersion = value;
            }
        }

        // RefreshContent
        private int m_nSTRefreshContent;
        /// <summary>
        /// Int mirror of a Number-typed slot, 0 by default.
        /// </summary>
        public int STRefreshContent
        {
            get
            {
                return m_nSTRefreshContent;
            }
            set
            {
                m_nSTRefreshContent = value;
            }
        }

        // StyleVersion
        private int m_nSTStyleVersion;
        public int STStyleVersion
        {
            get
            {
                return m_nSTStyleVersion;
            }
            set
            {
                m_nSTStyleVersion = value;
            }
        }

        // KTProgStepSignOffOptions
        private int m_nSTProgStepSignOffOptions = 1;
        /// <summary>
        /// Defaults to 1, not 0, so a file with no value for this property reports 1.
        /// </summary>
        public int STProgStepSignOffOptions
        {
            get
            {
                return m_nSTProgStepSignOffOptions;
            }
            set
            {
                m_nSTProgStepSignOffOptions = value;
            }
        }

        // TrackChangesOn
        private bool m_bSTTrackChangesOn = true;
        /// <summary>
        /// Defaults to true, so a file must store false explicitly to turn it off.
        /// </summary>
        public bool STTrackChangesOn
        {
            get
            {
                return m_bSTTrackChangesOn;
            }
            set
            {
                m_bSTTrackChangesOn = value;
            }
        }

         // AllReviewersOn
        private bool m_bSTAllReviewersOn;
        /// <summary>
        /// Bool mirror that defaults to false, unlike STTrackChangesOn.
        /// </summary>
        public bool STAllReviewersOn
        {
            get
            {
                return m_bSTAllReviewersOn;
            }
            set
            {
                m_bSTAllReviewersOn = value;
            }
        }

        // StandAloneDocument
        private bool m_bStandAloneDocument;
        /// <summary>
        /// Exposed under the KT-prefixed name while the field uses StandAloneDocument. Both map to
        /// the slot named by CDP_KT_STANDALONE_DOCUMENT.
        /// </summary>
        public bool KTStandAloneDocument
        {
            get
            {
                return m_bStandAloneDocument;
            }
            set
            {
                m_bStandAloneDocument = value;
            }
        }

        // RX101
        private bool m_bKTRX101;
        /// <summary>
        /// Bool mirror of the _KTRX101 slot, false by default. The four RX flags differ only in
        /// their slot names and in the default of KTRX104.
        /// </summary>
        public bool KTRX101
        {
            get
            {
                return m_bKTRX101;
            }
            set
            {
                m_bKTRX101 = value;
            }
        }

        // RX102
        private bool m_bKTRX102;
        public bool KTRX102
        {
            get
            {
                return m_bKTRX102;
            }
            set
            {
                m_bKTRX102 = value;
            }
        }

        // RX103
        private bool m_bKTRX103;
        public bool KTRX103
        {
            get
            {
                return m_bKTRX103;
            }
            set
            {
                m_bKTRX103 = value;
            }
        }

        // RX104
        private bool m_bKTRX104 = true;
        /// <summary>
        /// The only RX flag whose field starts as true, so an absent property yields true here and
        /// false for the other three.
        /// </summary>
        public bool KTRX104
        {
            get
            {
                return m_bKTRX104;
            }
            set
            {
                m_bKTRX104 = value;
            }
        }

        // WorkpaperType
        private string m_strSTWPType = "Example Report";
        /// <summary>
        /// Defaults to the text in its field initializer. The same default-survives-null rule
        /// applies to industry, engagement type and source below.
        /// </summary>
        public string STWPType
        {
            get
            {
                return m_strSTWPType;
            }
            set
            {
                m_strSTWPType = value;
            }
        }

        // WorkpaperDescription
        private string m_strWPDescription = string.Empty;
        public string WPDescription
        {
            get
            {
                return m_strWPDescription;
            }
            set
            {
                m_strWPDescription = value;
            }
        }

        // Industry
        private string m_strSTIndustry = "Commercial";
        public string STIndustry
        {
            get
            {
                return m_strSTIndustry;
            }
            set
            {
                m_strSTIndustry = value;
            }
        }

        // EngagementType
        private string m_strSTEngagementType = "Audit";
        public string STEngagementType
        {
            get
            {
                return m_strSTEngagementType;
            }
            set
            {
                m_strSTEngagementType = value;
            }
        }

        // WorkpaperSource
        private string m_strSTWPSource = "Audit Watch";
        public string STWPSource
        {
            get
            {
                return m_strSTWPSource;
            }
            set
            {
                m_strSTWPSource = value;
            }
        }

        // TitleHelpHTMLPage
        private string m_strSTTitleHelpHTMLPage = String.Empty;
        public string STTitleHelpHTMLPage
        {
            get
            {
                return m_strSTTitleHelpHTMLPage;
            }
            set
            {
                m_strSTTitleHelpHTMLPage = value;
            }
        }

        /// <summary>
        /// Bool mirror of the KTHasTemplateEmbedded slot. It is false until a read supplies a
        /// value.
        /// </summary>
        public bool HasTemplateEmbedded
        {
            get
            {
                return m_bHasTemplateEmbedded;
            }
            set
            {
                m_bHasTemplateEmbedded = value;
            }
        }
        private bool m_bHasTemplateEmbedded = false;

        /// <summary>
        /// Bool mirror of the KTHasDelta slot. It is false until a read supplies a value, and it is
        /// declared with its backing field after it, like HasTemplateEmbedded.
        /// </summary>
        public bool HasDelta
        {
            get
            {
                return m_bHasDelta;
            }
            set
            {
                m_bHasDelta = value;
            }
        }
        private bool m_bHasDelta = false;

        /// <summary>
        /// Builds the named slots but reads nothing, so every field keeps its initializer default
        /// until ReadMetaData or a property setter changes it.
        /// </summary>
        public WorkpaperMetaData()
        {
            InitializeMetaDataArray();
        }

        /// <summary>
        /// Builds the slots before reading because ReadMetaData hands the array to DsoFileWrapper
        /// to fill. A failed read is traced and rethrown, so the constructor throws and no instance
        /// is returned.
        /// </summary>
        public WorkpaperMetaData(string strFilePath)
        {
            InitializeMetaDataArray();
            ReadMetaData(strFilePath);
        }

        /// <summary>
        /// Fills the slots in a fixed order. The index i is post-incremented, so each assignment
        /// takes the next slot starting at 0. The order only has to be stable; matching elsewhere
        /// is by name, not by position.
        /// </summary>
        private void InitializeMetaDataArray()
        {
            using (FunctionTimer t = new FunctionTimer())
            {

                int i = 0;

                try
                {
                    // Each type must suit its field kind: Number for int fields, Bool for bool
                    // fields, and String for text, dates, version strings and both Guid-backed
                    // names.
                    m_arrCustomPropValues[i++] = new CustomPropertyValue(CDP_ST_TAG_VALIDATION_DATE, CustomDocPropertyType.misoDocPropTypeString);
                    m_arrCustomPropValues[i++] = new CustomPropertyValue(CDP_ST_UNDEFINED_TAGS, CustomDocPropertyType.misoDocPropTypeNumber);
                    m_arrCustomPropValues[i++] = new CustomPropertyValue(CDP_ST_INVALID_TIP_ASSOC, CustomDocPropertyType.misoDocPropTypeNumber);
                    m_arrCustomPropValues[i++] = new CustomPropertyValue(CDP_ST_INVALID_LIST_ASSOC, CustomDocPropertyType.misoDocPropTypeNumber);
                    m_arrCustomPropValues[i++] = new CustomPropertyValue(CDP_ST_TAG_VALIDATION_OTHER_ERRORS, CustomDocPropertyType.misoDocPropTypeNumber);
                    m_arrCustomPropValues[i++] = new CustomPropertyValue(CDP_ST_UNTAGGED_TABLES, CustomDocPropertyType.misoDocPropTypeNumber);
                    m_arrCustomPropValues[i++] = new CustomPropertyValue(CDP_ST_VALID_TIP_ASSOC, CustomDocPropertyType.misoDocPropTypeNumber);
                    m_arrCustomPropValues[i++] = new CustomPropertyValue(CDP_WP_TEMPLATE_PATH_RECENT, CustomDocPropertyType.misoDocPropTypeString);
                    m_arrCustomPropValues[i++] = new CustomPropertyValue(CDP_WP_TEMPLATE_PATH_ORIGIN, CustomDocPropertyType.misoDocPropTypeString);
                    m_arrCustomPropValues[i++] = new CustomPropertyValue(CDP_ST_TITLE_LICENSE_GUID, CustomDocPropertyType.misoDocPropTypeString);
                    m_arrCustomPropValues[i++] = new CustomPropertyValue(CDP_ST_WP_TEMPLATE_GUID, CustomDocPropertyType.misoDocPropTypeString);
                    m_arrCustomPropValues[i++] = new CustomPropertyValue(CDP_WP_COPYRIGHT, CustomDocPropertyType.misoDocPropTypeString);

                    m_arrCustomPropValues[i++] = new CustomPropertyValue(CDP_ST_TITLE_NAME, CustomDocPropertyType.misoDocPropTypeString);
                    m_arrCustomPropValues[i++] = new CustomPropertyValue(CDP_ST_TITLE_NAME_EX, CustomDocPropertyType.misoDocPropTypeString);
                    m_arrCustomPropValues[i++] = new CustomPropertyValue(CDP_ST_TITLE_RELEASE_DATE, CustomDocPropertyType.misoDocPropTypeString);
                    m_arrCustomPropValues[i++] = new CustomPropertyValue(CDP_ST_TITLE_VERSION, CustomDocPropertyType.misoDocPropTypeNumber);
                    m_arrCustomPropValues[i++] = new CustomPropertyValue(CDP_ST_TITLE_HELP_CHM_FILE, CustomDocPropertyType.misoDocPropTypeString);
                    m_arrCustomPropValues[i++] = new CustomPropertyValue(CDP_GENERATE_TEMPLATE_DATE_RECENT, CustomDocPropertyType.misoDocPropTypeString);
                    m_arrCustomPropValues[i++] = new CustomPropertyValue(CDP_ST_IS_FIRST_OPENED, CustomDocPropertyType.misoDocPropTypeBool);

                    m_arrCustomPropValues[i++] = new CustomPropertyValue(CDP_ST_MODE, CustomDocPropertyType.misoDocPropTypeString);
                    m_arrCustomPropValues[i++] = new CustomPropertyValue(CDP_ST_BUILD_MODE_VERSION, CustomDocPropertyType.misoDocPropTypeString);
                    m_arrCustomPropValues[i++] = new CustomPropertyValue(CDP_ST_TAXONOMY_VERSION, CustomDocPropertyType.misoDocPropTypeString);
                    m_arrCustomPropValues[i++] = new CustomPropertyValue(CDP_ST_TAXONOMY_XML_SCHEMA_VERSION, CustomDocPropertyType.misoDocPropTypeString);
                    m_arrCustomPropValues[i++] = new CustomPropertyValue(CDP_ST_WP_XML_SCHEMA_VERSION, CustomDocPropertyType.misoDocPropTypeString);
                    m_arrCustomPropValues[i++] = new CustomPropertyValue(CDP_ST_REFRESH_CONTENT, CustomDocPropertyType.misoDocPropTypeNumber);
                    m_arrCustomPropValues[i++] = new CustomPropertyValue(CDP_ST_STYLE_VERSION, CustomDocPropertyType.misoDocPropTypeNumber);
                    m_arrCustomPropValues[i++] = new CustomPropertyValue(CDP_ST_PROGSTEP_SIGNOFF_OPTIONS, CustomDocPropertyType.misoDocPropTypeNumber);

                    m_arrCustomPropValues[i++] = new CustomPropertyValue(CDP_ST_WP_TYPE, CustomDocPropertyType.misoDocPropTypeString);
                    m_arrCustomPropValues[i++] = new CustomPropertyValue(CDP_WP_DESCRIPTION, CustomDocPropertyType.misoDocPropTypeString);
                    m_arrCustomPropValues[i++] = new CustomPropertyValue(CDP_ST_INDUSTRY, CustomDocPropertyType.misoDocPropTypeString);
                    m_arrCustomPropValues[i++] = new CustomPropertyValue(CDP_ST_ENGAGEMENT_TYPE, CustomDocPropertyType.misoDocPropTypeString);
                    m_arrCustomPropValues[i++] = new CustomPropertyValue(CDP_ST_WP_SOURCE, CustomDocPropertyType.misoDocPropTypeString);
                    m_arrCustomPropValues[i++] = new CustomPropertyValue(CDP_ST_TITLE_HELP_HTML_PAGE, CustomDocPropertyType.misoDocPropTypeString);
                    m_arrCustomPropValues[i++] = new CustomPropertyValue(CDP_ST_TRACKCHANGES_ON, CustomDocPropertyType.misoDocPropTypeBool);
                    m_arrCustomPropValues[i++] = new CustomPropertyValue(CDP_ST_ALLREVIEWERS_ON, CustomDocPropertyType.misoDocPropTypeBool);

                    m_arrCustomPropValues[i++] = new CustomPropertyValue(CDP_KT_RX101, CustomDocPropertyType.misoDocPropTypeBool);
                    m_arrCustomPropValues[i++] = new CustomPropertyValue(CDP_KT_RX102, CustomDocPropertyType.misoDocPropTypeBool);
                    m_arrCustomPropValues[i++] = new CustomPropertyValue(CDP_KT_RX103, CustomDocPropertyType.misoDocPropTypeBool);
                    m_arrCustomPropValues[i++] = new CustomPropertyValue(CDP_KT_RX104, CustomDocPropertyType.misoDocPropTypeBool);
                    m_arrCustomPropValues[i++] = new CustomPropertyValue(CDP_KT_STANDALONE_DOCUMENT, CustomDocPropertyType.misoDocPropTypeBool);

                    m_arrCustomPropValues[i++] = new CustomPropertyValue(CDP_ST_PARENT_TITLE_LICENSE_GUID, CustomDocPropertyType.misoDocPropTypeString);
                    m_arrCustomPropValues[i++] = new CustomPropertyValue(CDP_ST_PARENT_WP_TEMPLATE_GUID, CustomDocPropertyType.misoDocPropTypeString);

                    m_arrCustomPropValues[i++] = new CustomPropertyValue(CDP_WP_HASTEMPLATEEMBEDDED, CustomDocPropertyType.misoDocPropTypeBool);
                    m_arrCustomPropValues[i++] = new CustomPropertyValue(CDP_WP_HASDELTA, CustomDocPropertyType.misoDocPropTypeBool);
                }
                catch (Exception ex)
                {
                    // An IndexOutOfRangeException here means more slots were assigned than
                    // m_nNumberOfCustomDocValues allows. It is traced and rethrown, so
                    // construction fails instead of leaving a partly built array.
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Copies slot values into fields. Each slot's name is tried against the known names in
        /// turn; on the first match the field is assigned and continue moves to the next slot. A
        /// slot whose name matches none is skipped silently. It is public, so a caller who edits
        /// the array obtained from GetMetaDataArray can run it again.
        /// </summary>
        public void PopulateMetaData()
        {
            using (FunctionTimer t = new FunctionTimer())
            {

                string strErrorCurrentMetaDataName = String.Empty;

                try
                {
                    foreach (CustomPropertyValue arrCustomPropValue in m_arrCustomPropValues)
                    {
                        if (arrCustomPropValue.PropertyValue != null)
                        {
                            // Recorded before any conversion is tried, so if one throws, the catch
                            // block can name the property that was being converted.
                            strErrorCurrentMetaDataName = arrCustomPropValue.PropertyName;
                            // The overload is chosen by the type of the ref field (string, int,
                            // Guid or bool), so changing a field's type also changes how the slot
                            // value is converted into it.
                            if (WorkpaperMetaDataItem.PopulateIfNameMatches(arrCustomPropValue, CDP_ST_TAG_VALIDATION_DATE, ref m_strSTTagValidationDT)) continue;
                            if (WorkpaperMetaDataItem.PopulateIfNameMatches(arrCustomPropValue, CDP_ST_UNDEFINED_TAGS, ref m_nSTUndefinedTags)) continue;
                            if (WorkpaperMetaDataItem.PopulateIfNameMatches(arrCustomPropValue, CDP_ST_INVALID_TIP_ASSOC, ref m_nSTInvalidTipAssoc)) continue;
                            if (WorkpaperMetaDataItem.PopulateIfNameMatches(arrCustomPropValue, CDP_ST_INVALID_LIST_ASSOC, ref m_nSTInvalidListAssoc)) continue;
                            if (WorkpaperMetaDataItem.PopulateIfNameMatches(arrCustomPropValue, CDP_ST_TAG_VALIDATION_OTHER_ERRORS, ref m_nSTTagValidationOtherErrors)) continue;
                            if (WorkpaperMetaDataItem.PopulateIfNameMatches(arrCustomPropValue, CDP_ST_UNTAGGED_TABLES, ref m_nSTUntaggedTables)) continue;
                            if (WorkpaperMetaDataItem.PopulateIfNameMatches(arrCustomPropValue, CDP_ST_VALID_TIP_ASSOC, ref m_nSTValidTipAssoc)) continue;
                            if (WorkpaperMetaDataItem.PopulateIfNameMatches(arrCustomPropValue, CDP_WP_TEMPLATE_PATH_RECENT, ref m_strWPTemplatePathRecent)) continue;
                            if (WorkpaperMetaDataItem.PopulateIfNameMatches(arrCustomPropValue, CDP_WP_TEMPLATE_PATH_ORIGIN, ref m_strWPTemplatePathOrigin)) continue;
                            if (WorkpaperMetaDataItem.PopulateIfNameMatches(arrCustomPropValue, CDP_ST_TITLE_LICENSE_GUID, ref m_guidSTTitleLicense)) continue;
                            if (WorkpaperMetaDataItem.PopulateIfNameMatches(arrCustomPropValue, CDP_ST_WP_TEMPLATE_GUID, ref m_guidSTWPTemplate)) continue;
                            if (WorkpaperMetaDataItem.PopulateIfNameMatches(arrCustomPropValue, CDP_WP_COPYRIGHT, ref m_strWPCopyright)) continue;
                            if (WorkpaperMetaDataItem.PopulateIfNameMatches(arrCustomPropValue, CDP_ST_TITLE_NAME, ref m_strSTTitleName)) continue;
                            if (WorkpaperMetaDataItem.PopulateIfNameMatches(arrCustomPropValue, CDP_ST_TITLE_NAME_EX, ref m_strSTTitleNameEx)) continue;
                            if (WorkpaperMetaDataItem.PopulateIfNameMatches(arrCustomPropValue, CDP_ST_TITLE_RELEASE_DATE, ref m_strSTTitleReleaseDT)) continue;
                            if (WorkpaperMetaDataItem.PopulateIfNameMatches(arrCustomPropValue, CDP_ST_TITLE_VERSION, ref m_nSTTitleVersion)) continue;
                            if (WorkpaperMetaDataItem.PopulateIfNameMatches(arrCustomPropValue, CDP_ST_TITLE_HELP_CHM_FILE, ref m_strSTTitleHelpCHMFile)) continue;
                            if (WorkpaperMetaDataItem.PopulateIfNameMatches(arrCustomPropValue, CDP_GENERATE_TEMPLATE_DATE_RECENT, ref m_strGenerateTemplateRecentDT)) continue;
                            if (WorkpaperMetaDataItem.PopulateIfNameMatches(arrCustomPropValue, CDP_ST_IS_FIRST_OPENED, ref m_bSTFirstOpened)) continue;
                            if (WorkpaperMetaDataItem.PopulateIfNameMatches(arrCustomPropValue, CDP_ST_MODE, ref m_strSTMode)) continue;
                            if (WorkpaperMetaDataItem.PopulateIfNameMatches(arrCustomPropValue, CDP_ST_BUILD_MODE_VERSION, ref m_strSTBuildModeVersion)) continue;
                            if (WorkpaperMetaDataItem.PopulateIfNameMatches(arrCustomPropValue, CDP_ST_TAXONOMY_VERSION, ref m_strSTTaxonomyVersion)) continue;
                            if (WorkpaperMetaDataItem.PopulateIfNameMatches(arrCustomPropValue, CDP_ST_TAXONOMY_XML_SCHEMA_VERSION, ref m_strSTTaxonomyXMLSchemaVersion)) continue;
                            if (WorkpaperMetaDataItem.PopulateIfNameMatches(arrCustomPropValue, CDP_ST_WP_XML_SCHEMA_VERSION, ref m_strSTWPXMLSchemaVersion)) continue;
                            if (WorkpaperMetaDataItem.PopulateIfNameMatches(arrCustomPropValue, CDP_ST_REFRESH_CONTENT, ref m_nSTRefreshContent)) continue;
                            if (WorkpaperMetaDataItem.PopulateIfNameMatches(arrCustomPropValue, CDP_ST_STYLE_VERSION, ref m_nSTStyleVersion)) continue;
                            if (WorkpaperMetaDataItem.PopulateIfNameMatches(arrCustomPropValue, CDP_ST_PROGSTEP_SIGNOFF_OPTIONS, ref m_nSTProgStepSignOffOptions)) continue;
                            if (WorkpaperMetaDataItem.PopulateIfNameMatches(arrCustomPropValue, CDP_ST_WP_TYPE, ref m_strSTWPType)) continue;
                            if (WorkpaperMetaDataItem.PopulateIfNameMatches(arrCustomPropValue, CDP_WP_DESCRIPTION, ref m_strWPDescription)) continue;
                            if (WorkpaperMetaDataItem.PopulateIfNameMatches(arrCustomPropValue, CDP_ST_INDUSTRY, ref m_strSTIndustry)) continue;
                            if (WorkpaperMetaDataItem.PopulateIfNameMatches(arrCustomPropValue, CDP_ST_ENGAGEMENT_TYPE, ref m_strSTEngagementType)) continue;
                            if (WorkpaperMetaDataItem.PopulateIfNameMatches(arrCustomPropValue, CDP_ST_WP_SOURCE, ref m_strSTWPSource)) continue;
                            if (WorkpaperMetaDataItem.PopulateIfNameMatches(arrCustomPropValue, CDP_ST_TITLE_HELP_HTML_PAGE, ref m_strSTTitleHelpHTMLPage)) continue;
                            if (WorkpaperMetaDataItem.PopulateIfNameMatches(arrCustomPropValue, CDP_ST_TRACKCHANGES_ON, ref m_bSTTrackChangesOn)) continue;
                            if (WorkpaperMetaDataItem.PopulateIfNameMatches(arrCustomPropValue, CDP_ST_ALLREVIEWERS_ON, ref m_bSTAllReviewersOn)) continue;
                            if (WorkpaperMetaDataItem.PopulateIfNameMatches(arrCustomPropValue, CDP_KT_RX101, ref m_bKTRX101)) continue;
                            if (WorkpaperMetaDataItem.PopulateIfNameMatches(arrCustomPropValue, CDP_KT_RX102, ref m_bKTRX102)) continue;
                            if (WorkpaperMetaDataItem.PopulateIfNameMatches(arrCustomPropValue, CDP_KT_RX103, ref m_bKTRX103)) continue;
                            if (WorkpaperMetaDataItem.PopulateIfNameMatches(arrCustomPropValue, CDP_KT_RX104, ref m_bKTRX104)) continue;
                            if (WorkpaperMetaDataItem.PopulateIfNameMatches(arrCustomPropValue, CDP_KT_STANDALONE_DOCUMENT, ref m_bStandAloneDocument)) continue;
                            if (WorkpaperMetaDataItem.PopulateIfNameMatches(arrCustomPropValue, CDP_ST_PARENT_TITLE_LICENSE_GUID, ref m_sSTParentTitleLicence)) continue;
                            if (WorkpaperMetaDataItem.PopulateIfNameMatches(arrCustomPropValue, CDP_ST_PARENT_WP_TEMPLATE_GUID, ref m_sSTParentWPTemplate)) continue;
                            if (WorkpaperMetaDataItem.PopulateIfNameMatches(arrCustomPropValue, CDP_WP_HASTEMPLATEEMBEDDED, ref m_bHasTemplateEmbedded)) continue;
                            if (WorkpaperMetaDataItem.PopulateIfNameMatches(arrCustomPropValue, CDP_WP_HASDELTA, ref m_bHasDelta)) continue;
                        }
                    }

                }
                catch (Exception ex)
                {
                    string strStackTrace;

                    // Builds a one-line context naming the failing property and logs it before the
                    // exception itself. The bare throw then rethrows and keeps the original stack
                    // trace.
                    strStackTrace = "Custom Document Property:  " + strErrorCurrentMetaDataName;

                    GaldalinTrace.WriteLine(strStackTrace);
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Reverse of PopulateMetaData: writes each field's current value into the slot whose name
        /// matches. SaveMetaData calls it before handing the array to the wrapper. Unlike
        /// PopulateMetaData, it does not skip slots with null values; it skips only slots without a
        /// name.
        /// </summary>
        public void PrepareToSave()
        {
            using (FunctionTimer t = new FunctionTimer())
            {
                string strErrorCurrentMetaDataName = String.Empty;

                try
                {
                    foreach (CustomPropertyValue arrCustomPropValue in m_arrCustomPropValues)
                    {
                        // A slot with a null or empty name cannot match any property name and is
                        // passed over.
                        if (String.IsNullOrEmpty(arrCustomPropValue.PropertyName)) continue;

                       // String fields pass a fourth argument: null for the date and version
                       // texts, and String.Empty for the other strings. Int, bool and Guid fields
                       // use three-argument overloads.
                       if (WorkpaperMetaDataItem.SaveIfNameMatches(arrCustomPropValue, CDP_ST_TAG_VALIDATION_DATE, m_strSTTagValidationDT, null)) continue;
                       if (WorkpaperMetaDataItem.SaveIfNameMatches(arrCustomPropValue, CDP_ST_UNDEFINED_TAGS, m_nSTUndefinedTags)) continue;
                       if (WorkpaperMetaDataItem.SaveIfNameMatches(arrCustomPropValue, CDP_ST_INVALID_TIP_ASSOC, m_nSTInvalidTipAssoc)) continue;
                       if (WorkpaperMetaDataItem.SaveIfNameMatches(arrCustomPropValue, CDP_ST_INVALID_LIST_ASSOC, m_nSTInvalidListAssoc)) continue;
                       if (WorkpaperMetaDataItem.SaveIfNameMatches(arrCustomPropValue, CDP_ST_TAG_VALIDATION_OTHER_ERRORS, m_nSTTagValidationOtherErrors)) continue;
                       if (WorkpaperMetaDataItem.SaveIfNameMatches(arrCustomPropValue, CDP_ST_UNTAGGED_TABLES, m_nSTUntaggedTables)) continue;
                       if (WorkpaperMetaDataItem.SaveIfNameMatches(arrCustomPropValue, CDP_ST_VALID_TIP_ASSOC, m_nSTValidTipAssoc)) continue;
                       if (WorkpaperMetaDataItem.SaveIfNameMatches(arrCustomPropValue, CDP_WP_TEMPLATE_PATH_RECENT, m_strWPTemplatePathRecent, String.Empty)) continue;
                       if (WorkpaperMetaDataItem.SaveIfNameMatches(arrCustomPropValue, CDP_WP_TEMPLATE_PATH_ORIGIN, m_strWPTemplatePathOrigin, String.Empty)) continue;
                       if (WorkpaperMetaDataItem.SaveIfNameMatches(arrCustomPropValue, CDP_ST_TITLE_LICENSE_GUID, m_guidSTTitleLicense)) continue;
                       if (WorkpaperMetaDataItem.SaveIfNameMatches(arrCustomPropValue, CDP_ST_WP_TEMPLATE_GUID, m_guidSTWPTemplate)) continue;
                       if (WorkpaperMetaDataItem.SaveIfNameMatches(arrCustomPropValue, CDP_WP_COPYRIGHT, m_strWPCopyright, String.Empty)) continue;
                       if (WorkpaperMetaDataItem.SaveIfNameMatches(arrCustomPropValue, CDP_ST_TITLE_NAME, m_strSTTitleName, String.Empty)) continue;
                       if (WorkpaperMetaDataItem.SaveIfNameMatches(arrCustomPropValue, CDP_ST_TITLE_NAME_EX, m_strSTTitleNameEx, String.Empty)) continue;
                       if (WorkpaperMetaDataItem.SaveIfNameMatches(arrCustomPropValue, CDP_ST_TITLE_RELEASE_DATE, m_strSTTitleReleaseDT, null)) continue;
                       if (WorkpaperMetaDataItem.SaveIfNameMatches(arrCustomPropValue, CDP_ST_TITLE_VERSION, m_nSTTitleVersion)) continue;
                       if (WorkpaperMetaDataItem.SaveIfNameMatches(arrCustomPropValue, CDP_ST_TITLE_HELP_CHM_FILE, m_strSTTitleHelpCHMFile, String.Empty)) continue;
                       if (WorkpaperMetaDataItem.SaveIfNameMatches(arrCustomPropValue, CDP_GENERATE_TEMPLATE_DATE_RECENT, m_strGenerateTemplateRecentDT, null)) continue;
                       if (WorkpaperMetaDataItem.SaveIfNameMatches(arrCustomPropValue, CDP_ST_IS_FIRST_OPENED, m_bSTFirstOpened)) continue;
                       if (WorkpaperMetaDataItem.SaveIfNameMatches(arrCustomPropValue, CDP_ST_MODE, m_strSTMode, String.Empty)) continue;
                       if (WorkpaperMetaDataItem.SaveIfNameMatches(arrCustomPropValue, CDP_ST_BUILD_MODE_VERSION, m_strSTBuildModeVersion, null)) continue;
                       if (WorkpaperMetaDataItem.SaveIfNameMatches(arrCustomPropValue, CDP_ST_TAXONOMY_VERSION, m_strSTTaxonomyVersion, null)) continue;
                       if (WorkpaperMetaDataItem.SaveIfNameMatches(arrCustomPropValue, CDP_ST_TAXONOMY_XML_SCHEMA_VERSION, m_strSTTaxonomyXMLSchemaVersion, null)) continue;
                       if (WorkpaperMetaDataItem.SaveIfNameMatches(arrCustomPropValue, CDP_ST_WP_XML_SCHEMA_VERSION, m_strSTWPXMLSchemaVersion, null)) continue;
                       if (WorkpaperMetaDataItem.SaveIfNameMatches(arrCustomPropValue, CDP_ST_REFRESH_CONTENT, m_nSTRefreshContent)) continue;
                       if (WorkpaperMetaDataItem.SaveIfNameMatches(arrCustomPropValue, CDP_ST_STYLE_VERSION, m_nSTStyleVersion)) continue;
                       if (WorkpaperMetaDataItem.SaveIfNameMatches(arrCustomPropValue, CDP_ST_PROGSTEP_SIGNOFF_OPTIONS, m_nSTProgStepSignOffOptions)) continue;
                       if (WorkpaperMetaDataItem.SaveIfNameMatches(arrCustomPropValue, CDP_ST_WP_TYPE, m_strSTWPType, String.Empty)) continue;
                       if (WorkpaperMetaDataItem.SaveIfNameMatches(arrCustomPropValue, CDP_WP_DESCRIPTION, m_strWPDescription, String.Empty)) continue;
                       if (WorkpaperMetaDataItem.SaveIfNameMatches(arrCustomPropValue, CDP_ST_INDUSTRY, m_strSTIndustry, String.Empty)) continue;
                       if (WorkpaperMetaDataItem.SaveIfNameMatches(arrCustomPropValue, CDP_ST_ENGAGEMENT_TYPE, m_strSTEngagementType, String.Empty)) continue;
                       if (WorkpaperMetaDataItem.SaveIfNameMatches(arrCustomPropValue, CDP_ST_WP_SOURCE, m_strSTWPSource, String.Empty)) continue;
                       if (WorkpaperMetaDataItem.SaveIfNameMatches(arrCustomPropValue, CDP_ST_TITLE_HELP_HTML_PAGE, m_strSTTitleHelpHTMLPage, String.Empty)) continue;
                       if (WorkpaperMetaDataItem.SaveIfNameMatches(arrCustomPropValue, CDP_ST_TRACKCHANGES_ON, m_bSTTrackChangesOn)) continue;
                       if (WorkpaperMetaDataItem.SaveIfNameMatches(arrCustomPropValue, CDP_ST_ALLREVIEWERS_ON, m_bSTAllReviewersOn)) continue;
                       if (WorkpaperMetaDataItem.SaveIfNameMatches(arrCustomPropValue, CDP_KT_RX101, m_bKTRX101)) continue;
                       if (WorkpaperMetaDataItem.SaveIfNameMatches(arrCustomPropValue, CDP_KT_RX102, m_bKTRX102)) continue;
                       if (WorkpaperMetaDataItem.SaveIfNameMatches(arrCustomPropValue, CDP_KT_RX103, m_bKTRX103)) continue;
                       if (WorkpaperMetaDataItem.SaveIfNameMatches(arrCustomPropValue, CDP_KT_RX104, m_bKTRX104)) continue;
                       if (WorkpaperMetaDataItem.SaveIfNameMatches(arrCustomPropValue, CDP_KT_STANDALONE_DOCUMENT, m_bStandAloneDocument)) continue;
                       if (WorkpaperMetaDataItem.SaveIfNameMatches(arrCustomPropValue, CDP_ST_PARENT_TITLE_LICENSE_GUID, m_sSTParentTitleLicence, String.Empty)) continue;
                       if (WorkpaperMetaDataItem.SaveIfNameMatches(arrCustomPropValue, CDP_ST_PARENT_WP_TEMPLATE_GUID, m_sSTParentWPTemplate, String.Empty)) continue;
                       if (WorkpaperMetaDataItem.SaveIfNameMatches(arrCustomPropValue, CDP_WP_HASTEMPLATEEMBEDDED, m_bHasTemplateEmbedded)) continue;
                       if (WorkpaperMetaDataItem.SaveIfNameMatches(arrCustomPropValue, CDP_WP_HASDELTA, m_bHasDelta)) continue;
                   }
                }
                catch (Exception ex)
                {
                    // Same trace-and-rethrow handling as PopulateMetaData: a context line, then
                    // the exception, then a bare throw that keeps the stack trace.
                    string strStackTrace;

                    strStackTrace = "Custom Document Property:  " + strErrorCurrentMetaDataName;

                    GaldalinTrace.WriteLine(strStackTrace);
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }
  
        /// <summary>
        /// Hands out the internal array itself, not a copy, so changes the caller makes to its
        /// elements are seen by this instance. Its values reflect the last read or PrepareToSave,
        /// not later property sets. Because ReadMetaData passes the field by ref, a later read can
        /// leave an earlier returned reference detached.
        /// </summary>
        public void GetMetaDataArray(out CustomPropertyValue[] arrCustomPropValues)
        {
            arrCustomPropValues = m_arrCustomPropValues;
        }

        /// <summary>
        /// Loads the file's properties into the slots and then into the fields. The wrapper call
        /// must finish before PopulateMetaData, which uses whatever values the slots hold. A slot
        /// left null keeps the field's current value, which for a reused instance may come from an
        /// earlier file.
        /// </summary>
        public void ReadMetaData(string strFilePath)
        {
            // The timer label carries the quoted path, so trace output shows which file the call
            // handled.
            using (FunctionTimer t = new FunctionTimer("'" + strFilePath + "'"))
            {
                try
                {
                    // A new wrapper is created for each call, and this class keeps no wrapper
                    // state between reads and saves.
                    DsoFileWrapper objDso = new DsoFileWrapper();

                    // Passed by ref, so the wrapper can replace m_arrCustomPropValues outright
                    // rather than only fill its elements.
                    objDso.GetCustomDocumentProperties(strFilePath, ref m_arrCustomPropValues);

                    PopulateMetaData();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Writes the fields to the file at strFilePath. PrepareToSave copies them into the slots,
        /// then the wrapper writes the slots. Any failure is traced and rethrown to the caller.
        /// </summary>
        public void SaveMetaData(string strFilePath)
        {
            using (FunctionTimer t = new FunctionTimer("'" + strFilePath + "'"))
            {
                try
                {
                    DsoFileWrapper objDso = new DsoFileWrapper();

                    // Must run before the write. Without it, the file would receive whatever
                    // values the slots held from construction or the last read, not the current
                    // property values.
                    PrepareToSave();

                    objDso.SetCustomDocumentProperties(strFilePath, ref m_arrCustomPropValues);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }
    }
}
