using System.Collections.Generic;
using MELRILIX.Galdalin.PSI.Infrastructure.Consumer.Workstream;
using MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Workstream.Consumer;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.BatchProjectLinking
{ 
        /// <summary>
        /// This interface contract is used to get search the Foundation client details for the provided search crdentials.
        /// </summary>
        public interface IBatchProjectLinkFoundationAdapterServiceContract
        {
            /// <summary>
            /// Takes only the workstream base, so preparers are not narrowed by any filter
            /// parameters.
            /// </summary>
            PreparersDC GetPreparerList(IWorkstreamBase WorkStreamDC);
            /// <summary>
            /// Office groups come back as plain strings, not as typed entries like the preparers.
            /// </summary>
            List<string> GetOfficeGroupList(IWorkstreamBase WorkStreamDC);
            /// <summary>
            /// Returns the Foundation filter type. The combined service exposes it as the shared
            /// filter base type.
            /// </summary>
            FoundationBatchLinkFilterDC GetProjectLinkFilterCriteria(IWorkstreamBase WorkStreamDC);
            /// <summary>
            /// Takes the concrete parameters class, not the IBatchLinkFilterParametersDC interface.
            /// </summary>
            FoundationProjectLinkReturnDC GetProjectLinkReturnList(BatchLinkFilterParametersDC BatchLinkFilterParameters);
            /// <summary>
            /// Closes the workstream. Only the Foundation side and the combined service have this
            /// call.
            /// </summary>
            void Close(IWorkstreamBase WorkStreamDC);
        }
}
