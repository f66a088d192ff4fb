/*
 * Drives the staff work-email export screen by delegating to one of two grid presenters,
 * missing-email and duplicate-email, which share this view, the context factory and the message
 * caption. RefreshView fills the view's filter with their names, and ChangeGridPresenter records
 * the chosen name and reloads that grid's staff on a background task. ExportStaff asks the
 * selected grid for a request, runs it through a new context's request sink and reports each
 * result message. A name matching no grid selects a new default presenter instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Galdalin.CommonLibrary;
using Galdalin.Engagement.BL;
using Galdalin.Engagement.BL.Features.DataMigration.StaffExport;

namespace Galdalin.Engagement.UI.DataMigration.Staff
{
	public class StaffExportPresenter : IStaffExportPresenter
	{
		private const string GeneralMessageCaption = "Data Migration Application - Export Staff Work Email";

		private readonly IStaffExportView _view;
		private readonly Func<IContext> contextFactory;

		private readonly List<IStaffExportGridPresenter> gridPresenters;
		private string gridPresenterName;

		public StaffExportPresenter(IStaffExportView view, Func<IContext> contextFactory)
		{
			_view = view;
			this.contextFactory = contextFactory;
			gridPresenters = new List<IStaffExportGridPresenter>
			{
				new MissingEmailGridPresenter(view, contextFactory, GeneralMessageCaption),
				new DuplicateEmailGridPresenter(view, contextFactory, GeneralMessageCaption)
			};
			gridPresenterName = string.Empty;
		}

		public void RefreshView()
		{
			Task.Run(
				() =>
				{
					using (new ScopeAction(() => _view.ShowWaitCursor(), () => _view.HideWaitCursor()))
					{
						RefreshFilter();
					}
				});
		}


		public void ExportStaff()
		{
			ExportStaffRequest request = CurrentGridPresenter().BuildExportStaffRequest();

			// A null request from the grid skips the export entirely, so no context is created and
			// no messages are shown.
			if (request != null)
			{
				using (var ctx =contextFactory())
				{
					using (new ScopeAction(() => _view.ShowWaitCursor(), () => _view.HideWaitCursor()))
					{
						ctx.RequestSink.Handle(request);
					}
					// The messages are shown after the wait-cursor scope is disposed but while the
					// context is still open.
					foreach (string message in request.ResultMessages)
					{
						_view.ShowMessage(message,
							GeneralMessageCaption,
							MessageBoxIcon.Information,
							MessageBoxButtons.OK);
					}
				}
			}
		}

		public void ChangeGridPresenter(string newPresenterName)
		{
			gridPresenterName = newPresenterName;
			RefreshStaff();
		}

		private void RefreshFilter()
		{
			_view.SetFilter(gridPresenters.Select(g => g.Name).ToList());
		}

		private void RefreshStaff()
		{
			Task.Run(() => CurrentGridPresenter()?.RefreshStaff());
		}

		private IStaffExportGridPresenter CurrentGridPresenter()
		{
			IStaffExportGridPresenter presenter =
				gridPresenters.FirstOrDefault(g => g.Name ==  gridPresenterName);
			// The fallback is built anew on each call, so it keeps no state between refreshes and
			// exports.
			return presenter ?? new DefaultEmailGridPresenter(_view, contextFactory, GeneralMessageCaption);
		}
	}
}
