/*
 * Loads per-title expression definitions from XML and caches one WrapperExpressionInfo per title
 * for the life of the process, keyed by names that are trimmed and upper-cased. GetData checks the
 * static cache and on a miss calls LoadData. LoadData prefers an "Expression Info.xml" beside the
 * application, found by GetFile, over the file the content library supplies for the title. Each
 * expression element becomes an ExpressionInfo whose alias attribute is split into a key/value
 * map. Failures are written to the trace and surface as null.
 */
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.ContentLibrary;
using Galdalin.KnowledgeCoach.Interface;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;


namespace Galdalin.KnowledgeCoach.DataModel
{
    public class WrapperExpressionInfo : Dictionary<string, ExpressionInfo>
    {
        #region Static Properties
        private static Dictionary<string, WrapperExpressionInfo> DataList { get; set; }
        #endregion

        #region Public Static Methods
        /// <summary>
        /// Title IDs match regardless of case and surrounding spaces, so " abc" and "ABC" share one
        /// cache entry. A title with no XML still gets an empty WrapperExpressionInfo cached,
        /// because LoadData returns null only after catching an exception. That null case alone
        /// shows the not-found message and caches nothing, so the next call retries.
        /// </summary>
        public static WrapperExpressionInfo GetData(string titleID)
        {
            try
            {
                WrapperExpressionInfo info = null;

                if (DataList == null) { DataList = new Dictionary<string, WrapperExpressionInfo>(); }

                DataList.TryGetValue(titleID.Trim().ToUpper(), out info);
                if (info == null)
                {
                    info = LoadData(titleID);

                    if (info != null) { DataList.Add(titleID.Trim().ToUpper(), info); }
                    else { System.Windows.Forms.MessageBox.Show("Expression Info not found."); }
                }

                return info;
            }
            catch (Exception Ex)
            {
                GaldalinTrace.WriteException(Ex);
            }

            return null;
        }
        #endregion

        #region Private Static Methods
        private static WrapperExpressionInfo LoadData(string titleID)
        {
            try
            {
                XDocument result = null;

                string xmlFile = GetFile();
                string[] keyValueItem = null;

                WrapperExpressionInfo info = new WrapperExpressionInfo();

                // An override file in the application path wins over the content library and
                // announces itself with a message box. If neither yields a path, result stays null
                // and an empty collection is returned.
                if (xmlFile.Trim() == string.Empty)
                {
                    xmlFile = ContentLibrary.ContentLibrary.GetDataReferenceObjectModelXMLFile(titleID);
                    if (!string.IsNullOrEmpty(xmlFile)) 
                    { 
                        result = XDocument.Load(xmlFile);
                    }
                }
                else
                {
                    MessageBox.Show("Data Reference Object model is read from application path.", string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    result = XDocument.Load(xmlFile);
                }

                if (result != null)
                {
                    IEnumerable<XElement> activities = result.Element("datamodel").Elements("expression");

                    XAttribute attribute = null;

                    foreach (XElement activity in activities)
                    {
                        ExpressionInfo expression = new ExpressionInfo();

                        // The name attribute is required: without it Value throws, the catch below
                        // traces it, and the whole load returns null.
                        expression.Name = activity.Attribute("name").Value;

                        attribute = activity.Attribute("collectionkey");
                        if (attribute != null) { expression.CollectionKey = attribute.Value; }

                        attribute = activity.Attribute("workpaperdatabindingkey");
                        if (attribute != null) { expression.WorkpaperBindingKey = attribute.Value; }

                        attribute = activity.Attribute("aliasname");
                        if (attribute != null)
                        {
                            // The alias attribute holds pipe-separated key:value pairs, so
                            // "a:First|b:Second" gives A→First and B→Second. Pieces without a
                            // colon are skipped, only the text between the first and second colon
                            // becomes the value, and the first occurrence of a key wins.
                            string[] item = attribute.Value.Split('|');

                            foreach (string itemResult in item)
                            {
                                keyValueItem = itemResult.Split(':');

                                if (keyValueItem.Length > 1 && !expression.AliasName.ContainsKey(keyValueItem[0].Trim().ToUpper()))
                                {
                                    expression.AliasName.Add(keyValueItem[0].Trim().ToUpper(), keyValueItem[1]);
                                }
                            }
                        }

                        // Duplicate names keep the first definition; the dictionary key is
                        // normalised, but expression.Name keeps the casing from the file.
                        if (!info.ContainsKey(expression.Name.Trim().ToUpper()))
                        {
                            info.Add(expression.Name.Trim().ToUpper(), expression);
                        }
                    }
                }

                return info;
            }
            catch (Exception Ex)
            {
                GaldalinTrace.WriteException(Ex);
            }

            return null;
        }

        /// <summary>
        /// Returns the override path only when that file exists, otherwise an empty string, which
        /// LoadData takes as the cue to ask the content library.
        /// </summary>
        private static string GetFile()
        {
            using (new FunctionTimer())
            {
                try
                {
                    string assemblyFilePath = Path.Combine(CommonFunctions.GetAppPath(), "Expression Info.xml");

                    if (File.Exists(assemblyFilePath))
                    {
                        GaldalinTrace.WriteLine("Expression Info : " + assemblyFilePath);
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
    /// One expression definition. The constructor gives every property a non-null empty value, so
    /// attributes absent from the XML leave empty strings rather than null. AliasName keys are
    /// upper-cased by LoadData.
    /// </summary>
    public class ExpressionInfo
    {
        #region Constructor
        public ExpressionInfo()
        {
            Name = string.Empty;
            CollectionKey = string.Empty;
            WorkpaperBindingKey = string.Empty;
            AliasName = new Dictionary<string, string>();
        }
        #endregion

        #region Public Properties
        public string Name { get; set; }
        public string CollectionKey { get; set; }
        public string WorkpaperBindingKey { get; set; }
        public Dictionary<string, string> AliasName { get; set; }
        #endregion
    }
}
