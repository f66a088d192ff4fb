/*
 * Static slots for the workbook and NotUsed instances, each of which can be assigned only once.
 * Assigning either one again after it holds a value throws NotSupportedException.
 */
namespace Galdalin.TorreZa.Excel
{
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal sealed class Globals
    {
        private static global::Galdalin.TorreZa.Excel.ThisWorkbook _ThisWorkbook;
        internal static global::Galdalin.TorreZa.Excel.ThisWorkbook ThisWorkbook
        {
            get
            {
                return _ThisWorkbook;
            }
            set
            {
                // Assigning null while the slot is still empty leaves it empty, so a later
                // non-null assignment still succeeds.
                if ((_ThisWorkbook == null))
                {
                    _ThisWorkbook = value;
                }
                else
                {
                    throw new System.NotSupportedException();
                }
            }
        }
        private static global::Galdalin.TorreZa.Excel.NotUsed _NotUsed;
        internal static global::Galdalin.TorreZa.Excel.NotUsed NotUsed
        {
            get
            {
                return _NotUsed;
            }
            set
            {
                if ((_NotUsed == null))
                {
                    _NotUsed = value;
                }
                else
                {
                    throw new System.NotSupportedException();
                }
            }
        }
    }
}
