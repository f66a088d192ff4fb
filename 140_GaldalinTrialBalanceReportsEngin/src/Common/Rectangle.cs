/*
 * Mutable holder for sheet edges, compared one-based against ExcelIndex by CoordinateHelper. The
 * constructor takes top, left, bottom, right, an order ToString does not follow.
 */
namespace Galdalin.TrialBalance.Reports.Engine.Excel.COM.Common
{
    public class Rectangle
    {
        public int Bottom;
        public int Left;
        public int Right;
        public int Top;

        public Rectangle(int top, int left, int bottom, int right)
        {
            Top = top;
            Left = left;
            Bottom = bottom;
            Right = right;
        }

        public override string ToString()
        {
            return string.Format("Bottom: {0}, Left: {1}, Right: {2}, Top: {3}", Bottom, Left, Right, Top);
        }
    }
}
