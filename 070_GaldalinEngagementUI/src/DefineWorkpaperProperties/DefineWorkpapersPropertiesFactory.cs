/*
 * Builds the collaborators for the define-workpaper-properties feature and gives each of them the
 * one path wrapper and one environment wrapper it holds. The parameterless constructor supplies
 * the real PathWrapper and EnvironmentWrapper, while the other constructor lets callers inject
 * their own. The orchestrator and presenter receive the factory itself, so they can ask it for
 * further parts. Every Create method except CreateEnvironment returns a new instance on each call;
 * CreateEnvironment hands back the shared environment wrapper.
 */
using Galdalin.Engagement.BL;
using Galdalin.Engagement.BL.Features.AddWorkpapers;
using Galdalin.Engagement.UI.Shared;

namespace Galdalin.Engagement.UI.DefineWorkpaperProperties
{
    public class DefineWorkpapersPropertiesFactory : IDefineWorkpapersPropertiesFactory
    {
        private readonly IWrapEnvironment _environment;
        private readonly IWrapPath _path;

        /// <summary>
        /// Arguments go path first and environment second, matching the order of the injecting
        /// constructor.
        /// </summary>
        public DefineWorkpapersPropertiesFactory() : this(new PathWrapper(), new EnvironmentWrapper())
        { }

        public DefineWorkpapersPropertiesFactory(IWrapPath path, IWrapEnvironment environment)
        {
            _path = path;
            _environment = environment;
        }

        public IDefineWorkpaperPropertiesOrchestrator CreateOrchestrator()
        {
            return new DefineWorkpaperPropertiesOrchestrator(this);
        }

        public IDefineWorkpaperPropertiesView CreateView()
        {
            return new DefineWorkpaperPropertiesView();
        }

        public IDefineWorkpaperPropertiesPresenter CreatePresenter(IDefineWorkpaperPropertiesOrchestrator orchestrator,
            IDefineWorkpaperPropertiesView view,
            ShowDefineWorkpaperPropertiesRequest request)

        {
            return new DefineWorkpaperPropertiesPresenter(view, request, this);
        }

        /// <summary>
        /// The builder shares the factory's path wrapper and gets a fresh tab tree builder and
        /// roll-forward options builder on each call.
        /// </summary>
        public DefineWorkpaperPropertiesFormViewModelBuilder CreateSelectedWorkpaperPropertiesViewModelBuilder(
            ShowDefineWorkpaperPropertiesRequest request)
        {
            ISimpleTabTreeBuilder tabTreeBuilder = new SimpleTabTreeBuilder();
            RollForwardOptionsBuilder rollForwardOptionsBuilder = new RollForwardOptionsBuilder();

            return new DefineWorkpaperPropertiesFormViewModelBuilder(_path,
                tabTreeBuilder,
                rollForwardOptionsBuilder);
        }

        public IWrapEnvironment CreateEnvironment()
        {
            return _environment;
        }

        public DefineWorkpaperPropertiesFieldMap CreateFieldMap()
        {
            return new DefineWorkpaperPropertiesFieldMap();
        }

        public ITranslateDefineWorkpaperProperties CreateTranslator()
        {
            return new DefineWorkpaperPropertiesTranslator();
        }

        public IBulkEditOptionsFactory CreateBulkEditOptionsFactory()
        {
            return new BulkEditOptionsFactory();
        }

        /// <summary>
        /// Each validator gets its own translator and field map. The map is constructed directly
        /// here rather than through CreateFieldMap.
        /// </summary>
        public IValidationAdapter CreateValidator()
        {
            ITranslateDefineWorkpaperProperties translate = CreateTranslator();
            DefineWorkpaperPropertiesFieldMap importPropertiesFieldMap= new DefineWorkpaperPropertiesFieldMap();

            return new ValidationAdapter(translate, importPropertiesFieldMap);
        }

        /// <summary>
        /// The bulk-edit orchestrator receives a fresh options factory and its own validator,
        /// separate from any validator given to a WorkpaperAdder.
        /// </summary>
        public IBulkEditOptionsOrchestrator CreateBulkEditOrchestrator()
        {
            IBulkEditOptionsFactory optionsFactory = CreateBulkEditOptionsFactory();
            IValidationAdapter validator = CreateValidator();

            return new BulkEditOptionsOrchestrator(optionsFactory, validator);
        }

        /// <summary>
        /// The adder is given the shared environment wrapper, so it sees the same environment that
        /// CreateEnvironment returns. Its translator and validator are newly built for it.
        /// </summary>
        public IWorkpaperAdder CreateAdder()
        {
            ITranslateDefineWorkpaperProperties translate = CreateTranslator();
            IValidationAdapter validator = CreateValidator();

            return new WorkpaperAdder(translate, _environment, validator);
        }
    }
}
