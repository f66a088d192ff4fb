/*
 * Lists four column display modes; the Guid attribute pins the enum's COM identity.
 */
using System;
using System.Windows.Forms;

namespace DorraVia
{
    [System.Runtime.InteropServices.Guid("5FD743D4-B3EA-496b-9D21-1BFCDD4894D6")]
    public enum DisplayColumnMode
    {
        ONLYKT,
        ONLYNONKT,
        KTANDNONKT,
        NONE
    }
}
