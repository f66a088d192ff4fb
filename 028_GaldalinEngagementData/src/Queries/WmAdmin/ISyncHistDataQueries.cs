/*
 * Returns a list of SyncHistDataModel rows, a WmBin model type, for one sync history Guid.
 */
using System;
using System.Collections.Generic;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Data.DataModels.WmBin;

namespace Galdalin.Engagement.Data.Queries.WmAdmin;

public interface ISyncHistDataQueries
{
    List<SyncHistDataModel> GetAll(Guid syncHistGuid);
}
