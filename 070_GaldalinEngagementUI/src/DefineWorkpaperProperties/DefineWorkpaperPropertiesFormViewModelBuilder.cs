/*
 * Creates the view model for a form where the user sets properties of files being added as
 * workpapers. Build fills fixed captions, texts and roll-forward options, then builds a tab tree
 * from the request's selected binder, and then makes one grid row per requested file. The rows
 * must be made after the tab tree, because each row's tab is looked up in that tree by the
 * request's TabId.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Galdalin.Engagement.BL;
using Galdalin.Engagement.BL.Entities.Enums;
using Galdalin.Engagement.BL.Features.AddWorkpapers;
using Galdalin.Engagement.UI.Shared;

namespace Galdalin.Engagement.UI.DefineWorkpaperProperties
{
    /// <summary>The define workpaper properties form view model builder.</summary>
    public class DefineWorkpaperPropertiesFormViewModelBuilder
    {
        /// <summary>The _path.</summary>
        private readonly IWrapPath _path;

        /// <summary>The _roll forward options builder.</summary>
        private readonly RollForwardOptionsBuilder _rollForwardOptionsBuilder;

        /// <summary>The _simple tabs builder.</summary>
        private readonly ISimpleTabTreeBuilder _simpleTabsBuilder;

        /// <summary>Initializes a new instance of the <see cref="DefineWorkpaperPropertiesFormViewModelBuilder"/> class.</summary>
        /// <param name="path">The path.</param>
        /// <param name="simpleTabsBuilder">The simple tabs builder.</param>
        /// <param name="rollForwardOptionsBuilder">The roll forward options builder.</param>
        public DefineWorkpaperPropertiesFormViewModelBuilder(IWrapPath path, ISimpleTabTreeBuilder simpleTabsBuilder, RollForwardOptionsBuilder rollForwardOptionsBuilder)
        {
            this._path = path;
            this._simpleTabsBuilder = simpleTabsBuilder;
            this._rollForwardOptionsBuilder = rollForwardOptionsBuilder;
        }

        /// <summary>The build.</summary>
        /// <param name="request">The request.</param>
        /// <returns>The <see cref="DefineWorkpaperPropertiesFormViewModel"/>.</returns>
        public DefineWorkpaperPropertiesFormViewModel Build(ShowDefineWorkpaperPropertiesRequest request)
        {
            // RowSelectionCount = 0 and GridHasErrors = false match the field defaults, so their
            // setters return early without notifying. BulkEditEnabled therefore starts false, and
            // Bulk Edit stays off until more than one row is selected and the grid has no errors.
            DefineWorkpaperPropertiesFormViewModel viewModel = new DefineWorkpaperPropertiesFormViewModel
            {
                FormTitle = "Define Workpaper Properties",
                Instructions = "Edit individual cells of the grid and/or click <b>Bulk Edit</b> to make edits to cells in multiple rows.",
                InstructionsAdditional = "Note:\u00A0Placeholders and Manual\u00A0Workpapers can\u00A0be\u00A0replaced.",
                BulkEditButtonText = "&Bulk Edit ...",
                BulkEditEnabled = false,
                RowSelectionCount = 0,
                GridHasErrors = false,
                OkButtonText = "OK",
                CancelButtonText = "Cancel",
                IndexColumnCaption = "Index",
                NameColumnCaption = "<b><color=red>*</color></b> Workpaper Name",
                TabLocationColumnCaption = "Tab Location",
                RollForwardColumnCaption = "Roll Forward",
                ReplaceFileWithColumnCaption = "Replace File With",
                RollForwardOptions = this._rollForwardOptionsBuilder.GetRollForwardOptions(false)
            };

            // This replaces the default tab root that the view model's constructor made. It must
            // run before the next line, because the rows take their tab from this tree.
            viewModel.Tabs = this._simpleTabsBuilder.BuildTabsTree(request.SelectedBinder);
            // The rows are wrapped in a new BindingList, which replaces the empty list from the
            // constructor. Because it is a different instance, the setter raises a change
            // notification.
            viewModel.WorkpapersToAdd = new BindingList<DefineWorkpaperViewModel>(this.TransateRequestFilesToSelectedWorkpapers(request, viewModel.Tabs));
            
            return viewModel;
        }

        /// <summary>The translate to workpaper view models.</summary>
        /// <param name="request">The request.</param>
        /// <param name="tabRoot">The tab root.</param>
        /// <returns>The <see cref="DefineWorkpaperViewModel">Defined Workpaper View Models</see>.</returns>
        private List<DefineWorkpaperViewModel> TransateRequestFilesToSelectedWorkpapers(ShowDefineWorkpaperPropertiesRequest request, SimpleTabViewModel tabRoot)
        {
            var result = new List<DefineWorkpaperViewModel>();

            // The rows follow the order of Files. An empty Files gives an empty grid.
            foreach(var file in request.Files)
            {
                var extension = _path.GetExtension(file);
                var fileNameWithoutExtension = _path.FileNameWithoutExtension(file);
                // This strips one leading dot so the extension is stored bare, for example
                // "report.xlsx" gives ".xlsx" and then "xlsx". An empty or whitespace extension is
                // left as it is.
                if (!string.IsNullOrWhiteSpace(extension) && extension.StartsWith(".", StringComparison.OrdinalIgnoreCase))
                {
                    extension = extension.Substring(1);
                }

                // The lookup uses the same TabId for every file, so every row starts in the same
                // tab.
                var tabForSelection = tabRoot.FindById(request.TabId);

                // The full file path and the bare extension go to the constructor. The editable
                // cells start with an empty index, the file name without its extension as the
                // name, inclusion in roll forward, and no replacement file.
                result.Add(
                    new DefineWorkpaperViewModel(file, extension)
                    {
                        Index = string.Empty,
                        Name = fileNameWithoutExtension,
                        Tab = tabForSelection,
                        RollforwardId = RollForward.IncludeInRollForward,
                        ReplaceFileWith = string.Empty
                    }
                );
            }

            return result;
        }
    }
}
