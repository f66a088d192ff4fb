/*
 * Reads staff phones under a StaffGuid and Guid key pair; Get takes just the phone Guid, and
 * GetAll lists the phones for one StaffGuid.
 */
using System;
using System.Collections.Generic;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Queries.WmAdmin;

public interface IStaffPhoneDataQueries: IDataQueries<(StaffGuid, Guid), StaffPhoneDataModel>
{
    StaffPhoneDataModel Get(Guid phoneGuid);
    List<StaffPhoneDataModel> GetAll(StaffGuid staffGuid);
}
