using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using ELDETEC.Axcess.Analytics.Support;

namespace ELDETEC.Axcess.Analytics.RulesProcessing
{
	/// <summary>
	/// Provides a strongly-typed option
	/// </summary>
	public class RuleOption
	{
		private String _optionValue;

		/// <summary>
		/// Initializes a new instance of the <see cref="RuleOption"/> class.
		/// </summary>
		public RuleOption()
		{
			;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="RuleOption"/> class.
		/// </summary>
		/// <param name="optionKey">The key name</param>
		/// <param name="optionValue">The required(matching) value</param>
		public RuleOption(String optionKey, String optionValue)
		{
			OptionKey = optionKey;
			OptionValue = optionValue;
		}

		/// <summary>
		/// Gets or sets the option key.
		/// </summary>
		/// <value>
		/// The option key.
		/// </value>
		[SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings", Justification = "Not a URI")]
		[TypeConverter(typeof(RulesOptionKeyDefaultValuesConverter))]
		public String OptionKey { get; set; }

		/// <summary>
		/// Gets or sets the option value.
		/// </summary>
		/// <value>
		/// The option value.
		/// </value>
		public String OptionValue
		{
			get { return _optionValue; }
			// Values are trimmed and null becomes empty, matching how event data is trimmed in
			// MatchingRule.Evaluate.
			set { _optionValue = (value ?? String.Empty).Trim(); }
		}

		/// <summary>
		/// Gets or sets the type of the comparison.
		/// </summary>
		/// <value>
		/// The type of the comparison.
		/// </value>
		[DefaultValue(ComparisonType.Equals)]
		public ComparisonType ComparisonType { get; set; }

		/// <summary>
		/// Returns a <see cref="System.String" /> that represents this instance.
		/// </summary>
		/// <returns>
		/// A <see cref="System.String" /> that represents this instance.
		/// </returns>
		public override string ToString()
		{
			String comparison;
			switch (ComparisonType)
			{
				case ComparisonType.Equals:
					comparison = "=";
					break;
				case ComparisonType.NotEqual:
					comparison = "<>";
					break;
				default:
					comparison = ComparisonType.ToString();
					break;
			}
			return String.Format("{0} {1} '{2}'", this.OptionKey, comparison, this.OptionValue);
		}
	}

	/// <summary>
	/// Converter class for displaying selection for rules value option
	/// </summary>
	public class RulesOptionKeyDefaultValuesConverter : StringConverter
	{
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
		/// <summary>
		/// Not exclusive: the editor offers the known keys but accepts any other key name.
		/// </summary>
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return false; }
		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			return new StandardValuesCollection(new String[] {
				AnalyticsConstants.OPTIONS_KEY,
				AnalyticsConstants.OWNER_TITLE_KEY,
				AnalyticsConstants.WINDOW_DIALOG_RESULT_KEY,
				AnalyticsConstants.ELAPSED_TIME_IN_SEC_KEY,
				AnalyticsConstants.OWNER_TYPE_KEY,
				AnalyticsConstants.ACCTNUM_KEY,
				AnalyticsConstants.USER_ID_KEY
			});
		}
	}
}
