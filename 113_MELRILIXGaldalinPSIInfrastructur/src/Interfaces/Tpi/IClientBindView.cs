/*
 * Adds the selected client type, as a string, to IBindView.
 */
using MELRILIX.Galdalin.TPI.SDK.Client;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    public interface IClientBindView : IBindView, IView
    {
        string SelectedClientType { get; }
    }
}
