/*
 * Plain holder for one diagnostic's type and description; the diagnostics facade fills one for
 * each query result it returns to COM callers.
 */
namespace Galdalin.TrialBalance.BL.Facade.Com
{
	class ComDiagnostic : IComDiagnostic
	{
		#region Public Interface

		public string Type
		{
			get { return _type; }
			set { _type = value; }
		}

		public string Description
		{
			get { return _description; }
			set { _description = value; }
		}

		#endregion

		#region Private Fields

		private string _type;
		private string _description;

		#endregion
	}
}
