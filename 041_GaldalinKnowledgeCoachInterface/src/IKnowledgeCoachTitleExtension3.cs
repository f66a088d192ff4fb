/*
 * Adds a call by method name that takes any number of arguments and returns an untyped object.
 */
namespace Galdalin.KnowledgeCoach.Interface
{
    public interface IKnowledgeCoachTitleExtension3 : IKnowledgeCoachTitleExtension2
    {
        object ExecuteMethod(string methodname, params object[] arrParameters);
    }
}
