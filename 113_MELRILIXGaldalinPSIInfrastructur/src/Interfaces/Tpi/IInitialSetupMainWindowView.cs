/*
 * Setup window view that moves to the next screen for a feature name and exposes an instance ID.
 */
using System;

using MELRILIX.Galdalin.PSI.Infrastructure.Provider.Tpi;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    public interface IInitialSetupMainWindowView : IView
    {
        void MoveToNextScreen(EventArgs e, String feature);
        String InstanceId { get; }
    }
}
