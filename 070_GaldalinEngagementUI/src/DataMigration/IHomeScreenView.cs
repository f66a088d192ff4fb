/*
 * Home screen that switches between the staff-and-client panel and the binder migration panel.
 */
using System.Windows.Forms;

namespace Galdalin.Engagement.UI.DataMigration
{
	public interface IHomeScreenView
	{
		void ActivateStafAndClientPanel();
		void ActivateBinderDataMigrationPanel();
	}
}
