/*
 * Converts define-workpaper view models into WorkpaperProperties, either one at a time or as a
 * list that keeps the input order. The list overload calls the single overload once for each view
 * model. The selectedBinder argument is passed along but not read when the properties are built.
 */
using System.Collections.Generic;
using Galdalin.Engagement.BL.Entities.Enums;
using Galdalin.Engagement.BL.Features.AddWorkpapers;
using Galdalin.Engagement.BL.Features.BinderContentView;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.UI.DefineWorkpaperProperties
{
    public class DefineWorkpaperPropertiesTranslator : ITranslateDefineWorkpaperProperties
    {
        public List<WorkpaperProperties> Translate(IEnumerable<DefineWorkpaperViewModel> selectedWorkpapersViewModels, SelectedBinder selectedBinder)
        {
            List<WorkpaperProperties> allWorkpaperProperties = new List<WorkpaperProperties>();

            // An empty input sequence yields an empty list. A null sequence throws when foreach
            // enumerates it.
            foreach (DefineWorkpaperViewModel currentViewModel in selectedWorkpapersViewModels)
            {
                WorkpaperProperties workpaperProperties = Translate(currentViewModel, selectedBinder);
                allWorkpaperProperties.Add(workpaperProperties);
            }

            return allWorkpaperProperties;
        }

        public WorkpaperProperties Translate(DefineWorkpaperViewModel currentViewModel, SelectedBinder selectedBinder)
        {
            // The workpaper type comes from the source file extension. A null, empty or
            // whitespace-only extension gives Unsupported, and anything else, such as ".xlsx",
            // gives File. Tab is dereferenced to cast its Id to TabGuid, so a null Tab throws
            // NullReferenceException.
            return new WorkpaperProperties(currentViewModel.Id,
                                               currentViewModel.Index,
                                               currentViewModel.Name,
                                               (TabGuid)currentViewModel.Tab.Id,
                                               currentViewModel.RollforwardId,
                                               currentViewModel.ReplaceFileWith,
                                               currentViewModel.SourceFilePath,
                                               string.IsNullOrWhiteSpace(currentViewModel.SourceFileExtension) ? WorkpaperType.Unsupported : WorkpaperType.File,
                                               currentViewModel.Overwrite
                                               );
        }
    }

}
