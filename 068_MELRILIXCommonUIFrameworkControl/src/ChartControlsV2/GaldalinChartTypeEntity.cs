namespace MELRILIX.CommonUIFramework.Controls.ChartControlsV2
{
    /// <summary>
    /// A public class to hold chart item field values.
    /// </summary>
    public class GaldalinChartTypeEntity
    {
        public GaldalinChartTypeEntity()
        { }
        /// <summary>
        /// Lets the chart type be set in one step. The parameterless constructor allows creation
        /// without arguments.
        /// </summary>
        public GaldalinChartTypeEntity(string ChartType)
        {
            this.ChartType = ChartType;
        }
        public string ChartType { get; set; }
    }
}
