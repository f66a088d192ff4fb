/*
 * Loads and caches, per title ID, the rule templates: condition, then and else expression strings
 * keyed by trimmed upper-case rule id. GetData serves a static cache and calls LoadData on a miss.
 * LoadData prefers 'Rules Templates.xml' in the application folder over the content library file
 * and reads each 'rulestemplate' element. ProgramStepBackWardCompatibility then adds built-in
 * program step templates for any of three keys the file did not define.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.ContentLibrary;
using Galdalin.KnowledgeCoach.Interface;

namespace Galdalin.KnowledgeCoach.DataModel
{
    public class WrapperRulesTemplates : Dictionary<string, RuleTemplate>
    {
        /// <summary>
        /// Static cache keyed by trimmed upper-case title ID, created on first use.
        /// </summary>
        private static Dictionary<string, WrapperRulesTemplates> DataList { get; set; }

        /// <summary>
        /// A failed load is not cached, so each later call retries LoadData and shows the message
        /// again; a null titleID is logged and returns null.
        /// </summary>
        public static WrapperRulesTemplates GetData(string titleID)
        {
            try
            {
                WrapperRulesTemplates data = null;
                if (DataList == null)
                {
                    DataList = new Dictionary<string, WrapperRulesTemplates>();
                }
                DataList.TryGetValue(titleID.Trim().ToUpper(), out data);
                if (data == null)
                {
                    data = LoadData(titleID);
                    if (data != null)
                    {
                        DataList.Add(titleID.Trim().ToUpper(), data);
                    }
                    else
                    {
                        MessageBox.Show("Rules Template not found.");
                    }
                }
                return data;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Any exception makes the load return null, so GetData shows the not-found message.
        /// </summary>
        private static WrapperRulesTemplates LoadData(string titleID)
        {
            using (new FunctionTimer((Func<string>)null))
            {
                try
                {
                    WrapperRulesTemplates objReturn = new WrapperRulesTemplates();
                    XmlDocument xmlDoc = new XmlDocument();
                    RuleTemplate template = new RuleTemplate();
                    string path = GetFile();
                    // The application-folder file overrides the content library file; if neither
                    // gives a path, the empty document makes the root access below throw.
                    if (path.Trim() == string.Empty)
                    {
                        path = ContentLibrary.ContentLibrary.GetRulesTemplateXMLFile(titleID);
                        if (!string.IsNullOrEmpty(path))
                        {
                            xmlDoc.Load(path);
                        }
                    }
                    else
                    {
                        MessageBox.Show("Rules Template is read from application path.", string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        xmlDoc.Load(path);
                    }
                    XmlNodeList elst = xmlDoc.DocumentElement.SelectNodes("rulestemplate");
                    if (elst != null && elst.Count > 0)
                    {
                        foreach (XmlElement xEle in elst)
                        {
                            template = new RuleTemplate();
                            // Each element needs 'condition', 'then' and 'else' children; a
                            // missing one gives null, the InnerText access throws and the whole
                            // load returns null.
                            template.ConditionalExpressionTemplate = xEle.SelectSingleNode("condition").InnerText;
                            template.ThenActionExpressionTemplate = xEle.SelectSingleNode("then").InnerText;
                            template.ElseActionExpressionTemplate = xEle.SelectSingleNode("else").InnerText;
                            template.RuleKey = xEle.GetAttribute("id");
                            // Templates without an id are dropped with no trace message.
                            if (!string.IsNullOrEmpty(template.RuleKey))
                            {
                                // For a repeated id the first template is kept and later ones are
                                // only logged.
                                if (!objReturn.ContainsKey(template.RuleKey.Trim().ToUpper()))
                                {
                                    objReturn.Add(template.RuleKey.Trim().ToUpper(), template);
                                }
                                else
                                {
                                    GaldalinTrace.WriteLine("Duplicate Rules template exists : " + template.RuleKey);
                                }
                            }
                        }
                    }
                    // Runs after the file is read, so file templates under the same keys take
                    // precedence over the built-in ones.
                    ProgramStepBackWardCompatibility(objReturn, titleID);
                    return objReturn;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return null;
            }
        }

        /// <summary>
        /// Returns the full path of the override file in the application folder, or an empty string
        /// when it is absent or the check throws.
        /// </summary>
        private static string GetFile()
        {
            string result;
            using (new FunctionTimer((Func<string>)null))
            {
                try
                {
                    string path1 = CommonFunctions.GetAppPath();
                    string path = Path.Combine(path1, "Rules Templates.xml");
                    if (File.Exists(path))
                    {
                        GaldalinTrace.WriteLine("Rules Templates : " + path);
                        result = path;
                    }
                    else
                    {
                        result = string.Empty;
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    result = string.Empty;
                }
            }
            return result;
        }

        /// <summary>
        /// Adds three built-in templates under fixed upper-case keys, which match file ids because
        /// LoadData upper-cases them. TryGetValue resets template to null for a missing key, so
        /// reusing the variable keeps each check independent.
        /// </summary>
        [Obsolete]
        private static void ProgramStepBackWardCompatibility(WrapperRulesTemplates rulesTemplate, string titleID)
        {
            try
            {
                RuleTemplate template = null;
                rulesTemplate.TryGetValue("PROGRAMSTEPISRECOMMENDEDTEMPLATE", out template);
                if (template == null)
                {
                    template = new RuleTemplate();
                    // The template is added before its fields are set; the dictionary holds the
                    // same object, so the assignments below show through it.
                    rulesTemplate.Add("PROGRAMSTEPISRECOMMENDEDTEMPLATE", template);
                    template.RuleKey = "PROGRAMSTEPISRECOMMENDEDTEMPLATE";
                    template.ConditionalExpressionTemplate = "{0}";
                    template.ThenActionExpressionTemplate = "[object].IsRecommended = Global.True";
                    template.ElseActionExpressionTemplate = "[object].IsRecommended = Global.False";
                }
                rulesTemplate.TryGetValue("PROGRAMSTEPISAPPLICABLETEMPLATE", out template);
                if (template == null)
                {
                    template = new RuleTemplate();
                    rulesTemplate.Add("PROGRAMSTEPISAPPLICABLETEMPLATE", template);
                    template.RuleKey = "PROGRAMSTEPISAPPLICABLETEMPLATE";
                    template.ConditionalExpressionTemplate = "{0}";
                    // Opposite to the recommended template: IsApplicable becomes False when the
                    // condition holds and True otherwise.
                    template.ThenActionExpressionTemplate = "[object].IsApplicable = Global.False";
                    template.ElseActionExpressionTemplate = "[object].IsApplicable = Global.True";
                }
                rulesTemplate.TryGetValue("PROGRAMSTEPMISSINGSIGNOFFDIAGNOSTICS", out template);
                if (template == null)
                {
                    template = new RuleTemplate();
                    rulesTemplate.Add("PROGRAMSTEPMISSINGSIGNOFFDIAGNOSTICS", template);
                    template.RuleKey = "PROGRAMSTEPMISSINGSIGNOFFDIAGNOSTICS";
                    // Only the condition is set here; the then and else expressions keep
                    // RuleTemplate's defaults. The condition repeats its tests over [object] and
                    // the [ParentObject], [ParentParentObject] and [ParentParentParentObject]
                    // placeholders.
                    template.ConditionalExpressionTemplate = "[object].signoff == Global.EmptyString && [object].description != Global.EmptyString && [object].Visible == Global.True && [ParentObject].performedby !# global.NotApplicable && [ParentParentObject].performedby !# global.NotApplicable && [ParentParentParentObject].performedby !# global.NotApplicable && [object].IsDeleted == Global.False && [ParentObject].IsDeleted == Global.False && [ParentParentObject].IsDeleted == Global.False && [ParentParentParentObject].IsDeleted == Global.False";
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
    }
}
