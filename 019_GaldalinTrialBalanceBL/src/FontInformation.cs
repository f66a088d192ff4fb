/*
 * Holds font settings as plain get/set properties with no validation, so unset values stay at
 * their defaults of false, zero or null.
 */
using Galdalin.TrialBalance.DataAccess.Interfaces;

namespace Galdalin.TrialBalance.BL
{
	public class FontInformation
	{
		private bool _bold;
		private int _colorIndex;
		private string _fontName;
		private double _fontSize;
		private string _fontStyle;
		/// <summary>
		/// Underline is typed as object, so any value can be stored and readers must agree on its
		/// form.
		/// </summary>
		private object _underline;
		public bool Bold
		{
			get { return _bold; }
			set { _bold = value; }
		}
		public int ColorIndex
		{
			get { return _colorIndex; }
			set { _colorIndex = value; }
		}
		public string FontName
		{
			get { return _fontName; }
			set { _fontName = value; }
		}
		public double FontSize
		{
			get { return _fontSize; }
			set { _fontSize = value; }
		}
		public string FontStyle
		{
			get { return _fontStyle; }
			set { _fontStyle = value; }
		}
		public object Underline
		{
			get { return _underline; }
			set { _underline = value; }
		}
	}
}
