using System;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Interface
{
    /// <summary>
    /// Represents a class that is used to send information to the program step Pane
    /// </summary>
    [Serializable]
    public class InfoToProgramStepPane:BaseInfoToPane,IInfoToProgramStepPane
    {

        /// <summary>
        /// This is the only constructor, so a binding key must be supplied at creation, although
        /// null is accepted.
        /// </summary>
        public InfoToProgramStepPane(string binderID, string titleID, string wpInstanceID, string wpPath, BinderType binderType, TitleType titleType, string dataBindingKey)
            : base(binderID, titleID, wpInstanceID, wpPath, binderType, titleType)
        {
            DataBindingKey = dataBindingKey;
        }
        public string DataBindingKey { get; set; }
    }
}
