/*
 * Declares a binder's name, path and identifier as settable properties.
 */
namespace Galdalin.KnowledgeCoach.Interface
{
    public interface IBinderInfo
    {
        string Name { get; set; }

        string Path { get; set; }

        string ID { get; set; }
    }
}
