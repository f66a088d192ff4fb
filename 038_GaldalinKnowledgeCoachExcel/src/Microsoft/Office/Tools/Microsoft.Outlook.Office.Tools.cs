/*
 * Declares a COM-imported ActionsPane interface, identified by GUID, with BeginInit and EndInit
 * methods.
 */
using System;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Tools
{
    [ComImport, Guid("b835a67a-c3c0-45ba-9a3f-c878bf531dd5")]
    [TypeIdentifier]
    public interface ActionsPane : IDisposable
    {
        void BeginInit();
        void EndInit();
    }
}
