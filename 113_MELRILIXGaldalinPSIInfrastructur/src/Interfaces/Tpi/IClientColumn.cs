/*
 * An IColumn that also carries a ClientType. Clone returns another IClientColumn.
 */
using MELRILIX.Galdalin.TPI.SDK.Client;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    public interface IClientColumn : IColumn
    {
        ClientType TypeOfClient { get; set; }
        IClientColumn Clone();
    }
}
