using System.Windows.Forms;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Base.Extension.Helper
{
    /// <summary>
    /// This class is to handle for temporary use to keep the extension code until new code is refactored
    /// </summary>
    public class TempExtension
    {
        /// <summary>
        /// The constructor does nothing, and the class holds no state.
        /// </summary>
        public TempExtension()
        {

        }
    }
}
