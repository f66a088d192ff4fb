// GrowLabel: named by SupportNoticeForm, declared nowhere in the tree.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Galdalin.CommonLibrary.CommonUI
{
    /// <summary>A label that wraps its text at its width and grows in height to show all of it.</summary>
    public class GrowLabel : Label
    {
        public GrowLabel()
        {
            AutoSize = false;
        }

        private void ResizeLabel()
        {
            Size proposed = new Size(Width, int.MaxValue);
            Height = TextRenderer.MeasureText(Text, Font, proposed, TextFormatFlags.WordBreak).Height;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            ResizeLabel();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            ResizeLabel();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            ResizeLabel();
        }
    }
}
