/*
 * Reads KC workpaper models inside one KC binder: all of them, or a single one. Get takes the
 * workpaper guid before the binder guid.
 */
using Galdalin.Engagement.Data.DataModels.KCBin;
using System;
using System.Collections.Generic;

namespace Galdalin.Engagement.Data.Queries.KCBin
{
    public interface IBinderData_WorkpaperDataQueries
    {
        List<KCBinderData_WorkpaperDataModel> GetAll(Guid kcBinderGuid);

        KCBinderData_WorkpaperDataModel Get(Guid kcWorkpaperGuid, Guid kcBinderGuid);
    }
}
