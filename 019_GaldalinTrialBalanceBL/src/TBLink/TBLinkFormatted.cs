using System;

namespace Galdalin.TrialBalance.BL.TBLink
{
	public class TBLinkFormatted : ITBLinkBase
	{
		private string _formula, MergeCellValue;
		private object _value;
		private ITBLinkOptions Options;
		private readonly bool _formatableColumn;
		public string Formula
		{
			get
			{

				var formula = _formula;

				//DO NOT format the value if the column is not formatable.
				if(_formatableColumn && null != Options.PasteRequest && !Options.PasteRequest.FormatValue)
				{
					//format the formula.
					formula = Options.ApplySignOptions(formula);
					// Sign options are applied before rounding and before the operator with the
					// merge cell value. Changing this order changes the wrapped formula.
					formula = Options.ApplyRoundingOptions(formula);
					formula = Options.ApplyOperatorOptions(MergeCellValue, formula);
				}

				return formula;
			}
		}
		public object Value
		{
			get
			{
				//DO NOT format the value if the column is not formatable.
				if(_formatableColumn && null != Options.PasteRequest && Options.PasteRequest.FormatValue)
				{
					//format the value.
					FormatValue();
					// The formatted text is returned without replacing the cached raw value.
					return Options.PasteRequest.TbLinkResultValueText;
				}

				return _value;
			}
		}

		public TBLinkFormatted(ITBLinkBase link, ITBLinkOptions options, bool formatableColumn, string mergeCellValue = "")
		{
			_formatableColumn = formatableColumn;
			Options = options;
			MergeCellValue = mergeCellValue;
			_formula = link.Formula;
			_value = link.Value;
		}

		private void FormatValue()
		{
			// A lone "-" is treated as 0 before conversion.
			Options.PasteRequest.TbLinkResultValue = (_value.ToString().CompareTo("-") == 0) ? 0 : CommonLibrary.GaldalinConvert.ToDouble(_value);
			Options.FormatValue();
		}
	}
}
