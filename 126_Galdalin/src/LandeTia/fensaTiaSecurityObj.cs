// fensaTiaSecurityObj: the coclass interface of the security object whose interface IePaceSecurityObj is in this
// part (embedded interop type); named by WcfPasswordManager, declared nowhere in the tree. Created through COM
// (CLSID C530E880-DE34-48C5-BABF-4B61029ACE7F), which fails where that server is not registered.
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace LandeTia
{
    [ComImport, CompilerGenerated, Guid("128ED1A8-FCAA-4AAC-ACF5-ACA2CCBEB844"), TypeIdentifier]
    public interface fensaTiaSecurityObj : IePaceSecurityObj
    {
    }
}
