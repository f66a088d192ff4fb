/*
 * Resolves a COM ProgID to its Type, throwing ErrorMessageException with MessageId.MissingDLL when
 * the lookup returns null.
 */
using System;

namespace Galdalin.TrialBalance.Infrastructure.Helpers
{
    public static class ProgIdHelper
	{
		public static Type GetTypeFromProgID(string progId)
		{
			Type result = Type.GetTypeFromProgID(progId);
			if (result == null)
			{
				throw new ErrorMessageException(MessageId.MissingDLL);
			}

			return result;
		}
	}
}
