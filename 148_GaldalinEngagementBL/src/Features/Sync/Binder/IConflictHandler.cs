/*
 * Declares choosing winners among conflicting documents between a local and a remote file room,
 * both given by name; it returns a bool.
 */
using System.Collections.Generic;

namespace Galdalin.Engagement.BL.Features.Sync.Binder
{
	public interface IConflictHandler
	{
		bool ChooseWinners(string localFileRoomName, string remoteFileRoomName, List<ConflictDocResultInfo> conflicts);
	}
}
