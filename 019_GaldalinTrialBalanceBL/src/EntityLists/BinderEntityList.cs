/*
 * Names a list type of IBinderEntity items; it adds no members, so all its behavior comes from
 * LazyEntityList.
 */
using PostSharp.Patterns.Contracts;
using PostSharp.Patterns.Diagnostics;
using Galdalin.TrialBalance.BL.Entities;

namespace Galdalin.TrialBalance.BL.EntityLists
{
    /// <summary>
    /// AttributeExclude keeps PostSharp's Log aspect from being applied to this class.
    /// </summary>
    [Log(AttributePriority = 5, AttributeExclude=true)]
    public class BinderEntityList : LazyEntityList<IBinderEntity>
    {
    }
}
