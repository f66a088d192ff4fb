using System.Collections.ObjectModel;
using Infragistics.Windows.Editors;

namespace MELRILIX.CommonUIFramework.Controls.DataGrid.Export
{
    /// <summary>
    /// To store records
    /// </summary>
    public class GALDALINRecords : Collection<GALDALINRecord>
    {
    }
}
