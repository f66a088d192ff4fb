/*
 * Declares the Tbview setup dialog view. It exposes a view model, a write-only Tbview list, the
 * selected Tbview and modal display. It also supports selecting a Tbview by name and has enable
 * switches for add, copy, delete and grid editing.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Galdalin.TrialBalance.UI.MVP.IViews;

namespace Galdalin.TrialBalance.UI.MVP.Tbview
{
    public interface ITbviewSetupView : IGenericBaseView<ITbviewSetupPresenter>, IDisposable
    {
        TbviewSetupViewModel ViewModel { get; set; }
        BindingList<TbviewViewModel> Tbviews { set; }
        TbviewViewModel SelectedTbview { get; }

        void AttachToPresenter(ITbviewSetupPresenter presenter);
        DialogResult ShowDialog();

        void SelectTbviewByName(string name);

        void SetGridEditable(bool readOnly);

        void EnableAdd(bool enable);
        void EnableCopy(bool enable);
        void EnableDelete(bool enable);
    }
}
