/*
 * Builds the rule list for one object row from rule templates. BuildRule first reloads each
 * template's condition, then and else expressions from the title's rule templates data via
 * FillRuleTemplates. It then clears the row's rules and, for each applicable template, substitutes
 * the values FillParams resolves from the row, the operator and the container keywords, before
 * handing the template to the row's rule list. FillParams resolves comma-separated parameter names
 * one way for titles on the new data model and another way for titles on the old one. Templates
 * are edited in place, so the reload must come before substitution on every build, and errors are
 * traced rather than thrown.
 */
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.ContentLibrary;
using Galdalin.KnowledgeCoach.DataModel;
using Galdalin.KnowledgeCoach.DataReferenceEngine;
using Galdalin.KnowledgeCoach.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Galdalin.KnowledgeCoach.DataObjects
{
    public class RuleBuilder
    {
        #region .......... Function : BuildRule ..........
        /// <summary>
        /// Rebuilds row.RulesList from scratch, and a null row does nothing. Any exception is
        /// traced and ends the build, leaving only the rules added before it, since the list has
        /// already been cleared.
        /// </summary>
        public static void BuildRule(IObject row)
        {
            try
            {
                if (row == null)
                    return;

                List<string> list = new List<string>();
                string[] notApplicableDiagnosticsList = null;
                // Entries are compared exactly as split, so "R1,R2" excludes keys R1 and R2, while
                // "R1, R2" leaves " R2" with a leading space that never matches a trimmed key. A
                // null NotApplicableDiagnostics throws here and ends the build in the handler.
                notApplicableDiagnosticsList = row.NotApplicableDiagnostics.Trim().ToUpper().Split(',');

                // Reloads raw expressions for templates found in the title's templates data, so a
                // second build does not start from expressions already filled in by the previous
                // one.
                FillRuleTemplates(row.MainObjectCollection.RuleTemplates, row.MainObjectCollection.Container.TitleID);

                // Created on the first build and reused on later builds.
                if (row.RulesList == null)
                    row.RulesList = new BaseRuleInfoList(row.MainObjectCollection.Container.BinderDataStore.DataReferenceEngine, row.MainObjectCollection.Container);

                bool doesTitleSupportNewDataModel = row.MainObjectCollection.Container.BinderDataStore.DoesTitleUseNewDataModel(row.MainObjectCollection.Container.TitleID);

                // Removing all the rules, so they can be added back.
                row.RulesList.ClearRules();

                if (row.MainObjectCollection.RuleTemplates != null)
                {
                    foreach (RuleTemplate template in row.MainObjectCollection.RuleTemplates)
                    {
                        // Skip template associated diagnotics if it is already marked not applicable
                        if (notApplicableDiagnosticsList != null)
                            if (notApplicableDiagnosticsList.Contains(template.RuleKey.Trim().ToUpper()))
                                continue;

                        // Checked on the raw parameters; a HIDECONDITION flag skips the cell
                        // lookup below and is passed on to BuildRuleInfo.
                        bool doesRuleContainHideConditionFlag = template.ConditionParams.IsStringContains("HIDECONDITION");

                        template.ConditionalExpressionTemplate = CommonFunctions.ReplaceFormattedString(template.ConditionalExpressionTemplate, FillParams(template.ConditionParams, row, doesTitleSupportNewDataModel));
                        template.ConditionalExpressionTemplate = CommonFunctions.ReplaceString(template.ConditionalExpressionTemplate, "{OPERATOR}", template.OperatorParams);

                        // On the new data model, a filled condition that is not a pure condition
                        // is taken as a cell key. If that cell's value is a pure condition, it
                        // becomes the condition and is filled again; otherwise the template yields
                        // no rule.
                        if (doesTitleSupportNewDataModel && (!CommonFunctions.IsExpressionPureCondition(template.ConditionalExpressionTemplate) && !doesRuleContainHideConditionFlag))
                        {
                            IObjectProperty property = row.SearchCellsBasedOnKey(template.ConditionalExpressionTemplate);

                            if (property != null && !string.IsNullOrEmpty(property.Value) && (CommonFunctions.IsExpressionPureCondition(property.Value)))
                            {
                                template.ConditionalExpressionTemplate = CommonFunctions.ReplaceFormattedString(property.Value, FillParams(template.ConditionParams, row, doesTitleSupportNewDataModel));
                                template.ConditionalExpressionTemplate = CommonFunctions.ReplaceString(template.ConditionalExpressionTemplate, "{OPERATOR}", template.OperatorParams);
                            }
                            else
                                continue;
                        }

                        // Then and else parameters are resolved separately, each through its own
                        // FillParams call.
                        template.ThenActionExpressionTemplate = CommonFunctions.ReplaceFormattedString(template.ThenActionExpressionTemplate, FillParams(template.ThenParams, row, doesTitleSupportNewDataModel));
                        template.ElseActionExpressionTemplate = CommonFunctions.ReplaceFormattedString(template.ElseActionExpressionTemplate, FillParams(template.ElseParams, row, doesTitleSupportNewDataModel));

                        // Keyword replacement runs last, on the filled expressions.
                        template.ConditionalExpressionTemplate = CommonFunctions.ReplaceKeywords(template.ConditionalExpressionTemplate, row.MainObjectCollection.Container);
                        template.ThenActionExpressionTemplate = CommonFunctions.ReplaceKeywords(template.ThenActionExpressionTemplate, row.MainObjectCollection.Container);
                        template.ElseActionExpressionTemplate = CommonFunctions.ReplaceKeywords(template.ElseActionExpressionTemplate, row.MainObjectCollection.Container);

                        // Now build rule.
                        row.RulesList.BuildRuleInfo(template, row, doesRuleContainHideConditionFlag);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion

        #region .......... Function : FillParams ..........
        /// <summary>
        /// Maps each comma-separated entry of paramTemplate to a value, returning an array of the
        /// same length and order. Returns null when either input is null or after a traced
        /// exception. Example on the old model: "plan materiality,#X" gives the processed value of
        /// the PLAN MATERIALITY cell, then X after keyword replacement.
        /// </summary>
        public static string[] FillParams(string paramTemplate, IObject row, bool doesTitleSupportNewDataModel)
        {
            try
            {
                if (paramTemplate == null || row == null)
                    return null;

                string[] arr = paramTemplate.Split(',');

                string propertyKey = string.Empty;

                IObjectProperty cellInfo = null;

                for (int i = 0; i < arr.Length; i++)
                {
                    // New data model: the trimmed entry is resolved by ReplacewordsInRow with its
                    // case kept.
                    if (doesTitleSupportNewDataModel)
                    {
                        propertyKey = arr[i].Trim();
                        propertyKey = CommonFunctions.ReplacewordsInRow(propertyKey, row);
                    }
                    else
                    {
                        // Old model: plain names are uppercased for lookup, while #-prefixed
                        // entries keep their case.
                        if (!arr[i].Trim().StartsWith("#"))
                            propertyKey = arr[i].Trim().ToUpper();
                        else
                            propertyKey = arr[i].Trim();

                        if (propertyKey.StartsWith("#"))
                        {
                            // Every '#' is removed, and the keyword replacement result is used
                            // whether or not it reports a match.
                            propertyKey = propertyKey.Replace("#", string.Empty);
                            BinderDataStore.ReplaceKeyWordInRuleTemplate(ref propertyKey, row);
                        }
                        // THE FOLLOWING CODE DOES PROPER FIELD KEY BASED ON WORD LIKE : PLAN MATERIALITY
                        else if (!BinderDataStore.ReplaceKeyWordInRuleTemplate(ref propertyKey, row) && !string.IsNullOrEmpty(propertyKey))
                        {
                            // Reached only when the name is not a keyword; a matching cell
                            // supplies its value after formatted-text and reference keyword
                            // processing.
                            cellInfo = row.SearchCellsBasedOnKey(propertyKey);

                            if (cellInfo != null)
                            {
                                propertyKey = ContentLibrary.ContentLibrary.ProcessFormattedTextAndReplaceRefKeyWords(cellInfo.Value, row.MainObjectCollection.Container.TitleID);
                            }
                            else
                            {
                                GaldalinTrace.WriteLine("**** Error : property name " + propertyKey + " not found in object model. Please check the object model or rules template associated to it.");

                                if (CommonFunctions.ShowDebugMessages)
                                {
                                    MessageBox.Show("DIAGNOSTICS : **** Error : property name " + propertyKey + " not found in object model." + Environment.NewLine +
                                                             "Collection : " + row.MainObjectCollection.Key + Environment.NewLine +
                                                             "Please check the object model or rules template associated to it.");
                                }

                                // A name found in no cell becomes an empty value, so the array
                                // keeps its positions.
                                propertyKey = string.Empty;
                            }
                        }
                    }

                    arr[i] = propertyKey;
                }

                return arr;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return null;
        }
        #endregion

        #region .......... Function : EvaluateIfStringHasAnyExpression ..........
        /// <summary>
        /// Replaces the first brace-delimited expression with its value from the data reference
        /// engine. Example: "Total {A1}", with A1 resolving to 5, gives "Total 5"; every other
        /// "{A1}" is replaced too, while different expressions stay as they are. With no value, the
        /// input is returned unchanged. A null input or a '}' before the first '{' throws, giving
        /// an empty string.
        /// </summary>
        private static string EvaluateIfStringHasAnyExpression(string stringValue, DataReferenceEngine.DataReferenceEngine dataReferenceEngine, IWorkpaperInfo wpInfo)
        {
            try
            {
                if (!stringValue.Contains('{'))
                    return stringValue;

                IDREData dreData = null;
                var idx = stringValue.IndexOf('{');
                var idxend = stringValue.IndexOf('}');

                string newString = String.Empty;

                // Takes the text from the first '{' to the first '}', braces included.
                string replaceValue = stringValue.Substring(idx, idxend - idx + 1);
                string expression = replaceValue.Trim("{}".ToCharArray());

                dreData = dataReferenceEngine.GetDREData(expression, wpInfo);

                if (dreData != null && !string.IsNullOrEmpty(dreData.Value))
                {
                    newString = stringValue.Replace(replaceValue, dreData.Value);
                }

                if (String.IsNullOrEmpty(newString))
                {
                    return stringValue;
                }
                else
                {
                    return newString;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return string.Empty;
        }
        #endregion

        #region .......... Function : FillRuleTemplates ..........
        /// <summary>
        /// Copies the three expression templates from the title's rule templates data onto each
        /// collection template with the same trimmed, uppercased RuleKey. Templates with no match
        /// keep their current expressions, and a null list or missing data changes nothing.
        /// </summary>
        private static void FillRuleTemplates(List<RuleTemplate> ruleTemplateList, string titleID)
        {
            try
            {
                if (ruleTemplateList == null)
                    return;

                RuleTemplate ruleTemplateFromRuleTemplatesFile = null;

                WrapperRulesTemplates ruleTemplateWrapper = WrapperRulesTemplates.GetData(titleID);

                foreach (RuleTemplate ruleTemplateFromCollection in ruleTemplateList)
                {
                    // get the template from Rule Templates file using it key. Koys are identical in both Collections and Rule Templates
                    if (ruleTemplateWrapper != null && ruleTemplateWrapper.TryGetValue(ruleTemplateFromCollection.RuleKey.Trim().ToUpper(), out ruleTemplateFromRuleTemplatesFile))
                    {
                        ruleTemplateFromCollection.ConditionalExpressionTemplate = ruleTemplateFromRuleTemplatesFile.ConditionalExpressionTemplate;
                        ruleTemplateFromCollection.ThenActionExpressionTemplate = ruleTemplateFromRuleTemplatesFile.ThenActionExpressionTemplate;
                        ruleTemplateFromCollection.ElseActionExpressionTemplate = ruleTemplateFromRuleTemplatesFile.ElseActionExpressionTemplate;
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion
    }
}
