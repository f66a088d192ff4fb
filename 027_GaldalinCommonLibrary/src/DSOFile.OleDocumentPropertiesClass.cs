// DSOFile (the OLE document properties COM component): its coclass OleDocumentProperties (CLSID
// 58968145-CF05-4341-995F-2EE093F6ABA3, the one DSOFileWrapper creates), which 037 creates with new, and the Value
// of a custom property, which 037 reads as a property while the declared interface has get_Value/set_Value methods.
// The component is not here: creating the coclass asks COM for that CLSID, which fails where it is not registered.
using System.Runtime.InteropServices;

namespace DSOFile
{
    [ComImport, Guid("58968145-CF05-4341-995F-2EE093F6ABA3"), ClassInterface(ClassInterfaceType.None)]
    public class OleDocumentPropertiesClass
    {
    }
}

// In 027's own namespace, which 037's callers import (they name DSOFile's types qualified).
namespace Galdalin.CommonLibrary
{
    public static class CustomPropertyValueExtensions
    {
        extension(DSOFile.CustomProperty property)
        {
            public object Value => property.get_Value();
        }
    }
}
