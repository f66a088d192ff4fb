/*
 * Declares an action-data type that adds nothing to BaseActionData beyond a parameterless
 * constructor.
 */
namespace Galdalin.KnowledgeCoach.Interface
{
    public class WorkPaperReferenceActionData : BaseActionData
    {
        public WorkPaperReferenceActionData()
            : base()
        {
        }

    }
}
