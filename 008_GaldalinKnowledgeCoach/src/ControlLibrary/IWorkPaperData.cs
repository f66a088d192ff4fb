/*
 * Lets a work paper hand out its ListItemUI through one read-only property.
 */
using Galdalin.KnowledgeCoach.Interface;


namespace Galdalin.KnowledgeCoach.ControlLibrary
{
    public interface IWorkPaperData
    {     

            ListItemUI CustomItemUI { get; }
        
    }
}
