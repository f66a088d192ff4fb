/*
 * Queries IDREData by key on an object and up to three parent levels, and records a first
 * condition object and a condition count.
 */
namespace Galdalin.KnowledgeCoach.Interface
{
    public interface IQueryObjectPropertyInterface
    {
        IDREData QueryObjectProperty(string sKey);
        IDREData QueryParentObjectProperty(string sKey);
        IDREData QueryParentParentObjectProperty(string sKey);
        IDREData QueryParentParentParentObjectProperty(string sKey);

        void SetFirstLHSConditionObject(IDREData data);
        void SetConditionCountInHideCondition(int count);


    }
}
