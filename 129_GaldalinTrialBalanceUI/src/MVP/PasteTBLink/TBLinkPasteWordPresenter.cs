/*
 * Keeps a paste-to-Word options model in step with its view and passes the finished options to a
 * caller-supplied action. Each HandleChange_ method copies one view value into the model as the
 * user edits, and each RefreshView_ method pushes a model value back to the view. HandleOk copies
 * every field again, stores the decimal places in the TB settings, then wraps the model in a paste
 * request for the delegate.
 */
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL;
using static Galdalin.TrialBalance.BL.Enums.TBLinkInsert;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.BL.TBLink;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.UI.MVP.IViews;
using Galdalin.TrialBalance.UI.MVP.Presenters;
using System;
using System.Linq;

namespace Galdalin.TrialBalance.UI.MVP.PasteTBLink
{
	public class TBLinkPasteWordPresenter : GenericBasePresenter<TBLinkPasteWordModel, ITBLinkPasteWordView>
	{
		#region Accessible Delegates

		/// <summary>
		/// Optional callback set at construction; when null, HandleOk still refreshes the model and
		/// saves the setting but sends no request.
		/// </summary>
		private readonly DelegateTBLinkPasteAction _delegateTbLinkPasteAction;

		public delegate void DelegateTBLinkPasteAction(TBLinkInsertRequest request);

		#endregion

		#region Constructor

		public TBLinkPasteWordPresenter(ICommandContext commandContext, TBLinkPasteWordModel model, ITBLinkPasteWordView view, DelegateTBLinkPasteAction delegateTbLinkPasteAction)
			: base(commandContext, model, view)
		{
			_delegateTbLinkPasteAction = delegateTbLinkPasteAction;
		}

		#endregion

		#region Actions

		public void HandleOk()
		{
			using (new FunctionTimer())
			{
				// Copies every view value first, so the saved decimal places and the request use
				// what the view shows now, not only what the change handlers caught.
				RefreshModel();
				
				TBSettings.SetiTBLinkDecimalPlaces(Model.DecimalPlaces);

				if (_delegateTbLinkPasteAction != null)
				{
					var request = new TBLinkPasteRequest(Model);
					_delegateTbLinkPasteAction(request);
				}
			}
		}

		#endregion

		#region Support methods

		public void RefreshView()
		{
			// Filling the truncate list also selects NoTruncate and writes it to the model, so
			// View.Truncate is set before RefreshModel or HandleChange_Truncate reads its Value.
			RefreshView_TruncateDataSource();
			RefreshView_DecimalPlaces();
		}

		public void RefreshModel()
		{
			Model.NumericStyle = View.NumericStyle;
			Model.SignOption = View.SignOption;
			Model.NegativeStyle = View.NegativeStyle;
			Model.ZeroStyle = View.ZeroStyle;
			Model.Truncate = View.Truncate.Value;
			Model.DecimalPlaces = View.DecimalPlaces;
			Model.PasteOption = View.PasteOption;
			Model.UseRange = View.UseRange;
		}

		public void RefreshView_NumericStyle()
		{
			View.NumericStyle = Model.NumericStyle;
		}

		public void RefreshView_SignOption()
		{
			View.SignOption = Model.SignOption;
		}

		public void RefreshView_NegativeStyle()
		{
			View.NegativeStyle = Model.NegativeStyle;
		}

		public void RefreshView_ZeroStyle()
		{
			View.ZeroStyle = Model.ZeroStyle;
		}

		public void RefreshView_TruncateDataSource()
		{
			// Distinct drops enum names that share a numeric value, so each option appears once.
			var truncateOptionsViewModels =
				Enum.GetValues(typeof(TruncateOptions))
					.Cast<TruncateOptions>()
					.Distinct()
					.Select(vt => new TBLinkTruncateOptionsViewModel(vt))
					.ToList();

			View.TruncateDataSource = truncateOptionsViewModels;
			View.Truncate = truncateOptionsViewModels.First(tovm => tovm.Value == TruncateOptions.NoTruncate);
			Model.Truncate = View.Truncate.Value;
		}

		public void RefreshView_Truncate()
		{
			// Writes through TruncateOptionReset rather than Truncate.
			View.TruncateOptionReset = Model.Truncate;
		}

		public void RefreshView_DecimalPlaces()
		{
			View.DecimalPlaces = Model.DecimalPlaces;
		}

		public void HandleChange_NumericStyle()
		{
			Model.NumericStyle = View.NumericStyle;
		}

		public void HandleChange_SignOption()
		{
			Model.SignOption = View.SignOption;
		}

		public void HandleChange_NegativeStyle()
		{
			Model.NegativeStyle = View.NegativeStyle;
		}

		public void HandleChange_ZeroStyle()
		{
			Model.ZeroStyle = View.ZeroStyle;
		}

		public void HandleChange_Truncate()
		{
			Model.Truncate = View.Truncate.Value;
		}

		public void HandleChange_DecimalPlaces()
		{
			Model.DecimalPlaces = View.DecimalPlaces;
		}

		public void HandleChange_PasteSum()
		{
			Model.PasteOption = View.PasteOption;
		}

		public void HandleChange_UseRange()
		{
			Model.UseRange = View.UseRange;
		}

		#endregion
	}
}
