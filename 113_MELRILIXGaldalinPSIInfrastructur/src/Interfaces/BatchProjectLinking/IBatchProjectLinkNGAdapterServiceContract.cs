/*
 * NG-side adapter for batch project linking. Each lookup takes the workstream base and returns NG
 * filter data: return groups, signers, offices or return types. NGProjectLinkReturnDC answers a
 * return-list query, and unlike the Foundation adapter there is no Close method.
 */
using MELRILIX.Galdalin.PSI.Infrastructure.Consumer.Workstream;
using MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Workstream.Consumer;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.BatchProjectLinking
{ 
        public interface IBatchProjectLinkNGAdapterServiceContract
        {
            ReturnGroupsDC GetReturnGroups(IWorkstreamBase WorkStreamDC);
            SignersDC GetSigners(IWorkstreamBase WorkStreamDC);
            OfficesDC GetOffices(IWorkstreamBase WorkStreamDC);
            System.Collections.Generic.Dictionary<string, string> GetReturnTypes(IWorkstreamBase WorkStreamDC);
            NGBatchLinkFilterDC GetProjectLinkFilterCriteria(IWorkstreamBase WorkStreamDC);
            NGProjectLinkReturnDC GetProjectLinkReturnList(BatchLinkFilterParametersDC BatchLinkFilterParameters);
        }
}
