/*
 * An ObjectList whose new rows are ObjectData objects built on the list's Table, with this list as
 * their owner.
 */
using Galdalin.KnowledgeCoach.Interface;

namespace Galdalin.KnowledgeCoach.DataObjects
{
    public class BinderObjectList: ObjectList
    {
        public BinderObjectList(IObjectCollection objCollection, IObject parentRow) : base(objCollection, parentRow)
        {
        }

        public override IObject CreateObject()
        {
            return new ObjectData(Table, this);
        }
    }
}
