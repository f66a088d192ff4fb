/*
 * Supplies the main icon, returning the corporate variant when Localization.IsCorpSystem is true
 * and the standard icon otherwise.
 */
using System.Drawing;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Helper.Resources;

namespace Galdalin.CommonLibrary.CommonUI
{
	public class GlobalResources
	{
		public static Icon MainIcon
		{
			get
			{
                if (Localization.IsCorpSystem)
                    return Galdalin.CommonLibrary.Helper.Resources.Resources.IDR_MAIN_CORP_ico;

                return Galdalin.CommonLibrary.Helper.Resources.Resources.IDR_MAIN_ico;
			}
		}
	}
}
