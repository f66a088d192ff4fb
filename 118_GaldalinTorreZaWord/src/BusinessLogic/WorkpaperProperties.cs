using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TorreZa.Common;
using Galdalin.TorreZa.Word.Common;
using Galdalin.TorreZa.Word.Helper.Messages;
using Galdalin.TorreZa.Word.Properties;
using Galdalin.TorreZa.DataAccess;


namespace Galdalin.TorreZa.Word.BusinessLogic
{
    /// <summary>
    /// This class holds the logic for the Workpaper Properties form. 
    /// For all static documents (Engagement and Stand Alone workpapers) , configuration is from the WorkpaperProperties config file.
    /// For dynamic documents, as of version 6.0, WorkpaperProperties.config file is obsolete and the data is pulled from the KnowledgeCoach form.
    /// </summary>
    class WorkpaperProperties
    {
        /// <summary>
        /// Joins several values in one stored property, e.g. two industries saved as "A|B"; IsValid
        /// splits on it and checks each part against its list.
        /// </summary>
        private const char PropertySeparator = '|';

        #region Business Logic Methods

        /// <summary>
        /// The list of htm pages found in the chm help file.
        /// </summary>
        private ArrayList m_TitleHelpList = new ArrayList();

        /// <summary>
        /// Builds the title help list once, from the help file named by the document. If that file
        /// is missing the list stays empty, so IsValid fails for every title help value.
        /// </summary>
        public WorkpaperProperties()
        {
            using(FunctionTimer f = new FunctionTimer())
            {
                try
                {
                    if (File.Exists(Globals.ThisDocument.HelpFilePath))
                    {
                        m_TitleHelpList = ChmLibrary.GetHtmFileList(Globals.ThisDocument.HelpFilePath);
                        // Sorted so the pages show in order wherever this list is bound.
                        m_TitleHelpList.Sort();
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex); throw;
                }
            }
        }
        /// <summary>
        /// Initialize the properties.
        /// </summary>
        public void Initialize()
        {
            using(FunctionTimer f = new FunctionTimer())
            {
            }
        }

        /// <summary>
        /// Falls back to "General Audit Program" only when the stored type is the empty string;
        /// IsValid then checks that fallback against the type list.
        /// </summary>
        public string WorkpaperType
        {
            get
            {
                if (KtDocumentMetaData.STDocMetaDataInstance.STWorkpaperMetaData.STWPType != String.Empty)
                    return KtDocumentMetaData.STDocMetaDataInstance.STWorkpaperMetaData.STWPType;
                // default to General audit program
                return "General Audit Program";
            }
        }

        public string WorkpaperDescription
        {
            get { return KtDocumentMetaData.STDocMetaDataInstance.STWorkpaperMetaData.WPDescription; }
        }

        /// <summary>
        /// May hold several industries joined by PropertySeparator. The default applies only when
        /// the stored value is empty.
        /// </summary>
        public string IndustryType
        {
            get
            {
                if (KtDocumentMetaData.STDocMetaDataInstance.STWorkpaperMetaData.STIndustry != String.Empty)
                    return KtDocumentMetaData.STDocMetaDataInstance.STWorkpaperMetaData.STIndustry;
                // default to Commercial (Core)
                return "Commercial (Core)";
            }
        }

        /// <summary>
        /// May hold several engagement types joined by PropertySeparator; an empty value reads as
        /// "Audit".
        /// </summary>
        public string EngagementType
        {
            get
            {
                if (KtDocumentMetaData.STDocMetaDataInstance.STWorkpaperMetaData.STEngagementType != String.Empty)
                    return KtDocumentMetaData.STDocMetaDataInstance.STWorkpaperMetaData.STEngagementType;
                // default to Audit
                return "Audit";
            }
        }

        public string WorkpaperSource
        {
            get
            {
                if (KtDocumentMetaData.STDocMetaDataInstance.STWorkpaperMetaData.STWPSource != String.Empty)
                    return KtDocumentMetaData.STDocMetaDataInstance.STWorkpaperMetaData.STWPSource;
                // default to Audit Watch
                return "Audit Watch";
            }
        }

        /// <summary>
        /// Not defaulted, so an empty page name passes IsValid only if the help list holds an empty
        /// entry.
        /// </summary>
        public string TitleHelp
        {
            get { return KtDocumentMetaData.STDocMetaDataInstance.STWorkpaperMetaData.STTitleHelpHTMLPage; }
        }

        public ArrayList KnowledgeCoachTags
        {
            get { return WorkpaperDataAccess.WorkpaperDAInstance.KnowledgeCoachTags; }
        }

        public string PrimaryKnowledgeCoachWorkpaper
        {
            get { return WorkpaperDataAccess.WorkpaperDAInstance.PrimaryKnowledgeCoachWorkpaper; }
        }

        public string LatestTemplateVersion { get; set; }

        public string WorkpaperTemplateVersion { get; set; }

        /// <summary>
        /// Each list property calls GetList again on every read, so IsValid fetches each list
        /// afresh.
        /// </summary>
        public ArrayList WorkpaperTypeList
        {
            get { return GetList(ListType.list_WorkpaperTypes.ToString()); }
        }

        public ArrayList IndustryTypeList
        {
            get { return GetList(ListType.list_Industries.ToString()); }
        }

        public ArrayList EngagementTypeList
        {
            get { return GetList(ListType.list_EngagementTypes.ToString()); }
        }

        public ArrayList WorkpaperSourceList
        {
            get { return GetList(ListType.list_WorkpaperSources.ToString()); }
        }

        public ArrayList TitleHelpList
        {
            get { return m_TitleHelpList; }
        }

        /// <summary>
        /// Gets the values of the list with the given listId.
        /// </summary>
        /// <param name="listID"></param> listID of the list to look up.
        private ArrayList GetList(String listID)
        {
            using(FunctionTimer f = new FunctionTimer())
            {
                try
                {
                    WorkpaperList workpaperList;

                    // Dynamic documents first take lists from the workpaper data and fall back to
                    // the default title list only when none is found. Static documents always use
                    // the title list.
                    if (Globals.ThisDocument.KTWorkpaperMode == WorkpaperMode.Dynamic)
                    {
                        workpaperList = Globals.ThisDocument.KTDataAccess.GetWorkpaperListByID(listID);

                        // if no list found within workpaper data, get it from default title list
                        if (workpaperList == null)
                        {
                            workpaperList = Globals.ThisDocument.KTDataAccess.GetTitleListByID(listID);
                        }
                    }
                    else
                    {
                        // get it from default title list
                        workpaperList = Globals.ThisDocument.KTDataAccess.GetTitleListByID(listID);
                    }

                    // the return array list
                    ArrayList arrayValues = new ArrayList();

                    // When no list is found, an empty list comes back rather than null, so IndexOf
                    // callers always get -1.
                    if (workpaperList != null)
                    {
                        // loop to find only the value of the listitem within listitems list
                        foreach (WorkpaperListItem workpaperListItem in workpaperList.Items)
                        {
                            arrayValues.Add(workpaperListItem.Value);
                        }
                    }

                    return arrayValues;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex); throw;
                }
            }
        }

        #endregion //Business Logic Methods

        #region Save Workpaper Properties Method

        /// <summary>
        /// Save the new Workpaper Properties in the Workpaper and WorkpaperProperties objects.
        /// </summary>
        /// <param name="strWorkpaperType"></param> the new selected item for Workpaper Type
        /// <param name="strWorkpaperDescription"></param> the new description
        /// <param name="strIndustryType"></param> the new selected item for Industry Types
        /// <param name="strEngagementType"></param> the new selected item for Engagement Type
        /// <param name="strWorkpaperSource"></param> the new selected item for Workpaper Source
        /// <param name="strTitleHelp"></param> the new value for Title Help
        /// <param name="arrKnowledgeCoachTags"></param> the new selected items for Knowledge Coach Tags
        /// <param name="strPrimaryKnowledgeCoachWorkpaper"></param> the new value for Primary Knowledge Coach (Parent) Workpaper
        public void SaveWorkpaperProperties(String strWorkpaperType, String strWorkpaperDescription, String strIndustryType, String strEngagementType, String strWorkpaperSource, String strTitleHelp,
            ArrayList arrKnowledgeCoachTags, String strPrimaryKnowledgeCoachWorkpaper)
        {
            using(FunctionTimer f = new FunctionTimer())
            {
                // All fields and tags are written inside one critical action; an exception is
                // traced and rethrown, so fields set before it stay set.
                using (KTCriticalAction action = new KTCriticalAction())
                {
                    try
                    {
                        KtDocumentMetaData.STDocMetaDataInstance.STWorkpaperMetaData.STWPType = strWorkpaperType;
                        KtDocumentMetaData.STDocMetaDataInstance.STWorkpaperMetaData.WPDescription = strWorkpaperDescription;
                        KtDocumentMetaData.STDocMetaDataInstance.STWorkpaperMetaData.STIndustry = strIndustryType;
                        KtDocumentMetaData.STDocMetaDataInstance.STWorkpaperMetaData.STEngagementType = strEngagementType;
                        KtDocumentMetaData.STDocMetaDataInstance.STWorkpaperMetaData.STWPSource = strWorkpaperSource;
                        KtDocumentMetaData.STDocMetaDataInstance.STWorkpaperMetaData.STTitleHelpHTMLPage = strTitleHelp;
                        // Only the six metadata fields are persisted here. The Knowledge Coach
                        // tags below go through WorkpaperDataAccess and are not part of this save
                        // call.
                        KtDocumentMetaData.STDocMetaDataInstance.SaveCustomDocProperties();

                        // set Knowledge Coach properties
                        WorkpaperDataAccess.WorkpaperDAInstance.KnowledgeCoachTags = arrKnowledgeCoachTags;
                        WorkpaperDataAccess.WorkpaperDAInstance.PrimaryKnowledgeCoachWorkpaper = strPrimaryKnowledgeCoachWorkpaper;
                    }
                    catch (Exception ex)
                    { GaldalinTrace.WriteException(ex); throw; }
                }
            }
        }
        #endregion

        #region Sub Routines
        /// <summary>
        ///  This function checks that list box items are from the valid list for that list box
        /// </summary>
        /// <returns></returns>
        public bool IsValid()
        {
            // Validates the stored values through the properties, not values the form may still be
            // holding, so SaveWorkpaperProperties must run first to check new input.
            using(FunctionTimer f = new FunctionTimer())
            {
                try
                {
                    //Make sure the Workpaper type is valid
                    if (WorkpaperTypeList.IndexOf(WorkpaperType) == -1)
                        return false;

                    //Make sure all selected Industries are valid
                    String[] strArrIndustries = this.IndustryType.Split(PropertySeparator);
                    // Every part must match; "A|" splits into "A" and "" and fails unless the list
                    // holds an empty entry.
                    foreach (String strIndustry in strArrIndustries)
                        if (IndustryTypeList.IndexOf(strIndustry) == -1)
                            return false;
                    
                    //Make sure all selected Engagement types are valid
                    String[] strArrEngagementTypes = this.EngagementType.Split(PropertySeparator);
                    foreach (String strEngagementType in strArrEngagementTypes)
                        if (EngagementTypeList.IndexOf(strEngagementType) == -1)
                            return false;

                    //Make sure the Workpaper Source is valid
                    if (WorkpaperSourceList.IndexOf(WorkpaperSource) == -1)
                        return false;

                    //validate the title help
                    if (TitleHelpList.IndexOf(TitleHelp) == -1)
                        return false;

                    //validate the description
                    if (WorkpaperDescription == String.Empty)
                        return false;

                    // True only when every check passed and the description is not empty.
                    return true;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex); throw;
                }
            }
        }
        #endregion //Sub Routines
    }
}
