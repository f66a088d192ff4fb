/*
 * Reacts to Binder rows being added or updated during a sync between a local and a remote side,
 * choosing each side's admin and bin data access layers from e.Source. Both handlers make the same
 * adjustment when the source admin layer reports the binder finalized, rewriting status, finalize
 * version and change date on the row named rowSource. RowAdded then creates the binder on the
 * destination side and, for a central file room, records the file room guid and a timestamp.
 * RowUpdated instead stores the row's client guid in the shared Parameters.
 */
using System;
using System.Data;
using Galdalin.Engagement.BL.Features.Sync.DataAccessLayer;
using Galdalin.Engagement.Data;
using Galdalin.Engagement.Infrastructure.Guids;
using Galdalin.Engagement.Services;
using Galdalin.Engagement.BL.Sync;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.Engagement.Infrastructure.Serialization;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Infrastructure.CommonLibrary;
using Galdalin.Engagement.BL.Services;
using Galdalin.CommonLibrary.Infrastructure.Sync;
using Galdalin.CommonLibrary.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Features.Sync.Binder.Events
{
    internal class BinderEvents : global::Galdalin.Engagement.BL.Features.Sync.Events.BaseEvents
    {
        public BinderEvents(IWmAdminDataAccessLayer localAdminDataAccessLayer,
            IWmAdminDataAccessLayer remoteAdminDataAccessLayer, IWmBinDataAccessLayer localBinDataAccessLayer,
            IWmBinDataAccessLayer remoteBinDataAccessLayer, Parameters parameters)
        {
            _localAdminDataAccessLayer = localAdminDataAccessLayer;
            _remoteAdminDataAccessLayer = remoteAdminDataAccessLayer;
            _localBinDataAccessLayer = localBinDataAccessLayer;
            _remoteBinDataAccessLayer = remoteBinDataAccessLayer;
            _parameters = parameters;
        }

        public override void RowAdded(object sender, RowChangeEventArgs e)
        {
            // When e.Source is true, the local layers act as source and the remote ones as
            // destination, rowDestination takes e.RowSource and rowSource takes e.RowDestination.
            // When it is false, local is the destination side and each row variable takes the
            // matching e property.
            IWmAdminDataAccessLayer sourceAdminDataAccessLayer = e.Source ? _localAdminDataAccessLayer : _remoteAdminDataAccessLayer;
            IWmAdminDataAccessLayer destinationAdminDataAccessLayer = !e.Source ? _localAdminDataAccessLayer : _remoteAdminDataAccessLayer;
            IWmBinDataAccessLayer destinationBinDataAccessLayer = !e.Source ? _localBinDataAccessLayer : _remoteBinDataAccessLayer;
            DataRow rowDestination = !e.Source ? e.RowDestination : e.RowSource;
            DataRow rowSource = e.Source ? e.RowDestination : e.RowSource;
            // Unboxing to Guid throws InvalidCastException if the column holds DBNull or another
            // type, so lfrguid and bid must be filled.
            FileRoomGuid cfrGuid = (FileRoomGuid) ((Guid) rowSource["lfrguid"]);
            BinderGuid bid = (BinderGuid)((Guid)rowSource["bid"]);

            // Example: a finalize version of 3.0 and a rowDestination change date of 10:00:05 give
            // rowSource status 0, finalizeversion 2.5 and a change date of 10:00:04.
            if (sourceAdminDataAccessLayer.IsBinderFinalized(rowDestination))
            {
                double finalVersion = sourceAdminDataAccessLayer.GetBinderFinalizeVersion(rowDestination);
                rowSource["status"] = 0L;
                rowSource["finalizeversion"] = finalVersion - 0.5;
                rowSource["lastchangeddate"] = (((DateTime)rowDestination["lastchangeddate"]).Subtract(
                                                 TimeSpan.FromSeconds(1)));
            }
                            
            // Both inserts go to the destination side, and the admin layer is also handed the
            // destination bin layer.
            destinationAdminDataAccessLayer.InsertBinBinder(cfrGuid, bid, destinationBinDataAccessLayer);
            destinationBinDataAccessLayer.InsertBinder(cfrGuid, bid);
            // Only for a central file room is the binder marked not deleted and rowSource stamped
            // with the file room guid and the current UTC time.
            if (destinationAdminDataAccessLayer.IsCentralFileRoom)
            {
                destinationAdminDataAccessLayer.UpdateBinderDeleted(cfrGuid, bid, false);
                rowSource["cfrid"] = (Guid)cfrGuid;
                rowSource["lastchangeddateDestCFR"] = DateTime.UtcNow;
            }
        }

        public override void RowUpdated(object sender, RowChangeEventArgs e)
        {
            DataRow rowDestination = !e.Source ? e.RowDestination : e.RowSource;
            DataRow rowSource = e.Source ? e.RowDestination : e.RowSource;
            IWmAdminDataAccessLayer sourceAdminDataAccessLayer = e.Source ? _localAdminDataAccessLayer : _remoteAdminDataAccessLayer;
            // The factory hands the same Parameters instance to every handler it creates, so this
            // assignment outlives the call; it runs on every update, before the finalize check.
            _parameters.ClientGuid = (ClientGuid) ((Guid) rowDestination["clnt"]);

            if (sourceAdminDataAccessLayer.IsBinderFinalized(rowDestination))
            {
                double finalVersion = sourceAdminDataAccessLayer.GetBinderFinalizeVersion(rowDestination);
                rowSource["status"] = 0L;
                rowSource["finalizeversion"] = finalVersion - 0.5;
                rowSource["lastchangeddate"] = (((DateTime)rowDestination["lastchangeddate"]).Subtract(
                                                 TimeSpan.FromSeconds(1)));
            }
        }

        /// <summary>
        /// Fixed at construction; each event picks among them by e.Source.
        /// </summary>
        private readonly IWmAdminDataAccessLayer _localAdminDataAccessLayer;
        private readonly IWmAdminDataAccessLayer _remoteAdminDataAccessLayer;
        private readonly IWmBinDataAccessLayer _localBinDataAccessLayer;
        private readonly IWmBinDataAccessLayer _remoteBinDataAccessLayer;
        private readonly Parameters _parameters;
    }
}
