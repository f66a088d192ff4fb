namespace Galdalin.KnowledgeCoach.OpenXMLWordRenderer
{
    /// <summary>
    /// Selects whether a markup change inserts or deletes a tag.
    /// </summary>
    public enum ModifyWordMLCommands
    {
        /// <summary>
        ///  插入标签
        /// </summary>
        Insertion,

        /// <summary>
        ///  删除标签
        /// </summary>
        Deletion,
    }
}
