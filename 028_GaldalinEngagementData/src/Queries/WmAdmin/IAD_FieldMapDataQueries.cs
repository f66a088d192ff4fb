/*
 * Returns the AD_FieldMap models for one Guid as a list, outside the IDataQueries contract.
 */
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using System;
using System.Collections.Generic;

namespace Galdalin.Engagement.Data.Queries.WmAdmin
{
    public interface IAD_FieldMapDataQueries
    {
        List<AD_FieldMapDataModel> GetAll(Guid guid);
    }
}
