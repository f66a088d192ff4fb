/*
 * Turns double buffering on or off for a WinForms DataGridView by writing its non-public
 * DoubleBuffered property through reflection.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using PostSharp.Aspects;

namespace Galdalin.TrialBalance.UI.ExtensionMethods
{
    [ExceptionHandler]
    public static class DataGridViewExtensionMethods
    {
        public static void DoubleBuffered(this DataGridView dgv, bool setting)
        {
            Type dgvType = dgv.GetType();
            // The property is protected on Control, so it is looked up as a non-public instance
            // member.
            PropertyInfo propertyInfo = dgvType.GetProperty("DoubleBuffered",
                BindingFlags.Instance | BindingFlags.NonPublic);
            propertyInfo.SetValue(dgv, setting, null);
        }
    }
}
