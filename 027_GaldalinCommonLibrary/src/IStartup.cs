// IStartup: named in Galdalin.CommonLibrary by the startup classes of 009, 019, 035, 057 and 117 (beside IStartup2);
// declared nowhere in the tree. Written by the 084/106/117 helper with the one member the callers call.
namespace Galdalin.CommonLibrary
{
    /// <summary>
    /// A startup routine of an assembly.
    /// </summary>
    public interface IStartup
    {
        /// <summary>
        /// Calls any methods required to perform startup.
        /// </summary>
        void Start();
    }
}
