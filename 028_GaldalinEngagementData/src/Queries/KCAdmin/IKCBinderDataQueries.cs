/*
 * Returns the KCBinderDataModels bundle for one KC binder guid, or a list of bundles through an
 * unfiltered GetAll.
 */
using Galdalin.Engagement.Data.DataModels.Binder;
using System.Collections.Generic;
using System;

namespace Galdalin.Engagement.Data.Queries.KCAdmin
{
    public interface IKCBinderDataQueries
    {
        KCBinderDataModels Get(Guid kcBinderGuid);

        List<KCBinderDataModels> GetAll();
    }
}
