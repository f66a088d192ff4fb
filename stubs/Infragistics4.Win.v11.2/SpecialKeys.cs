// Stands in for Infragistics.Win.SpecialKeys (Infragistics4.Win.v11.2): the modifier keys a key action mapping requires
// or rules out, as the trial balance import wizard (009) names them.
using System;

namespace Infragistics.Win
{
    [Flags]
    public enum SpecialKeys
    {
        None = 0,
        Shift = 1,
        Ctrl = 2,
        Alt = 4,
        All = Shift | Ctrl | Alt
    }
}
