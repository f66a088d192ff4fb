using DevExpress.Utils;
using PostSharp.Patterns.Diagnostics;
using Galdalin.CommonLibrary.Database;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.Infrastructure.Utilities;
using Galdalin.TrialBalance.DAL.Enumerations;
using Galdalin.TrialBalance.UI.MVP;
using Galdalin.TrialBalance.UI.MVP.Presenters;
using Galdalin.TrialBalance.UI.Utilities;
using System.Windows.Forms;
using Galdalin.TrialBalance.UI.MVP.Views;

namespace Galdalin.TrialBalance.UI.MVP.Views
{
#if LOGALL
	[Log]
#endif
	public class FundImportViewBase: GenericBaseFormView<ImportPasteFundsPresenter>
	{
		public FundImportViewBase()
		{
		}
	}
}
