using System;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Interface
{
    /// <summary>
    /// Represents a class that is used to send information to the custom PSL Pane
    /// </summary>
    [Serializable]
    public class InfoToCustomPSLPane : BaseInfoToPane, IInfoToCustomPSLPane
    {
        /// <summary>
        /// Every field is empty and both types are None, the form used before the values are known.
        /// </summary>
        public InfoToCustomPSLPane()
            : base(string.Empty, string.Empty, string.Empty, string.Empty, BinderType.None, TitleType.None)
            {
                
            }
    
        public InfoToCustomPSLPane(string binderID, string titleID, string wpInstanceID, string wpPath, BinderType binderType, TitleType titleType)
            : base(binderID, titleID, wpInstanceID, wpPath, binderType, titleType)
        {
        }
    }
    }
