/*
 * Represents one staff record whose values are fetched on demand: the staff row comes from the
 * staff queries or is handed to the second constructor, and most properties read a column from it
 * or resolve a related department, position, office server, staff member or rights group through
 * the context. Phone rows and rights-group assignments come from their own queries. Password data
 * is built in a chain: the staff row's pwd2 text is deserialized into item data, and the password
 * history is built from that. The Handle methods reset the held values after email or password
 * change requests.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.BL.Entities.Queries;
using Galdalin.Engagement.BL.Features.Passwords;
using Galdalin.Engagement.BL.Features.StaffEmail;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Entities
	{
	public class StaffEntity : LazyEntity<StaffGuid>,
		IStaffEntity,
		IComparable
		{
		#region Fields

		private readonly LazyProperty<IStaffRightsGroupEntity> _alternateRightsGroup;
		private readonly IContext _context;
		private readonly LazyProperty<IStaffEntity> _createdBy;
		/// <summary>
		/// Unlike the other holders, this one can be seeded through Initialize by the constructor
		/// that takes a data model, so DataModel then starts from that row instead of running
		/// GetDataModel.
		/// </summary>
		private readonly SemiEagerProperty<StaffDataModel> _dataModel;
		private readonly LazyProperty<IDepartmentEntity> _department;
		private readonly IStaffEntityQueries _entityQueries;
		private readonly LazyProperty<IOfficeServerEntity> _homeOfficeServer;
		private readonly LazyProperty<IStaffEntity> _lastChangedBy;
		private readonly LazyProperty<PasswordHistory> _passwordHistory;
		private readonly LazyProperty<List<StaffPhoneDataModel>> _phoneDataModels;
		private readonly LazyProperty<IPositionEntity> _position;
		private readonly LazyProperty<IStaffRightsGroupEntity> _rightsGroup;

		/// <summary>
		/// One assignment list serves both StaffGroup and AlternateStaffGroup, which pick their row
		/// by rights_no.
		/// </summary>
		private readonly LazyProperty<List<Staff_RightsGroupDataModel>> _staffRightsGroupAssignmentDataModels;
		private readonly LazyProperty<StaffItemData> _staffItemData;

		#endregion

		#region / factories /

		/// <summary>
		/// Only sets up empty holders and keeps the queries and context; nothing is read from them
		/// until a property is used.
		/// </summary>
		public StaffEntity( StaffGuid staffGuid, IStaffEntityQueries entityQueries, IContext context )
			: base( staffGuid )
			{
			_alternateRightsGroup = new LazyProperty<IStaffRightsGroupEntity>();
			_createdBy = new LazyProperty<IStaffEntity>();
			_dataModel = new SemiEagerProperty<StaffDataModel>();
			_department = new LazyProperty<IDepartmentEntity>();
			_homeOfficeServer = new LazyProperty<IOfficeServerEntity>();
			_lastChangedBy = new LazyProperty<IStaffEntity>();
			_passwordHistory = new LazyProperty<PasswordHistory>();
			_phoneDataModels = new LazyProperty<List<StaffPhoneDataModel>>();
			_position = new LazyProperty<IPositionEntity>();
			_rightsGroup = new LazyProperty<IStaffRightsGroupEntity>();
			_staffRightsGroupAssignmentDataModels = new LazyProperty<List<Staff_RightsGroupDataModel>>();
			_staffItemData = new LazyProperty<StaffItemData>();

			_entityQueries = entityQueries;
			_context = context;
			}

		/// <summary>
		/// The guid is taken from the row itself, so a null dataModel throws before any holder
		/// exists.
		/// </summary>
		public StaffEntity( StaffDataModel dataModel, IStaffEntityQueries entityQueries, IContext context )
			: this( dataModel.staffguid, entityQueries, context )
			{
			_dataModel.Initialize( dataModel );
			}

		#endregion

		#region / properties /

		public StaffDataModel DataModel
			{
			get
				{
				return _dataModel.Get( () => _entityQueries.GetDataModel( StaffGuid ) );
				}
			}

		public List<StaffPhoneDataModel> PhoneDataModel
			{
			get 
				{
					return _phoneDataModels.Get( () => _entityQueries.GetPhoneDataModels( Guid ) );
				}
			}

		private List<Staff_RightsGroupDataModel> StaffRightsGroupAssignmentDataModels
			{
			get
				{
				return _staffRightsGroupAssignmentDataModels.Get( () => _entityQueries.GetStaffRightsGroupAssignmentDataModels( StaffGuid ) );
				}
			}

		public StaffGuid StaffGuid
			{
			get { return Guid; }
			}

		public string Login
			{
			get { return DataModel.login; }
			}

		public string Title
			{
			get { return DataModel.personaltitle; }
			}

		public string LastName
			{
			get { return DataModel.lastname; }
			}

		public string FirstName
			{
			get { return DataModel.firstname; }
			}

		public string MiddleName
			{
			get { return DataModel.middlename; }
			}

		public string Initials
			{
			get { return DataModel.staffinitial; }
			}

		public bool IsBuiltIn
			{
			get { return DataModel.builtin; }
			}

		public IDepartmentEntity Department
			{
			get { return _department.Get(() => _context.GetDepartment( DataModel.departmentid ) ); }
			}

		public IPositionEntity Position
			{
			get { return _position.Get( () => _context.GetPosition( DataModel.stafftitleid ) ); }
			}

		public string Phone
			{
			get 
				{
					// Takes the first row whose phonetypeid is 2; when no row matches, this
					// returns an empty string rather than null.
					var phone = PhoneDataModel.FirstOrDefault( p => p.phonetypeid == 2 );
					return phone == null ? string.Empty : phone.phonenumber;
				}
			}

		public string WorkEmail
			{
			get { return DataModel.workemail; }
			}

		public string HomeEmail
			{
			get { return DataModel.homeemail; }
			}

		public bool Active
			{
			get { return DataModel.active; }
			}

		public string DefaultLocation
			{
			get { return DataModel.machinename; }
			}


		public IOfficeServerEntity HomeCfrServer
			{
			get
				{
				return _homeOfficeServer.Get(
					() =>
					 {
						var homeServer = DataModel.HomeCFRServer;
						// When HomeCFRServer has no value, null is passed on to GetOfficeServer
						// instead of a converted guid.
						return _context.GetOfficeServer( homeServer.HasValue ? (OfficeServerGuid)homeServer.Value : null );
					 }
					);
				}
			}

		public IStaffRightsGroupEntity StaffGroup
			{
			get
				{
				return _rightsGroup.Get(
					() =>
					 {
						// Only the assignment with rights_no 0 counts here; with no such row the
						// property yields null and GetStaffRightsGroup is not called.
						var dataModel = StaffRightsGroupAssignmentDataModels.FirstOrDefault( dm => dm.rights_no == 0 );
						if ( dataModel == null )
							return null;
						return _context.GetStaffRightsGroup( dataModel.rightsgroupid );
					 }
					);
				}
			}

		public IStaffRightsGroupEntity AlternateStaffGroup
			{
			get
				{
				return _alternateRightsGroup.Get(
					() =>
					 {
						// Same as StaffGroup but picks the row with rights_no 1.
						var dataModel = StaffRightsGroupAssignmentDataModels.FirstOrDefault( dm => dm.rights_no == 1 );
						if ( dataModel == null )
							return null;
						return _context.GetStaffRightsGroup( dataModel.rightsgroupid );
					 }
					);
				}
			}

		public string ArmUserId
			{
			get { return DataModel.ARMLoginID; }
			}

		public IStaffEntity CreatedBy
			{
			get { return _createdBy.Get(() => _context.GetStaff( DataModel.createdby ) ); }
			}

		public DateTime CreatedDate
			{
			get { return DataModel.createddate; }
			}

		public IStaffEntity LastChangedBy
			{
			get { return _lastChangedBy.Get(() => _context.GetStaff( DataModel.lastchangedby ) ); }
			}

		public DateTime LastChangedDate
			{
			get { return DataModel.lastchangeddate; }
			}

		public bool Deleted
			{
			// Tests only the lowest bit of dbflag: a flag of 3 gives 3 & 1 = 1, so true; 2 gives
			// 0, so false; a null flag is false.
			get { return DataModel.dbflag.HasValue ? ( DataModel.dbflag.Value & 1 ) == 1 : false; }
			}

		public int CompareTo( Object obj )
			{
			// Orders by the formatted name from ToString, so a null obj throws
			// NullReferenceException.
			return ToString().CompareTo( obj.ToString() );
			}

		public void Handle( UpdateStaffEmailRequest request )
			{
			// The request's contents are not read; only the held staff row is reset.
			_dataModel.Reset();
			}

		public void Handle( ChangePasswordRequest request )
			{
			// All three are reset together because each depends on the one before it: the row
			// supplies pwd2, item data is deserialized from pwd2, and the password history is
			// built from item data.
			_dataModel.Reset();
			_staffItemData.Reset();
			_passwordHistory.Reset();
			}

		[Browsable( false )]
		public StaffItemData ItemData
			{
			get
				{
					return _staffItemData.Get(
									() =>
										{
										try
											{
											var serializer = new StaffDataSerializer();
											// A null, empty or blank pwd2 gives an empty
											// StaffItemData without calling the serializer.
											return string.IsNullOrWhiteSpace( DataModel.pwd2 )
														? new StaffItemData()
														: serializer.Deserialize( DataModel.pwd2 );
											}
										catch (Exception ex)
											{
									        // Any deserialization failure is traced and swallowed,
									        // and the code falls through to an empty
									        // StaffItemData.
									        GaldalinTrace.WriteException( ex );
											// consume 
											}
										return new StaffItemData();
										}, 
										new StaffItemData()
								);
				}
			}

		[Browsable( false )]
		public PasswordHistory PasswordHistory
			{
			get
				{
				return _passwordHistory.Get(
					() =>
						{
						try
							{
							// Reads ItemData, so a reset of ItemData without a reset of this
							// holder leaves the two out of step.
							return new PasswordHistory( ItemData.PasswordHistoryData );
							}
						catch ( Exception ex  )
							{
							// Failures are traced and swallowed; the fallback is a history built
							// from empty PasswordHistoryData.
							GaldalinTrace.WriteException( ex );
							// consume 
							}
						return new PasswordHistory( new PasswordHistoryData() );
						},
						new PasswordHistory( new PasswordHistoryData() )
					);
				}
			}

		#endregion

		#region / methods /

		public override string ToString()
			{
			// Formats as last name, comma, first and middle name; with LastName "L", FirstName "F"
			// and an empty MiddleName this gives "L, F " with a trailing space.
			return string.Format( "{0}, {1} {2}", LastName, FirstName, MiddleName );
			}

		#endregion		
		}
	}
