/*
 * Holds one instance of itself in a private static field, created when the type is initialized.
 * The private constructor stops any other code from creating instances.
 */
using System.Windows;
using System.Windows.Threading;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.DataPresenter.Events;
using Infragistics.Windows.Controls;
using Infragistics.Windows.Selection;
using System.Windows.Automation.Peers;
using System.Windows.Controls.Primitives;

namespace MELRILIX.CommonUIFramework.Controls.DataGrid
{
    internal class DataPresenterBaseHelper
    {
        private DataPresenterBaseHelper()
        {
        }
        private static DataPresenterBaseHelper _dataPresenterBaseHelper = new DataPresenterBaseHelper();
    }
}
