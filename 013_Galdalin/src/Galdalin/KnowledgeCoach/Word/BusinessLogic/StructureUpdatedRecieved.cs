/*
 * Parameterless, resultless callback; handlers learn only that it fired, nothing else.
 */
namespace Galdalin.KnowledgeCoach.Word.BusinessLogic
{
    public delegate void CallBackRefreshRecieved();
}
