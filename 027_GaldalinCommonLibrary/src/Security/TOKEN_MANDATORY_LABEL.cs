/*
 * Wraps one SID_AND_ATTRIBUTES whose SID is the token's integrity label.
 */
namespace Galdalin.CommonLibrary.Security
{
    /// <summary>
    /// http://pinvoke.net/default.aspx/Structures/TOKEN_MANDATORY_LABEL.html.
    /// </summary>
    internal struct TOKEN_MANDATORY_LABEL
    {
        public SID_AND_ATTRIBUTES Label;
    }
}
