/*
 * Lists five WPF button Click handlers and three status-change handlers.
 */
using System.Windows;
using MELRILIX.Galdalin.PSI.Infrastructure.Consumer.TimeClock;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.TimeClock
{
    public interface IClockStatusBar
    {
        void btnDelete_Click(object sender, RoutedEventArgs e);
        void btnPause_Click(object sender, RoutedEventArgs e);
        void btnResume_Click(object sender, RoutedEventArgs e);
        void btnStart_Click(object sender, RoutedEventArgs e);
        void btnStop_Click(object sender, RoutedEventArgs e);
        /// <summary>
        /// The three status-change handlers share the (object sender, ClockStatusDC e) shape, so
        /// each fits an event whose handler delegate has that signature.
        /// </summary>
        void ChildStatusChanged(object sender, ClockStatusDC e);
        void FoundationClockStatusChanged(object sender, ClockStatusDC e);
        void NGClockStatusChanged(object sender, ClockStatusDC e);
    }
}
