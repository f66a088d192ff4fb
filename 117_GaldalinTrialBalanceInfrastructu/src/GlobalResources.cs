/*
 * Returns the main icon from generated resources, choosing the corporate variant when Localizer
 * reports a corporate system.
 */
using Galdalin.TrialBalance.Infrastructure.Properties;
using System.Drawing;
using System.Resources;

namespace Galdalin.TrialBalance.Infrastructure
{
	public class GlobalResources
	{
		public static Icon MainIcon
		{
			get
			{
				if (Localizer.IsCorpSystem)
				{
					return Resources.IDR_MAIN_CORP_ico;
				}
				else
				{
					return Resources.IDR_MAIN_ico;
				}
			}
		}
	}
}
