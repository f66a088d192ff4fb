/*
 * Shows a notice, with an onSubmit callback that receives an ISupportNotice.
 */
using System;

namespace Galdalin.CommonLibrary.Support;

public interface IDisplaySupportNotice
{
	void DisplaySupportNotice(ISupportNotice notice, Action<ISupportNotice> onSubmit);
}
