using System;

namespace Galdalin.KnowledgeCoach.Interface
{
    /// <summary>
    /// Serializable so it can be handed to the pane; it holds identifiers and paths only.
    /// </summary>
    [Serializable]
    public class BaseInfoToPane : IInfoToPane
    {
        /// <summary>
        /// Initializes the instance of the class with a few mandatory parameters
        /// </summary>
        /// <param name="binderID">The binder id that needs to identified by pane</param>
        /// <param name="titleID">The title id of the title that has been opened in binder</param>
        /// <param name="wpInstanceID">The instance id of the title (same as wpinstanceid)</param>
        /// <param name="wpPath">The file path of the container part</param>
        public BaseInfoToPane(string binderID, string titleID, string wpInstanceID, string wpPath, BinderType binderType, TitleType titleType)
        {
            BinderID = binderID;
            TitleID = titleID;
            WorkpaperInstanceID = wpInstanceID;
            BinderPath = wpPath;
            // The single path argument fills both BinderPath and WorkpaperPath. They differ only
            // if a setter later changes one of them.
            WorkpaperPath = wpPath;
            BinderType = binderType;
            TitleType = titleType;
        }

        /// <summary>
        /// The binder id that needs to identified by pane
        /// </summary>
        public string BinderID { get; set; }

        /// <summary>
        /// The title id of the title that has been opened in binder
        /// </summary>
        public string TitleID { get; set; }

        /// <summary>
        /// The instance id of the title (same as wpinstanceid)
        /// </summary>
        public string WorkpaperInstanceID { get; set; }

        /// <summary>
        /// The file path of the container part
        /// </summary>
        public string BinderPath { get; set; }

        /// <summary>
        /// The file path of the container part
        /// </summary>
        public string WorkpaperPath { get; set; }

        /// <summary>
        /// Binder Type
        /// </summary>
        public BinderType BinderType { get; set; }

        /// <summary>
        /// Title Type
        /// </summary>
        public TitleType TitleType { get; set; }
    }
}
