/*
 * Disposable bulk-edit options dialog with a settable view model; it attaches a presenter, binds
 * data, shows as a dialog and closes.
 */
using System;
using System.Windows.Forms;
using Galdalin.Engagement.BL.Entities.Enums;
using Galdalin.Engagement.BL.Features.BinderContentView;
using Galdalin.Engagement.BL.Features.AddWorkpapers;
using Galdalin.Engagement.BL.Entities;

namespace Galdalin.Engagement.UI.DefineWorkpaperProperties
{
	public interface IBulkEditOptionsView : IDisposable
	{
		void Attach(IBulkEditOptionsPresenter presenter);
		void ShowDialog();

		BulkEditOptionsViewModel ViewModel { get; set; }

		void DataBind();

		void Close();
	}
}
