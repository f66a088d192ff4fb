/*
 * Exposes Init, RegisterHandle and a write-only RootWorkItem property.
 */
using Microsoft.Practices.CompositeUI;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.TimeClock
{
    public interface ITimeClockLegacyConsumerAdapter
    {
        void Init();
        void RegisterHandle();
        WorkItem RootWorkItem { set; }
    }
}
