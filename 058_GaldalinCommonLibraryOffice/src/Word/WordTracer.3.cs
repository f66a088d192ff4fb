namespace Galdalin.CommonLibrary.Office.Word
{
    public static partial class WordTracer
    {
    }
}
