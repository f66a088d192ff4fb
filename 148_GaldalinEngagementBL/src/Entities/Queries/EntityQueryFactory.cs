/*
 * Builds the business-layer query objects for each kind of entity, handing each one the data-layer
 * query objects it needs from the injected data query factory plus the shared entity factory. The
 * constructor takes the data query factory, and Initialize supplies the entity factory afterwards.
 * Every Create method builds its object lazily on the first call, keeps it in a private field and
 * returns that same instance on every later call. Because the entity factory is passed at build
 * time, Initialize should run before any Create method whose object takes the entity factory.
 */
using System;
using Galdalin.Common.Data.Queries;
using Galdalin.Common.Exceptions;
using Galdalin.Engagement.BL.Entities.DataQueries;
using Galdalin.Engagement.BL.Entities.DataQueries.Impl;
using Galdalin.Engagement.Data.Queries;
using PostSharp.Aspects;
using GaldalinAttributes = Galdalin.Common.Aspects;
using Galdalin.Engagement.BL.Entities.Queries.KCBin;
using Galdalin.Engagement.BL.Entities.Queries.KCBin.Impl;
using Galdalin.Engagement.BL.Entities.Queries.KC;
using Galdalin.Engagement.BL.Entities.Queries.KC.impl;
using Galdalin.Engagement.BL.Entities.Queries.impl;

namespace Galdalin.Engagement.BL.Entities.Queries
{
	/// <summary>
	/// One instance holds at most one query object per entity kind, so callers that share this
	/// factory also share those query objects.
	/// </summary>
	public class EntityQueryFactory : IEntityQueryFactory
	{
		// -----------------------------------------------------------------------------
		#region Variables

		private IEntityFactory _entityFactory;
		/// <summary>
		/// Becomes true once Initialize has stored the entity factory.
		/// </summary>
		private bool _isInitialized = false;

		// Data Query Factory Entities
		private readonly IDataQueryFactory _dataQueryFactory;


		// Local Entities
		private IFirmEntityQueries _firmQueries;
		/// <summary>
		/// Each cache field stays null until its Create method first runs, and is then set once and
		/// never reassigned or cleared.
		/// </summary>
		private IOfficeServerEntityQueries _officeServerQueries;
		private ICentralFileRoomEntityQueries _centralFileRoomQueries;
		private ILocalFileRoomEntityQueries _localFileRoomQueries;
		private IClientGroupEntityQueries _clientGroupQueries;
		private IClientEntityQueries _clientQueries;
		private IClientContactEntityQueries _clientContactQueries;
		private IEntityTypeEntityQueries _entityTypeQueries;
		private IIndustryTypeEntityQueries _industryTypeQueries;
		private IBinderEntityQueries _binderQueries;
		private IBinderTypeEntityQueries _binderTypeQueries;
		private IBinderStatusEntityQueries _binderStatusQueries;
		private ITabEntityQueries _tabQueries;
		private IWorkpaperEntityQueries _workpaperQueries;
		private IConflictWorkpaperEntityQueries _conflictWorkpaperQueries;
		private IWorkpaperNoteEntityQueries _workpaperNoteQueries;
		private ITeamEntityQueries _teamQueries;
		private IStaffRightsGroupEntityQueries _staffRightsGroupQueries;
		private IStaffEntityQueries _staffQueries;
		private IDepartmentEntityQueries _departmentQueries;
		private IPositionEntityQueries _positionQueries;
		private ILicenseTypeEntityQueries _licenseTypeQueries;
		private ILicenseEntityQueries _licenseQueries;
		private IGlobalOptionEntityQueries _globalOptionsQueries;

		/// <summary>
		/// Cached query objects for the KC, KCBin and title-info entities, filled lazily the same
		/// way as the fields above.
		/// </summary>
		private IKnowledgeCoachEntityQueries _knowledgeCoachEntityQueries;
		private IBinderData_WorkpaperEntityQueries _kcBinderDataWorkpaperQueries;
		private IKCWorkpaperOtherInfoQueries _kcWorkpaperOtherInfoQueries;
		private IKCTitleInfoQueries _kcTitleInfoQueries;

		#endregion

		// -----------------------------------------------------------------------------
		#region Constructors

		[GaldalinAttributes.NoTransactionExceptionFired]
		public EntityQueryFactory( IDataQueryFactory dataQueryFactory)
		{
			// Only the reference is stored, so no data query objects are built until a Create
			// method asks for them.
			try {
				_dataQueryFactory = dataQueryFactory;
			} catch (Exception ex) {
				// A bare throw rethrows the caught exception unchanged, keeping its original stack
				// trace for the caller.
				throw;
			}
		}

		/// <summary>
		/// Must run before the Create methods whose objects take the entity factory: those objects
		/// get whatever _entityFactory holds when they are built. If one is built first it keeps a
		/// null factory, and a later Initialize won't replace it because the cached instance is
		/// reused.
		/// </summary>
		[GaldalinAttributes.NoTransactionExceptionFired]
		public void Initialize( IEntityFactory entityFactory)
		{
			try {
				_entityFactory = entityFactory;
				// Set only after the factory is stored, so the flag is never true while
				// _entityFactory is still unassigned.
				_isInitialized = true;
			} catch (Exception ex) {
				throw;
			}
		}

		#endregion

		// -----------------------------------------------------------------------------
		#region Local Entities

		[GaldalinAttributes.NoTransactionExceptionFired]
		public IFirmEntityQueries CreateFirmQueries()
		{
			try {
				// Lazy build: the first call sees null, builds and caches the object; a second
				// call skips this block and returns the cached instance. If the constructor or a
				// data query call throws, the field stays null and the next call tries again.
				if (_firmQueries == null) {
					// Firm queries get license type data queries as well as firm data queries, in
					// this order before the entity factory.
					_firmQueries = new FirmEntityQueries(
						_dataQueryFactory.CreateFirmDataQueries(),
						_dataQueryFactory.CreateLicenseTypeDataQueries(),
						_entityFactory );
				}
				// Later calls return this same reference, so state held by the query object lasts
				// for the life of this factory.
				return _firmQueries;
			} catch ( Exception ex) {
				throw;
			}
		}

		[GaldalinAttributes.NoTransactionExceptionFired]
		public IOfficeServerEntityQueries CreateOfficeServerQueries()
		{
			try {
				if (_officeServerQueries == null) {
					// Office server queries need only their own data queries and the entity
					// factory.
					_officeServerQueries = new OfficeServerEntityQueries(
						_dataQueryFactory.CreateOfficeServerDataQueries(),
						_entityFactory);
				}
				return _officeServerQueries;
			} catch (Exception ex) {
				throw;
			}
		}

		[GaldalinAttributes.NoTransactionExceptionFired]
		public ICentralFileRoomEntityQueries CreateCentralFileRoomQueries()
		{
			try {
				if (_centralFileRoomQueries == null) {
					// File-room queries take two data query sets, one for the file room itself and
					// one for its clients, passed in that order.
					_centralFileRoomQueries = new CentralFileRoomEntityQueries(
						_dataQueryFactory.CreateCentralFileRoomDataQueries(),
						_dataQueryFactory.CreateCentralFileRoomClientDataQueries(),
						_entityFactory);
				}
				return _centralFileRoomQueries;
			} catch (Exception ex) {
				throw;
			}
		}

		[GaldalinAttributes.NoTransactionExceptionFired]
		public ILocalFileRoomEntityQueries CreateLocalFileRoomQueries()
		{
			try {
				if (_localFileRoomQueries == null) {
					// Same shape as the central file room case: file room data queries first, then
					// its client data queries.
					_localFileRoomQueries = new LocalFileRoomEntityQueries(
						_dataQueryFactory.CreateLocalFileRoomDataQueries(),
						_dataQueryFactory.CreateLocalFileRoomClientDataQueries(),
						_entityFactory);
				}
				return _localFileRoomQueries;
			} catch (Exception ex) {
				throw;
			}
		}

		[GaldalinAttributes.NoTransactionExceptionFired]
		public IClientGroupEntityQueries CreateClientGroupQueries()
		{
			try {
				if (_clientGroupQueries == null) {
					// Built from the client group data queries and the entity factory.
					_clientGroupQueries = new ClientGroupEntityQueries(
						_dataQueryFactory.CreateClientGroupDataQueries(),
						_entityFactory);
				}
				return _clientGroupQueries;
			} catch (Exception ex) {
				throw;
			}
		}

		[GaldalinAttributes.NoTransactionExceptionFired]
		public IClientEntityQueries CreateClientQueries()
		{
			try {
				if (_clientQueries == null) {
					// Client queries combine client, address, phone and contact data queries.
					// CreateClientContactQueries also asks the data factory for contact data
					// queries, in a separate call.
					_clientQueries = new ClientEntityQueries(
						_dataQueryFactory.CreateClientDataQueries(),
						_dataQueryFactory.CreateClientAddressDataQueries(),
						_dataQueryFactory.CreateClientPhoneDataQueries(),
						_dataQueryFactory.CreateClientContactDataQueries(),
						_entityFactory);
				}
				return _clientQueries;
			} catch (Exception ex) {
				throw;
			}
		}

		[GaldalinAttributes.NoTransactionExceptionFired]
		public IClientContactEntityQueries CreateClientContactQueries()
		{
			try {
				if (_clientContactQueries == null) {
					// Takes no entity factory, so this object is unaffected by whether Initialize
					// has run.
					_clientContactQueries = new ClientContactEntityQueries(
						_dataQueryFactory.CreateClientContactDataQueries(),
						_dataQueryFactory.CreateClientContactPhoneDataQueries() );
				}
				return _clientContactQueries;
			} catch (Exception ex) {
				throw;
			}
		}

		[GaldalinAttributes.NoTransactionExceptionFired]
		public IEntityTypeEntityQueries CreateEntityTypeQueries()
		{
			try {
				if (_entityTypeQueries == null) {
					// Built from the entity type data queries and the entity factory.
					_entityTypeQueries = new EntityTypeEntityQueries(
						_dataQueryFactory.CreateEntityTypeDataQueries(),
						_entityFactory);
				}
				return _entityTypeQueries;
			} catch (Exception ex) {
				throw;
			}
		}

		[GaldalinAttributes.NoTransactionExceptionFired]
		public IIndustryTypeEntityQueries CreateIndustryTypeQueries()
		{
			try {
				if (_industryTypeQueries == null) {
					// Built from the industry type data queries and the entity factory.
					_industryTypeQueries = new IndustryTypeEntityQueries(
						_dataQueryFactory.CreateIndustryTypeDataQueries(),
						_entityFactory);
				}
				return _industryTypeQueries;
			} catch (Exception ex) {
				throw;
			}
		}

		[GaldalinAttributes.NoTransactionExceptionFired]
		public IBinderEntityQueries CreateBinderQueries()
		{
			try {
				if (_binderQueries == null) {
					// Binder queries take eight data query sets in a fixed order, then the entity
					// factory. Tab, workpaper and conflict workpaper data queries are also
					// requested by CreateTabQueries, CreateWorkpaperQueries and
					// CreateConflictWorkpaperQueries through their own calls.
					_binderQueries = new BinderEntityQueries(
						_dataQueryFactory.CreateBinderDataQueries(),
						_dataQueryFactory.CreateTabDataQueries(),
						_dataQueryFactory.CreateWorkpaperDataQueries(),
						_dataQueryFactory.CreateConflictWorkpaperDataQueries(),
						_dataQueryFactory.CreateBinderTeamDataQueries(),
						_dataQueryFactory.CreateBinderStaffDataQueries(),
						_dataQueryFactory.CreateBinderStaffAlternateRightsGroupDataQueries(),
						_dataQueryFactory.CreateBinderLastSyncDateDataQueries(),
						_entityFactory);
				}
				return _binderQueries;
			} catch (Exception ex) {
				throw;
			}
		}

		[GaldalinAttributes.NoTransactionExceptionFired]
		public IBinderTypeEntityQueries CreateBinderTypeQueries()
		{
			try {
				if (_binderTypeQueries == null) {
					// Built from the binder type data queries and the entity factory.
					_binderTypeQueries = new BinderTypeEntityQueries(
						_dataQueryFactory.CreateBinderTypeDataQueries(),
						_entityFactory);
				}
				return _binderTypeQueries;
			} catch (Exception ex) {
				throw;
			}
		}

		[GaldalinAttributes.NoTransactionExceptionFired]
		public IBinderStatusEntityQueries CreateBinderStatusQueries()
		{
			try {
				if (_binderStatusQueries == null) {
					// Binder status queries take system status data queries first and custom
					// status data queries second.
					_binderStatusQueries = new BinderStatusEntityQueries(
						_dataQueryFactory.CreateSystemBinderStatusDataQueries(),
						_dataQueryFactory.CreateCustomBinderStatusDataQueries(),
						_entityFactory);
				}
				return _binderStatusQueries;
			} catch (Exception ex) {
				throw;
			}
		}

		[GaldalinAttributes.NoTransactionExceptionFired]
		public ITabEntityQueries CreateTabQueries()
		{
			try {
				if (_tabQueries == null) {
					// Tab queries take tab data queries followed by tab note data queries.
					_tabQueries = new TabEntityQueries(
						_dataQueryFactory.CreateTabDataQueries(),
						_dataQueryFactory.CreateTabNoteDataQueries(),
						_entityFactory);
				}
				return _tabQueries;
			} catch (Exception ex) {
				throw;
			}
		}

		[GaldalinAttributes.NoTransactionExceptionFired]
		public IWorkpaperEntityQueries CreateWorkpaperQueries()
		{
			try {
				if (_workpaperQueries == null) {
					// Workpaper queries take workpaper, history, note and sign-off data queries,
					// in that order, before the entity factory.
					_workpaperQueries = new WorkpaperEntityQueries(
						_dataQueryFactory.CreateWorkpaperDataQueries(),
						_dataQueryFactory.CreateWorkpaperHistoryDataQueries(),
						_dataQueryFactory.CreateWorkpaperNoteDataQueries(),
						_dataQueryFactory.CreateWorkpaperSignOffDataQueries(),
						_entityFactory);
				}
				return _workpaperQueries;
			} catch (Exception ex) {
				throw;
			}
		}


		[GaldalinAttributes.NoTransactionExceptionFired]
		public IConflictWorkpaperEntityQueries CreateConflictWorkpaperQueries()
		{
			try {
				if (_conflictWorkpaperQueries == null) {
					// Takes only its data queries and no entity factory, so Initialize order does
					// not matter here.
					_conflictWorkpaperQueries = new ConflictWorkpaperEntityQueries(
						_dataQueryFactory.CreateConflictWorkpaperDataQueries());
				}
				return _conflictWorkpaperQueries;
			} catch (Exception ex) {
				throw;
			}
		}

		[GaldalinAttributes.NoTransactionExceptionFired]
		public IWorkpaperNoteEntityQueries CreateWorkpaperNoteQueries()
		{
			try {
				if (_workpaperNoteQueries == null) {
					// Built from the note-to data queries, which WorkpaperNoteEntityQueries uses
					// to look up note recipients.
					_workpaperNoteQueries = new WorkpaperNoteEntityQueries(
						_dataQueryFactory.CreateWorkpaperNoteToDataQueries(),
						_entityFactory);
				}
				return _workpaperNoteQueries;
			} catch (Exception ex) {
				throw;
			}
		}

		[GaldalinAttributes.NoTransactionExceptionFired]
		public ITeamEntityQueries CreateTeamQueries()
		{
			try {
				if (_teamQueries == null) {
					// Team queries take team data queries and staff team assignment data queries.
					_teamQueries = new TeamEntityQueries(
						_dataQueryFactory.CreateTeamDataQueries(),
						_dataQueryFactory.CreateStaffTeamAssignmentDataQueries(),
						_entityFactory);
				}
				return _teamQueries;
			} catch (Exception ex) {
				throw;
			}
		}

		[GaldalinAttributes.NoTransactionExceptionFired]
		public IStaffRightsGroupEntityQueries CreateStaffRightsGroupQueries()
		{
			try {
				if (_staffRightsGroupQueries == null) {
					// Rights group assignment data queries are requested here and again,
					// separately, by CreateStaffQueries.
					_staffRightsGroupQueries = new StaffRightsGroupEntityQueries(
						_dataQueryFactory.CreateStaffRightsGroupDataQueries(),
						_dataQueryFactory.CreateStaffRightsGroupAssignmentDataQueries(),
						_entityFactory);
				}
				return _staffRightsGroupQueries;
			} catch (Exception ex) {
				throw;
			}
		}

		[GaldalinAttributes.NoTransactionExceptionFired]
		public IStaffEntityQueries CreateStaffQueries()
		{
			try {
				if (_staffQueries == null) {
					// Staff queries take staff, staff phone and rights group assignment data
					// queries, then the entity factory.
					_staffQueries = new StaffEntityQueries(
						_dataQueryFactory.CreateStaffDataQueries(),
						_dataQueryFactory.CreateStaffPhoneDataQueries(),
						_dataQueryFactory.CreateStaffRightsGroupAssignmentDataQueries(),
						_entityFactory);
				}
				return _staffQueries;
			} catch (Exception ex) {
				throw;
			}
		}

		[GaldalinAttributes.NoTransactionExceptionFired]
		public IDepartmentEntityQueries CreateDepartmentQueries()
		{
			try {
				if (_departmentQueries == null) {
					// Built from the department data queries and the entity factory.
					_departmentQueries = new DepartmentEntityQueries(
						_dataQueryFactory.CreateDepartmentDataQueries(),
						_entityFactory );
				}
				return _departmentQueries;
			} catch (Exception ex) {
				throw;
			}
		}

		[GaldalinAttributes.NoTransactionExceptionFired]
		public IPositionEntityQueries CreatePositionQueries()
		{
			try {
				if (_positionQueries == null) {
					// Built from the position data queries and the entity factory.
					_positionQueries = new PositionEntityQueries(
						_dataQueryFactory.CreatePositionDataQueries(),
						_entityFactory);
				}
					return _positionQueries;
			} catch (Exception ex) {
				throw;
			}
		}

		[GaldalinAttributes.NoTransactionExceptionFired]
		public ILicenseTypeEntityQueries CreateLicenseTypeQueries()
		{
			try {
				if (_licenseTypeQueries == null) {
					// Built from the license type data queries; CreateFirmQueries also requests
					// these for its own object.
					_licenseTypeQueries = new LicenseTypeEntityQueries(
						_dataQueryFactory.CreateLicenseTypeDataQueries(),
						_entityFactory );
				}
				return _licenseTypeQueries;
			} catch (Exception ex) {
				throw;
			}
		}

		[GaldalinAttributes.NoTransactionExceptionFired]
		public ILicenseEntityQueries CreateLicenseQueries()
		{
			try {
				if (_licenseQueries == null) {
					// Built from the license data queries and the entity factory.
					_licenseQueries = new LicenseEntityQueries(
						_dataQueryFactory.CreateLicenseDataQueries(),
						_entityFactory );
				}
				return _licenseQueries;
			} catch (Exception ex) {
				throw;
			}
		}

		[GaldalinAttributes.NoTransactionExceptionFired]
		public IGlobalOptionEntityQueries CreateGlobalOptionsQueries()
		{
			try {
				if (_globalOptionsQueries == null) {
					// Built from the global options data queries and the entity factory.
					_globalOptionsQueries = new GlobalOptionEntityQueries(
						_dataQueryFactory.CreateGlobalOptionsDataQueries(),
						_entityFactory);
				}
				return _globalOptionsQueries;
			} catch (Exception ex) {
				throw;
			}
		}


		// -----------------------------------------------------------------------------
		#region Knowledge Coach Entities

		[GaldalinAttributes.NoTransactionExceptionFired]
		public IKnowledgeCoachEntityQueries CreateKnowledgeCoachEntityQueries()
		{
			try {
				if (_knowledgeCoachEntityQueries == null) {
					// The qualified name picks the KnowledgeCoachEntityQueries class from the
					// Queries.impl namespace among the several imported implementation namespaces.
					_knowledgeCoachEntityQueries = new Queries.impl.KnowledgeCoachEntityQueries(
						_dataQueryFactory.CreateKnowledgeCoachDataQueries(),
						_entityFactory);
				}
				return _knowledgeCoachEntityQueries;
			} catch (Exception ex) {
				throw;
			}
		}


		[GaldalinAttributes.NoTransactionExceptionFired]
		public IBinderData_WorkpaperEntityQueries CreateKCBinderDataWorkpaperQueries()
		{
			try {
				if(_kcBinderDataWorkpaperQueries == null) {
					// The qualified name picks the implementation class from the KCBin.Impl
					// namespace.
					_kcBinderDataWorkpaperQueries = new KCBin.Impl.BinderData_WorkpaperEntityQueries(
						_dataQueryFactory.CreateBinderDataWorkpaperDataQueries(), _entityFactory);
				}
				return _kcBinderDataWorkpaperQueries;
			} catch (Exception ex) {
				throw;
			}
		}

		[GaldalinAttributes.NoTransactionExceptionFired]
		public IKCWorkpaperOtherInfoQueries CreateKCWorkpaperOtherInfoQueries()
		{
			try {
				if(_kcWorkpaperOtherInfoQueries == null) {
					// Built from the KCWorkpaperOtherInfo data queries and the entity factory,
					// then cached.
					_kcWorkpaperOtherInfoQueries = new KCWorkpaperOtherInfoQueries(
						_dataQueryFactory.CreateKCWorkpaperOtherInfoDataQueries(), _entityFactory);
				}
				return _kcWorkpaperOtherInfoQueries;
			} catch (Exception ex) {
				throw;
			}
		}

		[GaldalinAttributes.NoTransactionExceptionFired]
		public IKCTitleInfoQueries CreateKCTitleInforQuereis()
		{
			try {
				if (_kcTitleInfoQueries == null) {
					// The cache field is typed as IKCTitleInfoQueries while the object built is
					// KCTitlInfoQueries, fed by the KC title data queries.
					_kcTitleInfoQueries = new KCTitlInfoQueries(
						_dataQueryFactory.CreateKCTitleDataQueries(), _entityFactory);
				}
				return _kcTitleInfoQueries;
			} catch (Exception ex) {
				throw;
			}
		}
		#endregion

		#endregion    // Local Entities

	}
}
