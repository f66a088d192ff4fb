/*
 * Factory for the define-workpaper-properties feature. It creates the view and the orchestrator,
 * and a presenter from orchestrator, view and request. It also creates the presenter's helpers:
 * view model builder, environment, field map, translator, adder, validator and the bulk-edit
 * factory and orchestrator.
 */
using Galdalin.Engagement.BL;
using Galdalin.Engagement.BL.Features.AddWorkpapers;

namespace Galdalin.Engagement.UI.DefineWorkpaperProperties
{
	public interface IDefineWorkpapersPropertiesFactory
	{
		IDefineWorkpaperPropertiesView CreateView();
		/// <summary>
		/// Takes an existing view, so CreateView runs before this.
		/// </summary>
		IDefineWorkpaperPropertiesPresenter CreatePresenter(IDefineWorkpaperPropertiesOrchestrator orchestrator, IDefineWorkpaperPropertiesView view, ShowDefineWorkpaperPropertiesRequest request);

		DefineWorkpaperPropertiesFormViewModelBuilder CreateSelectedWorkpaperPropertiesViewModelBuilder(ShowDefineWorkpaperPropertiesRequest request);

		IWrapEnvironment CreateEnvironment();

		DefineWorkpaperPropertiesFieldMap CreateFieldMap();

		ITranslateDefineWorkpaperProperties CreateTranslator();

		IWorkpaperAdder CreateAdder();

		IDefineWorkpaperPropertiesOrchestrator CreateOrchestrator();
		IBulkEditOptionsFactory CreateBulkEditOptionsFactory();

		IValidationAdapter CreateValidator();
		IBulkEditOptionsOrchestrator CreateBulkEditOrchestrator();
	}

}
