namespace Galdalin.TrialBalance.UI.MVP.PasteTBLink
{
    using UI.MVP.Views;

    /// <summary>
    /// View en charge de recuperer une requete du client dans wordpad pour alimenter une TBLink lors de l'import sous forme de SIGLE PERMANENT
    /// </summary>
    /// <seealso cref="Galdalin.TrialBalance.UI.MVP.Views.GenericBaseFormView" />
    public class TBLinkPasteWordView_Base : GenericBaseFormView<TBLinkPasteWordPresenter>
    {
    }
}
