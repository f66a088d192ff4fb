/*
 * Knowledge Coach workpaper lookups scoped to a KC binder guid: all of its workpapers, or one
 * found by workpaper and binder guids.
 */
using Galdalin.Engagement.BL.Features.KnowledgeCoach;
using System;
using System.Collections.Generic;

namespace Galdalin.Engagement.BL.Entities.Queries.KCBin
{
    public interface IBinderData_WorkpaperEntityQueries
    {
        List<IBinderData_WorkpaperEntity> GetAllKCWorkpapers(Guid kcBinderGuid);

        IBinderData_WorkpaperEntity GetKCWorkpaper(Guid kcWorkpaperGuid, Guid kcBinderGuid);
    }
}
