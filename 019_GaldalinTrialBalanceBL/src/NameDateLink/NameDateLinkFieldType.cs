namespace Galdalin.TrialBalance.BL.NameDateLink
{
	/// <summary>
	/// One entry per field enum; BinderInfo, ClientInfo and FirmInfo have no enum here.
	/// </summary>
	public enum NameDateLinkFieldType
	{
		BinderDate,
		BinderDatePrior,
		BinderInfo,
		ClientInfo,
		FirmInfo,
		Special,
		Workpaper,
		// Named by 037's Word name/date link action (current year/period begin and end dates, a date field, a workpaper
		// field with a date) and numbered nowhere in the tree: each takes the next number, which collides with no other.
		CYBDate,
		CYEDate,
		CPBDate,
		CPEDate,
		DateField,
		WorkpaperAndDate,
		// Named by 085's name/date insert commands and numbered nowhere in the tree: the next number collides with no other.
		DateAndTimeColumn
	}
}
