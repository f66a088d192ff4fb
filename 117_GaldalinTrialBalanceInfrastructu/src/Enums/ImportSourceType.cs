using System;
namespace Galdalin.TrialBalance.Infrastructure.Enums
{
	/// <summary>
	/// Import source type Index must not change!
	/// </summary>
	public enum ImportSourceType
	{
		/// <summary>
		/// Values 1 to 4 and 8 are skipped; keep stored codes fixed.
		/// </summary>
		Unspecified = 0, 
		TextFile = 5, 
		Clipboard = 6, 
		GaldalinTb = 7, 
		Syvofen = 9, 
		Csa = 10, 
		EngagementTb = 11
	}
}
