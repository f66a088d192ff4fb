namespace MELRILIX.CommonUIFramework.Controls.ChartControlsV2
{
    /// <summary>
    /// A public class to hold view item field's values.
    /// </summary>
    public class GaldalinViewTypeEntity
    {
        public string ViewType { get; set; }
    }
}
