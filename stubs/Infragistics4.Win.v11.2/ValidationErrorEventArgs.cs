// Stands in for Infragistics' ValidationErrorEventArgs (Infragistics4.Win.v11.2, Infragistics.Win.UltraWinEditors): what
// an editor's ItemNotInList handler gets, the value last valid and whether focus stays on the editor.
using System;

namespace Infragistics.Win.UltraWinEditors
{
    public class ValidationErrorEventArgs : EventArgs
    {
        public ValidationErrorEventArgs(object lastValidValue) { LastValidValue = lastValidValue; }

        public object LastValidValue { get; }

        public bool RetainFocus { get; set; }
    }
}
