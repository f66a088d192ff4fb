// The event source interfaces named by [ComSourceInterfaces] on ComTickmarkData, ComAoptxQueries, ComCsaImport and
// ComSyvofenImport; declared nowhere in the tree. The classes raise no events, so they declare no members.
using System.Runtime.InteropServices;

namespace Galdalin.TrialBalance.ComServer32
{
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ITickmarkDataDispatch
    {
    }

    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IAoptxQueriesDispatch
    {
    }

    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ICsaImportDispatch
    {
    }

    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ISyvofenImportDispatch
    {
    }
}
