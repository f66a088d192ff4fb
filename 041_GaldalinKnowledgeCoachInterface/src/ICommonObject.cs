namespace Galdalin.KnowledgeCoach.Interface
{
    /// <summary>
    /// ICommonOject has declaration for binding key and identifier kinds of properties
    /// </summary>
    public interface ICommonObject
    {
        /// <summary>
        /// Identifier for an object
        /// </summary>
        string Identifier { get; set; }

        /// <summary>
        /// Key for an object
        /// </summary>
        string Key { get; set; }
    }
}
