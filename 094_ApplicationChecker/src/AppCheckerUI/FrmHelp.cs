namespace AppCheckerUI
{
    /// <summary>
    /// How to start the checker from a command line.
    /// </summary>
    public class FrmHelp : FrmReport
    {
        public FrmHelp() : base("Help", new[] { Program.Usage })
        {
        }
    }
}
