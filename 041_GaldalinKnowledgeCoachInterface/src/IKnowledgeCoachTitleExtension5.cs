/*
 * Adds per-property hooks. They decide whether an answer resets, set or replace dynamic property
 * values for a workpaper, run delete rules for an object's rows, and decide whether reset
 * collection conditions may be evaluated during undo.
 */
namespace Galdalin.KnowledgeCoach.Interface
{
    public interface IKnowledgeCoachTitleExtension5 : IKnowledgeCoachTitleExtension4
    {
        bool IsResetAnswer(IObjectProperty objectProperty);
        void SetValueKeyForDynamicPropertyFromOldBinder(IWorkpaperInfo wpInfo, IObjectProperty customizeProperty);
        void ReplaceDynamicPropertyValue(IWorkpaperInfo wpInfo, IObjectProperty customizeProperty);
        void RunDeleteRuleForRowsFromContent(IObject objData);
        bool CanEvaluateResetObjectCollectionConditionDuringUndo(IObjectProperty objProperty);
    }
}
