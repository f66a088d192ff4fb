namespace AppCheckerUI
{
    /// <summary>
    /// The health report: what the diagnose command reports.
    /// </summary>
    public class FrmHealth : FrmReport
    {
        public FrmHealth() : base("Health Report", Program.Run(new[] { "diagnose" }))
        {
        }
    }
}
