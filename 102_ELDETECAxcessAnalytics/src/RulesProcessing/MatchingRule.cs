using System;
using System.Collections.Generic;
using System.Text;
using ELDETEC.Axcess.Analytics.Support;

namespace ELDETEC.Axcess.Analytics.RulesProcessing
{
	/// <summary>
	/// Represents a logical rule for matching
	/// </summary>
	public class MatchingRule
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MatchingRule"/> class.
		/// </summary>
		public MatchingRule()
		{
			;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MatchingRule"/> class.
		/// </summary>
		/// <param name="actionOrOwnerMatch">The action or owner.</param>
		/// <param name="suppressPublish">if set to <c>true</c> [suppress publish].</param>
		/// <param name="aliasName">Name of the alias.</param>
		/// <param name="optionsMatch">The options match.</param>
		public MatchingRule(String actionOrOwnerMatch, Boolean suppressPublish = false, String aliasName = null, RuleOption[] optionsMatch = null)
		{
			ActionOrOwnerMatch = actionOrOwnerMatch;
			SuppressPublish = suppressPublish;
			AliasName = aliasName;
			OptionsMatch = optionsMatch;
		}

		/// <summary>
		/// Returns a <see cref="System.String" /> that represents this instance.
		/// </summary>
		/// <returns>
		/// A <see cref="System.String" /> that represents this instance.
		/// </returns>
		public override string ToString()
		{
			StringBuilder text = new StringBuilder();
			if (SuppressPublish)
				text.Append(String.Format("[Exclusion] for '{0}'", this.ActionOrOwnerMatch));
			else if (!String.IsNullOrWhiteSpace(AliasName))
				text.Append(String.Format("[Alias] '{0}' to '{1}'", this.ActionOrOwnerMatch, AliasName));
			else
				text.Append(String.Format("[No action specified] for '{0}'", this.ActionOrOwnerMatch));

			if (OptionsMatch != null && OptionsMatch.Length > 0)
			{
				text.Append(" [");
				// "first" is true once an option has been written, so " & " goes between items
				// only. Null options are skipped without leaving a separator.
				Boolean first = false;
				foreach (var opt in OptionsMatch)
				{
					if (opt == null)
						continue;

					if (first)
						text.Append(" & ");
					text.Append(opt);
					first = true;
				}
				text.Append("]");
			}

			return text.ToString();
		}

		/// <summary>
		/// Gets or sets the action match.
		/// </summary>
		/// <value>
		/// The action match.
		/// </value>
		public String ActionOrOwnerMatch { get; set; }

		/// <summary>
		/// Gets or sets the options match.
		/// </summary>
		/// <value>
		/// The options match.
		/// </value>
		public RuleOption[] OptionsMatch { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to suppress publish matching event.
		/// </summary>
		/// <value>
		///   <c>true</c> if suppress action; otherwise, <c>false</c>.
		/// </value>
		public Boolean SuppressPublish { get; set; }

		/// <summary>
		/// Gets or sets the name of the alias.
		/// </summary>
		/// <value>
		/// The name of the alias.
		/// </value>
		public String AliasName { get; set; }

		/// <summary>
		/// Evaluates the specified action or owner.
		/// </summary>
		/// <param name="actionOrOwner">The action or owner.</param>
		/// <param name="options">The options (optional).</param>
		/// <returns></returns>
		public Boolean Evaluate(String actionOrOwner, Dictionary<String, String> options)
		{
			// The event name must match exactly, ignoring case. A rule with no options matches on
			// name alone, whatever options the event carries.
			if (String.Compare(actionOrOwner, this.ActionOrOwnerMatch, StringComparison.InvariantCultureIgnoreCase) == 0)
			{
				Boolean rulesContainsOptions = (OptionsMatch != null && OptionsMatch.Length > 0);
				Boolean optionsContainsData = (options != null && options.Count > 0);

				if (rulesContainsOptions) // we must process "Options" (comparison items) provided
				{
					for (Int32 i = 0; i < OptionsMatch.Length; i++)
					{
						RuleOption criteria = OptionsMatch[i];
						
						String optionData;
						// A missing key is compared as an empty string, so NotEqual and NotLike
						// against a non-empty value match events that lack the key.
						if (optionsContainsData && options.TryGetValue(criteria.OptionKey, out optionData))
							optionData = (optionData ?? String.Empty).Trim();
						else
							optionData = String.Empty;

						Boolean comparisonResult;
						switch (criteria.ComparisonType)
						{
							case ComparisonType.Equals:
								comparisonResult = (String.Compare(optionData, criteria.OptionValue, StringComparison.InvariantCultureIgnoreCase) == 0);
								break;
							case ComparisonType.NotEqual:
								comparisonResult = (String.Compare(optionData, criteria.OptionValue, StringComparison.InvariantCultureIgnoreCase) != 0);
								break;
							case ComparisonType.Like:
								// The Visual Basic Like operator with Text comparison supports *,
								// ?, # and [ ] patterns without case. A plain value with no
								// wildcard matches only an equal string, so use "*x*" for
								// "contains".
								comparisonResult = Microsoft.VisualBasic.CompilerServices.LikeOperator.LikeString(optionData, criteria.OptionValue, Microsoft.VisualBasic.CompareMethod.Text);
								break;
							case ComparisonType.NotLike:
								comparisonResult = !Microsoft.VisualBasic.CompilerServices.LikeOperator.LikeString(optionData, criteria.OptionValue, Microsoft.VisualBasic.CompareMethod.Text);
								break;
							default:
								throw new NotSupportedException(criteria.ComparisonType.ToString());
						}

						// Options are combined with AND: every criterion must hold for the rule to
						// match.
						if (!comparisonResult) // short circuits out if ANY comparisons fail
							return false;
					}

					return true;
				}
				return true;
			}

			return false;
		}
	}
}
