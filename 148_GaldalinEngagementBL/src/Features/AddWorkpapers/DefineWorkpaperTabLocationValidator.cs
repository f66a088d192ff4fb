/*
 * Validates a proposed tab location for a workpaper. It parses the value as a Guid, loads the
 * selected binder through a context, and checks that the tab exists there and is neither emptied
 * from the trash nor in the trash. Failures are recorded under "TabLocation". Most return at once,
 * but the in-trash case falls through to the final return. Any exception is traced and reported as
 * a generic error.
 */
using System;
using System.Linq;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.BL.Features.BinderContentView;
using Galdalin.Engagement.BL.Models;
using PostSharp.Extensibility;
using Galdalin.CommonLibrary.Infrastructure.Exceptions;

namespace Galdalin.Engagement.BL.Features.AddWorkpapers
{
    public class DefineWorkpaperTabLocationValidator : IValidateDefineWorkpaperTabLocation
    {
        public ValidationResult Validate(ValidateDefineWorkpaperFieldRequest request)
        {
            var result = new ValidationResult();
            try
            {
                // Supplied Data is valid?
                Guid tabId = Guid.Empty;
                // A non-null value is parsed from its ToString text, so both a Guid and a Guid
                // string are accepted. A null or unparseable value leaves tabId empty, and the
                // check below rejects it.
                if (request.ProposedValue != null &&
                    !Guid.TryParse(request.ProposedValue.ToString(), out tabId))
                {
                    tabId = Guid.Empty;
                }


                if (Guid.Empty == tabId)
                {
                    result.Add("TabLocation", "Tab cannot be empty guid.");
                    return result;
                }

                // Binder exists?
                using (IContext context = Context.Instance)
                {
                    var selectedBinder = request.SelectedBinder;

                    var binder = context.GetBinder(selectedBinder.FileRoomId,
                        selectedBinder.BinderId);

                    // A missing binder and a binder with null DataModels are both reported as not
                    // existing.
                    if (binder?.DataModels == null)
                    {
                        result.Add("TabLocation", "Binder does not exist.");
                        return result;
                    }

                    var tab = binder.Tabs.FirstOrDefault(t =>
                        t.TabGuid == tabId);

                    // && binds tighter than ||. The check fails when no tab matches and the id is
                    // not the PublishedTab constant, or when a matching tab has been emptied from
                    // the trash. The PublishedTab id passes even without a matching tab.
                    if (tab == null && tabId != Entities.Constants.PublishedTab
                        || tab != null && tab.IsEmptiedFromTrash)
                    {
                        result.Add("TabLocation", "Tab does not exist.");
                        return result;
                    }

                    // A tab in the trash adds an error but does not return early. The result is
                    // returned after the context is disposed.
                    if (tab != null && tab.IsTrash)
                    {
                        result.Add("TabLocation", " Tab is in the trash");
                    }
                }
                
            }
            catch (Exception e)
            {

                GaldalinTrace.WriteException(e);

                result.Add("TabLocation", "Unexpected error in validation");
            }

            return result;
        }
    }
}
