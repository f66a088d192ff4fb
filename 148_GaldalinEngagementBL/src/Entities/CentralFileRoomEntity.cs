/*
 * Presents one central file room record through typed properties, with the record fetched on
 * demand. The record comes from the queries object by this entity's Guid, unless the constructor
 * was handed one already. The office server and the client list are looked up through the context
 * the first time they are read, using keys taken from that record. Reset clears all three cached
 * values, so the next read loads them again.
 */
#pragma warning disable 1591

namespace Galdalin.Engagement.BL.Entities
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using CommonLibrary.Infrastructure;
	using Data.DataModels.WmAdmin;
	using Infrastructure;
	using Infrastructure.Guids;
	using Queries;

	public class CentralFileRoomEntity : LazyEntity<FileRoomGuid>, ICentralFileRoomEntity
	{
		private readonly ICentralFileRoomEntityQueries _entityQueries;
		private readonly IContext _context;

		public CentralFileRoomEntity(FileRoomGuid fileRoomGuid, ICentralFileRoomEntityQueries entityQueries, IContext context) : base(fileRoomGuid)
		{
			_entityQueries = entityQueries;
			_context = context;
		}

		/// <summary>
		/// The cfrguid of the supplied record becomes the entity's Guid, and the record itself is
		/// stored as the initial data model.
		/// </summary>
		public CentralFileRoomEntity(CFRDataModel dataModel, ICentralFileRoomEntityQueries entityQueries, IContext context) : this((FileRoomGuid)dataModel.cfrguid, entityQueries, context)
		{
			_dataModel.Initialize(dataModel);
		}

		/// <summary>
		/// All three holders are cleared together because the office server and client list are
		/// derived from DataModel and would otherwise go stale after a reload.
		/// </summary>
		public void Reset()
		{
			_dataModel.Reset();
			_officeServer.Reset();
			_clients.Reset();

		}

		private readonly SemiEagerProperty<CFRDataModel> _dataModel = new SemiEagerProperty<CFRDataModel>();

		private CFRDataModel DataModel
		{
			get
			{
				// Uses the Guid held by the base class, so an entity built from only a
				// FileRoomGuid loads its record on first access.
				return _dataModel.Get(() => _entityQueries.GetDataModel(Guid), null);
			}
		}

	

		public FileRoomGuid FileRoomGuid { get { return (FileRoomGuid)DataModel.cfrguid; } }

		private readonly LazyProperty<IOfficeServerEntity> _officeServer = new LazyProperty<IOfficeServerEntity>();

		/// <summary>
		/// The server key comes from the record's ServerGuid and is converted to an
		/// OfficeServerGuid before the context lookup.
		/// </summary>
		public IOfficeServerEntity OfficeServer { get { return _officeServer.Get(() => _context.GetOfficeServer((OfficeServerGuid)DataModel.ServerGuid), null); } }

		public string Name { get { return DataModel.cfrname; } }
		public string Description { get { return DataModel.description; } }

		/***********
				 * Path to the WMWork file for this office server
				 * This folder is shared, and all workpapers
				 * are stored here
				 ***********/
		public string WorkpaperPath { get { return DataModel.cfrsharepath; } }


		/***********
		 *  Computer name
		 ***********/
		public string ComputerName { get { return OfficeServer.ComputerName; } }

		/***********
		 *  Offline
		 ***********/
		public bool Offline { get { return DataModel.offline.GetValueOrDefault(); } }

		/***********
		 * Changes
		 ***********/
		public DateTime? LastChangedDate { get { return DataModel.lastchangeddate; } }

		/***********
		 * DbFlag
		 ***********/
		public bool Deleted { get { return ((DataModel.dbflag & 1) == 1); } }

	



		private readonly LazyProperty<List<IClientEntity>> _clients = new LazyProperty<List<IClientEntity>>();

	

		public List<IClientEntity> Clients
		{
			get
			{
				// Each client data model for this room is mapped to an entity through the context
				// by its clientguid, then cached as one list.
				return _clients.Get(() =>
					_entityQueries.GetAllCentralFileRoomClientDataModels(FileRoomGuid).Select(dm =>
						_context.GetClient((ClientGuid)dm.clientguid)).ToList(), new List<IClientEntity>());
			}
		}


		public override string ToString()
		{
			// With a server whose text is "S1" and a room named "Main", this gives "S1 - Main";
			// without a server it gives just the name.
			return OfficeServer != null ? $"{OfficeServer} - {Name}" : Name;
		}

		public int CompareTo(Object obj)
		{
			// Ordering is by the ToString text, so obj must not be null.
			return ToString().CompareTo(obj.ToString());
		}
	}
}
