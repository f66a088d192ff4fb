using Galdalin.Engagement.BL.Features.BinManager.Models;
using System;

namespace Galdalin.Engagement.BL.Features.BinManager
{
    /// <summary>
    /// BinManagerClient interface, used to manage the service side of the request lifetime.
    /// </summary>
    public interface IBinManager : IDisposable
    {
        /// <summary>
        /// Each call sends one command to the service.
        /// </summary>
        void CreateBin(CreateBinCommandModel model);
        /// <summary>
        /// Deletes the bin described by the model.
        /// </summary>
        void DeleteBin(DeleteBinCommandModel model);
    }
}
