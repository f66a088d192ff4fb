// Stands in for Microsoft.Office.Tools.CustomTaskPaneCollection and SmartTagCollection (VSTO,
// Microsoft.Office.Tools.Common.dll): the add-in's task panes and smart tags that the host creates and the
// knowledge-coach back end (012) is handed. GUIDs are VSTO's (052 holds them as embedded copies). The host implements
// them.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Tools
{
    [ComImport, Guid("C3A84BF1-E95B-4D23-952D-59E35673958E")]
    public partial interface CustomTaskPaneCollection : IEnumerable<CustomTaskPane>, IDisposable
    {
        void BeginInit();
        void EndInit();
    }

    [ComImport, Guid("30A90086-8C89-4E19-8299-47765D808408")]
    public partial interface SmartTagCollection : System.Collections.IEnumerable, IDisposable
    {
        void BeginInit();
        void EndInit();
    }
}
