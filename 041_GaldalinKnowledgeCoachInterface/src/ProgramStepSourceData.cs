using Galdalin.KnowledgeCoach.Composite.CommonLibrary.WorkpaperElements;

namespace Galdalin.KnowledgeCoach.Interface
{
    /// <summary>
    /// A class which maintains information about the program step defintion in the source data.
    /// </summary>
    public class ProgramStepSourceData : BaseSourceData
    {
        #region Constructor
        /// <summary>
        /// Default Constructor for ProgramStepSourceData.
        /// </summary>
        public ProgramStepSourceData()
        {
            this.AuditProgramKey = string.Empty;
            this.ProgramStepID = string.Empty;
            this.Name = string.Empty;
            this.WorkPaperInstanceID = string.Empty;
        }
        #endregion
        #region Properties

        /// <summary>
        /// Gets or sets the audit program key.
        /// </summary>
        /// <value>The audit program key.</value>
        public string AuditProgramKey
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the program step ID.
        /// </summary>
        /// <value>The program step ID.</value>
        public string ProgramStepID
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the work paper instance ID.
        /// </summary>
        /// <value>The work paper instance ID.</value>
        public string WorkPaperInstanceID
        {
            get;
            set;
        }
        #endregion
    }
}
