/*
 * Reads staff addresses by address Guid, either as one StaffAddressDataModel through Get or as a
 * list through GetAll with the same key.
 */
using System;
using System.Collections.Generic;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Queries.WmAdmin;

public interface IStaffAddressDataQueries
{
    StaffAddressDataModel Get(Guid addressGuid);
    List<StaffAddressDataModel> GetAll(Guid addressGuid);
}
