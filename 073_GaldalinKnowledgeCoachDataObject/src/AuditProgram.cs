/*
 * Keeps the audit-area-specific program data of one title. This is the row for an audit area
 * inside a cached object collection, plus lazily loaded program-step and assertion-risk
 * collections. Each cached collection is fetched once through GetContent, using a key that
 * BinderDataStore builds from TitleID, and is reused until Dispose clears it. The name and
 * customization flag are read from and written to cells of the row keyed by the audit area's key,
 * and writes are mirrored onto the IAuditArea object. CreateDefault builds the base content and
 * then makes sure that row exists, so the area-dependent properties can find it later.
 */
using System;
using Galdalin.KnowledgeCoach.Interface;
using GaldalinTrace = Galdalin.CommonLibrary.Tracing.GaldalinTrace;

namespace Galdalin.KnowledgeCoach.DataObjects
{
    [Obsolete]
    public class AuditProgram : Container, IObjectAuditProgramContainer
    {
        #region Start: private data members.

        private IObjectCollection m_CachedProgramSteps;
        private IObjectCollection m_CachedAssertionRisk;
        private IObjectCollection m_CachedAuditSpecificData;
        /// <summary>
        /// Holds the row's Name cell itself, not its text, so later reads of the name see the
        /// cell's current Value.
        /// </summary>
        private IObjectProperty m_CachedAuditProgramName;
        /// <summary>
        /// Set by the first constructor or by the AuditArea setter. While it is null, every
        /// area-dependent member returns false, empty or null, or does nothing.
        /// </summary>
        private IAuditArea m_AuditArea;

        [Obsolete]
        private AuditAreaProgramStepsList m_ProgramStepList;

        #endregion

        #region Start: Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public AuditProgram(IBinderDataStore binderDataStore, ContainerList parentContainer, IAuditArea auditArea, string titleID)
            : base(binderDataStore, parentContainer, auditArea.Key, auditArea.Key, (int)eCollectionType.AuditAreaSpecificPrograms, titleID)
        {
            // The area's Key was also passed to the base constructor for both of its key
            // arguments.
            m_AuditArea = auditArea;
            DataBindingInfo.DataBindingTypeID = (int)eCollectionType.AuditAreaSpecificPrograms;
        }

        /// <summary>
        /// Takes the key directly and leaves the audit area unset, so the area-dependent members
        /// stay inert until AuditArea is assigned.
        /// </summary>
        public AuditProgram(BinderDataStore binderDataStore, ContainerList parentContainer, string key, string titleID)
            : base(binderDataStore, parentContainer, key, key, (int)eCollectionType.AuditAreaSpecificPrograms, titleID)
        {
            DataBindingInfo.DataBindingTypeID = (int)eCollectionType.AuditAreaSpecificPrograms;
        }

        #endregion

        #region Start: Public Properties

        /// <summary>
        /// Audit Area
        /// </summary>
        [Obsolete]
        public IAuditArea AuditArea
        {
            get { return m_AuditArea; }
            set { m_AuditArea = value; }
        }

        [Obsolete]
        public override void CreateDefault()
        {
            try
            {
                // Base content comes first, then the area row, which is added into
                // CachedAuditAreaSpecific.
                base.CreateDefault();

                //Note : New Audit Area has to have standard structure
                CreateAuditAreaSpecificContent();
            }
            catch (Exception ex)
            {
                // Failures are only traced, so CreateDefault never throws to its caller.
                GaldalinTrace.WriteException(ex);
            }
        }


        /// <summary>
        /// Cached Program steps;
        /// </summary>
        [Obsolete]
        public IObjectCollection CachedProgramSteps
        {
            get
            {
                try
                {
                    // Only a null field triggers the fetch, so a null result from GetContent is
                    // fetched again on the next read.
                    if (m_CachedProgramSteps == null)
                    {
                        m_CachedProgramSteps = GetContent(BinderDataStore.GetProgramStepObjectCollectionKey(
                                                              TitleID));
                    }
                    return m_CachedProgramSteps;
                }
                catch (Exception ex)
                {
                    // On failure the exception is traced, null is returned and nothing is cached.
                    GaldalinTrace.WriteException(ex);
                }
                return null;
            }
        }

        [Obsolete]
        public IObjectCollection CachedAssertionRisk
        {
            get
            {
                try
                {
                    if (m_CachedAssertionRisk == null)
                    {
                        m_CachedAssertionRisk =
                            GetContent(
                                BinderDataStore.GetAsserionLevelRiskObjectCollectionKey(TitleID));
                    }
                    return m_CachedAssertionRisk;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return null;
            }
        }

        /// <summary>
        /// Cached Audit Area Specific Data
        /// </summary>
        [Obsolete]
        public IObjectCollection CachedAuditAreaSpecific
        {
            get
            {
                try
                {
                    if (m_CachedAuditSpecificData == null)
                    {
                        m_CachedAuditSpecificData = GetContent(BinderDataStore.GetAuditAreaSpecificObjectCollectionKey(TitleID));
                    }
                    return m_CachedAuditSpecificData;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return null;
            }
        }

        /// <summary>
        /// Is Audit Area Cutomized
        /// </summary>
        [Obsolete]
        public override bool IsCustomized
        {
            get
            {
                try
                {
                    // The Count check skips the search on an empty collection. Any exception from
                    // the lookups is traced, and the flag then reads as false.
                    if (m_AuditArea != null && CachedAuditAreaSpecific.ObjectList.Count > 0)
                    {
                        // The cell text is converted with false passed as the fallback value.
                        return
                            CommonFunctions.GetBoolSafely(
                                CachedAuditAreaSpecific.ObjectList.SearchBasedOnKey(m_AuditArea.Key).
                                    SearchCellsBasedOnKey("IsCustomized").Value, false);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return false;
            }
            set
            {
                if (m_AuditArea != null)
                {
                    // Stored as bool.ToString(), that is "True" or "False", and then mirrored on
                    // the area object.
                    CachedAuditAreaSpecific.ObjectList.SearchBasedOnKey(m_AuditArea.Key).
                        SearchCellsBasedOnKey("IsCustomized").Value = value.ToString();
                    m_AuditArea.IsCustomized = value;
                }
            }
        }

        /// <summary>
        /// Audit Area Name
        /// </summary>
        [Obsolete]
        public string AuditAreaName
        {
            get
            {
                if (m_AuditArea != null)
                {
                    // The Name cell object is fetched once and kept, so each read returns that
                    // cell's current Value.
                    if (m_CachedAuditProgramName == null)
                    {
                        m_CachedAuditProgramName =
                            CachedAuditAreaSpecific.ObjectList.SearchBasedOnKey(m_AuditArea.Key).
                                SearchCellsBasedOnKey("Name");
                    }
                    return m_CachedAuditProgramName.Value;
                }
                return string.Empty;
            }
            set
            {
                if (m_AuditArea != null)
                {

                    // Renaming writes the Name cell and also flags the row as customized with
                    // "True", then mirrors the new name onto the area object.
                    CachedAuditAreaSpecific.ObjectList.SearchBasedOnKey(m_AuditArea.Key).
                        SearchCellsBasedOnKey("Name").Value = value;
                    CachedAuditAreaSpecific.ObjectList.SearchBasedOnKey(m_AuditArea.Key).
                        SearchCellsBasedOnKey("IsCustomized").Value = true.ToString();
                    if (m_AuditArea != null)
                    {
                        m_AuditArea.Name = value;
                    }
                }
            }
        }

        /// <summary>
        /// Audit Area Object
        /// </summary>
        [Obsolete]
        public IObject AuditAreaObject
        {
            get
            {
                try
                {
                    if (m_AuditArea != null)
                    {
                        // Returns the raw row keyed by the area key from the audit-area-specific
                        // collection.
                        return CachedAuditAreaSpecific.ObjectList.SearchBasedOnKey(m_AuditArea.Key);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return null;
            }
        }

        #endregion

        #region Start: Public Methods

        /// <summary>
        /// Creates Audit Area Row Specific Content.
        /// </summary>
        [Obsolete]
        private void CreateAuditAreaSpecificContent()
        {
            try
            {
                IObjectProperty prop;
                IObject row = null;
                if (m_AuditArea != null)
                {
                    // Finds the area's row or creates it, using the area key for both NewObject
                    // arguments. A new row is appended so later lookups by that key succeed.
                    row = CachedAuditAreaSpecific.ObjectList.SearchBasedOnKey(m_AuditArea.Key);
                    if (row == null)
                    {
                        row = CachedAuditAreaSpecific.NewObject(m_AuditArea.Key, m_AuditArea.Key);
                        CachedAuditAreaSpecific.ObjectList.Add(row);
                    }
                    // Identifier and the ID cell are set to the key even when the row already
                    // existed.
                    row.Identifier = m_AuditArea.Key;
                    prop = row.SearchCellsBasedOnKey("ID");
                    if (prop != null)
                    {
                        prop.Value = m_AuditArea.Key;
                    }
                    prop = row.SearchCellsBasedOnKey("Name");
                    // Name is filled from the area only when the cell is empty, so a name already
                    // stored in the row, such as one set through AuditAreaName, is kept.
                    if (prop != null && string.IsNullOrEmpty(prop.Value))
                    {
                        prop.Value = m_AuditArea.Name;
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Builds Audit Area Rules
        /// </summary>
        [Obsolete]
        public void BuildAuditAreaRelatedRules()
        {
            try
            {
                // With no row for the area no rules are built, and exceptions are only traced.
                IObject row = CachedAuditAreaSpecific.ObjectList.SearchBasedOnKey(m_AuditArea.Key);
                if (row != null)
                {
                    RuleBuilder.BuildRule(row);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public override void Dispose()
        {
            try
            {
                // Base cleanup runs first; the cached references are then dropped, so a later read
                // of a Cached property fetches again through GetContent.
                base.Dispose();

                m_CachedProgramSteps = null;
                m_CachedAssertionRisk = null;
                m_CachedAuditSpecificData = null;
                m_CachedAuditProgramName = null;

                m_AuditArea = null;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion
        public AuditAreaProgramStepsList ProgramStepList
        {
            get
            {
                // Created on the first read. Assigning null makes the next read create a fresh
                // empty list.
                if (m_ProgramStepList == null)
                {
                    m_ProgramStepList = new AuditAreaProgramStepsList();
                }
                return m_ProgramStepList;
            }
            set { m_ProgramStepList = value; }
        }

    }

}
