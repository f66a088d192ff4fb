/*
 * Shows help topics. The first DisplayHelp call creates the single HelpManager, whose constructor
 * reads the Map elements of Alias.xml in the application's KC HelpFiles\Data folder into the
 * static fileName table. DisplayHelp then looks the topic ID up in that table, joins the matching
 * link to the KC HelpFiles\Content folder and passes the path to NavigateToURL, which starts it as
 * a process. An unknown ID shows a message box instead. Each method traces an exception and
 * rethrows it.
 */
using Galdalin.CommonLibrary.Logging;
using Galdalin.CommonLibrary.Tracing;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace Galdalin.KnowledgeCoach.Interface
{
    /// <summary>
    /// Help Manager class. Is responsible to manage all help functions exposed by KC
    /// </summary>
    public class HelpManager
    {
        public const string OPENTOPIC = "KnowledgeCoach.htm";

        /// <summary>
        /// Maps each Map element's Name, upper-cased, to its Link. It is static and filled by the
        /// constructor, so every caller shares it and it stays empty until the first DisplayHelp
        /// call.
        /// </summary>
        public static Dictionary<string, string> fileName = new Dictionary<string, string>();

        //store list of all help topic names
        public const string ADD_AUDIT_AREA = "ADD_AUDIT_AREA";
        public const string AUDIT_AREAS = "AUDIT_AREAS";
        public const string ADD_FINANCIAL_STATEMENT_LEVEL_RISK = "ADD_FINANCIAL_STATEMENT_LEVEL_RISK";
        public const string ADD_COMPLIANCE_REQUIREMENT_LEVEL_RISK = "ADD_COMPLIANCE_REQUIREMENT_LEVEL_RISK";
        public const string ADD_MAJOR_PROGRAM_LEVEL_RISKS = "ADD_MAJOR_PROGRAM_LEVEL_RISKS";
        public const string ADD_SPECIFIC_RISK = "ADD_SPECIFIC_RISK";
        public const string PROGRAM_STEP_LIBRARY = "PROGRAM_STEP_LIBRARY";
        public const string TIPS = "TIPS";
        public const string INSERT_KC_ROW = "INSERT_KC_ROW";
        public const string ASSOCIATE_WORKPAPER = "ASSOCIATE_WORKPAPER";
        public const string NEW_KC_WORKPAPER = "NEW_KC_WORKPAPER";
        public const string DIAGNOSTICS = "DIAGNOSTICS";
        public const string CONFIGURE_SIGN_OFF = "CONFIGURE_SIGN_OFF";
        public const string CONVERTING_TO_KNOWLEDGE_COACH = "CONVERTING_TO_KNOWLEDGE_COACH";
        public const string MORE_ABOUT_THE_PRIMARY_TITLE = "MORE_ABOUT_THE_PRIMARY_TITLE";
        public const string KNOWLEDGE_COACH_TITLES = "KNOWLEDGE_COACH_TITLES";
        public const string PROGRAM_STEP_LIBRARY_NOT_ANSWERED = "PROGRAM_STEP_LIBRARY_NOT_ANSWERED";
        public const string PUBLISH_WORKPAPERS = "PUBLISH_WORKPAPERS";
        public const string RISK_PANE = "RISK_PANE";
        public const string ANSWER_EFFECTS = "ANSWER_EFFECTS";
        public const string TEMPLATE_UPDATES = "TEMPLATE_UPDATES";
        public const string VIEW_CONTENT_UPDATES = "VIEW_CONTENT_UPDATES";
        public const string WORKPAPER_CANNOT_BE_INSERTED = "WORKPAPER_CANNOT_BE_INSERTED";
        public const string PASTE_WORKPAPER_OPTIONS_KC = "PASTE_WORKPAPER_OPTIONS_KC";
        public const string HELP_ON_LICENSING = "HELP_ON_LICENSING";
        public const string CUSTOMIZATION_REVIEW = "CUSTOMIZATION_REVIEW";
        public const string NO_FLOATIE_VALUE = "NO_FLOATIE_VALUE";
        public const string DUPLICATE_WORKPAPER = "DUPLICATE_WORKPAPER";
        /// <summary>
        /// Unlike the others, this name drops underscores that its value keeps; DisplayHelp matches
        /// the value, LIBRARYAREA_FOR_CUSTOMAUDITPROGRAM, against the upper-cased alias names.
        /// </summary>
        public const string LIBRARYAREAFORCUSTOMAUDITPROGRAM = "LIBRARYAREA_FOR_CUSTOMAUDITPROGRAM";
        public const string GETTING_TITLE_CONTENT= "GETTING_TITLE_CONTENT";
        
        

        /// <summary>
        /// The constructor is private, so DisplayHelp's null check on m_HelpManager is the only way
        /// an instance gets built. If loading fails, the exception propagates, m_HelpManager stays
        /// null and the next DisplayHelp call loads the file again.
        /// </summary>
        private HelpManager()
        {
            using (var functionTimer = new FunctionTimer())
            {
                try
                {
                    LoadFilenamesFromAliasXml();
                }
                catch (Exception exception)
                {
                    GaldalinTrace.WriteException(exception);
                    throw;
                }
            }
        }

        private void LoadFilenamesFromAliasXml()
        {
            using (var functionTimer = new FunctionTimer())
            {
                try
                {
                    var doc = new XmlDocument();
                    //KC HELP DIRECTORY IS WITHIN THE APP PATH
                    doc.Load(Path.Combine(CommonFunctions.GetAppPath(), @"KC HelpFiles\Data\Alias.xml"));
                    // Only direct children of the root element named Map are read.
                    var mapElements = doc.DocumentElement.SelectNodes("Map");
                    foreach (XmlElement element in mapElements)
                    {
                        // Only the first Map for a name is kept, and names that differ only in
                        // case collide: Tips and TIPS both become TIPS. The check also lets a
                        // retried load skip entries that an earlier failed load already added. A
                        // Map without a Name or Link attribute throws here.
                        if (!fileName.ContainsKey(element.Attributes["Name"].Value.ToUpper()))
                        {
                            fileName.Add(element.Attributes["Name"].Value.ToUpper(), element.Attributes["Link"].Value);
                        }
                    }
                }
                catch (Exception exception)
                {
                    GaldalinTrace.WriteException(exception);
                    throw;
                }
            }
        }

        public static void DisplayHelp(string mapID)
        {
            using (var functionTimer = new FunctionTimer(mapID))
            {
                try
                {
                    if (m_HelpManager == null)
                    {
                        m_HelpManager = new HelpManager();
                    }
                    // The lookup is exact and mapID is not upper-cased, so only upper-case IDs
                    // such as the constants above can match; tips would show "Help link : tips not
                    // found."
                    if (HelpManager.fileName.ContainsKey(mapID))
                        NavigateToURL(Path.Combine(CommonFunctions.GetAppPath() + @"\KC HelpFiles\Content\", HelpManager.fileName[mapID]));
                    else
                        MessageBox.Show("Help link : " + mapID + " not found.");

                }
                catch (Exception exception)
                {
                    GaldalinTrace.WriteException(exception);
                    throw;
                }
            }
        }

        public static void NavigateToURL(string url)
        {
            using (var functionTimer = new FunctionTimer(url))
            {
                try
                {
                    // Process.Start hands the path to the shell, so a help page opens in the
                    // program associated with its file type.
                    System.Diagnostics.Process.Start(url);

                }
                catch (Exception exception)
                {
                    GaldalinTrace.WriteException(exception);
                    throw exception;
                }
            }
        }

        private static void CleanupOldTempFiles()
        {
            using (var functionTimer = new FunctionTimer())
            {
            }
        }

        private static HelpManager m_HelpManager;
    }
}
