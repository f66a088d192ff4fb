/*
 * Holds one workpaper element's visibility state and the hide rule that drives it.
 * GetHideConditonalRuleInfo turns a hide expression into rule info and starts watching the data
 * each condition reads. EvaluateHideConditionalRule later runs that rule after [CURRENT]
 * placeholders are swapped for indexes by ReplacewithIndex. Serialize re-evaluates the rule, moves
 * the old visibility into CurrentVisibleState, derives VisibleState and writes a "welem" node;
 * Deserialize reads those attributes back. Dispose releases the template and the binder and
 * workpaper store references.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.DataObjects;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.DataObjects
{
    /// <summary>
    /// Most methods trace and swallow exceptions and return null, false or an empty string instead
    /// of throwing, so callers must check those results.
    /// </summary>
    public class BaseWorkpaperElementData : IWorkpaperElementData, IDisposable
    {
        /// <summary>
        /// Creates a new empty template and leaves BinderDataStore and Workpaper null. Until they
        /// are assigned, rule building that reaches the binder store throws and is traced, ending
        /// as null.
        /// </summary>
        public BaseWorkpaperElementData()
        {
            try
            {
                ElementTemplate = new BaseElementTemplate();
                HideElement = false;
                LastSaveHideElement = false;
                CurrentVisibleState = false;
                VisibleState = ElementVisibleState.Visible;
                HasSerializeOccurredOnce = false;
            }
            catch (Exception error)
            {
                GaldalinTrace.WriteException(error);
            }
        }
        /// <summary>
        /// Uses the given template and stores as they are. Like the other constructor, the element
        /// starts not hidden, with VisibleState set to Visible.
        /// </summary>
        public BaseWorkpaperElementData(BaseElementTemplate elementTemplate, IBinderDataStore binderDataStore, WorkpaperDataStore wpDataStore)
        {
            try
            {
                ElementTemplate = elementTemplate;
                BinderDataStore = binderDataStore;
                Workpaper = wpDataStore;
                HideElement = false;
                LastSaveHideElement = false;
                CurrentVisibleState = false;
                VisibleState = ElementVisibleState.Visible;
                HasSerializeOccurredOnce = false;
            }
            catch (Exception error)
            {
                GaldalinTrace.WriteException(error);
            }
        }

        #region IWorkpaperElementData Members

        /// <summary>
        /// Reads and writes through ElementTemplate, so it throws when the template is null.
        /// </summary>
        public ElementType ElementType
        {
            get
            {
                return ElementTemplate.ElementType;
            }
            set
            {
                ElementTemplate.ElementType = value;
            }
        }
        public BaseElementTemplate ElementTemplate { get; set; }
        public IBinderDataStore BinderDataStore { get; set; }
        public WorkpaperDataStore Workpaper { get; set; }
        /// <summary>
        /// Result of the most recent hide-rule evaluation; Serialize overwrites it each time it
        /// runs.
        /// </summary>
        public bool HideElement { get; set; }
        /// <summary>
        /// Snapshot of HideElement taken by SaveCurrentElementState and restored by
        /// RecoverElementStateFromLastSaved.
        /// </summary>
        public bool LastSaveHideElement { get; set; }
        /// <summary>
        /// Serialize sets this to the visibility from before its own re-evaluation, that is, to the
        /// negation of the previous HideElement.
        /// </summary>
        public bool CurrentVisibleState { get; set; }
        public ElementVisibleState VisibleState { get; set; }
        public string TipSource { get; set; }
        /// <summary>
        /// Only Serialize sets this to true, and only once it has built the whole node.
        /// </summary>
        public bool HasSerializeOccurredOnce { get; set; }

        /// <summary>
        /// The "as" cast yields null when Workpaper is a WorkpaperDataStore of another kind, and
        /// also after Dispose has cleared Workpaper.
        /// </summary>
        public BinderWorkpaperDataStore WorkpaperDataStore
        {
            get
            {
                return Workpaper as BinderWorkpaperDataStore;
            }
        }

        public string ElementId
        {
            get
            {
                return ElementTemplate.ElementId;
            }
            set
            {
                ElementTemplate.ElementId = value;
            }
        }

        /// <summary>
        /// Does nothing here; subclasses may override it.
        /// </summary>
        public virtual void Refresh()
        {
        }

        /// <summary>
        /// Returns null when the expression is blank, when CommonFunctions.ConsiderRules is false,
        /// or when any step throws; a null expression throws on Trim and also ends as null.
        /// </summary>
        public IRuleInfo GetHideConditonalRuleInfo(IRuleInfo currentRuleInfo, string sHideConditionalExpression, List<string> CurrentIndexLst)
        {
            try
            {
                if ((sHideConditionalExpression.Trim() != string.Empty) && (CommonFunctions.ConsiderRules == true))
                {
                    RuleTemplate template = new RuleTemplate();
                    IRuleInfo ruleInfo = null;
                    string DREInstanceID = string.Empty;
                    // Indexes are substituted first, so the reuse test below compares the indexed
                    // text with the current rule's expression, ignoring case and outer spaces.
                    template.ConditionalExpressionTemplate = ReplacewithIndex(sHideConditionalExpression, CurrentIndexLst);
                    // Avoiding Building the RuleInfo again is the current RuleInfo is the same
                    if ((currentRuleInfo != null &&
                        (template.ConditionalExpressionTemplate.Trim().ToUpper() ==
                        currentRuleInfo.ConditionalExpression.Trim().ToUpper())))
                    {
                        ruleInfo = currentRuleInfo;
                    }
                    else
                    {
                        // A fresh list is built and only its first rule is kept. An empty list
                        // yields null, which skips the watching loop and is returned as is.
                        BaseRuleInfoList ruleInfoList = new BaseRuleInfoList(BinderDataStore.DataReferenceEngine, WorkpaperDataStore);
                        ruleInfoList.BuildRuleInfo(template, null, false);
                        ruleInfo = (ruleInfoList.Count > 0) ? ruleInfoList[0] : null;
                    }
                    // Booleans
                    if (ruleInfo != null)
                    {
                        foreach (ConditionList conditionList in ruleInfo.ConditionalDataReferenceExpressions)
                        {
                            foreach (ICondition condition in conditionList)
                            {
                                // Each condition's left side is indexed the same way as the
                                // expression and then looked up in the engine's cache. Only
                                // results that are BaseDREData get a visibility watcher; any other
                                // result is skipped without error.
                                DREInstanceID = ReplacewithIndex(condition.LHS, CurrentIndexLst);
                                BaseDREData dreData = BinderDataStore.DataReferenceEngine.GetCachedDREData(DREInstanceID, WorkpaperDataStore) as BaseDREData;
                                if (dreData != null)
                                {
                                    WorkpaperDataStore.ObjectChangeWatcher.StartWatchingElementVisibleProperty(dreData);
                                }
                            }
                        }
                    }
                    // Even a reused rule runs the watching loop above, so every call registers its
                    // watchers again.
                    return ruleInfo;
                }
            }
            catch (Exception error)
            {
                GaldalinTrace.WriteException(error);
            }
            return null;
        }

        /// <summary>
        /// Returns false for a null rule or an error. With several condition lists, all of them
        /// are indexed before the rule is evaluated once.
        /// </summary>
        public bool EvaluateHideConditionalRule(IRuleInfo ruleInfo, List<string> CurrentIndexLst)
        {
            try
            {
                if (ruleInfo != null)
                {
                    // This instance is only a placeholder; it is replaced for each condition
                    // inside the loop.
                    BaseCondition condition = new BaseCondition();
                    bool bEvalHideCondition = false;
                    string LHS = string.Empty;
                    string RHS = string.Empty;

                    List<ICondition> conditions = new List<ICondition>();
                    List<ICondition> indexedConditions = new List<ICondition>();
                    foreach (ConditionList conditionList in ruleInfo.ConditionalDataReferenceExpressions)
                    {
                        foreach (ICondition currCondition in conditionList)
                        {
                            // Copies the unindexed sides before the rule's own conditions are
                            // rewritten in place, because EvaluateCondition reads them from
                            // ruleInfo. For example, LHS "T[CURRENT]" with indexes ["3"] becomes
                            // "T[3]" (before ReplaceKeywords) for evaluation and is restored
                            // afterwards, so a later call with ["4"] can substitute again.
                            condition = new BaseCondition();
                            condition.LHS = currCondition.LHS;
                            condition.RHS = currCondition.RHS;
                            currCondition.LHS = ReplacewithIndex(currCondition.LHS, CurrentIndexLst);
                            currCondition.RHS = ReplacewithIndex(currCondition.RHS, CurrentIndexLst);
                            conditions.Add(condition);
                            indexedConditions.Add(currCondition);
                        }
                    }
                    bEvalHideCondition = ruleInfo.EvaluateCondition(BinderDataStore.DataReferenceEngine, WorkpaperDataStore);
                    // Both lists are filled in the same order, so position i pairs each saved copy
                    // with the condition it came from.
                    for (int i = 0; i < conditions.Count; i++)
                    {
                        indexedConditions[i].LHS = conditions[i].LHS;
                        indexedConditions[i].RHS = conditions[i].RHS;
                    }
                    return bEvalHideCondition;
                }
            }
            catch (Exception error)
            {
                GaldalinTrace.WriteException(error);
            }
            return false;
        }

        /// <summary>
        /// Handles property-change events. Only a property named Value, compared after trimming and
        /// ignoring case, makes the binder workpaper notify; other names are ignored. A null
        /// PropertyName throws and is traced.
        /// </summary>
        public void DataChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            try
            {
                if (e.PropertyName.Trim().ToUpper() == "VALUE")
                {
                    WorkpaperDataStore.NotificationDispatcher.NotifyWorkpaper();
                }
            }
            catch (Exception error)
            {
                GaldalinTrace.WriteException(error);
            }
        }

        #endregion

        #region Private Objects
        /// <summary>
        /// Replaces [CURRENT] placeholders with indexes. The last placeholder takes the last index
        /// and the rest follow backwards; placeholders beyond the supplied indexes get 0. For
        /// example, "A[CURRENT].B[CURRENT]" with ["2","5"] gives "A[2].B[5]", and with an empty
        /// list it gives "A[0].B[0]", both before ReplaceKeywords.
        /// </summary>
        public string ReplacewithIndex(string Expression, List<string> Indexer)
        {
            try
            {
                if (string.IsNullOrEmpty(Expression) || Indexer == null)
                {
                    return string.Empty;
                }

                // Splitting on ']' removes the closing brackets. Below, one is put back only after
                // pieces that contain '['.
                string[] Splitters = Expression.Split(']');
                string FinalExpression = string.Empty;

                int iCounter = Indexer.Count - 1;
                string actualIndex = "";
                // The pieces are walked from the end, with each one added in front of the result,
                // so the index counter moves backwards in step with them.
                for (int i = Splitters.Length - 1; i >= 0; i--)
                {
                    // A matching piece is trimmed and upper-cased as a whole before substitution,
                    // so any other text in it changes case too; pieces without CURRENT keep their
                    // case.
                    if (Splitters[i].Trim().ToUpper().EndsWith("CURRENT"))
                    {
                        // Once iCounter falls below zero because placeholders outnumber indexes,
                        // the placeholder gets "0".
                        actualIndex = Indexer.Count > iCounter && iCounter >= 0 ? Indexer[iCounter].ToString() : "0";
                        Splitters[i] = Splitters[i].Trim().ToUpper().Replace("[CURRENT", "[" + actualIndex);
                        iCounter -= 1;
                    }
                    if (Splitters[i].LastIndexOf("[") > -1)
                    {
                        FinalExpression = Splitters[i] + "]" + FinalExpression;
                    }
                    else
                    {
                        FinalExpression = Splitters[i] + FinalExpression;
                    }
                }

                // Keywords are replaced in the whole assembled expression, using this element's
                // binder workpaper store.
                FinalExpression = CommonFunctions.ReplaceKeywords(FinalExpression, WorkpaperDataStore);
                return FinalExpression;
            }
            catch (Exception error)
            {
                GaldalinTrace.WriteException(error);
            }
            return string.Empty;
        }

        #endregion

        /// <summary>
        /// Builds with an empty index list, so every [CURRENT] becomes [0]. Passing the existing
        /// rule info lets an unchanged expression reuse it. When ConsiderRules is false the call
        /// returns null, which clears the stored rule.
        /// </summary>
        public virtual void BuildHideRule()
        {
            try
            {
                if (ElementTemplate.HideConditionalExpression != string.Empty)
                {
                    ElementTemplate.HideConditionalRuleInfo = GetHideConditonalRuleInfo(ElementTemplate.HideConditionalRuleInfo, ElementTemplate.HideConditionalExpression, new List<string>());
                }
            }
            catch (Exception error)
            {
                GaldalinTrace.WriteException(error);
            }
        }

        /// <summary>
        /// Saves only HideElement; the other visibility fields are not part of the snapshot.
        /// </summary>
        public virtual void SaveCurrentElementState()
        {
            LastSaveHideElement = HideElement;
        }

        public virtual void RecoverElementStateFromLastSaved()
        {
            HideElement = LastSaveHideElement;
        }

        /// <summary>
        /// Change hooks do nothing in the base element, and both Can checks below always return
        /// true.
        /// </summary>
        public virtual void AcceptChanges(string identifier)
        {
        }

        public virtual void RejectChanges(string identifier)
        {
        }

        public virtual bool CanAcceptChanges(string identifier)
        {
            return true;
        }

        public virtual bool CanRejectChanges(string identifier)
        {
            return true;
        }

        #region Serialization

        /// <summary>
        /// Serializing also recomputes visibility, so it changes HideElement, CurrentVisibleState
        /// and VisibleState. A null TipExpression or TextWhenHidden throws on ToString, and the
        /// method then returns null.
        /// </summary>
        public virtual XmlNode Serialize(XmlDocument xDocument)
        {
            try
            {
                // Step -1 Create the Elements Node
                XmlNode elemNode = xDocument.CreateNode(XmlNodeType.Element, "welem", string.Empty);

                // Must run before HideElement is reassigned, because it captures the visibility
                // from the previous evaluation. A null rule evaluates to false, so the element
                // becomes not hidden.
                CurrentVisibleState = !HideElement;
                HideElement = EvaluateHideConditionalRule(ElementTemplate.HideConditionalRuleInfo, new List<string>());

                // The four tests cover every pair of values, so exactly one of them sets
                // VisibleState. For example, HideElement was false and the rule now gives true:
                // CurrentVisibleState is true and HideElement is true, so VisibleState becomes
                // Hide.
                if ((CurrentVisibleState == true) && (HideElement == true))  // VISIBLE -> HIDDEN
                {
                    VisibleState = ElementVisibleState.Hide;
                }
                if ((CurrentVisibleState == true) && (HideElement == false)) // VISIBLE -> VISIBLE
                {
                    VisibleState = ElementVisibleState.Visible;
                }
                if ((CurrentVisibleState == false) && (HideElement == true)) // HIDDEN  -> HIDDEN
                {
                    VisibleState = ElementVisibleState.Visible;
                }
                if ((CurrentVisibleState == false) && (HideElement == false))// HIDDEN  -> VISIBLE
                {
                    VisibleState = ElementVisibleState.Undefined;
                }

                // Id
                XmlAttribute xAttribute = xDocument.CreateAttribute("eid");
                xAttribute.Value = ElementTemplate.ElementId.ToString();
                elemNode.Attributes.Append(xAttribute);

                // Type
                xAttribute = xDocument.CreateAttribute("etype");
                xAttribute.Value = ElementTemplate.ElementType.ToString();
                elemNode.Attributes.Append(xAttribute);

                // Hide/Show
                xAttribute = xDocument.CreateAttribute("hdeelem");
                xAttribute.Value = HideElement.ToString();
                elemNode.Attributes.Append(xAttribute);

                // Visibility state
                xAttribute = xDocument.CreateAttribute("vselem");
                // Writes the visibility from before this evaluation, not the new one.
                xAttribute.Value = CurrentVisibleState.ToString();
                elemNode.Attributes.Append(xAttribute);

                // Visibility state
                xAttribute = xDocument.CreateAttribute("vsstate");
                xAttribute.Value = VisibleState.ToString();
                elemNode.Attributes.Append(xAttribute);

                // Tip Source
                xAttribute = xDocument.CreateAttribute("tipsource");
                xAttribute.Value = ElementTemplate.TipExpression.ToString();
                elemNode.Attributes.Append(xAttribute);

                // Text When Hidden
                xAttribute = xDocument.CreateAttribute("twh");
                xAttribute.Value = ElementTemplate.TextWhenHidden.ToString();
                elemNode.Attributes.Append(xAttribute);

                HasSerializeOccurredOnce = true;

                return elemNode;
            }
            catch (Exception error)
            {
                GaldalinTrace.WriteException(error);
            }
            return null;
        }

        /// <summary>
        /// If an attribute is missing, the indexer returns null and reading .Value throws. The
        /// exception is traced, and every field after it keeps its old value. Element type is
        /// parsed ignoring case. vsstate has no empty check, so an empty value makes Enum.Parse
        /// throw in the same way.
        /// </summary>
        public virtual void Deserialize(XmlNode node)
        {
            try
            {
                ElementTemplate.ElementId = node.Attributes["eid"].Value;
                if (!string.IsNullOrEmpty(node.Attributes["etype"].Value))
                {
                    ElementTemplate.ElementType = (ElementType)Enum.Parse(typeof(ElementType), node.Attributes["etype"].Value, true);
                }

                if (!string.IsNullOrEmpty(node.Attributes["hdeelem"].Value))
                {
                    HideElement = CommonFunctions.GetBoolSafely(node.Attributes["hdeelem"].Value, false);
                }

                if (!string.IsNullOrEmpty(node.Attributes["vselem"].Value))
                {
                    CurrentVisibleState = CommonFunctions.GetBoolSafely(node.Attributes["vselem"].Value, false);
                }
                VisibleState = (ElementVisibleState)Enum.Parse(typeof(ElementVisibleState), node.Attributes["vsstate"].Value, true);

                ElementTemplate.TipExpression = node.Attributes["tipsource"].Value;
                ElementTemplate.TextWhenHidden = node.Attributes["twh"].Value;
            }
            catch (Exception error)
            {
                GaldalinTrace.WriteException(error);
            }
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// The template is disposed but stays assigned. Once Workpaper is cleared,
        /// WorkpaperDataStore returns null.
        /// </summary>
        public virtual void Dispose()
        {
            try
            {
                if (ElementTemplate != null)
                {
                    ElementTemplate.Dispose();
                }

                BinderDataStore = null;
                Workpaper = null;
            }
            catch (Exception error)
            {
                GaldalinTrace.WriteException(error);
            }
        }

        #endregion

        /// <summary>
        /// Reports visibility without changing any state, unlike Serialize. With no rule the
        /// element is visible; otherwise the result is the negated evaluation with no indexes.
        /// Returns null if anything throws.
        /// </summary>
        public virtual System.Xml.Linq.XElement GetShortElementDataForUnitTest()
        {
            try
            {
                bool visible = false;
                if (ElementTemplate.HideConditionalRuleInfo == null)
                {
                    visible = true;
                }
                else
                {
                    visible = !EvaluateHideConditionalRule(ElementTemplate.HideConditionalRuleInfo, new List<string>());
                }

                return new System.Xml.Linq.XElement("element",
                    new System.Xml.Linq.XAttribute("id", ElementTemplate.ElementId),
                    new System.Xml.Linq.XAttribute("type", ElementType.ToString()),
                    new System.Xml.Linq.XAttribute("visible", visible.ToString()));
            }
            catch (Exception error)
            {
                GaldalinTrace.WriteException(error);
            }
            return null;
        }

        public virtual System.Xml.Linq.XElement GetElementDataForUnitTest()
        {
            return GetShortElementDataForUnitTest();
        }

        public virtual void SetExtraProperty(List<string> extraProperties)
        {
        }

        public override string ToString()
        {
            // An element with id E1 and type Table formats as "E1(Table)".
            return String.Format("{0}({1})", ElementId, ElementType.ToString()); ;
        }
    }
}
