using System;
using System.Collections.Generic;
using MELRILIX.CommonUIFramework.Infrastructure.Interface.Services;
using MELRILIX.Galdalin.TPI.SDK.Interfaces.BatchClientLink;
using System.Windows;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi.BatchClientLink
{
    /// <summary>
    /// Provides common methods for BatchClientLinkView
    /// </summary>
    public interface IBatchClientLinkView : IView
    {
        /// <summary>
        /// Enables or Disables LinkClients Button
        /// </summary>
        /// <param name="bEnable">Enable status</param>
        void EnableDisableLinkClients(Boolean bEnable);

        /// <summary>
        /// Enables or Disables RunDiagnostics Button
        /// </summary>
        /// <param name="bEnable">Enable status</param>
        void EnableDisableRunDiagnostics(Boolean bEnable);

        /// <summary>
        /// Saves Linked Clients
        /// </summary>
        /// <param name="linkedClients">Linked Clients</param>
        void SaveLinks(List<BatchClientSearchArg> linkedClients);

        /// <summary>
        /// Performs a Matching lookup using specified search criteria to search for Linked Clients? and returns the result.
        /// </summary>
        /// <returns>Match search criteria</returns>
        bool GetMatchSearchCriteria();

        /// <summary>
        /// Gets the match search option.
        /// </summary>
        /// <returns>Search option that has been chosen.</returns>
        MatchOption GetMatchSearchOption();

        /// <summary>
        /// Displays the message box.
        /// </summary>
        /// <param name="message">The message.</param>
        void DisplayMessageBox(string message);

        /// <summary>
        /// Gets the current window.
        /// </summary>
        /// <returns>Current Window</returns>
        Window GetCurrentWindow();

        /// <summary>
        /// Closes the window.
        /// </summary>
        void WindowClose();

        /// <summary>
        /// Parameters match ValidatelinkEntities and LinkEntities, so the command-line values reach
        /// the view unchanged.
        /// </summary>
        void InitParameters(int sourceProcessorSystemID, int entityType, string importFilePath, int matchOption);
    }
}
