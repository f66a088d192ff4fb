/*
 * Loads each title's flow rules from XML and caches them per title as a map from upper-cased task
 * name to the task's XmlElement. GetFlowRuleData resolves one task through GetData, which calls
 * LoadData on a cache miss. LoadData reads a "FlowRules.xml" beside the application when GetFile
 * finds one, otherwise the content library's file for the title. Lookups of titles and task names
 * ignore case and surrounding spaces.
 */
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.ContentLibrary;
using Galdalin.KnowledgeCoach.Interface;
using System;
using System.Collections.Generic;
using System.Xml;

namespace Galdalin.KnowledgeCoach.DataModel
{
    public class WrapperFlowRuleModel
    {
        #region Static Properties

        private static Dictionary<string, FlowRulesModel> DataList { get; set; }
        #endregion

        #region Public Static Methods
        /// <summary>
        /// Returns null when the title's model cannot be obtained or holds no task with that name.
        /// A null flowRuleName throws inside the try and is traced, which also gives null.
        /// </summary>
        public static XmlElement GetFlowRuleData(string titleID, string flowRuleName)
        {
            try
            {
                FlowRulesModel model = GetData(titleID);

                if (model != null)
                {
                    XmlElement flowRuleData = null;
                    model.TryGetValue(flowRuleName.Trim().ToUpper(), out flowRuleData);

                    return flowRuleData;
                }
            }
            catch (Exception Ex)
            {
                GaldalinTrace.WriteException(Ex);
            }

            return null;
        }

        /// <summary>
        /// LoadData returns an empty model rather than null when the XML is absent or broken, so
        /// such a title is cached empty and is not reloaded on later calls.
        /// </summary>
        public static FlowRulesModel GetData(string titleID)
        {
            try
            {
                FlowRulesModel model = null;

                if (DataList == null) { DataList = new Dictionary<string, FlowRulesModel>(); }

                DataList.TryGetValue(titleID.Trim().ToUpper(), out model);
                if (model == null)
                {
                    model = LoadData(titleID);

                    if (model != null) { DataList.Add(titleID.Trim().ToUpper(), model); }
                }

                return model;
            }
            catch (Exception Ex)
            {
                GaldalinTrace.WriteException(Ex);
            }

            return null;
        }
        #endregion

        #region Private Static Methods
        private static FlowRulesModel LoadData(string titleID)
        {
            using (new FunctionTimer())
            {
                try
                {
                    XmlDocument flowRulesXml = new XmlDocument();
                    FlowRulesModel model = new FlowRulesModel();

                    string flowRulesFile = GetFile();
                    if (flowRulesFile.Trim() == string.Empty)
                    {
                        flowRulesFile = ContentLibrary.ContentLibrary.GetFlowRuleModelXMLFile(titleID);
                        if (!string.IsNullOrEmpty(flowRulesFile)) 
                        { 
                            flowRulesXml.Load(flowRulesFile); 
                        }
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("Flow Rule Model is read from application path.", string.Empty, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                        flowRulesXml.Load(flowRulesFile); 
                    }

                    // DocumentElement is null when no file was loaded, which leaves the model
                    // empty.
                    if (flowRulesXml != null && flowRulesXml.DocumentElement != null)
                    {
                        XmlNodeList taskElementList = flowRulesXml.DocumentElement.SelectNodes("task");
                        if (taskElementList != null && taskElementList.Count > 0)
                        {
                            foreach (XmlElement taskElement in taskElementList)
                            {
                                // Task elements are keyed by their trimmed, upper-cased name
                                // attribute, and a missing name gives the empty-string key. A
                                // second task with the same key makes Add throw; the catch then
                                // discards everything and an empty model is returned.
                                model.Add(taskElement.GetAttribute("name").Trim().ToUpper(), taskElement);
                            }
                        }
                    }

                    return model;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }

                return new FlowRulesModel();
            }
        }

        private static String GetFile()
        {
            using (new FunctionTimer())
            {
                try
                {
                    string assemblyFilePath = System.IO.Path.Combine(CommonFunctions.GetAppPath(), "FlowRules.xml");

                    if (System.IO.File.Exists(assemblyFilePath))
                    {
                        GaldalinTrace.WriteLine("Flow Rule : " + assemblyFilePath);
                        return assemblyFilePath;
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }

                return string.Empty;
            }
        }
        #endregion
    }

    /// <summary>
    /// Maps a normalised task name to its task element, which remains part of the XmlDocument it
    /// was loaded from.
    /// </summary>
    public class FlowRulesModel : Dictionary<string, XmlElement>
    { }
}
