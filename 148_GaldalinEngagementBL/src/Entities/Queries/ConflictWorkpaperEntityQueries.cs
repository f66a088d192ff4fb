using Galdalin.Engagement.Data;
using Galdalin.Engagement.Data.DataModels.WmBin;
using Galdalin.Engagement.Data.Queries.WmBin;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Entities.Queries
{
	/// <summary>
	/// Conflict workpaper service query class
	/// </summary>
	public class ConflictWorkpaperEntityQueries : IConflictWorkpaperEntityQueries
	{
		/// <summary>
		/// The only dependency; this class makes no entities and returns data models only.
		/// </summary>
		private readonly IConflictWorkpaperDataQueries _dataQueries;

		/// <summary>
		/// Constructor
		/// </summary>
		public ConflictWorkpaperEntityQueries(IConflictWorkpaperDataQueries dataQueries)
		{
			_dataQueries = dataQueries;
		}

		/// <summary>
		/// Return data model for given composite id
		/// </summary>
		public DocConflictDataModel GetDataModel(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, WorkpaperGuid workpaperGuid)
		{
			// A conflict record is identified by file room, binder and workpaper together, so all
			// three guids are needed for the lookup.
			return _dataQueries.Get(fileRoomGuid, binderGuid, workpaperGuid);
		}
	}
}
