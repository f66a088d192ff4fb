/*
 * Link presenter initialised from an import result. It maps and unmaps pairs, validates them as a
 * string-to-string dictionary, fetches the client list, and saves.
 */
using System.Collections.Generic;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    public interface ILinkPresenter : IPresenter
    {
        bool IsFirstTimeLoaded { get; }

        bool NeedReInitialize { get; set; }

        bool Initialize(IImportResult result);

        void Find(IBaseDataGrid dataGrid);

        void Map();

        void UnMap();

        void UnMapAll();

        bool Validate(Dictionary<string, string> mappedAttributes);

        void Save();

        void FetchClientList();
    }
}
