namespace Galdalin.TrialBalance.TemplateIO
{
	/// <summary>
	/// The kind of trial balance package TemplateIO writes and reads: a template (.TBT) or a full
	/// trial balance (.TBF). The member name is what propertyinfo.xml stores as PackageType.
	/// </summary>
	public enum TBPackageTYPE
	{
		eTB_Template,
		eTB_Full
	}
}
