using System.Collections.Generic;
using System.Linq;
using MELRILIX.Galdalin.PSI.Infrastructure.Constants.Tpi.BatchClientLink;
using MELRILIX.CommonUIFramework.Infrastructure.Interface.Services;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi.BatchClientLink
{
    /// <summary>
    /// Provides common methods for BatchClientLinkingPresenter
    /// </summary>
    public interface IBatchClientLinkingPresenter : IPresenter
    {
        /// <summary>
        /// Gets the BatchClientLinking Page Title
        /// </summary>
        string PageTitle
        {
            // Read-only title supplied by the presenter.
            get;
        }

        /// <summary>
        /// Lets the page check whether it is running in an on-premise setup before it acts.
        /// </summary>
        bool CheckIfOnPremise();

        /// <summary>
        /// Initializes the BatchClientLinking page for the given entity parameters like ImportFilePath, IsMatchSearchCriteria & MatchOptionSelected
        /// identified from Output Report of Command Line Tool Runner
        /// </summary>
        /// <param name="clientSearchArgs">For matching clients</param>
        void Initialize(IBatchClientSearchArgs clientSearchArgs);

        /// <summary>
        /// Gets the Client List
        /// </summary>
        void GetClients();

        /// <summary>
        /// Maps / Links Client
        /// </summary>
        void MapClients();

        /// <summary>
        /// Unmaps / Unlinks Client
        /// </summary>
        void UnMapClients();

        /// <summary>
        /// Links clients
        /// </summary>
        /// <param name="callBack">Call back method during batch linking</param>
        /// <returns>Merge processing status</returns>
        IBatchClientSearchArgs LinkClients(ImportEventHandler callBack);
    }
}
