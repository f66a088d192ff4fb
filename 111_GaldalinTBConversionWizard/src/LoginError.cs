namespace Galdalin.TB.Conversion.Wizard
{
	/// <summary>
	/// Zero means success, so a default-initialised value reads as no error.
	/// </summary>
	public enum LoginError
	{
		eNoError = 0,
		eUserNameError = 1,
		ePasswordError = 2,
		eAdminGroupError = 3,
		eUnknownError = 4,
		// Names the login page and TBConvertMgr use for the same results; aliases, listed last.
		eOk = eNoError,
		eCFRAdmin = eAdminGroupError
	}
}
