using System;
using System.Runtime.InteropServices;

namespace Galdalin.Engagement.WcfServices.LocalProxy
{
    /// <summary>
    /// The fixed Guid is this interface's COM identity; changing it breaks COM clients already
    /// bound to it.
    /// </summary>
    [ComVisible(true), Guid("F7C29CDA-0713-487B-8CCF-D27CFE8902B6")]
    public interface IWcfPwdMgrLocalProxy
    {
        /// <summary>
        /// Gets the local computer       password.
        /// </summary>
        /// <returns>The passed in computer (or local computer if none passed in)       Password.</returns>
        /// <param name="handShake">Hand shake.</param>
        /// <param name="computerName">Computer we want Password.</param>
        string GetPassword(string handShake, String computerName=null);

        /// <summary>
        /// MS COM can't support byte array as return type
        /// so we must seperate out the password functions
        /// </summary>
        /// <param name="handShake">Hand shake.</param>
        byte[] GetEncryptedPassword(string handShake);

        /// <summary>
        /// With error set to true, managed callers fail to compile, yet COM clients can still call
        /// it.
        /// </summary>
        [Obsolete("Call GetPassword instead and pass in the remote computer name.", true)]
        string GetRemotePassword(string handShake, string strComputerName);

        bool SetPassword(string handShake, String value) ;

        void Dispose();
    }
}
// End of Program file
