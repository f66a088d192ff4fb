// DSOFile (the OLE document properties COM component): its interfaces are declared in src/DSOFile/DSOFile.cs;
// the class interface DSOFileWrapper casts the created object to is missing. It must derive from the declared
// _OleDocumentProperties, so it is here rather than in a stub.
using System.Runtime.InteropServices;

namespace DSOFile
{
    [ComImport, Guid("58968145-CF01-4341-995F-2EE093F6ABA3"), CoClass(typeof(OleDocumentPropertiesClass))]
    public interface OleDocumentProperties : _OleDocumentProperties
    {
    }
}
