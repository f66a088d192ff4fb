// Stands in for more of Infragistics.Windows.DataPresenter (InfragisticsWPF4.DataPresenter.v11.2), as the portal
// SDK (082) calls it: the event raised as a cell leaves edit mode, with the cell, its editor and whether the
// edit is kept, and the commands that start and end edit mode (the grid has no cell in edit mode, so running
// them does nothing).
using System;
using System.Windows;
using Infragistics.Windows.DataPresenter.Events;

namespace Infragistics.Windows.DataPresenter
{
    public partial class DataPresenterBase
    {
        public event EventHandler<EditModeEndingEventArgs> EditModeEnding;
    }

    public static partial class DataPresenterCommands
    {
        public static readonly System.Windows.Input.RoutedCommand StartEditMode = new System.Windows.Input.RoutedCommand("StartEditMode", typeof(DataPresenterCommands));

        public static readonly System.Windows.Input.RoutedCommand EndEditModeAndAcceptChanges = new System.Windows.Input.RoutedCommand("EndEditModeAndAcceptChanges", typeof(DataPresenterCommands));
    }
}

namespace Infragistics.Windows.DataPresenter.Events
{
    public partial class EditModeEndingEventArgs : RoutedEventArgs
    {
        public Cell Cell { get; set; }

        public Infragistics.Windows.Editors.ValueEditor Editor { get; set; }

        public bool AcceptChanges { get; set; }
    }
}
