// Stands in for SMS.Windows.Forms.WizardButton, the button flags of the wizard base Galdalin.Wizard.Lib builds on.
using System;

namespace SMS.Windows.Forms
{
    [Flags]
    public enum WizardButton
    {
        Back = 1,
        Next = 2,
        DisabledFinish = 4,
        Finish = 8,
        // 111 offers only Close while its conversion runs; the tree numbers it nowhere: 16 collides with no other flag.
        Close = 16
    }
}
