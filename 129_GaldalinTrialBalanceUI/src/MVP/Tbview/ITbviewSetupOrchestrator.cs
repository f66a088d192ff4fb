namespace Galdalin.TrialBalance.UI.MVP.Tbview
{
    public interface ITbviewSetupOrchestrator
    {
        /// <summary>
        /// Run the Orchestrator
        /// </summary>
        void Run();

        /// <summary>
        /// CDP Value for the Tbview that is required within 
        /// the Excel File. Called after running the Orchestrator.
        /// </summary>
        short? FinalSelection{get;}
    }
}
