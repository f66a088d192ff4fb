/*
 * Holds a Word style together with a Word background pattern colour, for passing the pair around
 * as one value. It exposes the two fields through plain get/set properties, with no logic.
 */
using System.Windows.Forms;

using Wrd = Microsoft.Office.Interop.Word;


namespace Galdalin.TorreZa.Word.Common
{
    internal class ShadingInformation
    {
        private Wrd.Style           m_StyleWithShading;
        private Wrd.WdColor         m_SavedBgPatternColor;

        public Wrd.Style StyleWithShading
        {
            get { return m_StyleWithShading; }
            set { m_StyleWithShading = value;}
        }

        public Wrd.WdColor BackgroundPatternColor
        {
            get { return m_SavedBgPatternColor; }
            set { m_SavedBgPatternColor = value; }
        }
    }
}
