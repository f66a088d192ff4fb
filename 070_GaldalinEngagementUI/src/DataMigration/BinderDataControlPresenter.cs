/*
 * An empty presenter that implements IBinderDataControlPresenter and declares no members of its
 * own.
 */
#region

using System.Data.SqlTypes;

#endregion

namespace Galdalin.Engagement.UI.DataMigration
{
    public class BinderDataControlPresenter : IBinderDataControlPresenter
    {
    }
}
