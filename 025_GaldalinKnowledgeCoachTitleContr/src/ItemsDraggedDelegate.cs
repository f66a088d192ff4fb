/*
 * Declares a parameterless callback returning an object, the type of OnItemDragged.
 */
namespace Galdalin.KnowledgeCoach.TitleControlLibrary
{
    public delegate object ItemsDragged();
}
