using System;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Interface
{
    /// <summary>
    /// Represents a class that is used to send information to the diagnostic Pane
    /// </summary>
    [Serializable]
    public class InfoToDiagnosticPane : BaseInfoToPane, IInfoToDiagnosticPane
    {
        /// <summary>
        /// Empty placeholder instance: all ids and paths empty, binder and title types None.
        /// </summary>
        public InfoToDiagnosticPane()
            : base(string.Empty, string.Empty, string.Empty, string.Empty, BinderType.None, TitleType.None)
        {
                
        }
        public InfoToDiagnosticPane(string binderID, string titleID, string wpInstanceID, string wpPath, BinderType binderType, TitleType titleType)
            : base(binderID, titleID, wpInstanceID, wpPath, binderType, titleType)
            {

            }

}
}
