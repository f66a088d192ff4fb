/*
 * Contract for binder queries: data models by file room and binder GUID, and all binders in a
 * local file room. HasWriteupTB carries an Obsolete attribute whose message points to the entity
 * graph.
 */
using System.Collections.Generic;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Data.DataModels;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.DAL;

namespace Galdalin.TrialBalance.BL.Queries
{
	public interface IBinderEntityQueries
	{
		[System.Obsolete("try using entity graph")]
		bool HasWriteupTB(BinderGuid binderGuid);
		BinderDataModels GetDataModels(FileRoomGuid lfrGuid, BinderGuid binderGuid);
		List<IBinderEntity> GetAllBinders(ILocalFileRoomEntity localFileRoom);
	}
}
