// The data migration pieces that the home screen and the client review name but whose source is not in the tree.
// Their callers use no members of them beyond what Form/UserControl already give.
using System.Windows.Forms;

namespace Galdalin.Engagement.UI.DataMigration
{
    /// <summary>The home screen's presenter; the view calls none of its members.</summary>
    public interface IHomeScreenPresenter { }

    /// <summary>The binder data migration panel's presenter; it has no members.</summary>
    public interface IBinderDataControlPresenter { }

    /// <summary>The staff and client migration panel shown on the home screen.</summary>
    public class StaffAndClientViewControl : UserControl { }

    /// <summary>The binder data migration panel shown on the home screen.</summary>
    public class BinderDataViewControl : UserControl { }

    /// <summary>Shows the data migration home screen (staff and client panel first).</summary>
    public class HomeScreenOrchestrator
    {
        public void Run()
        {
            using (var view = new HomeScreenView())
            {
                view.ShowDialog();
            }
        }
    }
}

namespace Galdalin.Engagement.UI.DataMigration.Client.Review
{
    /// <summary>The client review's presenter; the view only attaches to it.</summary>
    public interface IClientMigrateReviewPresenter { }

    /// <summary>An Axcess client row of the match grid; like EngagementClientGridModel it has no members yet.</summary>
    public class AxcessClientGridModel { }
}
