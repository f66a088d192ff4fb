/*
 * Holds the rules built for one workpaper; every rule call receives the shared DataReferenceEngine
 * and WorkpaperInfo. BuildRuleInfo turns a RuleTemplate into a RuleInfo: GetConditionList splits
 * the conditional expression into groups of conditions, GetCondition parses each condition into
 * left operand, operator and right operand, and the rule is then associated with data, added and
 * executed. Both adding and executing are gated by CommonFunctions.ConsiderRules. ClearRules
 * undoes the association of each rule before removing it, while Dispose disposes the rules and
 * drops the shared references.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.CommonLibrary.Tracing;

namespace  Galdalin. KnowledgeCoach.Interface
{
    /// <summary>
    /// Base class for list of rules
    /// </summary>
    public class BaseRuleInfoList : List<IRuleInfo>, IDisposable
    {
        #region cons
        /// <summary>
        /// Constructors to create instance of RuleInfoList.
        /// </summary>
        /// <param name="dataReferenceEngine">Data reference engine</param>
        /// <param name="wpInfo">Workpaper information</param>
        public BaseRuleInfoList(IDataReferenceEngine dataReferenceEngine, IWorkpaperInfo wpInfo)
        {
            // These two references are passed to every Execute, AssociateRuleAndData and
            // DeAssociateRuleAndData call; Dispose sets both to null.
            DataReferenceEngine = dataReferenceEngine;
            WorkpaperInfo = wpInfo;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Read and set  dataReferenceEngiene.
        /// </summary>
        public IDataReferenceEngine DataReferenceEngine
        {
            get;
            set;
        }

        /// <summary>
        /// Read and set  WprokpaperInfo.
        /// </summary>
        public IWorkpaperInfo WorkpaperInfo
        {
            get;
            set;
        }

        /// <summary>
        /// Getter of ruleInfo
        /// </summary>
        /// <param name="Id"></param>
        /// <returns></returns>
        public IRuleInfo this[string Id]
        {
            get
            {
                // List.Find returns the first rule whose RuleID matches, or null when none does.
                return Find((ruleInfo) => ruleInfo.RuleID.IsStringEqual(Id));
            }
        }


        #endregion
        #region public methods

        /// <summary>
        /// Check rules is present or not in the list of rules 
        /// </summary>
        /// <param name="ruleInfo"></param>
        /// <returns></returns>
        public bool ContainsRules(RuleInfo ruleInfo)
        {
            try
            {
                // Equality is whatever the rule's Equals defines; BuildRuleInfo relies on this to
                // skip duplicate rules.
                return Exists((rf) => rf.Equals(ruleInfo));
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }

        /// <summary>
        /// Executes the contained rule according to the conditional and actions.
        /// </summary>
        public virtual void ExecuteRules()
        {
            try
            {
                // Rules run in list order. Because the catch is outside the loop, an exception
                // from one rule skips every rule after it.
                if (this.Count > 0)
                {
                    foreach (IRuleInfo ruleInfo in this)
                    {
                        ruleInfo.Execute(DataReferenceEngine, WorkpaperInfo);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Method to add ruleInfo to list
        /// </summary>
        /// <param name="ruleInfo"></param>
        public new void Add(IRuleInfo ruleInfo)
        {
            // Declared with new, so it hides List.Add only for calls made through this type; calls
            // through a List<IRuleInfo> or IList reference skip the ConsiderRules check. When
            // ConsiderRules is false, the rule is dropped without any trace.
            try
            {
                //Should go through the if loop only when PDV Rules are to be considered.
                if (CommonFunctions.ConsiderRules)
                {
                    base.Add(ruleInfo);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion

        #region internal methods

        /// <summary>
        /// Each expression is trimmed and upper-cased, so the placeholder tokens match in any case.
        /// The result is true as soon as any of the four tokens appears in the conditional, then or
        /// else expression. "[PARENTOBJECT]" does not contain "[OBJECT]", so each token needs its
        /// own check. An exception, such as one from a null expression, is traced and the result is
        /// false.
        /// </summary>
        internal bool RuleInfoContainsObjectTemplate(RuleInfo ruleInfo)
        {
            try
            {
                if (ruleInfo != null)
                {
                    if (ruleInfo.ConditionalExpression.Trim().ToUpper().Contains("[OBJECT]")
                        || ruleInfo.ElseActionExpression.Trim().ToUpper().Contains("[OBJECT]")
                        || ruleInfo.ThenActionExpression.Trim().ToUpper().Contains("[OBJECT]"))
                        return true;
                    if (ruleInfo.ConditionalExpression.Trim().ToUpper().Contains("[PARENTOBJECT]")
                        || ruleInfo.ElseActionExpression.Trim().ToUpper().Contains("[PARENTOBJECT]")
                        || ruleInfo.ThenActionExpression.Trim().ToUpper().Contains("[PARENTOBJECT]"))
                        return true;
                    if (ruleInfo.ConditionalExpression.Trim().ToUpper().Contains("[PARENTPARENTOBJECT]")
                        || ruleInfo.ElseActionExpression.Trim().ToUpper().Contains("[PARENTPARENTOBJECT]")
                        || ruleInfo.ThenActionExpression.Trim().ToUpper().Contains("[PARENTPARENTOBJECT]"))
                        return true;
                    if (ruleInfo.ConditionalExpression.Trim().ToUpper().Contains("[PARENTPARENTPARENTOBJECT]")
                        || ruleInfo.ElseActionExpression.Trim().ToUpper().Contains("[PARENTPARENTPARENTOBJECT]")
                        || ruleInfo.ThenActionExpression.Trim().ToUpper().Contains("[PARENTPARENTPARENTOBJECT]"))
                        return true;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }

        /// <summary>
        /// Returns null without a trace when the template, its conditional template or its then
        /// template is null. Otherwise a rule is built, and it is kept only when its conditions
        /// parse to at least one group, it is new or uses an object placeholder, and
        /// AssociateRuleAndData succeeds.
        /// </summary>
        public IRuleInfo BuildRuleInfo(RuleTemplate ruleTemplate, IQueryObjectPropertyInterface queryObjectPropertyInterface, bool IsHideCondition)
        {
            try
            {
                if (ruleTemplate == null || ruleTemplate.ConditionalExpressionTemplate == null || ruleTemplate.ThenActionExpressionTemplate == null)
                {
                    return null;
                }
                RuleInfo ruleInfo = new RuleInfo();
                ruleInfo.RuleID = ruleTemplate.RuleKey;
                // The conditions are parsed from the raw template, while the stored then and else
                // expressions are trimmed.
                ruleInfo.ConditionalDataReferenceExpressions = GetConditionList(ruleTemplate.ConditionalExpressionTemplate);
                ruleInfo.ConditionalExpression = ruleTemplate.ConditionalExpressionTemplate;
                ruleInfo.ThenActionExpression = ruleTemplate.ThenActionExpressionTemplate.Trim();
                // ElseActionExpressionTemplate is not checked for null above, so a template
                // without an else action gets an empty else action here.
                ruleInfo.ElseActionExpression = (ruleTemplate.ElseActionExpressionTemplate ?? string.Empty).Trim();
                // A null or empty condition list falls through to the final return null, with no
                // trace.
                if (ruleInfo.ConditionalDataReferenceExpressions != null && ruleInfo.ConditionalDataReferenceExpressions.Count > 0)
                {
                    // Rules that use an object placeholder skip the duplicate check, so equal
                    // rules of that kind can be added more than once.
                    if (RuleInfoContainsObjectTemplate(ruleInfo) || (ContainsRules(ruleInfo) == false))
                    {
                        // When association fails, the rule is neither added nor executed, and null
                        // is returned.
                        if (ruleInfo.AssociateRuleAndData(DataReferenceEngine, queryObjectPropertyInterface, WorkpaperInfo, IsHideCondition))
                        {
                            Add(ruleInfo);
                            //Should go through the if loop only when PDV Rules are to be considered.
                            if (CommonFunctions.ConsiderRules)
                            {
                                ruleInfo.Execute(DataReferenceEngine, WorkpaperInfo);
                            }
                            // The rule is returned even when ConsiderRules is false and Add did
                            // not store it.
                            return ruleInfo;
                        }
                    }
                    else
                    {
                        GaldalinTrace.WriteLine("Redundant Rule : " + ruleInfo.ConditionalExpression);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return null;
        }

        public void ClearRules()
        {
            try
            {
                // Walks from the last index down, so removing an item never shifts an index that
                // has not been visited yet.
                for (int index = this.Count; index > 0; index--)
                {
                    IRuleInfo ruleInfo = this[index - 1];
                    if (this.Contains(ruleInfo))
                    {
                        // Each rule is de-associated from the data before it leaves the list.
                        ruleInfo.DeAssociateRuleAndData(DataReferenceEngine, WorkpaperInfo);
                        Remove(ruleInfo);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion
        #region private methods

        /// <summary>
        /// Returns null for a null or empty expression. If the expression has a '(', it is split on
        /// ')' into groups; otherwise the whole expression is one group. For example, "(A==1
        /// &amp;&amp; B==2) || (C==3)" splits into "(A==1 &amp;&amp; B==2", " || (C==3" and "". The
        /// first group yields conditions A==1 and B==2, and the next piece's leading "||" becomes
        /// that group's Logicaloperator. The second group yields C==3, and the empty piece is
        /// skipped, giving two ConditionLists.
        /// </summary>
        public static List<ConditionList> GetConditionList(string sConditionalExpression)
        {
            try
            {
                if (string.IsNullOrEmpty(sConditionalExpression))
                    return null;
                List<ConditionList> conditionList = new List<ConditionList>();
                ConditionList conditionlists = null;
                string[] strDataReferenceExpressions;

                if (sConditionalExpression.Contains('('))
                    strDataReferenceExpressions = sConditionalExpression.Split(new char[] { ')' });
                else
                    strDataReferenceExpressions = new string[] { sConditionalExpression };
                for (int i = 0; i < strDataReferenceExpressions.Length; i++)
                {
                    string strDataReferenceExpression = strDataReferenceExpressions[i];
                    if (!string.IsNullOrEmpty(strDataReferenceExpression.Trim()))
                    {
                        conditionlists = new ConditionList();
                        // Removes the leading '(' and any trailing ')' that the split on ')' left
                        // behind.
                        strDataReferenceExpression = strDataReferenceExpression.Trim().TrimStart(new char[] { '(' });
                        strDataReferenceExpression = strDataReferenceExpression.Trim().TrimEnd(new char[] { ')' });
                        string strExpression = strDataReferenceExpression;
                        string strCondition = string.Empty;
                        // Characters are added to strCondition until it ends with "&&" or "||". At
                        // that point the finished condition, including its trailing operator, goes
                        // to GetCondition, and the current character starts the next condition.
                        foreach (char c in strExpression)
                        {
                            if (!(strCondition.Trim().EndsWith("&&") || strCondition.Trim().EndsWith("||")))
                            {
                                strCondition = strCondition + c.ToString();
                                continue;
                            }
                            strCondition = strCondition.TrimStart();
                            ICondition condition = GetCondition(strCondition);
                            strCondition = c.ToString();
                            if (condition != null)
                                conditionlists.Add(condition);
                        }
                        // The last condition of a group has no trailing operator, so it is parsed
                        // here after the loop.
                        if (strCondition != string.Empty)
                        {
                            ICondition condition = GetCondition(strCondition);
                            if (condition != null)
                                conditionlists.Add(condition);
                        }

                        // The operator that joins this group to the next one is taken from the
                        // start of the next piece. It is stripped there so that piece does not
                        // begin with '&' or '|' when it is parsed.
                        if (i + 1 < strDataReferenceExpressions.Length)
                        {
                            if (strDataReferenceExpressions[i + 1].Trim().StartsWith("&&"))
                            {
                                conditionlists.Logicaloperator = "&&";
                                // TrimStart with a char array removes every leading '&', not just
                                // two; the same applies to '|' below.
                                strDataReferenceExpressions[i + 1] = strDataReferenceExpressions[i + 1].Trim().TrimStart("&&".ToCharArray());
                            }
                            if (strDataReferenceExpressions[i + 1].Trim().StartsWith("||"))
                            {
                                conditionlists.Logicaloperator = "||";
                                strDataReferenceExpressions[i + 1] = strDataReferenceExpressions[i + 1].Trim().TrimStart("||".ToCharArray());
                            }
                        }
                        conditionList.Add(conditionlists);
                    }
                }
                return conditionList;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Gets the condition by parsing the given condition string.
        /// </summary>
        /// <param name="sCondition">conditon string</param>
        /// <returns>BaseCondition instance</returns>
        private static ICondition GetCondition(string sCondition)
        {
            // Returns null for null or empty input, or when no operator splits the text into at
            // least two pieces. For example, "A >= 5" matches none of "==", "!=", "#>", "#<",
            // "#!", "<>" or "<=>", so it is split on ">=" and becomes BaseCondition("A", "5",
            // ">=", "&&").
            try
            {
                string[] conditions = null;
                string sOperator = string.Empty;
                string sLogicalOperator = string.Empty;
                if (string.IsNullOrEmpty(sCondition))
                    return null;
                // A trailing "||" sets the logical operator to "||"; anything else, including no
                // trailing operator, gives "&&".
                sLogicalOperator = sCondition.Trim().EndsWith("||") ? "||" : "&&";
                if (sCondition.EndsWith("||") || sCondition.EndsWith("&&"))
                {
                    // Drops the two operator characters, counting from the end of the trimmed
                    // text.
                    sCondition = sCondition.Remove(sCondition.Trim().Length - 2, 2);
                }
                sOperator = "==";
                conditions = sCondition.Split(new string[] { sOperator }, StringSplitOptions.RemoveEmptyEntries);
                // Operators are tried in a fixed order, and each attempt runs only while the split
                // has not succeeded, so longer operators such as ">=" and "<=" are tried before
                // the single "<" and ">".
                if (conditions.Length == 1)
                {
                    sOperator = "!=";
                    conditions = sCondition.Split(new string[] { "!=" }, StringSplitOptions.RemoveEmptyEntries);
                }
                if (conditions.Length == 1)
                {
                    sOperator = "#>";
                    conditions = sCondition.Split(new string[] { sOperator }, StringSplitOptions.RemoveEmptyEntries);
                }
                if (conditions.Length == 1)
                {
                    sOperator = "#<";
                    conditions = sCondition.Split(new string[] { sOperator }, StringSplitOptions.RemoveEmptyEntries);
                }
                if (conditions.Length == 1)
                {
                    sOperator = "#!";
                    conditions = sCondition.Split(new string[] { sOperator }, StringSplitOptions.RemoveEmptyEntries);
                }
                if (conditions.Length == 1)
                {
                    sOperator = "<>";
                    conditions = sCondition.Split(new string[] { sOperator }, StringSplitOptions.RemoveEmptyEntries);
                }
                if (conditions.Length == 1)
                {
                    sOperator = "<=>";
                    conditions = sCondition.Split(new string[] { sOperator }, StringSplitOptions.RemoveEmptyEntries);
                }
                if (conditions.Length == 1)
                {
                    sOperator = ">=";
                    conditions = sCondition.Split(new string[] { sOperator }, StringSplitOptions.RemoveEmptyEntries);
                }
                if (conditions.Length == 1)
                {
                    sOperator = "<=";
                    conditions = sCondition.Split(new string[] { sOperator }, StringSplitOptions.RemoveEmptyEntries);
                }
                if (conditions.Length == 1)
                {
                    sOperator = "><";
                    conditions = sCondition.Split(new string[] { sOperator }, StringSplitOptions.RemoveEmptyEntries);
                }
                if (conditions.Length == 1)
                {
                    sOperator = ">!<";
                    conditions = sCondition.Split(new string[] { sOperator }, StringSplitOptions.RemoveEmptyEntries);
                }
                if (conditions.Length == 1)
                {
                    sOperator = "<";
                    conditions = sCondition.Split(new string[] { sOperator }, StringSplitOptions.RemoveEmptyEntries);
                }
                if (conditions.Length == 1)
                {
                    sOperator = ">";
                    conditions = sCondition.Split(new string[] { sOperator }, StringSplitOptions.RemoveEmptyEntries);
                }
                if (conditions.Length == 1)
                {
                    sOperator = "=!";
                    conditions = sCondition.Split(new string[] { sOperator }, StringSplitOptions.RemoveEmptyEntries);
                }
                if (conditions.Length == 1)
                {
                    sOperator = "!#";
                    conditions = sCondition.Split(new string[] { sOperator }, StringSplitOptions.RemoveEmptyEntries);
                }
                // Only the first two pieces are used, trimmed, as the left and right operands.
                if (conditions.Length > 1)
                {
                    return new BaseCondition(conditions[0].Trim(), conditions[1].Trim(), sOperator, sLogicalOperator);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }
        #endregion

        #region Interface Implementation
        /// <summary>
        /// Methos to release resources
        /// </summary>
        public void Dispose()
        {
            try
            {
                // Each rule is disposed before the list is cleared and the shared references are
                // set to null; after this, ExecuteRules finds an empty list and does nothing.
                foreach (IRuleInfo ruleInfo in this)
                {
                    ruleInfo.Dispose();
                }
                this.Clear();
                WorkpaperInfo = null;
                DataReferenceEngine = null;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion
    }
}
