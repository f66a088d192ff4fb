/*
 * Contract for conflict workpaper lookups: a workpaper entity within a binder, data models by file
 * room, binder and workpaper GUID, and all workpapers of a binder. GetAll takes the concrete
 * BinderEntity, not IBinderEntity.
 */
using System.Collections.Generic;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Data.DataModels;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Queries
{
	public interface IConflictWorkpaperEntityQueries
	{
		IWorkpaperEntity GetWorkpaper(IBinderEntity binder, WorkpaperGuid workpaperGuid);
		ConflictWorkpaperDataModels GetDataModel(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, WorkpaperGuid guid);
		List<IWorkpaperEntity> GetAll(BinderEntity binderEntity);
	}
}
