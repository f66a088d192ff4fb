namespace Galdalin.KnowledgeCoach.ControlLibrary
{
    /// <summary>
    /// The control library's Word user-control string table (a generated resource class; its .resx is not in the tree).
    /// 012 imports it under this name; its strings are looked up through ResourceHelper.
    /// </summary>
    public static class WordUserControlStrings
    {
    }
}
