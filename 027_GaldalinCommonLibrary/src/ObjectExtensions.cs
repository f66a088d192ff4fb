// The null test that the knowledge-coach services part (036) calls as an extension (workpapers.IsNull()); declared
// nowhere in the tree.
namespace Galdalin.CommonLibrary
{
    public static class ObjectExtensions
    {
        /// <summary>True when the object is null.</summary>
        public static bool IsNull(this object value)
        {
            return value == null;
        }
    }
}
