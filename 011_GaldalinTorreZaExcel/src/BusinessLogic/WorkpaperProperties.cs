/*
 * Exposes the workbook's workpaper metadata as typed properties, substituting a fixed default when
 * a type, industry, engagement or source field is an empty string. Each getter reads the metadata
 * afresh through KTDataAccess, so values always reflect what is currently stored. The lists of
 * allowed values are rebuilt from the data access layer on every access, while the help-page list
 * is read once from the help file in the constructor and kept. SaveWorkpaperProperties writes six
 * fields and persists them, and IsValid checks the current values against those lists.
 */
using System;
using System.Collections;
using System.IO;

using Excel = Microsoft.Office.Interop.Excel;

using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TorreZa.Common;
using Galdalin.TorreZa.DataAccess;
using Galdalin.TorreZa.Excel.Common;


namespace Galdalin.TorreZa.Excel.BusinessLogic
{
	internal class WorkpaperProperties
	{
      /// <summary>
      /// Splits multi-valued fields: an industry value "A|B" yields "A" and "B", each of which must
      /// appear in the allowed list.
      /// </summary>
      private const char PropertySeparator = '|';

      /// <summary>
      /// Starts empty so TitleHelpList is never null, even when the help file is absent and the
      /// constructor skips loading.
      /// </summary>
      private ArrayList m_TitleHelpList = new ArrayList();

      #region Properties

      /// <summary>
      /// Only an exact empty string triggers the default; a null STWPType is not equal to
      /// string.Empty and is returned as null.
      /// </summary>
      public string WorkpaperType  
      {  
         get 
         {
            if (Globals.ThisWorkbook.KTDataAccess.GetWorkpaperMetaData().STWPType != string.Empty)
               return Globals.ThisWorkbook.KTDataAccess.GetWorkpaperMetaData().STWPType;
            else
               return "General Audit Program";
         } 
      }

      public string WorkpaperDescription 
      {
         get 
         {
            return Globals.ThisWorkbook.KTDataAccess.GetWorkpaperMetaData().WPDescription;
         } 
      }

      public string IndustryType 
      { 
         get 
         {
            if (Globals.ThisWorkbook.KTDataAccess.GetWorkpaperMetaData().STIndustry != string.Empty)
               return Globals.ThisWorkbook.KTDataAccess.GetWorkpaperMetaData().STIndustry;
            else
               return "Commercial (Core)";
         } 
      }

      public string EngagementType  
      {
         get 
         {
            if (Globals.ThisWorkbook.KTDataAccess.GetWorkpaperMetaData().STEngagementType != string.Empty)
               return Globals.ThisWorkbook.KTDataAccess.GetWorkpaperMetaData().STEngagementType;
            else
               return "Audit";
         } 
      }

      public string WorkpaperSource 
      {
         get 
         {
            if (Globals.ThisWorkbook.KTDataAccess.GetWorkpaperMetaData().STWPSource != string.Empty)
               return Globals.ThisWorkbook.KTDataAccess.GetWorkpaperMetaData().STWPSource;
            else
               return "Audit Watch";
         } 
      }

      /// <summary>
      /// Unlike the other text fields, has no default, so an empty value stays empty and then fails
      /// the help-list check in IsValid.
      /// </summary>
      public string TitleHelp 
      { 
         get 
         {
            return Globals.ThisWorkbook.KTDataAccess.GetWorkpaperMetaData().STTitleHelpHTMLPage;
         } 
      }

      public string LatestTemplateVersion 
      { 
         get; 
         set; 
      }
      public string WorkpaperTemplateVersion 
      { 
         get; 
         set; 
      }

      /// <summary>
      /// Not cached: every read calls GetList, so IsValid queries the data access layer once for
      /// each list it checks.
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


      #endregion


      #region Constructor

      /// <summary>
      /// Loads the help page names only if the help file exists; any failure while reading it is
      /// traced and rethrown, so the object is not constructed.
      /// </summary>
      public WorkpaperProperties()
		{
         using (FunctionTimer fnTimer = new FunctionTimer())
         {
            try
            {
               if (File.Exists(Globals.ThisWorkbook.HelpFilePath))
               {
                  m_TitleHelpList = ChmLibrary.GetHtmFileList(Globals.ThisWorkbook.HelpFilePath);
                  // Sorted with the default comparer, giving ordinal-culture string order for the
                  // page names.
                  m_TitleHelpList.Sort();
               }
            }
            catch (Exception e)
            {
               GaldalinTrace.WriteException(e);
               throw;
            }
         }
		}

      #endregion


      #region Public Methods

      public void Initialize()
      {
         using (FunctionTimer fnTimer = new FunctionTimer())
         {
         }
      }

      public void SaveWorkpaperProperties(string strWorkpaperType, string strWorkpaperDescription, string strIndustryType, string strEngagementType, string strWorkpaperSource, string strTitleHelp)
      {
         using (FunctionTimer fnTimer = new FunctionTimer())
         {
            try
            {
               // All six assignments and the save run inside one KTCriticalAction scope, which is
               // disposed even if a step throws.
               using (new KTCriticalAction())
               {
                  Globals.ThisWorkbook.KTDataAccess.GetWorkpaperMetaData().STWPType = strWorkpaperType;
                  Globals.ThisWorkbook.KTDataAccess.GetWorkpaperMetaData().WPDescription = strWorkpaperDescription;
                  Globals.ThisWorkbook.KTDataAccess.GetWorkpaperMetaData().STIndustry = strIndustryType;
                  Globals.ThisWorkbook.KTDataAccess.GetWorkpaperMetaData().STEngagementType = strEngagementType;
                  Globals.ThisWorkbook.KTDataAccess.GetWorkpaperMetaData().STWPSource = strWorkpaperSource;
                  Globals.ThisWorkbook.KTDataAccess.GetWorkpaperMetaData().STTitleHelpHTMLPage = strTitleHelp;
                  // Persists to custom document properties only after every field is set, so a
                  // failure partway through means the save step is never reached.
                  KtDocumentMetaData.SaveCustomDocProperties();
               }
            }
            catch (Exception e)
            {
               GaldalinTrace.WriteException(e);
               throw;
            }
         }
      }

      /// <summary>
      /// Checks run in a fixed order and return false at the first failure, so later fields are not
      /// examined once one fails.
      /// </summary>
      public bool IsValid()
      {
         using (FunctionTimer fnTimer = new FunctionTimer())
         {
            try
            {
               // Valiedate workpaper type
               if (WorkpaperTypeList.IndexOf(WorkpaperType) == -1)
                  return false;

               // Valiedate industry types
               string[] ittype = this.IndustryType.Split(PropertySeparator);

               // With the default "Commercial (Core)", a single part is checked. A stored value
               // "X|Y" passes only if both X and Y are list entries; a trailing separator produces
               // an empty part that fails.
               foreach (string type in ittype)
               {
                  if (IndustryTypeList.IndexOf(type) == -1)
                     return false;
               }

               // Valiedate engagement types
               string[] etype = EngagementType.Split(PropertySeparator);

               foreach (string type in etype)
               {
                  if (EngagementTypeList.IndexOf(type) == -1)
                     return false;
               }

               // Valiedate workpaper source
               if (WorkpaperSourceList.IndexOf(WorkpaperSource) == -1)
                  return false;

               // Valiedate title help
               if (TitleHelpList.IndexOf(TitleHelp) == -1)
                  return false;

               // Validate description
               if (WorkpaperDescription == string.Empty)
                  return false;

               // Reached only when every value is in its list and the description is non-empty. A
               // missing help file leaves TitleHelpList empty, so validation then always fails.
               return true;
            }
            catch (Exception e)
            {
               GaldalinTrace.WriteException(e);
               throw;
            }
         }
      }


      #endregion


      #region Private Methods
      /// <summary>
      /// In Authoring mode, prefers the workpaper's own list and falls back to the title list when
      /// none exists; in any other mode, only the title list is used.
      /// </summary>
      private ArrayList GetList(string listID)
      {
         using (FunctionTimer fnTimer = new FunctionTimer())
         {
            try
            {
               WorkpaperList wpList;

               if (Globals.ThisWorkbook.KTWorkpaperMode == WorkpaperMode.Authoring)
               {
                  wpList = Globals.ThisWorkbook.KTDataAccess.GetWorkpaperListByID(listID);

                  if (wpList == null)
                     wpList = Globals.ThisWorkbook.KTDataAccess.GetTitleListByID(listID);
               }
               else
                  wpList = Globals.ThisWorkbook.KTDataAccess.GetTitleListByID(listID);

               // Returned empty rather than null when neither source has the list, so callers'
               // IndexOf lookups simply return -1.
               ArrayList listArray = new ArrayList();

               if (wpList != null)
               {
                  // Copies only each item's Value, so membership checks compare against those
                  // strings and ignore any other item data.
                  foreach (WorkpaperListItem item in wpList.Items)
                     listArray.Add(item.Value);
               }

               return listArray;

            }
            catch (Exception e)
            {
               GaldalinTrace.WriteException(e);
               throw;
            }
         }
      }
      #endregion // Private Methods
	}
}
