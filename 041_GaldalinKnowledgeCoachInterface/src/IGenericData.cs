namespace Galdalin.KnowledgeCoach.Interface
{
    // This interface might not add any value moving forward and it should be used only to supplement the previous naming convention of interface.
    public interface IGenericData
    {
        /// <summary>
        /// Text may be cached; ResetCachedText drops the cached copy so it is built again.
        /// </summary>
        string Text { get; set; }
        void ResetCachedText();
    }
}
