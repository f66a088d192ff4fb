using System;

namespace WMToKCAPILib
{
	/// <summary>
	/// Members the other part of this interface (IGaldalinWMtoKCAPI.cs) does not declare.
	/// </summary>
	public partial interface IGaldalinWMtoKCAPI
	{
		Boolean UserHasRight(string groupRightName);
		/// <summary>
		/// Unlike most members, the title ID is a Guid here, so COM callers pass a GUID rather than
		/// a string.
		/// </summary>
		bool UserHasLicense(Guid titleID);
		void DeleteExtensionDLL(string titleID);
	}
}
