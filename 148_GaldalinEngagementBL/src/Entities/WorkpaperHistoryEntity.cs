/*
 * Presents one document history record, held for the entity's lifetime, alongside the workpaper it
 * belongs to. Most properties read fields of that record directly. The staff member who performed
 * the change is looked up through the context on first access and then cached.
 */
#pragma warning disable 1591
namespace Galdalin.Engagement.BL.Entities
{
	using CommonLibrary.Infrastructure;
	using Data.DataModels.WmBin;
	using Infrastructure;
	using Infrastructure.Guids;

	public class WorkpaperHistoryEntity : LazyEntity<WorkpaperHistoryGuid>, IWorkpaperHistoryEntity
	{
		private readonly IWorkpaperEntity _workpaper;
		private readonly DocHistDataModel _dataModel;
		private readonly IContext _context;

		/// <summary>
		/// The history Guid comes from the record's dochistguid, so the record must be non-null
		/// here.
		/// </summary>
		public WorkpaperHistoryEntity(IWorkpaperEntity workpaper, DocHistDataModel dataModel, IContext context) :
			base((WorkpaperHistoryGuid)dataModel.dochistguid)
		{
			_workpaper = workpaper;
			_dataModel = dataModel;
			_context = context;
		}

		private DocHistDataModel DataModel
		{
			get { return _dataModel; }
		}

		public WorkpaperHistoryGuid WorkpaperHistoryGuid
		{
			get { return Guid; }
		}

		public IWorkpaperEntity Workpaper
		{
			get
			{
				return _workpaper;
			}
		}

		public int TransactionType
		{
			get { return DataModel.trantype; }
		}

		public System.DateTime TransactionDate
		{
			get { return DataModel.dttran; }
		}

		public string Name
		{
			get { return DataModel.docname; }
		}

		public string Index
		{
			get { return DataModel.docindex; }
		}

		private readonly LazyProperty<IStaffEntity> _staff = new LazyProperty<IStaffEntity>();

		public IStaffEntity PerformedBy
		{
			get
			{
				// The performedby value is converted to a StaffGuid, and the staff entity is
				// fetched from the context only on the first read.
				return _staff.Get(() =>
					_context.GetStaff((StaffGuid)DataModel.performedby)
					, null);
			}
		}

		public int DbFlag
		{
			get { return DataModel.dbflag; }
		}

		public double Version
		{
			get { return DataModel.version; }
		}
	}	

}
