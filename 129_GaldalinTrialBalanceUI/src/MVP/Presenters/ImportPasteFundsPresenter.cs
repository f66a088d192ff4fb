using DevExpress.XtraEditors;
using PostSharp.Patterns.Diagnostics;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Data;
using Galdalin.CommonLibrary.Office.Excel;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.Utilities;
using Galdalin.Common.UpgradeHelpers.VB6;
using Galdalin.Common.UpgradeHelpers.VB6.DB;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.Infrastructure.Models;
using Galdalin.TrialBalance.Import;
using Galdalin.TrialBalance.LegacyReports;
using Galdalin.TrialBalance.UI;
using Galdalin.TrialBalance.UI.MVP.IViews;
using Galdalin.TrialBalance.UI.MVP.Views;

namespace Galdalin.TrialBalance.UI.MVP.Presenters
{
#if LOG
	[Log(AttributePriority = 10)]
#endif
	public class ImportPasteFundsPresenter : GenericBasePresenter<ImportPasteFundsModel, IImportPasteFundsView>
	{
		public ImportPasteFundsPresenter(ICommandContext commandContext, ImportPasteFundsModel model, IImportPasteFundsView view)
			: base(commandContext, model, view)
		{
		}

		public void HandleOK()
		{
			using (new FunctionTimer())
			{
				RefreshModel();
			}
		}

		public void RefreshView()
		{
		}

		public void RefreshModel()
		{
		}
	}
}
