// The trial balance views dialog's presenter: its source is not in the tree. It lists the trial balance's views, adds
// (or copies) a view once its new row is valid, renames and deletes views through the entity context's requests,
// checks names with the views' own validation request, and keeps the view the dialog closes on.
using System;
using System.ComponentModel;
using System.Linq;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.BL.Requests;
using Galdalin.TrialBalance.UI.MVP.Presenters;

namespace Galdalin.TrialBalance.UI.MVP.Tbview
{
    public class TbviewSetupPresenter : GenericBasePresenter<ITbviewSetupModel, ITbviewSetupView>, ITbviewSetupPresenter
    {
        private readonly IContext _context;
        private readonly ITbviewEntity _initialSelection;
        private readonly bool _isTrialBalanceEditable;
        private BindingList<TbviewViewModel> _tbviews;

        public TbviewSetupPresenter(ICommandContext commandContext, IContext context, ITbviewSetupModel model, ITbviewSetupView view,
            ITbviewEntity initialSelection, bool isTrialBalanceEditable)
            : base(commandContext, model, view)
        {
            _context = context;
            _initialSelection = initialSelection;
            _isTrialBalanceEditable = isTrialBalanceEditable;
        }

        public short? FinalSelection { get; set; }

        public void InitializeView()
        {
            _tbviews = new BindingList<TbviewViewModel>(Model.Tbviews.Select(t => new TbviewViewModel { TbviewIntId = t.Id, Name = t.Name }).ToList());
            // A row the grid adds is a view still to be added.
            _tbviews.AddingNew += (s, e) => e.NewObject = new TbviewViewModel { TbviewIntId = TbviewViewModel.Constants.PendingAdd };
            View.ViewModel = new TbviewSetupViewModel { Tbviews = _tbviews };
            View.Tbviews = _tbviews;
            View.SetGridEditable(_isTrialBalanceEditable);
            if (_initialSelection != null) View.SelectTbviewByName(_initialSelection.Name);
            HandleTbviewSelected(View.SelectedTbview);
        }

        /// <summary>Remembers a saved view as the dialog's answer and enables what may be done with it.</summary>
        public void HandleTbviewSelected(TbviewViewModel tbview)
        {
            var saved = tbview != null && !tbview.IsPendingAdd;
            if (saved) FinalSelection = tbview.TbviewIntId;
            View.EnableAdd(_isTrialBalanceEditable);
            View.EnableCopy(_isTrialBalanceEditable && saved);
            // The last view of a trial balance is kept.
            View.EnableDelete(_isTrialBalanceEditable && saved && _tbviews.Count(t => !t.IsPendingAdd) > 1);
        }

        /// <summary>Adds a new row's view (copying the columns of the view it was copied from), or saves an edited name.</summary>
        public void HandlePendingAdd(TbviewViewModel tbview)
        {
            if (!tbview.IsPendingAdd)
            {
                HandleUpdate(tbview);
                return;
            }
            var add = new TbviewAddRequest { BinderGuid = Model.TrialBalance.BinderGuid, WorkpaperGuid = Model.TrialBalance.WorkpaperGuid, Name = tbview.Name };
            _context.RequestSink.Handle(add);
            tbview.TbviewIntId = add.TbviewIntId;
            if (tbview.IsPendingCopy)
            {
                _context.RequestSink.Handle(new TbviewCopyAllColumnsRequest
                {
                    BinderGuid = add.BinderGuid, WorkpaperGuid = add.WorkpaperGuid, FromTbviewIntId = tbview.CopyFromExisting.TbviewIntId, ToTbviewIntId = add.TbviewIntId
                });
                tbview.CopyFromExisting = null;
            }
        }

        public void HandleUpdate(TbviewViewModel tbview)
        {
            _context.RequestSink.Handle(new TbviewUpdateRequest
            {
                BinderGuid = Model.TrialBalance.BinderGuid, WorkpaperGuid = Model.TrialBalance.WorkpaperGuid, TbviewIntId = tbview.TbviewIntId, Name = tbview.Name
            });
        }

        public void HandleDelete(TbviewViewModel tbview)
        {
            if (tbview == null) return;
            if (!tbview.IsPendingAdd)
            {
                _context.RequestSink.Handle(new TbviewDeleteRequest
                {
                    BinderGuid = Model.TrialBalance.BinderGuid, WorkpaperGuid = Model.TrialBalance.WorkpaperGuid, TbviewIntId = tbview.TbviewIntId
                });
                if (FinalSelection == tbview.TbviewIntId) FinalSelection = null;
            }
            _tbviews.Remove(tbview);
        }

        public void HandleClose(TbviewViewModel tbview)
        {
            if (tbview != null && !tbview.IsPendingAdd) FinalSelection = tbview.TbviewIntId;
        }

        public void CancelPendingAdd(TbviewViewModel tbview)
        {
            if (tbview != null && tbview.IsPendingAdd) _tbviews.Remove(tbview);
        }

        /// <summary>The views' own checks of a name (not blank, not too long, not "&lt;new&gt;", not another view's).</summary>
        public ValidationResult ValidateName(TbviewViewModel tbview, object value)
        {
            if (tbview == null) return new ValidationResult();
            var request = new TbviewPropertiesValidateRequest
            {
                BinderGuid = Model.TrialBalance.BinderGuid, WorkpaperGuid = Model.TrialBalance.WorkpaperGuid, TbviewIntId = tbview.TbviewIntId, Name = value as string
            };
            _context.RequestSink.Handle(request);
            return request.Results.ValidationResult;
        }

        /// <summary>"New View", or "Copy of" the copied view's name, numbered when the dialog already lists that name.</summary>
        public string GetInitialName(TbviewViewModel copyFromExisting)
        {
            var name = copyFromExisting == null ? "New View" : "Copy of " + copyFromExisting.Name;
            var candidate = name;
            for (var number = 2; _tbviews.Any(t => string.Equals(t.Name, candidate, StringComparison.InvariantCultureIgnoreCase)); number++)
                candidate = name + " (" + number + ")";
            return candidate;
        }
    }
}
