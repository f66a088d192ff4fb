namespace Galdalin.TrialBalance.UI.MVP.ManageTaxGroups.ViewModel {
	/// <summary>
	/// A view model that corresponds to the 'Other' groupings in the Manage Tax Grouping form.
	/// </summary>
	public class ManageTaxGroupingsOtherGroupsViewModel {
		/// <summary>
		/// The index argument is stored as GroupIndex, while the property grouping stores the same
		/// argument as Index.
		/// </summary>
		public ManageTaxGroupingsOtherGroupsViewModel(string index, string description, string accountClass, string included) {
			GroupIndex = index;
			Description = description;
			AccountClass = accountClass;
			Included = included;
		}

		public string GroupIndex { get; set; }

		public string Description { get; set; }

		public string AccountClass { get; set; }

		/// <summary>
		/// Kept as text rather than a flag; any string, or null, is accepted unchanged.
		/// </summary>
		public string Included { get; set; }
	}

	/// <summary>
	/// A view model that corresponds to the 'Property' groupings in the Manage Tax Grouping form.
	/// </summary>
	public class ManageTaxGroupingsPropertyGroupsViewModel {
		public ManageTaxGroupingsPropertyGroupsViewModel(string index, string description, string accountClass) {
			Index = index;
			Description = description;
			AccountClass = accountClass;
		}

		public string Index { get; set; }

		public string Description { get; set; }

		public string AccountClass { get; set; }
	}

	/// <summary>
	/// A view model that corresponds to the properties of a 'Property' grouping in the Manage Tax Grouping form.
	/// </summary>
	public class ManageTaxGroupingsPropertiesViewModel {
		public ManageTaxGroupingsPropertiesViewModel(string propertyNumber, short propertyNumberValue, object included) {
			PropertyNumber = propertyNumber;
			PropertyNumberValue = propertyNumberValue;
			Included = included;
		}

		/// <summary>
		/// Stored beside the display text in PropertyNumber; the two are set independently, so
		/// nothing here keeps them in agreement.
		/// </summary>
		public short PropertyNumberValue { get; set; }

		public string PropertyNumber { get; set; }

		/// <summary>
		/// Typed as object, so no conversion is applied here; whatever the caller supplies,
		/// including null, is kept as is.
		/// </summary>
		public object Included { get; set; }
	}
}
