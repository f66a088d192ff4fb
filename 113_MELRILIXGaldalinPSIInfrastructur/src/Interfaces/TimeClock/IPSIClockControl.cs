/*
 * Creates WPF clock UserControls for a source process ID and ClockProvider, and disposes of them,
 * with a CompositeUI WorkItem set through ParentWorkItem.
 */
using MELRILIX.Galdalin.PSI.Infrastructure.Constants.TimeClock;
using Microsoft.Practices.CompositeUI;
using System.Windows.Controls;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.TimeClock
{
    public interface IPSIClockControl
    {
        WorkItem ParentWorkItem { get; set; }

        UserControl GetClockControl(int sourceProcessID, ClockProvider provider, IClockBaseDC clockDC, bool isAutoStart);

        /// <summary>
        /// This overload takes a parent UserControl in place of the auto-start flag.
        /// DisposeClockControl takes the same UserControl type that both overloads return.
        /// </summary>
        UserControl GetClockControl(int sourceProcessID, ClockProvider provider, IClockBaseDC clockDC, UserControl parent);

        void DisposeClockControl(UserControl control);
    }
}
