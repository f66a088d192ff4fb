/*
 * Adds a read-only tip list, a tip expression, a category and ResetTipList to the pane
 * information.
 */
namespace Galdalin.KnowledgeCoach.Interface
{
    public interface IInfoToTipPane: IInfoToPane
    {
        TipCollection TipList { get; }
        string TipExpression { set; get;}
        TipCategory TipCategrory { set; get; }
        void ResetTipList();
    }
}
