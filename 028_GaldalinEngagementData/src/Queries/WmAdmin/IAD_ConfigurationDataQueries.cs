/*
 * Returns the AD_Configuration models for one Guid as a list, outside the IDataQueries contract.
 */
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using System;
using System.Collections.Generic;

namespace Galdalin.Engagement.Data.Queries.WmAdmin
{
    public interface IAD_ConfigurationDataQueries
    {
        List<AD_ConfigurationDataModel> GetAll(Guid guid);
    }
}
