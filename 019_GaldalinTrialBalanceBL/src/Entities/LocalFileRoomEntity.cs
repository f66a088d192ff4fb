/*
 * Represents a local file room whose name and title come from an LFRDataModel keyed by the room's
 * Guid. One public constructor takes only the Guid and leaves the model to the loader in the
 * DataModel getter. The other takes a ready model and uses its lfrguid as the identity. Sharing
 * status and the binder list are fetched through separate query paths.
 */
using System.Collections.Generic;
using PostSharp.Aspects;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.TrialBalance.BL.Queries;
using Galdalin.TrialBalance.Data.DataModels.WmAdmin;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Entities
{
    public class LocalFileRoomEntity : LazyEntity<FileRoomGuid>, ILocalFileRoomEntity
    {
        private readonly ILocalFileRoomEntityQueries _lfrEntityQueries;
        private readonly IBinderEntityQueries _binderQueries;
        private readonly LazyProperty<List<IBinderEntity>> _binders = new LazyProperty<List<IBinderEntity>>();
        private readonly SemiEagerProperty<LFRDataModel> _dataModel = new SemiEagerProperty<LFRDataModel>();
        private readonly LazyProperty<bool?> _isShared = new LazyProperty<bool?>();

        /// <summary>
        /// This constructor passes no Guid to the base class, so only the two query objects are
        /// set.
        /// </summary>
        private LocalFileRoomEntity(ILocalFileRoomEntityQueries lfrEntityQueries, IBinderEntityQueries binderQueries)
        {
            _lfrEntityQueries = lfrEntityQueries;
            _binderQueries = binderQueries;
        }

        public LocalFileRoomEntity(FileRoomGuid fileRoomGuid, ILocalFileRoomEntityQueries lfrEntityQueries, IBinderEntityQueries binderQueries) : 
            base(fileRoomGuid)
        {
            _lfrEntityQueries = lfrEntityQueries;
            _binderQueries = binderQueries;
        }

        public LocalFileRoomEntity(LFRDataModel dataModel, ILocalFileRoomEntityQueries lfrEntityQueries, IBinderEntityQueries binderQueries) : 
            base(dataModel.lfrguid)
        {
            _dataModel.Initialize(dataModel);
            _lfrEntityQueries = lfrEntityQueries;
            _binderQueries = binderQueries;
        }

        private LFRDataModel DataModel
        {
            // The loader fetches the model by LocalFileRoomGuid, which is the base Guid, with null
            // as the fallback.
            get { return _dataModel.Get(() => _lfrEntityQueries.GetDataModel(LocalFileRoomGuid), null); }
        }

        public string Name
        {
            get { return DataModel.lfrname; }
        }

        public string Title
        {
            get { return DataModel.title; }
        }

        public FileRoomGuid LocalFileRoomGuid
        {
            get { return Guid; }
        }

        public bool IsShared
        {
            // The static IsShared on LocalFileRoomEntityQueries is passed as a method group, and a
            // null result becomes false.
            get { return _isShared.Get(LocalFileRoomEntityQueries.IsShared, false) ?? false; }
        }

        public List<IBinderEntity> Binders
        {
            // The binder query is given this entity, and an empty list is passed to the lazy
            // property as the default.
            get { return _binders.Get(() => _binderQueries.GetAllBinders(this), new List<IBinderEntity>()); }
        }
    }
}
