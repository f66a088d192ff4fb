/*
 * Pairs a pointer to a SID with its attribute bits, the layout that token queries return.
 */
using System;

namespace Galdalin.CommonLibrary.Security
{
    /// <summary>
    /// http://pinvoke.net/default.aspx/Structures/SID_AND_ATTRIBUTES.html.
    /// </summary>
    internal struct SID_AND_ATTRIBUTES
    {
        public IntPtr Sid;
        public uint Attributes;
    }
}
