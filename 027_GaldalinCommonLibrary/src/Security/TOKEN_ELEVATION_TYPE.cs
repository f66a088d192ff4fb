/*
 * Elevation types start at 1 to match Windows, so Full is 2 and Limited is 3.
 */
namespace Galdalin.CommonLibrary.Security
{
    /// <summary>
    /// http://pinvoke.net/default.aspx/Structures/TOKEN_ELEVATION_TYPE.html.
    /// </summary>
    internal enum TOKEN_ELEVATION_TYPE
    {
        TokenElevationTypeDefault = 1,
        TokenElevationTypeFull,
        TokenElevationTypeLimited
    }
}
