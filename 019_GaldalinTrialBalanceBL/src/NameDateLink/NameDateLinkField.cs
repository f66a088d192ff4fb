namespace Galdalin.TrialBalance.BL.NameDateLink
{
	public static class NameDateLinkField
	{
		/// <summary>
		/// Numeric values are explicit, and none of the enums uses 0 or 1 except Workpaper; do not
		/// renumber them.
		/// </summary>
		public enum BinderDate
		{
			/// <summary>
			/// Undefined is -1 in every enum.
			/// </summary>
			Undefined = -1,
			CYBDATE = 2,
			CYEDATE = 3,
			CPBDATE = 4,
			CPEDATE = 5,
			BINDERFINALIZEDT = 6,
			BinderDelivDT = 7,
			BinderReportReleaseDate = 8,
			BinderDateOfReport = 9,
			// Named by 085's name/date insert commands and numbered nowhere in the tree: 10 to 12 collide with no other member.
			BinderDateLastFileReferenced = 10,
			WPCreationDate = 11,
			BinderFilesDueDate = 12,
		}

		public enum BinderDatePrior
		{
			Undefined = -1,
			PYBDATE = 2,
			PYEDATE = 3,
			PPBDATE = 4,
			PPEDATE = 5
		}

		public enum Special
		{
			Undefined = -1,
			PERIODSEQUENCE = 3,
			PERIODSQ = 4,
			CY = 5,
			PYY = 6
		}

		public enum Workpaper
		{
			Undefined = -1,
			WPName = 1,
			WPINDEX = 2
		}
	}
}
