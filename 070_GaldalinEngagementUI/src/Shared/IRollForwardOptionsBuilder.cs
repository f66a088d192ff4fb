/*
 * Builds roll-forward option view models, either from a whitelist of RollForward values or without
 * one, with hot keys optional.
 */
using System.Collections.Generic;
using Galdalin.Engagement.BL.Entities.Enums;

namespace Galdalin.Engagement.UI.Shared
{
	public interface IRollForwardOptionsBuilder
	{
		List<RollForwardOptionViewModel> GetRollForwardOptions(List<RollForward> whiteList, bool includeHotKey);

		List<RollForwardOptionViewModel> GetRollForwardOptions(bool includeHotKey);
	}
}
