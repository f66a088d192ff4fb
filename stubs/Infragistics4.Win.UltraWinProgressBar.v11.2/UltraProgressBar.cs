// Stands in for Infragistics' UltraProgressBar (Infragistics4.Win.UltraWinProgressBar.v11.2): a plain Control holding
// a value kept within its minimum and maximum, and the appearances it would be drawn with.
using System;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinProgressBar
{
    public class UltraProgressBar : Control
    {
        private int _value;

        public int Minimum { get; set; }

        public int Maximum { get; set; } = 100;

        public int Value
        {
            get => _value;
            set => _value = Math.Max(Minimum, Math.Min(Maximum, value));
        }

        public Appearance Appearance { get; set; } = new Appearance();

        public Appearance FillAppearance { get; set; } = new Appearance();

        public DefaultableBoolean UseOsThemes { get; set; }
    }
}
