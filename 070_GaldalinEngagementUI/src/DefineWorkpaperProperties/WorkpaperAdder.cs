/*
 * Sends the selected workpapers to a binder and reports whether the properties form should stay
 * open. AddFiles builds an AddWorkpapersToBinderRequest from the view models, passes it to the
 * request sink of the current Context, and then reads the results the handler leaves on that same
 * request. Failed validation results are matched back to view models by Guid, and their errors are
 * applied to those view models through the validation adapter. The results are then copied onto
 * the originating show request. A return of true keeps the form open; false is returned only when
 * processing finds no invalid result, no binder lock failure and no general failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.BL;
using Galdalin.Engagement.BL.Features.AddWorkpapers;
using Galdalin.Engagement.Infrastructure.Guids;
using Galdalin.Engagement.UI.ExtensionMethods;

namespace Galdalin.Engagement.UI.DefineWorkpaperProperties
{
    public class WorkpaperAdder : IWorkpaperAdder
    {
        private readonly IWrapEnvironment _environment;
        private readonly ITranslateDefineWorkpaperProperties _translator;
        private readonly IValidationAdapter _validator;

        public WorkpaperAdder(ITranslateDefineWorkpaperProperties translator,
            IWrapEnvironment environment, IValidationAdapter validator)
        {
            _translator = translator;
            _environment = environment;
            _validator = validator;
        }

        public bool AddFiles(ShowDefineWorkpaperPropertiesRequest request, IEnumerable<DefineWorkpaperViewModel> selectedWorkpaperViewModels)
        {
            // The sequence is materialised once, so building the request and matching the results
            // work on the same view model objects.
            List<DefineWorkpaperViewModel> viewModels = selectedWorkpaperViewModels.ToList();

            AddWorkpapersToBinderRequest addWorkpapersToBinderRequest = BuildAddWorkpapersToBinderRequest(request, viewModels);

            if (addWorkpapersToBinderRequest == null) return true;

            try
            {
                // The context is disposed only after the results are processed, because processing
                // happens inside the using block.
                using (IContext context = Context.Instance)
                {
                    context.RequestSink.Handle(addWorkpapersToBinderRequest);
                    return ProcessAddWorkpapersToBinderResults(request, addWorkpapersToBinderRequest, viewModels);
                }
            }
            catch (Exception e)
            {
                // An exception from the context, the handler or result processing is traced and
                // swallowed, and the method falls through to return true. If the failure happens
                // before ProcessAddWorkpapersToBinderResults reaches its assignment,
                // request.Results is left unchanged.
                GaldalinTrace.WriteException(e);
            }

            return true;
        }

        /// <summary>
        /// Each view model becomes one WorkpaperAddProperties, in input order, with
        /// DeleteSourceAfterTransfer set to false so the source file is kept. An empty selection
        /// gives a request with an empty list.
        /// </summary>
        public AddWorkpapersToBinderRequest BuildAddWorkpapersToBinderRequest(ShowDefineWorkpaperPropertiesRequest request, IEnumerable<DefineWorkpaperViewModel> selectedWorkpaperViewModels)
        {
            List<WorkpaperAddProperties> newWorkPapers = new List<WorkpaperAddProperties>();

            foreach (DefineWorkpaperViewModel currentViewModel in selectedWorkpaperViewModels)
            {
                newWorkPapers.Add(new WorkpaperAddProperties
                {
                    WorkpaperProperties = _translator.Translate(currentViewModel, request.SelectedBinder),
                    SourceFileExtension = currentViewModel.SourceFileExtension,
                    DeleteSourceAfterTransfer = false
                });
            }

            // When is the current local time converted to UTC. StaffId is taken from the selected
            // binder rather than from the view models.
            return new AddWorkpapersToBinderRequest
            {
                LocalUserFileRoomId = (FileRoomGuid)Guid.Empty,
                TargetBinder = request.SelectedBinder,
                When = (DateTime.Now).ToUniversalTime(),
                WorkpaperProperties = newWorkPapers,
                StaffId = request.SelectedBinder.StaffId
            };
        }

        /// <summary>
        /// Relies on the handler having filled addWorkpapersToBinderRequest.Results; it reads
        /// ValidationResults and both failure flags from that object.
        /// </summary>
        public bool ProcessAddWorkpapersToBinderResults(ShowDefineWorkpaperPropertiesRequest request, AddWorkpapersToBinderRequest addWorkpapersToBinderRequest, IEnumerable<DefineWorkpaperViewModel> selectedWorkpaperViewModels)
        {
            bool showForm = false;

            List<DefineWorkpaperViewModel> viewModels = selectedWorkpaperViewModels.ToList();

            foreach (BL.Models.ValidationResult vr in addWorkpapersToBinderRequest.Results.ValidationResults)
            {
                if (!vr.IsValid)
                {
                    showForm = true;

                    // The result's tag is read as a Guid and compared with each view model's
                    // Id.Guid. A failure whose Guid matches no view model still forces the form
                    // open, but its errors are not shown anywhere.
                    Guid vrId = vr.GetTagAsGuid();

                    DefineWorkpaperViewModel swvm =
                        viewModels.FirstOrDefault(sw => sw.Id.Guid == vrId);

                    if (swvm != null)
                    {
                        // Old errors are cleared before the new ones are applied, so stale
                        // messages disappear. If two failed results carry the same Guid, only the
                        // last one's errors remain on the view model.
                        swvm.ClearErrors();
                        _validator.ApplyValidationErrors(swvm, vr);
                    }
                }
            }

            // A binder lock failure or a general failure keeps the form open even when every
            // validation result is valid.
            if (addWorkpapersToBinderRequest.Results.FailedBinderLock)
            {
                showForm = true;
            }

            if (addWorkpapersToBinderRequest.Results.GeneralFailure)
            {
                showForm = true;
            }

            // Results are copied back to the show request so the caller can inspect the outcome
            // after AddFiles returns.
            request.Results = addWorkpapersToBinderRequest.Results;

            return showForm;
        }
    }
}
