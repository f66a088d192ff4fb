namespace Galdalin.TorreZa.Excel
{
    /// <summary>
    /// The workbook's sheet host item that Globals.NotUsed holds (VSTO generates one class per sheet of the
    /// customized workbook). Its code is not in the tree and nothing in 011 calls it.
    /// </summary>
    internal sealed partial class NotUsed
    {
    }
}
