/*
 * Adds the client types, as string key-value pairs, to IBindPresenter.
 */
using System.Collections.Generic;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    public interface IClientBindPresenter : IBindPresenter, IPresenter
    {
        List<KeyValuePair<string, string>> ClientTypes { get; }
    }
}
