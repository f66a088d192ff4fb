/*
 * Presents an office server as an entity keyed by its OfficeServerGuid. Its row data comes through
 * the injected queries object, or is seeded up front when the entity is built from a
 * CFRServerDataModel. Every data property reads through the private DataModel accessor, so they
 * all depend on one row for this guid. The central file room list is drawn on demand from the
 * shared context by keeping the rooms that point back to this instance. Display and sorting both
 * use the server title.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.Engagement.BL.Entities.Queries;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure;
using Galdalin.Engagement.Infrastructure.Guids;
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.Engagement.BL.Entities
{
    internal class OfficeServerEntity
      : LazyEntity<OfficeServerGuid>, IOfficeServerEntity, IComparable
    {
        [Log]
        public OfficeServerEntity(OfficeServerGuid officeServerGuid,
                                  IOfficeServerEntityQueries entityQueries, IContext context)
        : base(officeServerGuid)
        {
            _entityQueries = entityQueries;
            _context = context;
        }

        [Log]
        public OfficeServerEntity(CFRServerDataModel dataModel,
                                  IOfficeServerEntityQueries entityQueries, IContext context)
        : this(dataModel.serverguid, entityQueries, context)
        {
            // Seeds the backing store with the row already in hand; the chained constructor has by
            // then set the guid from that row's serverguid and stored both dependencies.
            _dataModel.Initialize(dataModel);
        }


        private CFRServerDataModel DataModel
        {
            get
            {
                // Every data property below reads through here, so they share one row, and the
                // loader asks GetDataModel for it by this entity's Guid.
                return _dataModel.Get(() => _entityQueries.GetDataModel(Guid), null);
            }
        }

        public OfficeServerGuid OfficeServerGuid
        {
            [Log]
            get { return Guid; }
        }

        public string Label
        {
            [Log]
            get { return DataModel.title; }
        }

        public string ComputerName
        {
            [Log]
            get { return DataModel.ServerName; }
        }

        public string Description
        {
            [Log]
            get { return DataModel.Description; }
        }

        public bool Main
        {
            // A null main flag counts as false, and a null offline flag below does too.
            [Log]
            get { return DataModel.mainflag.GetValueOrDefault(); }
        }

        public bool Offline
        {
            [Log]
            get { return DataModel.offline.GetValueOrDefault(); }
        }

        public DateTime? LastSyncDate
        {
            [Log]
            get
            {
                // A missing date and any date in 1901 or earlier both read as null, so a stored
                // 1900 date yields null while a 1902 date is returned as is.
                return DataModel.lastsyncdate == null ? null :
                       DataModel.lastsyncdate.Value.Year > 1901 ? DataModel.lastsyncdate : null;
            }
        }

        public DateTime? LastChangedDate
        {
            [Log]
            get { return DataModel.lastchangeddate; }
        }

        public bool Deleted
        {
            [Log]
            get
            {
                // Only the lowest bit of dbflag decides: 3 reads as deleted, 2 does not, and a
                // null flag means not deleted.
                return DataModel.dbflag == null ? false :
                       (DataModel.dbflag & 0x1) == 0x1; // 0x1 == deleted bit
            }
        }

        public List<ICentralFileRoomEntity> CentralFileRooms
        {
            [Log]
            get { return _centralFileRooms.Get(() => _context.GetAllCentralFileRooms().
                                                             Where(e => e.OfficeServer == this).
                                                             ToList(),
                                               new List<ICentralFileRoomEntity>()); }
        }


        [Log]
        public override string ToString()
        {
            return Label;
        }

        [Log]
        public int CompareTo(object obj)
        {
            // Compares by Label through ToString; a null obj, or a null Label on this side, makes
            // the call throw.
            return ToString().CompareTo(obj.ToString());
        }


        // Dependency Injection Properties Below

        private readonly IOfficeServerEntityQueries _entityQueries;
        private readonly IContext _context;

        // Backing Store

        private readonly SemiEagerProperty<CFRServerDataModel> _dataModel = new SemiEagerProperty<CFRServerDataModel>();
        private readonly LazyProperty<List<ICentralFileRoomEntity>> _centralFileRooms = new LazyProperty<List<ICentralFileRoomEntity>>();
    }
}
