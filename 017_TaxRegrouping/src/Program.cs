// The entry point of TaxRegrouping.exe, which the tree did not hold: it shows the utility's one form.
using System;
using System.Windows.Forms;

namespace TaxRegrouping
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FormTaxRegrouping());
        }
    }
}
