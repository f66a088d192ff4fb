using System.Runtime.InteropServices;


namespace Galdalin.Engagement.ComServer32
{
    /// <summary>
    /// Dual interface with a fixed GUID, so member order is part of the contract and must not
    /// change. Login is declared first and, by its summary, prepares the objects the other members
    /// use, so callers are expected to call it before the status checks. Every check takes the
    /// binder GUID and trial balance GUID as strings, and each answer is returned as a COM boolean.
    /// SaveTrialBalanceChanges compares desktop lines against previously saved temp xml and reports
    /// whether changes were saved.
    /// </summary>
    [ComVisible(true), Guid("D3E332BF-A33C-444A-800E-63671951BCFE"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ISupportGFXDynalink
    {
        /// <summary>
        ///     This function prepare required objects
        /// </summary>
        /// <param name="bstrAuthenticationKey"></param>
        /// <returns></returns>
        bool Login(string bstrAuthenticationKey);

        /// <summary>
        ///     This function will check "TB Lock" status
        /// </summary>
        /// <returns></returns>
        bool IsGFXDynalinked(string binderGuid, string trialBalanceGuid);

        /// <summary>
        ///     This function will check "TB Lock" status and "Excel Dynalink" status
        /// </summary>
        /// <returns></returns>
        bool IsNFXDynalinked(string binderGuid, string trialBalanceGuid);

        /// <summary>
        ///     This function will check "TB Lock" status and "Excel Dynalink" status to decide the unconnected GFX can open or not.
        /// </summary>
        /// <returns></returns>
        bool IsGFX(string binderGuid, string trialBalanceGuid);

        /// <summary>
        ///     This function will check "TB Lock" status and "Excel Dynalink" status to decide the unconnected NFX can open or not.
        /// </summary>
        /// <returns></returns>
        bool IsNFX(string binderGuid, string trialBalanceGuid);

        /// <summary>
        ///     This function is to judge Does this trial balance have desktop updates entries.
        /// </summary>
        /// <returns></returns>
        bool HasDesktopUpdatesEntries(string binderGuid, string trialBalanceGuid);

        /// <summary>
        ///     This function will compare the desktop lines and the temp xml saved to decide whether to save changes.
        /// </summary>
        /// <returns></returns>
        bool SaveTrialBalanceChanges(string binderGuid, string trialBalanceGuid, string lineNumber, string compFileString);
    }
}
