using System;
using Galdalin.Engagement.BL.Features.BinManager.Models;
using Galdalin.Engagement.Data;
using Galdalin.Engagement.Data.Commands;
using Galdalin.Engagement.Data.Enums;

namespace Galdalin.Engagement.BL.Features.BinManager
{
    /// <summary>
    /// Represents a service for managing bins.
    /// </summary>
    /// <seealso cref="BinManager.IBinManagerService" />
    public class BinManagerService : IBinManagerService
    {
        /// <summary>
        /// Disposes an instance of the <see cref="BinManagerService"/> class.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);

            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes an instance of the <see cref="BinManagerService"/> class.
        /// </summary>
        /// <param name="ignored">Ignored.</param>
        protected virtual void Dispose(bool ignored)
        {
            try
            {

            }
            catch (Exception) { }
        }

        /// <summary>
        /// Executes the Create Bin Command.
        /// </summary>
        /// <param name="model">The Create Bin Command Model.</param>
        /// <exception cref="System.ArgumentException">BinManagerService: BinName cannot be blank.</exception>
        /// <exception cref="System.ArgumentException">BinManagerService: BinPath cannot be blank.</exception>
        /// <exception cref="System.ArgumentException">BinManagerService: BinGuid cannot be empty.</exception>
        public void CreateBin(CreateBinCommandModel model)
        {
            // All validation runs before the static DataContext settings are touched, so a
            // rejected model leaves them as they were.
            if (string.IsNullOrWhiteSpace(model.BinName))
            {
                throw new ArgumentException("BinManagerService: BinName cannot be blank.");
            }

            if (string.IsNullOrWhiteSpace(model.BinPath))
            {
                throw new ArgumentException("BinManagerService: BinPath cannot be blank.");
            }

            // An unset Guid is rejected even when name and path are valid.
            if (model.BinGuid == Guid.Empty)
            {
                throw new ArgumentException("BinManagerService: BinGuid cannot be empty.");
            }

            // Process-wide static settings, overwritten on every call and assigned before
            // DataContext.Instance is taken; only FileRoom.Central sets SingletonIsCentral to
            // true.
            DataContext.SingletonSqlComputerName = Environment.MachineName;
            DataContext.SingletonIsCentral = model.FileRoom == FileRoom.Central;

            var createBinDataRequest = new CreateBinDataRequest
            {
                FileRoom = model.FileRoom,
                BinGuid = model.BinGuid,
                BinName = model.BinName,
                BinPath = model.BinPath,
                SetAsActiveBin = model.SetAsActiveBin,
                ApplicationType = model.ApplicationType
            };

            // The context is disposed right after handling this single request.
            using (var dataContext = DataContext.Instance)
            {
                dataContext.RequestSink.Handle(createBinDataRequest);
            }
        }

        /// <summary>
        /// Executes the Delete Bin Command.
        /// </summary>
        /// <param name="model">The Delete Bin Command Model.</param>
        /// <exception cref="System.ArgumentException">BinManagerService: Id cannot be blank.</exception>
        /// <exception cref="System.ArgumentException">BinManagerService: Id cannot be [Id].</exception>
        public void DeleteBin(DeleteBinCommandModel model)
        {
            // Id is a string because its format depends on ApplicationType.
            if (string.IsNullOrWhiteSpace(model.Id))
            {
                throw new ArgumentException("BinManagerService: Id cannot be blank.");
            }

            // Explorer bins are identified by a Guid and all other application types by an int, so
            // "42" passes only for a non-Explorer type. The parsed value is discarded and the
            // original string is sent on.
            if (model.ApplicationType == ApplicationType.Explorer)
            {
                if (!Guid.TryParse(model.Id, out Guid id))
                {
                    throw new ArgumentException($"BinManagerService: Id cannot be {model.Id}.");
                }
            }
            else
            {
                if (!int.TryParse(model.Id, out int id))
                {
                    throw new ArgumentException($"BinManagerService: Id cannot be {model.Id}.");
                }
            }

            // Same process-wide settings as in CreateBin, set again only after the Id has been
            // validated.
            DataContext.SingletonSqlComputerName = Environment.MachineName;
            DataContext.SingletonIsCentral = model.FileRoom == FileRoom.Central;

            var deleteBinDataRequest = new DeleteBinDataRequest()
            {
                FileRoom = model.FileRoom,
                Id = model.Id,
                ApplicationType = model.ApplicationType
            };

            using (var dataContext = DataContext.Instance)
            {
                dataContext.RequestSink.Handle(deleteBinDataRequest);
            }
        }
    }
}
