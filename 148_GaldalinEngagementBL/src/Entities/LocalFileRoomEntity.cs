/*
 * Represents one local file room, keyed by its file room guid, and exposes its data model's fields
 * as properties. The model is fetched through the entity queries object on first use, unless the
 * second constructor seeds it with a model already in hand. Staff and clients are resolved through
 * the context and cached in lazy holders. The two version strings are parsed once from the model's
 * ItemXML. ToString and CompareTo both rest on the staff and computer name, so ordering pulls in
 * the model and the staff entity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.Engagement.BL.Entities.Queries;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Entities
{
    public class LocalFileRoomEntity : LazyEntity<FileRoomGuid>, ILocalFileRoomEntity
    {
        private readonly ILocalFileRoomEntityQueries _entityQueries;
        private readonly IContext _context;

        private readonly SemiEagerProperty<LFRDataModel> _dataModel;
        private readonly LazyProperty<IStaffEntity> _staff;
        private readonly LazyProperty<List<IClientEntity>> _clients;

        private readonly LazyProperty<string> _wmVersion;
        private readonly LazyProperty<string> _kcVersion;


        public LocalFileRoomEntity(FileRoomGuid fileRoomGuid, ILocalFileRoomEntityQueries entityQueries, IContext context) : base(fileRoomGuid)
        {
            _entityQueries = entityQueries;
            _context = context;

            _dataModel = new SemiEagerProperty<LFRDataModel>();
            _staff = new LazyProperty<IStaffEntity>();
            _clients = new LazyProperty<List<IClientEntity>>();

            _wmVersion = new LazyProperty<string>();
            _kcVersion = new LazyProperty<string>();
        }


        /// <summary>
        /// Casts the model's lfrguid to the key and chains to the first constructor, so every
        /// holder exists before the given model is stored in _dataModel.
        /// </summary>
        public LocalFileRoomEntity(LFRDataModel dataModel, ILocalFileRoomEntityQueries entityQueries, IContext context) : this((FileRoomGuid) dataModel.lfrguid, entityQueries, context)
        {
            _dataModel.Initialize(dataModel);
        }


        /// <summary>
        /// Every data-backed property reads through here, and the loader needs only FileRoomGuid to
        /// fetch the model.
        /// </summary>
        private LFRDataModel DataModel
            => _dataModel.Get(() => _entityQueries.GetDataModel(FileRoomGuid));


        public FileRoomGuid FileRoomGuid
            => Guid;


        public IStaffEntity Staff
            => _staff.Get(() => _context.GetStaff((StaffGuid) DataModel.staffguid));


        public string ComputerName
            => DataModel.location;


        /// <summary>
        /// Example: a shared room on computer PC1 yields \\PC1\Workpapers\ followed by the staff
        /// guid, which also resolves Staff. An unshared room returns the stored lfrsharepath
        /// unchanged.
        /// </summary>
        public string WorkpaperPath
            => Shared ? $@"\\{ComputerName}\Workpapers\{Staff.StaffGuid}" : DataModel.lfrsharepath;


        /// <summary>
        /// A null local flag counts as not local.
        /// </summary>
        public bool Local
            => DataModel.localflag.GetValueOrDefault(false);


        public bool Disabled
            => (bool) DataModel.disabled;


        public bool Default
            => DataModel.DefaultLFR;


        public bool Shared
            => DataModel.ShareLFRFlag;


        public DateTime? LastChangedDate
            => DataModel.lastchangeddate;


        /// <summary>
        /// Only the lowest bit of dbflag marks deletion, so dbflag 3 is deleted and dbflag 2 is
        /// not.
        /// </summary>
        public bool Deleted
            => ((DataModel.dbflag & 1) == 1);


        /// <summary>
        /// Each client data model's clientguid is cast and turned into a client entity through the
        /// context, giving one entry per returned row.
        /// </summary>
        public List<IClientEntity> Clients
            => _clients.Get(() =>
                                _entityQueries.GetAllLocalFileRoomClientDataModels(FileRoomGuid)
                                    .Select(dm => _context.GetClient((ClientGuid) dm.clientguid)).ToList(), new List<IClientEntity>());


        /// <summary>
        /// Finds the first Version element at any depth, then its direct Application child, then
        /// that child's direct WM child. Empty XML or any missing step yields an empty string, and
        /// &lt;Version&gt;&lt;Application&gt;&lt;WM&gt;x&lt;/WM&gt;&lt;/Application&gt;&lt;/Version&gt;
        /// yields x.
        /// </summary>
        public string WmVersion => _wmVersion.Get(
            () =>
            {
                if (string.IsNullOrEmpty(DataModel.ItemXML))
                {
                    return string.Empty;
                }

                var versionElement = XElement.Parse(DataModel.ItemXML).Descendants().FirstOrDefault(e => e.Name == "Version");

                if (versionElement == null)
                {
                    return string.Empty;
                }

                var applicationElement = versionElement.Elements().FirstOrDefault(e => e.Name == "Application");
                if (applicationElement == null)
                {
                    return string.Empty;
                }

                var wmElement = applicationElement.Elements().FirstOrDefault(e => e.Name == "WM");
                if (wmElement == null)
                {
                    return string.Empty;
                }

                return wmElement.Value;
            }, string.Empty);


        /// <summary>
        /// Follows the same walk as WmVersion but ends at the KC child instead of WM.
        /// </summary>
        public string KcVersion => _kcVersion.Get(
            () =>
            {
                if (string.IsNullOrEmpty(DataModel.ItemXML))
                {
                    return string.Empty;
                }

                var versionElement = XElement.Parse(DataModel.ItemXML).Descendants().FirstOrDefault(e => e.Name == "Version");

                if (versionElement == null)
                {
                    return string.Empty;
                }

                var applicationElement = versionElement.Elements().FirstOrDefault(e => e.Name == "Application");
                if (applicationElement == null)
                {
                    return string.Empty;
                }

                var wmElement = applicationElement.Elements().FirstOrDefault(e => e.Name == "KC");
                if (wmElement == null)
                {
                    return string.Empty;
                }

                return wmElement.Value;
            }, string.Empty);


        public override string ToString()
        {
            return $"{Staff} on {ComputerName}";
        }


        /// <summary>
        /// Uses the string CompareTo of both objects' ToString text, so two rooms with the same
        /// staff and computer name compare as equal.
        /// </summary>
        public int CompareTo(object obj)
        {
            return ToString().CompareTo(obj.ToString());
        }
    }
}
