namespace Galdalin.TB.Conversion.Wizard
{
    using System.IO;

    using PostSharp.Patterns.Diagnostics;
    using PostSharp.Patterns.Diagnostics.Backends.CategoryBased;

    /// <summary>
    /// The tb info object.
    /// </summary>
    public class TBInfoObject
    {
        /// <summary>
        /// The target database path.
        /// </summary>
        public string mdbPath;

        /// <summary>
        /// The target database name.
        /// </summary>
        public string mdbName;

        /// <summary>
        /// The Trial Balance Index
        /// </summary>
        public string TBIndex;

        /// <summary>
        /// The Trial Balance Name.
        /// </summary>
        public string TBName;

        /// <summary>
        /// The Trial Balance WorkPaper Type.
        /// </summary>
        public WorkPaperTypeEnum TBDocType;

        /// <summary>
        /// The doc guid.
        /// </summary>
        public string docGuid;

        /// <summary>
        /// The Trial Balance CSV FileInfo object.
        /// </summary>
        public FileInfo fileInfo;

        /// <summary>
        /// The Is Conflict Trial Balance.
        /// </summary>
        public bool IsTBConflict;

        /// <summary>
        /// The Trial Balance Source Location.
        /// </summary>
        public string location;

        /// <summary>
        /// Fields start unset; callers fill them per document before conversion.
        /// </summary>
        [Log]
        public TBInfoObject()
        {
        }
    }
}
