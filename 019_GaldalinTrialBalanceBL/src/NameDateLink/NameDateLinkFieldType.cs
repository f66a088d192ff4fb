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
		Workpaper
	}
}
