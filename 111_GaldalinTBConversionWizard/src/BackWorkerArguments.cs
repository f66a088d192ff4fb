namespace Galdalin.TB.Conversion.Wizard
{
    using System.Windows.Forms;

    using PostSharp.Patterns.Diagnostics;
    using PostSharp.Patterns.Diagnostics.Backends.CategoryBased;

    /// <summary>
    /// The back worker arguments.
    /// </summary>
    internal class BackWorkerArguments
    {
        /// <summary>
        /// The back ground process.
        /// </summary>
        private LongBackgroundProcess backGroundProcess;

        /// <summary>
        /// The results data grid.
        /// </summary>
        private DataGridView resultsDataGrid;

        /// <summary>
        /// Both properties start null; the caller assigns the process and the grid before handing
        /// the object to a background job.
        /// </summary>
        [Log]
        public BackWorkerArguments()
        {
        }

        /// <summary>
        /// Gets or sets the back ground process.
        /// </summary>
        public LongBackgroundProcess BackGroundProcess
        {
            // Holds references only; the process and the grid are shared with the caller, not
            // copied.
            get
            {
                return this.backGroundProcess;
            }

            set
            {
                this.backGroundProcess = value;
            }
        }

        /// <summary>
        /// Gets or sets the results data grid.
        /// </summary>
        public DataGridView ResultsDataGrid
        {
            get
            {
                return this.resultsDataGrid;
            }

            set
            {
                this.resultsDataGrid = value;
            }
        }
    }
}
