/*
 * Reads Binder_Team models keyed by an unnamed (binder guid, team guid) tuple, or all of them for
 * one binder.
 */
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;
using System.Collections.Generic;

namespace Galdalin.Engagement.Data.Queries.WmAdmin
{
    public interface IBinderTeamDataQueries : IDataQueries<(BinderGuid, TeamGuid), Binder_TeamDataModel>
    {
        List<Binder_TeamDataModel> GetAll(BinderGuid binderGuid);
    }
}
