/*
 * Holds twenty-three independent on/off switches, each a private bool field exposed through a
 * public property whose getter and setter only read or write that one field. Nothing here reads
 * the switches or acts on them, and no switch depends on another, so any combination can be
 * stored. A new instance has every switch false, because the constructor assigns nothing and C#
 * sets bool fields to false by default. A caller enables only the steps it wants by setting the
 * matching properties after construction.
 */
namespace Galdalin.TorreZa.Common
{
	/// <summary>
	/// Each instance keeps its own switch values and there is no static state, so two objects
	/// configured differently do not affect each other.
	/// </summary>
	public class KtDocumentStartup
	{
		/// <summary>
		/// Every field starts false and changes only through its matching property setter.
		/// </summary>
		private bool m_bDoGenerateTemplate;

		private bool m_bDoInitializeKTDataAccess;

		private bool m_bDoGetHelpFilePath;

		private bool m_bDoAttachActionPane;

		private bool m_bDoClearActionsPane;

		private bool m_bDoCreateMenusAndToolbar;

		private bool m_bDoAddEventHandlers;

		private bool m_bDoSilentValidation;

		private bool m_bDoInitCCW;

		private bool m_bDoAttachTemplate;

		private bool m_bDoGlobalOptionsFromWM;

		/// <summary>
		/// Unlike its neighbours, this field lacks the Do prefix that its property
		/// DoEnsureBookmarks carries, so searching by the property's name will not find it.
		/// </summary>
		private bool m_bEnsureBookmarks;

		private bool m_bDoRefreshFromXml;

		private bool m_bDoRefreshSignoffs;

		private bool m_bDoRefreshWorkpaperReferences;

		/// <summary>
		/// Backs DoVerifyRelatedWorkpaperReferences; like m_bEnsureBookmarks, its name drops the Do
		/// prefix used by the property.
		/// </summary>
		private bool m_bVerifyRelatedWorkpaperReferences;

		private bool m_bDoRefreshHeaderFooterFields;

		private bool m_bDoAttachVisualIndicators;

		private bool m_bDoTrackRevision;

		private bool m_bDoAutomaticRepair;

		private bool m_bDoChangeDocumentView;

		private bool m_bDoSelectEachTableOneByOne;

		private bool m_bDoForceRepaginateDocument;

		/// <summary>
		/// None of the setters validate the value or raise a change notification, so a later read
		/// returns just the last value written, and writing the same value again changes nothing.
		/// </summary>
		public bool DoGenerateTemplate
		{
			get
			{
				return this.m_bDoGenerateTemplate;
			}
			set
			{
				this.m_bDoGenerateTemplate = value;
			}
		}

		public bool DoInitializeKTDataAccess
		{
			get
			{
				return this.m_bDoInitializeKTDataAccess;
			}
			set
			{
				this.m_bDoInitializeKTDataAccess = value;
			}
		}

		public bool DoGetHelpFilePath
		{
			get
			{
				return this.m_bDoGetHelpFilePath;
			}
			set
			{
				this.m_bDoGetHelpFilePath = value;
			}
		}

		public bool DoAttachActionPane
		{
			get
			{
				return this.m_bDoAttachActionPane;
			}
			set
			{
				this.m_bDoAttachActionPane = value;
			}
		}

		public bool DoClearActionsPane
		{
			get
			{
				return this.m_bDoClearActionsPane;
			}
			set
			{
				this.m_bDoClearActionsPane = value;
			}
		}

		public bool DoCreateMenusAndToolbar
		{
			get
			{
				return this.m_bDoCreateMenusAndToolbar;
			}
			set
			{
				this.m_bDoCreateMenusAndToolbar = value;
			}
		}

		public bool DoAddEventHandlers
		{
			get
			{
				return this.m_bDoAddEventHandlers;
			}
			set
			{
				this.m_bDoAddEventHandlers = value;
			}
		}

		public bool DoSilentValidation
		{
			get
			{
				return this.m_bDoSilentValidation;
			}
			set
			{
				this.m_bDoSilentValidation = value;
			}
		}

		public bool DoInitCCW
		{
			get
			{
				return this.m_bDoInitCCW;
			}
			set
			{
				this.m_bDoInitCCW = value;
			}
		}

		public bool DoAttachTemplate
		{
			get
			{
				return this.m_bDoAttachTemplate;
			}
			set
			{
				this.m_bDoAttachTemplate = value;
			}
		}

		public bool DoGlobalOptionsFromWM
		{
			get
			{
				return this.m_bDoGlobalOptionsFromWM;
			}
			set
			{
				this.m_bDoGlobalOptionsFromWM = value;
			}
		}

		/// <summary>
		/// Reads and writes m_bEnsureBookmarks, so renaming that field means updating both
		/// accessors here.
		/// </summary>
		public bool DoEnsureBookmarks
		{
			get
			{
				return this.m_bEnsureBookmarks;
			}
			set
			{
				this.m_bEnsureBookmarks = value;
			}
		}

		public bool DoRefreshFromXml
		{
			get
			{
				return this.m_bDoRefreshFromXml;
			}
			set
			{
				this.m_bDoRefreshFromXml = value;
			}
		}

		public bool DoRefreshSignoffs
		{
			get
			{
				return this.m_bDoRefreshSignoffs;
			}
			set
			{
				this.m_bDoRefreshSignoffs = value;
			}
		}

		public bool DoRefreshWorkpaperReferences
		{
			get
			{
				return this.m_bDoRefreshWorkpaperReferences;
			}
			set
			{
				this.m_bDoRefreshWorkpaperReferences = value;
			}
		}

		/// <summary>
		/// Reads and writes m_bVerifyRelatedWorkpaperReferences rather than a field named after the
		/// property.
		/// </summary>
		public bool DoVerifyRelatedWorkpaperReferences
		{
			get
			{
				return this.m_bVerifyRelatedWorkpaperReferences;
			}
			set
			{
				this.m_bVerifyRelatedWorkpaperReferences = value;
			}
		}

		public bool DoRefreshHeaderFooterFields
		{
			get
			{
				return this.m_bDoRefreshHeaderFooterFields;
			}
			set
			{
				this.m_bDoRefreshHeaderFooterFields = value;
			}
		}

		public bool DoAttachVisualIndicators
		{
			get
			{
				return this.m_bDoAttachVisualIndicators;
			}
			set
			{
				this.m_bDoAttachVisualIndicators = value;
			}
		}

		public bool DoTrackRevision
		{
			get
			{
				return this.m_bDoTrackRevision;
			}
			set
			{
				this.m_bDoTrackRevision = value;
			}
		}

		public bool DoAutomaticRepair
		{
			get
			{
				return this.m_bDoAutomaticRepair;
			}
			set
			{
				this.m_bDoAutomaticRepair = value;
			}
		}

		public bool DoChangeDocumentView
		{
			get
			{
				return this.m_bDoChangeDocumentView;
			}
			set
			{
				this.m_bDoChangeDocumentView = value;
			}
		}

		public bool DoSelectEachTableOneByOne
		{
			get
			{
				return this.m_bDoSelectEachTableOneByOne;
			}
			set
			{
				this.m_bDoSelectEachTableOneByOne = value;
			}
		}

		public bool DoForceRepaginateDocument
		{
			get
			{
				return this.m_bDoForceRepaginateDocument;
			}
			set
			{
				this.m_bDoForceRepaginateDocument = value;
			}
		}

		/// <summary>
		/// Assigns nothing, so a default-constructed object has all twenty-three switches false and
		/// enables none of the steps until a caller sets them.
		/// </summary>
		public KtDocumentStartup()
		{
		}
	}
}
