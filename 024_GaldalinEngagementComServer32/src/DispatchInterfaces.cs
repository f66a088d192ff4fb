// The event source interfaces named by [ComSourceInterfaces] on ComDsoFileWrapper, ComZipProviderWrapper and
// SupportGFXDynalink; declared nowhere in the tree. The classes raise no events, so they declare no members.
using System.Runtime.InteropServices;

namespace Galdalin.Engagement.ComServer32
{
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IComDsoFileWrapperDispatch
    {
    }

    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IComZipProviderWrapperDispatch
    {
    }

    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ISupportGFXDynalinkDispatch
    {
    }
}
