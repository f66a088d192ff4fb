/*
 * Holds one rule (a parsed condition, a then action and an else action), links it to the data
 * items it reads, and evaluates and runs it. Association resolves each condition LHS through
 * GetData and puts the rule in that item's RulesList. It also links the then action's brace
 * references and cross-links condition data with action data as sources and targets. Execute
 * evaluates the condition groups and runs one action string, which adds or removes a diagnostic or
 * copies one resolved Value into another. GetData tries QueryObjectPropertyInterface for [OBJECT]
 * and parent prefixes before the engine cache, so that interface must be set before
 * object-relative expressions can resolve. Most methods trace exceptions and return false, null or
 * nothing rather than throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Interface
{

	/// <summary>
	/// Equals compares only the three expression strings, so any comparison that goes through
	/// Equals treats two rules with the same text as the same rule, whatever their RuleID.
	/// </summary>
	public class RuleInfo : IRuleInfo, IDisposable
	{
		/// <summary>
		/// The expression strings and QueryObjectPropertyInterface stay null until set.
		/// </summary>
		public RuleInfo()
		{
			RuleID = String.Empty;
			ConditionalDataReferenceExpressions = new List<ConditionList>();
			IsHideCondition = false;
		}

		/// <summary>
		/// Passed as the rule identifier to AddDiagnostic and RemoveDiagnostic, and shown by
		/// ToString.
		/// </summary>
		public string RuleID { get; set; }	
		/// <summary>
		/// Parsed condition as groups: items inside a group are joined by each item's
		/// LogicalOperator, and group results are joined by the first group's Logicaloperator.
		/// </summary>
		public List<ConditionList> ConditionalDataReferenceExpressions { get; set; }
		/// <summary>
		/// Used by Equals and the failure message box; evaluation reads the parsed groups, not this
		/// text.
		/// </summary>
		public string ConditionalExpression { get; set; }
		/// <summary>
		/// Run when the condition holds; association also scans it for {…} references and for
		/// operands around '='.
		/// </summary>
		public string ThenActionExpression { get; set; }
		public string ElseActionExpression { get; set; }
		/// <summary>
		/// Answers [OBJECT] and parent-level lookups in GetData and AssociateRuleForExpressions.
		/// </summary>
		public IQueryObjectPropertyInterface QueryObjectPropertyInterface { get; set; }
		/// <summary>
		/// When true and an interface is set, association reports the first resolved LHS item and
		/// the condition count to the interface.
		/// </summary>
		public bool IsHideCondition { get; set; }

		/// <summary>
		/// If the comparison throws, the exception is traced and the result falls back to
		/// base.Equals, which is reference equality; any obj that is not a RuleInfo takes the same
		/// fallback.
		/// </summary>
		public override bool Equals(Object obj)
		{
			try
			{
				if (obj is RuleInfo)
				{
					return (((obj as RuleInfo).ConditionalExpression.IsStringEqual(this.ConditionalExpression)) &&
							((obj as RuleInfo).ThenActionExpression.IsStringEqual(this.ThenActionExpression)) &&
							((obj as RuleInfo).ElseActionExpression.IsStringEqual(this.ElseActionExpression)));
				}
			}
			catch (Exception e)
			{
				GaldalinTrace.WriteException(e);		
			}
			return base.Equals(obj);
		}

		/// <summary>
		/// Exceptions are traced and swallowed, so the caller gets no failure signal.
		/// </summary>
		public void Execute(IDataReferenceEngine dataReferenceEngine, IWorkpaperInfo wpInfo)
		{
			try
			{
				Execute(this, dataReferenceEngine, wpInfo);								
			}
			catch (Exception e)
			{
				GaldalinTrace.WriteException(e);		
			}
		}

		/// <summary>
		/// Evaluates this rule's own groups through the static overload.
		/// </summary>
		public bool EvaluateCondition(IDataReferenceEngine dataReferenceEngine, IWorkpaperInfo wpInfo)
		{
			return EvaluateCondition((IRuleInfo)this, dataReferenceEngine, wpInfo);
		}

		/// <summary>
		/// The interface and flag are stored before the walk because GetData and the hide-condition
		/// report read them from this instance.
		/// </summary>
		public bool AssociateRuleAndData(IDataReferenceEngine dataReferenceEngine, 
											IQueryObjectPropertyInterface queryObjectInterface, 
											IWorkpaperInfo wpInfo, 
											bool isHideCondition)
		{
			QueryObjectPropertyInterface = queryObjectInterface;
			IsHideCondition = isHideCondition;
			return AssociateRuleAndData(dataReferenceEngine, true, wpInfo);
		}

		/// <summary>
		/// Walks with the interface kept from the last association, so removal reaches the same
		/// items only while the expressions still resolve to them.
		/// </summary>
		public bool DeAssociateRuleAndData(IDataReferenceEngine dataReferenceEngine, IWorkpaperInfo wpInfo)
		{
			return AssociateRuleAndData(dataReferenceEngine, false, wpInfo);
		}

		/// <summary>
		/// Returns true after every condition LHS is handled. Returns false for a null condition
		/// list or engine, for an unresolved LHS without a parent marker, or on an exception. On an
		/// early false, rows already handled keep their changes, and the then-action and
		/// source/target linking are skipped.
		/// </summary>
		private bool AssociateRuleAndData(IDataReferenceEngine dataReferernceEngine, bool bAssociate, IWorkpaperInfo wpInfo)
		{
			try
			{
				if ((ConditionalDataReferenceExpressions == null) || (dataReferernceEngine == null))
				{
					return false;
				}
				IDREData dataRef = null;
				IDREData firstLHSConditionObject = null;
				// Counts every item visited, including .COUNT items and skipped parent items.
				int conditionCount = 0;
				// Holds only items that received the rule in this call; nothing is added to it
				// when deassociating.
				List<IDREData> conditionDataList = new List<IDREData>();
				foreach (ConditionList conditionRow in ConditionalDataReferenceExpressions)
				{
					foreach (ICondition condExpr in conditionRow)
					{
                        conditionCount++;
                        // A size reference (.COUNT or .NOTDELETEDCOUNT, any case) never joins a
                        // RulesList. The rule is registered or unregistered with the engine to
                        // watch that collection for the current IObject's Key, and the item is
                        // skipped even when the interface is not an IObject.
                        if (condExpr.LHS.Trim().ToUpper().EndsWith(".COUNT") ||
                            condExpr.LHS.Trim().ToUpper().EndsWith(".NOTDELETEDCOUNT"))
                        {
                            if (QueryObjectPropertyInterface != null &&
                                QueryObjectPropertyInterface is IObject)
                            {
                                dataReferernceEngine.UpdateListToObserveCollectionChange(condExpr.LHS, 
                                                                                        (QueryObjectPropertyInterface as IObject).Key,
                                                                                        wpInfo, this, bAssociate);
                            }
                            continue;
                        }

						// Passes this, so object-relative LHS text resolves through the stored
						// interface.
						dataRef = GetData(this, dataReferernceEngine, condExpr.LHS, wpInfo);
						if (dataRef == null)
						{
							// An unresolved LHS naming a parent level is skipped instead of
							// failing the whole association; any other unresolved LHS returns
							// false.
							if ((condExpr.LHS.IsStringContains("[PARENTOBJECT]")) || 
								(condExpr.LHS.IsStringContains("[PARENTPARENTOBJECT]")) ||
								(condExpr.LHS.IsStringContains("[PARENTPARENTPARENTOBJECT]")))
							{
								continue;
							}
							else
							{
								return false;
							}
						}
						// The first resolved LHS across all groups, used only by the
						// hide-condition report.
						if (firstLHSConditionObject == null)
						{
							firstLHSConditionObject = dataRef;
						}
						if (dataRef != null)
						{
							if (dataRef.RulesList == null)
							{
								// Created lazily, with the engine and wpInfo.
								dataRef.RulesList = new BaseRuleInfoList(dataReferernceEngine, wpInfo);
							}
							if (bAssociate)
							{
                                // Adds when RuleInfoContainsObjectTemplate(this) is true, even if
                                // the rule is already listed, or when neither Contains nor
                                // ContainsRules finds it.
                                if ((dataRef.RulesList.RuleInfoContainsObjectTemplate(this)) ||
                                    (!dataRef.RulesList.Contains(this) && !dataRef.RulesList.ContainsRules(this)))
								{
									dataRef.RulesList.Add(this);
									conditionDataList.Add(dataRef);
								}
							}
							else
							{
								if (dataRef.RulesList.Contains(this))
								{
									dataRef.RulesList.Remove(this);
                                }
							}
						}
					}
				}
				// Also runs when deassociating, with the values this walk computed.
				if (QueryObjectPropertyInterface != null && IsHideCondition)
				{
					QueryObjectPropertyInterface.SetFirstLHSConditionObject(firstLHSConditionObject);
					QueryObjectPropertyInterface.SetConditionCountInHideCondition(conditionCount);
				}
				// Only the then action is scanned for brace references.
				AssociateRuleForExpressions(this, dataReferernceEngine, ThenActionExpression, wpInfo);
				// Needs conditionDataList, so it must follow the loop.
				AssociateSourceAndTarget(dataReferernceEngine, wpInfo, conditionDataList, bAssociate);
				return true;
			}
			catch (Exception e)
			{
				GaldalinTrace.WriteException(e);		
			}
			return false;
		}

		/// <summary>
		/// A null rule does nothing. Any evaluation failure, including an unresolved operand or a
		/// parse error, counts as false and runs the else action. An empty action string makes
		/// ExecuteAction return false without effect.
		/// </summary>
		public static void Execute(RuleInfo ruleInfo, IDataReferenceEngine dataReferenceEngine, IWorkpaperInfo wpInfo)
		{
			try
			{
				if (ruleInfo != null)
				{
					if (EvaluateCondition((IRuleInfo)ruleInfo, dataReferenceEngine, wpInfo))
					{
						ExecuteAction(ruleInfo, ruleInfo.ThenActionExpression, dataReferenceEngine, wpInfo);
					}
					else
					{
						ExecuteAction(ruleInfo, ruleInfo.ElseActionExpression, dataReferenceEngine, wpInfo);
					}
				}					
			}
			catch (Exception e)
			{
				GaldalinTrace.WriteException(e);		
			}
		}		

		/// <summary>
		/// Builds a temporary rule from the text and the groups parsed by
		/// BaseRuleInfoList.GetConditionList. That rule has no QueryObjectPropertyInterface, so
		/// object-relative operands are looked up in the engine cache with their prefix.
		/// </summary>
		public static bool EvaluateCondition(string condition, IDataReferenceEngine dataReferenceEngine, IWorkpaperInfo wpInfo)
		{
			try
			{
				return (EvaluateCondition((IRuleInfo)new RuleInfo() { ConditionalExpression = condition,
															ConditionalDataReferenceExpressions = BaseRuleInfoList.GetConditionList(condition)},
										dataReferenceEngine, wpInfo));
			}
			catch (Exception e)
			{
				GaldalinTrace.WriteException(e);
			}
			return false;
		}

		/// <summary>
		/// Folds each non-empty group into one bool, then folds the group results with one
		/// operator. Returns false for a null engine or rule, for an operand pair that cannot be
		/// resolved, or on any exception such as a failed number or date parse. Returns true when
		/// no group gives a result.
		/// </summary>
		public static bool EvaluateCondition(IRuleInfo ruleInfo, IDataReferenceEngine dataReferenceEngine, IWorkpaperInfo wpInfo)
		{
			try
			{
				bool matchedCondition = true;
				List<bool> conditionEvalList = new List<bool>();
                string conditionLogicalOperator = string.Empty;
                bool evaluatedCondition = false;
                string nLHS = string.Empty;
                string nRHS = string.Empty;
                string previousLogicalOperator = string.Empty;
                IDREData lhsDataRef = null;
                IDREData rhsDataRef = null;

                if ((dataReferenceEngine == null) || (ruleInfo == null))
				{
					return false;
                }
                List<ConditionList> conditionList = ruleInfo.ConditionalDataReferenceExpressions;
                if (conditionList != null)
                {
                    // Only the first group's operator joins groups; it defaults to "&&", and any
                    // other value, compared untrimmed, acts as OR.
                    conditionLogicalOperator = (conditionList.Count) > 0 ? conditionList[0].Logicaloperator : "&&";
                    if (string.IsNullOrEmpty(conditionLogicalOperator))
                    {
                        conditionLogicalOperator = "&&";
                    }
                }

                foreach (ConditionList condition in conditionList)
                {
                    if (condition.Count > 0)
                    {
                        matchedCondition = true;
                        foreach (ICondition conditionExpr in condition)
                        {
                            lhsDataRef = GetData(ruleInfo, dataReferenceEngine, conditionExpr.LHS, wpInfo);
                            rhsDataRef = GetData(ruleInfo, dataReferenceEngine, conditionExpr.RHS, wpInfo);
                            // An unresolved parent-level LHS drops out of its group; if every item
                            // drops out, the group counts as true.
                            if (lhsDataRef == null &&
                                ((conditionExpr.LHS.IsStringContains("[PARENTOBJECT]")) ||
                                 (conditionExpr.LHS.IsStringContains("[PARENTPARENTOBJECT]")) ||
                                 (conditionExpr.LHS.IsStringContains("[PARENTPARENTPARENTOBJECT]"))))
                            {
                                continue;
                            }

                            if (lhsDataRef != null && rhsDataRef != null)
                            {
                                nLHS = string.Empty;
                                nRHS = string.Empty;
                                // Keys are compared only when both sides have a non-empty
                                // ValueKey; otherwise Values are compared, with null read as
                                // empty.
                                if ((!string.IsNullOrEmpty(lhsDataRef.ValueKey)) && (!string.IsNullOrEmpty(rhsDataRef.ValueKey)))
                                {
                                    if (lhsDataRef.ValueKey != null) nLHS = lhsDataRef.ValueKey.Trim();
                                    if (rhsDataRef.ValueKey != null) nRHS = rhsDataRef.ValueKey.Trim();
                                }
                                else
                                {
                                    if (lhsDataRef.Value != null) nLHS = lhsDataRef.Value.Trim();
                                    if (rhsDataRef.Value != null) nRHS = rhsDataRef.Value.Trim();
                                }
                                evaluatedCondition = false;
                                // The # operators compare dates and give false if either side is
                                // empty. >, <, >= and <= parse doubles in the current culture and
                                // throw on empty or non-numeric text, which makes the whole
                                // evaluation false. An unknown or empty operator means
                                // case-insensitive equality.
                                switch (conditionExpr.Operator.Trim())
                                {
                                    case "#>":
                                        if (!string.IsNullOrEmpty(nLHS) && !string.IsNullOrEmpty(nRHS))
                                        {
                                            evaluatedCondition = Convert.ToDateTime(nLHS) > Convert.ToDateTime(nRHS);
                                        }
                                        break;
                                    case "#!":
                                        if (!string.IsNullOrEmpty(nLHS) && !string.IsNullOrEmpty(nRHS))
                                        {
                                            evaluatedCondition = Convert.ToDateTime(nLHS) != Convert.ToDateTime(nRHS);
                                        }
                                        break;
                                    case "#<":
                                        if (!string.IsNullOrEmpty(nLHS) && !string.IsNullOrEmpty(nRHS))
                                        {
                                            evaluatedCondition = Convert.ToDateTime(nLHS) < Convert.ToDateTime(nRHS);
                                        }
                                        break;
                                    // nLHS is at least an empty string here, so these guarded
                                    // cases always evaluate.
                                    case "<=>":
                                        if (nLHS != null)
                                        {
                                            evaluatedCondition = !CommonFunctions.EqualsValue(nLHS, nRHS);
                                        }
                                        break;
                                    case "!=":
                                        evaluatedCondition = !nLHS.IsStringEqual(nRHS);
                                        break;
                                    case ">":
                                        evaluatedCondition = (double.Parse(nLHS) > double.Parse(nRHS));
                                        break;
                                    case "<":
                                        evaluatedCondition = (double.Parse(nLHS) < double.Parse(nRHS));
                                        break;
                                    case ">=":
                                        evaluatedCondition = (double.Parse(nLHS) >= double.Parse(nRHS));
                                        break;
                                    case "<=":
                                        evaluatedCondition = (double.Parse(nLHS) <= double.Parse(nRHS));
                                        break;
                                    // "<>" splits both sides on ';' and negates
                                    // CommonFunctions.ContainsValue; "=!" splits only the left
                                    // side and passes the whole right text.
                                    case "<>":
                                        if (nLHS != null)
                                        {
                                            string[] lhs = nLHS.Split(';');
                                            string[] rhs = nRHS.Split(';');
                                            evaluatedCondition = !CommonFunctions.ContainsValue(lhs, rhs);
                                        }
                                        break;
                                    case "=!":
                                        if (nLHS != null)
                                        {
                                            string[] lhs = nLHS.Split(';');
                                            evaluatedCondition = (CommonFunctions.ContainsValue(nRHS, lhs));
                                        }
                                        break;
                                    // Case-insensitive substring test: "Total Assets" >< "assets"
                                    // is true.
                                    case "><":
                                        if (nLHS != null)
                                        {
                                            evaluatedCondition = (nLHS.Trim().ToUpper().Contains(nRHS.Trim().ToUpper()));
                                        }
                                        break;
                                    // True when the LHS matches one of the RHS pieces split on
                                    // Constants.FloatieSeparator, the separator GetData uses to
                                    // join two default values.
                                    case ">!<":
                                        if (nLHS != null)
                                        {
                                            evaluatedCondition = nRHS.Trim().ToUpper().Split(Constants.FloatieSeparator).Contains(nLHS.Trim().ToUpper());
                                        }
                                        break;
                                    case "!#":
                                        if (nLHS != null)
                                        {
                                            evaluatedCondition = !nLHS.IsStringContains(nRHS);
                                        }
                                        break;
                                    default:
                                        evaluatedCondition = (nLHS.ToUpper() == nRHS.ToUpper());
                                        break;
                                }
                                // While previousLogicalOperator is empty the item's result is
                                // taken as is. Otherwise it is joined to the running result by the
                                // previous item's operator, with no precedence: A && B || C is
                                // read as (A && B) || C.
                                if (previousLogicalOperator.Trim() != string.Empty)
                                {
                                    matchedCondition = ((previousLogicalOperator.Trim() == "&&") ? (matchedCondition && evaluatedCondition) : (matchedCondition || evaluatedCondition));
                                }
                                else
                                {
                                    matchedCondition = evaluatedCondition;
                                }
                                previousLogicalOperator = conditionExpr.LogicalOperator;
                            }
                            else
                            {
                                // An unresolved pair ends the whole evaluation with false, after a
                                // trace and, if ShowDebugMessages is set, a message box.
                                GaldalinTrace.WriteLine("Warning ! Evaluation of Condition failed : LHS = " + conditionExpr.LHS + ", RHS = " + conditionExpr.RHS);
                                if (CommonFunctions.ShowDebugMessages)
                                {
                                    MessageBox.Show("Warning ! Evaluation of Condition failed : LHS = " + conditionExpr.LHS + ", RHS = " + conditionExpr.RHS + Environment.NewLine + ruleInfo.ConditionalExpression);
                                }
                                return false;
                            }
                        }
                        // Empty groups add no entry and so do not affect the fold.
                        conditionEvalList.Add(matchedCondition);
                    }
                }
				// Group results [true, false, true] fold to false under "&&" and to true under
				// "||".
				if (conditionEvalList.Count > 0)
				{
					bool finalResult = conditionEvalList[0];
					for (int i = 1; i < conditionEvalList.Count; i++)
					{
						finalResult = (conditionLogicalOperator == "&&") ? (finalResult && conditionEvalList[i]) : (finalResult || conditionEvalList[i]);
					}
					return finalResult;
				}
				return true;
			}
			catch (Exception e)
			{
				GaldalinTrace.WriteLine(e.Message);		
			}
			return false;
		}

		/// <summary>
		/// Returns true after dispatching, even when an assignment's operands fail to resolve,
		/// since that is only traced. Returns false for a null engine, a blank action, or an
		/// exception.
		/// </summary>
		public static bool ExecuteAction(IRuleInfo ruleInfo, string actionExpression, IDataReferenceEngine dataReferenceEngine, IWorkpaperInfo wpInfo)
		{
			try
			{                
                if ((dataReferenceEngine == null) || (actionExpression.Trim() == string.Empty))
				{
					return false;
				}
				// Arguments are split on '~', and pieces with unbalanced '[' ']' are merged by
				// GetAbsoluteExpression. Parts 0, 1 and 2 and an optional part 3 comment go to
				// AddDiagnostic with the rule ID; fewer than three parts throw and give false.
				if (actionExpression.Trim().ToUpper().StartsWith("ADDDIAGNOSTIC"))
				{
					actionExpression = actionExpression.Trim().Replace("ADDDIAGNOSTIC", string.Empty).Trim();
					string[] absoluteExpression = GetAbsoluteExpression(actionExpression.Trim().Split("~".ToCharArray()), '[');
                    string comment = string.Empty;
                    if (absoluteExpression.Length >= 4)
                    {
                        comment = absoluteExpression[3];
                    }
                    dataReferenceEngine.AddDiagnostic(absoluteExpression[0].Trim(), ruleInfo.RuleID, absoluteExpression[1].Trim(), absoluteExpression[2].Trim(), comment, wpInfo, ruleInfo.QueryObjectPropertyInterface);
				}
				else if (actionExpression.Trim().ToUpper().StartsWith("REMOVEDIAGNOSTIC"))
				{
					// Needs at least two '~' parts, which go to RemoveDiagnostic with the rule ID.
					actionExpression = actionExpression.Trim().Replace("REMOVEDIAGNOSTIC", string.Empty).Trim();
					string[] absoluteExpression = GetAbsoluteExpression(actionExpression.Split("~".ToCharArray()), '[');
					dataReferenceEngine.RemoveDiagnostic(absoluteExpression[0].Trim(), ruleInfo.RuleID, absoluteExpression[1].Trim(), wpInfo, ruleInfo.QueryObjectPropertyInterface);
				}
				else
				{
					// Assignment "target = source": only the text before the first '=' and between
					// the first and second '=' is used. Only Value is copied, not ValueKey. Text
					// without '=' does nothing and still returns true.
					string[] actionExpressions = actionExpression.Split(new char[] { '=' });
					if (actionExpressions.Length > 1)
					{
						string lhsExpression = actionExpressions[0].Trim();
						string rhsExpression = actionExpressions[1].Trim();

						IDREData lhsData = GetData(ruleInfo, dataReferenceEngine, lhsExpression, wpInfo);
						IDREData rhsData = GetData(ruleInfo, dataReferenceEngine, rhsExpression, wpInfo);
						if ((lhsData != null) && (rhsData != null))
						{
							lhsData.Value = rhsData.Value;
						}
						else
						{
							GaldalinTrace.WriteLine("Warning ! Rules Action Execution Failed : " + actionExpression);
						}
					}
				}
				return true;
			}
			catch (Exception e)
			{
				GaldalinTrace.WriteException(e);		
			}
			return false;
		}

		/// <summary>
		/// Merges split pieces until their bracket counts balance, joining them with ','. ["[A",
		/// "B]", "C"] gives ["[A,B]", "C"]. A piece still unbalanced at the end keeps a trailing
		/// ',', as in "[A,". Null or empty input returns null.
		/// </summary>
		public static string[] GetAbsoluteExpression(string[] splitExpression, Char beginingChar)
		{			
			try
			{
				if ((splitExpression != null) && (splitExpression.Length > 0))
				{
					List<string> exprList = splitExpression.ToList();
					List<string> absolueExprList = new List<string>();
					for (int i = 0; i < exprList.Count; i++)
					{
						string lhsExpression = exprList[i];
						while (!IsCompleteExpression(lhsExpression, beginingChar))
						{
							if (lhsExpression != string.Empty)
							{
								lhsExpression += ",";
							}
							if (i + 1 < exprList.Count)
							{								
								lhsExpression += exprList[i + 1];
								
							}							
							i++;
							if (i >= exprList.Count)
							{
								break;
							}
						}
						absolueExprList.Add(lhsExpression);
					}
					return absolueExprList.ToArray();
				}
			}
			catch (Exception e)
			{
				GaldalinTrace.WriteException(e);		
			}
			return null;
		}

		/// <summary>
		/// Compares how often the opening and closing characters occur, not their order, so "]["
		/// counts as complete. Empty text and any other beginingChar also count as complete.
		/// </summary>
		static private bool IsCompleteExpression(string expression, Char beginingChar)
		{
			try
			{
				if (!string.IsNullOrEmpty(expression))
				{
					if (beginingChar == '[')
					{
						if (expression.Split(new char[] { '[' }).Length != (expression.Split(new char[] { ']' }).Length))
						{
							return false;
						}
						return true;
					}
					else if (beginingChar == '(')
					{
						if (expression.Split(new char[] { '(' }).Length != (expression.Split(new char[] { ')' }).Length))
						{
							return false;
						}
						return true;
					}
				}				
			}
			catch (Exception e)
			{
				GaldalinTrace.WriteException(e);		
			}
			return true;
		}

		/// <summary>
		/// Trims and upper-cases the text, so every lookup receives upper-case names. A recognised
		/// suffix is stripped into a mode 1–7. For an IObjectProperty with a mode, a new
		/// BaseDREData is returned in place of the live item; for other items the mode is ignored.
		/// A null expression is traced and gives null.
		/// </summary>
		static private IDREData GetData(IRuleInfo ruleInfo, IDataReferenceEngine dataReferenceEngine, string expression, IWorkpaperInfo wpInfo)
		{
			try
			{
				IDREData dREData = null;
				short defaultValue = 0;
				expression = expression.Trim().ToUpper();
				if (expression.EndsWith(".DEFAULTVALUE", StringComparison.OrdinalIgnoreCase))
				{
					expression = expression.Replace(".DEFAULTVALUE", string.Empty);
					defaultValue = 1;
				}
				if (expression.EndsWith(".DEFAULTVALUERESET", StringComparison.OrdinalIgnoreCase))
				{
					expression = expression.Replace(".DEFAULTVALUERESET", string.Empty);
					defaultValue = 2;
				}
				if (expression.EndsWith(".ANYDEFAULTVALUE", StringComparison.OrdinalIgnoreCase))
				{
					expression = expression.Replace(".ANYDEFAULTVALUE", string.Empty);
					defaultValue = 3;
				}
				if (expression.EndsWith(".DEFAULTVALUEKEY", StringComparison.OrdinalIgnoreCase))
				{
					expression = expression.Replace(".DEFAULTVALUEKEY", string.Empty);
					defaultValue = 4;
				}
				if (expression.EndsWith(".DEFAULTVALUERESETKEY", StringComparison.OrdinalIgnoreCase))
				{
					expression = expression.Replace(".DEFAULTVALUERESETKEY", string.Empty);
					defaultValue = 5;
				}
				if (expression.EndsWith(".ANYDEFAULTVALUEKEY", StringComparison.OrdinalIgnoreCase))
				{
					expression = expression.Replace(".ANYDEFAULTVALUEKEY", string.Empty);
					defaultValue = 6;
                }
                if (expression.EndsWith(".RECOMMENDEDANSWER", StringComparison.OrdinalIgnoreCase))
                {
                    expression = expression.Replace(".RECOMMENDEDANSWER", string.Empty);
                    defaultValue = 7;
                }
				// Prefixed text needs the interface and passes the remaining property name to it.
				// If the interface is null or returns null, the full text, prefix included, is
				// looked up in the engine cache.
				if (expression.StartsWith("[OBJECT].", StringComparison.OrdinalIgnoreCase) && 
					(ruleInfo.QueryObjectPropertyInterface != null))
				{
					dREData = ruleInfo.QueryObjectPropertyInterface.QueryObjectProperty(expression.Replace("[OBJECT].", string.Empty));
				}
				if (expression.StartsWith("[PARENTOBJECT].", StringComparison.OrdinalIgnoreCase) &&
					(ruleInfo.QueryObjectPropertyInterface != null))
				{
					dREData = ruleInfo.QueryObjectPropertyInterface.QueryParentObjectProperty(expression.Replace("[PARENTOBJECT].", string.Empty));
				}
				if (expression.StartsWith("[PARENTPARENTOBJECT].", StringComparison.OrdinalIgnoreCase) &&
					(ruleInfo.QueryObjectPropertyInterface != null))
				{
					dREData = ruleInfo.QueryObjectPropertyInterface.QueryParentParentObjectProperty(expression.Replace("[PARENTPARENTOBJECT].", string.Empty));
				}
				if (expression.StartsWith("[PARENTPARENTPARENTOBJECT].", StringComparison.OrdinalIgnoreCase) &&
					(ruleInfo.QueryObjectPropertyInterface != null))
				{
					dREData = ruleInfo.QueryObjectPropertyInterface.QueryParentParentParentObjectProperty(expression.Replace("[PARENTPARENTPARENTOBJECT].", string.Empty));
				}
				if (dREData == null)
				{
					dREData = dataReferenceEngine.GetCachedDREData(expression, wpInfo);
				}
				// Example: "[OBJECT].STATUS.ANYDEFAULTVALUE" is mode 3. Value becomes
				// DefaultValue, FloatieSeparator and DefaultValue2. ValueKey is set only when both
				// keys are non-empty, otherwise comparisons use Value.
				if ((dREData != null) && (dREData is IObjectProperty) && (defaultValue != 0))
				{
					BaseDREData newDREData = new BaseDREData();
					if (defaultValue == 1)
					{
						newDREData.Value = (dREData as IObjectProperty).DefaultValue;
						newDREData.ValueKey = (dREData as IObjectProperty).DefaultValueKey;
					}
					if (defaultValue == 2)
					{
						newDREData.Value = (dREData as IObjectProperty).DefaultValue2;
						newDREData.ValueKey = (dREData as IObjectProperty).DefaultValueKey2;
					}
					if (defaultValue == 3)
					{
						newDREData.Value = (dREData as IObjectProperty).DefaultValue + Constants.FloatieSeparator + (dREData as IObjectProperty).DefaultValue2;
						if (!string.IsNullOrEmpty((dREData as IObjectProperty).DefaultValueKey) && !string.IsNullOrEmpty((dREData as IObjectProperty).DefaultValueKey2))
						{
							newDREData.ValueKey = (dREData as IObjectProperty).DefaultValueKey + Constants.FloatieSeparator + (dREData as IObjectProperty).DefaultValueKey2;
						}
					}
					// Modes 4–6 put keys into Value and leave ValueKey unset.
					if (defaultValue == 4)
					{
						newDREData.Value = (dREData as IObjectProperty).DefaultValueKey;
					}
					if (defaultValue == 5)
					{
						newDREData.Value = (dREData as IObjectProperty).DefaultValueKey2;
					}
					if (defaultValue == 6)
					{
						newDREData.Value = (dREData as IObjectProperty).DefaultValueKey + Constants.FloatieSeparator + (dREData as IObjectProperty).DefaultValueKey2;
                    }
                    // Null when RecommendedAnswer is not a BaseDREData.
                    if (defaultValue == 7)
                    {
                        newDREData = (dREData as IObjectProperty).RecommendedAnswer as BaseDREData;
                    }
					return newDREData;
				}
				return dREData;
			}
			catch (Exception e)
			{
				GaldalinTrace.WriteException(e);		
				return null;
			}
		}

		/// <summary>
		/// Adds the rule to the RulesList of each {…} reference that resolves. Both searches start
		/// after the last '}', so "{A} x {B}" yields A then B; a missing brace or a '}' before the
		/// next '{' ends the scan. Object references pass the text after the first '.' and need the
		/// interface set; cache lookups get the text as written.
		/// </summary>
		static private void AssociateRuleForExpressions(IRuleInfo ruleInfo, IDataReferenceEngine drEngine, string expressionString, IWorkpaperInfo wpInfo)
		{
			try
			{
				if (expressionString.Contains('{'))
				{
					IDREData dREData = null;
					int startPos = -1;
					int endPos = -1;
					while (true)
					{
						startPos = expressionString.IndexOf('{', endPos + 1);
						endPos = expressionString.IndexOf('}', endPos + 1);
						if ((startPos == -1) || (endPos == -1) || (startPos > endPos))
						{
							break;
						}
						string refDataExpression = expressionString.Substring(startPos, (endPos - startPos) + 1).Trim("{}".ToCharArray());
						if (!string.IsNullOrEmpty(refDataExpression))
						{
							dREData = null;
							if (refDataExpression.ToUpper().Contains("[OBJECT]"))
							{
								dREData = ruleInfo.QueryObjectPropertyInterface.QueryObjectProperty(refDataExpression.Split(".".ToCharArray())[1]);
							}
							else if (refDataExpression.ToUpper().Contains("[PARENTOBJECT]"))
							{
								dREData = ruleInfo.QueryObjectPropertyInterface.QueryParentObjectProperty(refDataExpression.Split(".".ToCharArray())[1]);
							}
							else if (refDataExpression.ToUpper().Contains("[PARENTPARENTOBJECT]"))
							{
								dREData = ruleInfo.QueryObjectPropertyInterface.QueryParentParentObjectProperty(refDataExpression.Split(".".ToCharArray())[1]);
							}
							else if (refDataExpression.ToUpper().Contains("[PARENTPARENTPARENTOBJECT]"))
							{
								dREData = ruleInfo.QueryObjectPropertyInterface.QueryParentParentParentObjectProperty(refDataExpression.Split(".".ToCharArray())[1]);
							}
							else
							{
								dREData = drEngine.GetCachedDREData(refDataExpression, wpInfo);
							}												
							if (dREData != null)
							{
								if (dREData.RulesList == null)
								{
									dREData.RulesList = new BaseRuleInfoList(drEngine, wpInfo);
								}
								if (!dREData.RulesList.Contains(ruleInfo))
								{
									dREData.RulesList.Add(ruleInfo);
								}
							}
						}
					}
				}
			}
			catch (Exception e)
			{
				GaldalinTrace.WriteException(e);
			}
		}

		/// <summary>
		/// Collects the items named on both sides of '=' in the then and else actions, skipping
		/// diagnostic actions. Duplicate names resolve once and unresolved ones are dropped. After
		/// an exception, the items found so far are returned.
		/// </summary>
		private List<IDREData> BuildActionData(IDataReferenceEngine dataReferenceEngine, IWorkpaperInfo wpInfo)
		{
			List<IDREData> actionDataList = new List<IDREData>();
			List<string> expressionList = new List<string>();
			try
			{
				if (ThenActionExpression != null && ThenActionExpression != string.Empty && 
				(!ThenActionExpression.ToUpper().Trim().StartsWith("ADDDIAGNOSTIC")) &&
				(!ThenActionExpression.ToUpper().Trim().StartsWith("REMOVEDIAGNOSTIC")))
				{
					string[] splitThenActions = ThenActionExpression.Split(new char[]{'='});
					if (splitThenActions != null)
					{
                        foreach (string expression in splitThenActions)
                        {
                            if (!expressionList.Contains(expression.Trim()))
                            {
                                expressionList.Add(expression.Trim());
                            }
                        }
					}
				} 
				if (ElseActionExpression != null && ElseActionExpression != string.Empty &&
					(!ElseActionExpression.ToUpper().Trim().StartsWith("ADDDIAGNOSTIC")) &&
					(!ElseActionExpression.ToUpper().Trim().StartsWith("REMOVEDIAGNOSTIC")))
				{
					string[] splitElseActions = ElseActionExpression.Split(new char[] { '=' });
					if (splitElseActions != null)
					{
                        foreach (string expression in splitElseActions)
                        {
                            if (!expressionList.Contains(expression.Trim()))
                            {
                                expressionList.Add(expression.Trim());
                            }
                        }
					}
				}
				IDREData dataRef = null;
				foreach (string expression in expressionList)
				{
					dataRef = GetData(this, dataReferenceEngine, expression, wpInfo);
					if (dataRef != null)
					{
						actionDataList.Add(dataRef);
					}
				}
			}
			catch (Exception e)
			{
				GaldalinTrace.WriteException(e);		
			}
			return actionDataList;
		}

		/// <summary>
		/// Links every action item with every condition item both ways: targets gain the sources in
		/// SourceDataList and sources gain the targets in TargetDataList, or the links are removed
		/// when bAssociate is false. For example, 2 sources and 3 targets give 6 links each way.
		/// The lists are created lazily and kept free of duplicates.
		/// </summary>
		private void AssociateSourceAndTarget(IDataReferenceEngine dataReferenceEngine, 
											IWorkpaperInfo wpInfo, 
											List<IDREData> conditionDataList,
											bool bAssociate)
		{
			try
			{
				List<IDREData> targetDataList = null;							
				targetDataList = BuildActionData(dataReferenceEngine, wpInfo);
				if (targetDataList != null || targetDataList.Count > 0)
				{
					foreach (IDREData targetData in targetDataList)
					{							
						if (targetData.SourceDataList == null)
						{
							targetData.SourceDataList = new List<IDREData>();
						}
						foreach (IDREData sourceData in conditionDataList)
						{
							if (bAssociate)
							{
								if (!targetData.SourceDataList.Contains(sourceData))
								{
									targetData.SourceDataList.Add(sourceData);
								}
							}
							else
							{
								if (targetData.SourceDataList.Contains(sourceData))
								{
									targetData.SourceDataList.Remove(sourceData);
								}
							}
						}
					}

					foreach (IDREData sourceData in conditionDataList)
					{
						if (sourceData.TargetDataList == null)
						{
							sourceData.TargetDataList = new List<IDREData>();
						}
						foreach (IDREData targeData in targetDataList)
						{
							if (bAssociate)
							{
								if (!sourceData.TargetDataList.Contains(targeData))
								{
									sourceData.TargetDataList.Add(targeData);
								}
							}
							else
							{
								if (sourceData.TargetDataList.Contains(targeData))
								{
									sourceData.TargetDataList.Remove(targeData);
								}
							}
						}
					}
				}
			}
			catch (Exception e)
			{
				GaldalinTrace.WriteException(e);		
			}
		}

		/// <summary>
		/// Clearing empties the list for anyone else holding it, and later association calls return
		/// false on the null list.
		/// </summary>
		public void Dispose()
		{
			try 
			{
				QueryObjectPropertyInterface = null;
				if (ConditionalDataReferenceExpressions != null)
				{
					ConditionalDataReferenceExpressions.Clear();
				}
				ConditionalDataReferenceExpressions = null;
			}
			catch (Exception e)
			{
				GaldalinTrace.WriteException(e);		
			}
		}

		/// <summary>
		/// Formats as "RuleID, (full type name)".
		/// </summary>
		public override string ToString()
		{
			return string.Format("{0}, ({1})", this.RuleID, this.GetType().FullName);
		}
	}
}
