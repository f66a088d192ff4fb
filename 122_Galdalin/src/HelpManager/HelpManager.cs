/*
 * Opens help pages by topic ID with iexplore.exe using a static ID-to-file map. The map is filled
 * from Alias.xml the first time DisplayHelp runs, when the private constructor creates the single
 * instance; later calls reuse it.
 */
using System;
using System.Xml.Linq;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using Galdalin.KnowledgeCoach.TitleInstall;

namespace HelpManager
{

    public  class HelpManager
    {
        public  static Dictionary<string,string> fileName = new Dictionary<string,string>();
        public const string OPENTOPIC = "KnowledgeCoach.htm";

        public const string KNOWLEDGE_COACH_TITLES = "KNOWLEDGE_COACH_TITLES";
        private static HelpManager m_HelpManager;

        private HelpManager()
        {
            LoadFilenamesFromAliasXml();
        }

        private void LoadFilenamesFromAliasXml()
        {
            foreach (XElement choice in XElement.Load(Path.Combine(CommonFunctions.GetAppPath(), @"KC HelpFiles\Data\Alias.xml")).Descendants("Map"))
            {
                // Keys are upper-cased and the first Map entry for a name wins; later duplicates
                // are skipped.
                if(!fileName.ContainsKey(choice.GetAttribute("Name").ToUpper()))
                {
                    fileName.Add(choice.GetAttribute("Name").ToUpper(),choice.GetAttribute("Link"));
                }
            }
        }

        public static void DisplayHelp(string mapID)
        {
            if(m_HelpManager==null)
            {
                m_HelpManager = new HelpManager();
            }
            // The lookup uses mapID unchanged, so only upper-case IDs can match the upper-cased
            // keys, e.g. "TOPIC" matches but "topic" does not.
            if (fileName.ContainsKey(mapID))
            {
                NavigateToURL(Path.Combine(CommonFunctions.GetAppPath() + @"\KC HelpFiles\Content\", fileName[mapID]));
            }
            else
            {
                MessageBox.Show("Help link : " + mapID + " not found.");
            }
        }

        /// <summary>
        /// The url is passed to iexplore.exe as its argument; a start failure is shown in a message
        /// box instead of thrown.
        /// </summary>
        public static void NavigateToURL(string url)
        {
            try
            {
                ProcessStartInfo startInfo = new ProcessStartInfo();
                startInfo.FileName = "iexplore.exe";
                startInfo.Arguments = url;

                Process.Start(startInfo);
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }

        }
    }
}
