/*
 * Combined batch project linking contract whose members cover both adapter contracts: preparers
 * and office groups as on the Foundation side, and return groups, signers, offices and return
 * types as on the NG side. The two shared queries return the base types BatchLinkFilterBaseDC and
 * BaseProjectLinkReturnDC instead of the Foundation or NG types.
 */
using System.Collections.Generic;
using MELRILIX.Galdalin.PSI.Infrastructure.Consumer.Workstream;
using MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Workstream.Consumer;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.BatchProjectLinking
{
    public interface IBatchProjectLinkServiceContract
    {
        PreparersDC GetPreparerList(IWorkstreamBase WorkStreamDC);
        List<string> GetOfficeGroupList(IWorkstreamBase WorkStreamDC);
        ReturnGroupsDC GetReturnGroups(IWorkstreamBase WorkStreamDC);
        SignersDC GetSigners(IWorkstreamBase WorkStreamDC);
        OfficesDC GetOffices(IWorkstreamBase WorkStreamDC);
        Dictionary<string, string> GetReturnTypes(IWorkstreamBase WorkStreamDC);
        BatchLinkFilterBaseDC GetProjectLinkFilterCriteria(IWorkstreamBase WorkStreamDC);
        BaseProjectLinkReturnDC GetProjectLinkReturnList(BatchLinkFilterParametersDC BatchLinkFilterParameters);
        void Close(IWorkstreamBase WorkStreamDC);
    }
}
