/*
 * Impersonation levels from anonymous to delegation, numbered 0 to 3 in the order Windows defines
 * them.
 */
namespace Galdalin.CommonLibrary.Security
{
    /// <summary>
    /// http://pinvoke.net/default.aspx/advapi32.gettokeninformation.
    /// </summary>
    internal enum SECURITY_IMPERSONATION_LEVEL
    {
        SecurityAnonymous,
        SecurityIdentification,
        SecurityImpersonation,
        SecurityDelegation,
    }
}
