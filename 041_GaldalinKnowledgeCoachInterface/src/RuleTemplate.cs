/*
 * Holds a rule template's key, its expression template strings and the condition, then, else and
 * operator parameters read from an XML rule node, with a copying Clone.
 */
using System;
using System.Xml;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Interface
{
	public class RuleTemplate
	{
		/// <summary>
		/// Every string starts empty except OperatorParams, whose "&amp;&amp;" survives Read when
		/// there is no params/operator element.
		/// </summary>
		public RuleTemplate()
		{
			RuleKey = string.Empty;
			ConditionalExpressionTemplate = string.Empty;
			ThenActionExpressionTemplate = string.Empty;
			ElseActionExpressionTemplate= string.Empty;
			ConditionParams = string.Empty;
			ThenParams = string.Empty;
			ElseParams = string.Empty;
			OperatorParams = "&&";
		}

		public string RuleKey { get; set; }
		/// <summary>
		/// Read does not set the three expression templates; they are filled only by assignment or
		/// Clone.
		/// </summary>
		public string ConditionalExpressionTemplate { get; set; }
		public string ThenActionExpressionTemplate { get; set; }
		public string ElseActionExpressionTemplate { get; set; }

		public string ConditionParams { get; set; }
		public string ThenParams { get; set; }
		public string ElseParams { get; set; }
		public string OperatorParams { get; set; }

		/// <summary>
		/// Copies every property into a new template; null is returned only if that throws.
		/// </summary>
		public RuleTemplate Clone()
		{
			try
			{
				RuleTemplate ruleTemplate = new RuleTemplate()
				{
					RuleKey = RuleKey,
					ConditionalExpressionTemplate = ConditionalExpressionTemplate,
					ThenActionExpressionTemplate = ThenActionExpressionTemplate,
					ElseActionExpressionTemplate = ElseActionExpressionTemplate,
					ConditionParams = ConditionParams,
					ThenParams = ThenParams,
					ElseParams = ElseParams,
					OperatorParams = OperatorParams,
				};
				return ruleTemplate;
			}
			catch (Exception e)
			{
				GaldalinTrace.WriteException(e);		
			}
			return null;
		}

		/// <summary>
		/// RuleKey is an empty string when templatekey is absent. Each params child is optional and
		/// leaves the earlier value when missing. condition, then and else read the param
		/// attribute, while operator reads the inner text. Exceptions, for example from a null
		/// node, are traced and rethrown.
		/// </summary>
		public void Read(XmlElement ruleNode)
		{
			try
			{
				RuleKey = ruleNode.GetAttribute("templatekey");
				XmlElement templateDetailNode = null;

				templateDetailNode = ruleNode.SelectSingleNode("params/condition") as XmlElement;
				if (templateDetailNode != null)
				{
					ConditionParams = templateDetailNode.GetAttribute("param");
				}
                templateDetailNode = ruleNode.SelectSingleNode("params/then") as XmlElement;
				if (templateDetailNode != null)
				{
					ThenParams = templateDetailNode.GetAttribute("param");
				}
				templateDetailNode = ruleNode.SelectSingleNode("params/else") as XmlElement;
				if (templateDetailNode != null)
				{
					ElseParams = templateDetailNode.GetAttribute("param");
                }
                templateDetailNode = ruleNode.SelectSingleNode("params/operator") as XmlElement;
                if (templateDetailNode != null)
                {
                    OperatorParams = templateDetailNode.InnerText;
                }
            }
			catch (Exception e)
			{
				GaldalinTrace.WriteException(e);
				throw e;
			}
		}

		public override string ToString()
		{
			return string.Format("{0} ({1})", this.RuleKey, this.GetType().FullName);
		}
	}
}
