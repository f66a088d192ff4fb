/*
 * Adds a data binding key to the common pane information.
 */
namespace Galdalin.KnowledgeCoach.Interface
{
    public interface IInfoToProgramStepPane: IInfoToPane
    {
        string DataBindingKey { set; get;}
    }
}
