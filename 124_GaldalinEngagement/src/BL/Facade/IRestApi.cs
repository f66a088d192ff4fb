/*
 * Declares a COM-visible request call that takes and returns arrays of KeyValueStringPair entries.
 */
using System;

namespace Galdalin.Engagement.BL.Facade
{
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("DA08872A-9700-444E-BA14-EFD75BC14486")]
    public interface IRestApi
    {
        KeyValueStringPair[] PostRequest(KeyValueStringPair[] request);
    }
}
