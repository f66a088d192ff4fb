/*
 * Event data holding the GaldalinChartType passed to the constructor, in a private field.
 */
using System;

namespace MELRILIX.CommonUIFramework.Controls
{
    public class ChartTypeChangedEventsArgs : EventArgs
    {
        private GaldalinChartType _chartType;

        public ChartTypeChangedEventsArgs(GaldalinChartType chartType)
        {
            _chartType = chartType;
        }
    }
}
