namespace  Galdalin. KnowledgeCoach.Interface
{
    /// <summary>
    /// Class to provide the information required to get the content of external resources.
    /// </summary>
    public class BaseSourceData : ISourceData
    {
    }
}
