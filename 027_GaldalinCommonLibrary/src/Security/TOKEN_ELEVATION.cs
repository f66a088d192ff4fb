/*
 * Holds the token elevation flag: nonzero means elevated and zero means not elevated.
 */
namespace Galdalin.CommonLibrary.Security
{
    /// <summary>
    /// http://pinvoke.net/default.aspx/Structures/TOKEN_ELEVATION.html.
    /// </summary>
    internal struct TOKEN_ELEVATION
    {
        public int TokenIsElevated;
    }
}
