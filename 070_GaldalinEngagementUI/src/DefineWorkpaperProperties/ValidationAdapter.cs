/*
 * Connects the define-workpaper screen to business-layer validation. Both validate methods
 * translate the selected workpaper view models and the current entry into WorkpaperProperties,
 * wrap them in a request, and hand it to the context's request sink. When the results are invalid,
 * each message is mapped back to a UI field and added to the entry. Whole-entry checks clear all
 * errors and attach a local file access layer; field checks clear one field and convert tab and
 * roll-forward values first.
 */
using System;
using System.Collections.Generic;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.Engagement.BL;
using Galdalin.Engagement.BL.Entities.Enums;
using Galdalin.Engagement.BL.Features.AddWorkpapers;
using Galdalin.Engagement.BL.Features.BinderContentView;
using Galdalin.Engagement.BL.Features.FileAccess;
using Galdalin.Engagement.BL.Models;
using Galdalin.Engagement.UI.Shared;
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.Engagement.UI.DefineWorkpaperProperties
{
    [Log()]
    public class ValidationAdapter : IValidationAdapter
    {
        private readonly ITranslateDefineWorkpaperProperties _translator;
        private readonly DefineWorkpaperPropertiesFieldMap _fieldMap;

        public ValidationAdapter(ITranslateDefineWorkpaperProperties translator, DefineWorkpaperPropertiesFieldMap fieldMap)
        {
            _translator = translator;
            _fieldMap = fieldMap;
        }
        public void ValidateEntry(SelectedBinder selectedBinder, IEnumerable<DefineWorkpaperViewModel> selectedWorkpapersViewModels, DefineWorkpaperViewModel currentEntry)
        {
            // Clearing every error first means only this run's messages remain on the entry.
            currentEntry.ClearErrors();
            List<WorkpaperProperties> selectedWorkpapers = _translator.Translate(selectedWorkpapersViewModels, selectedBinder);
            WorkpaperProperties workpaperPropertiesEntry = _translator.Translate(currentEntry, selectedBinder);
            ValidateDefineWorkpaperRequest request = new ValidateDefineWorkpaperRequest(selectedBinder, selectedWorkpapers, workpaperPropertiesEntry);
            // The whole-entry check also asks whether the source file exists; as the add itself
            // does, it looks on this computer.
            using (IContext c = Context.Instance)
            using (request.FileAccessLayerInstance = new FileAccessLayerFactory().CreateFileAccessLayer(Environment.MachineName))
            {
                c.RequestSink.Handle(request);
            }
            // Handle leaves its outcome in request.Results, which is read here after both using
            // blocks have ended.
            if (request.Results.IsValid == false)
            {
                ApplyValidationErrors(currentEntry, request.Results);
            }
        }

        public void ValidateEntryField(SelectedBinder selectedBinder, IEnumerable<DefineWorkpaperViewModel> selectedWorkpapersViewModels, DefineWorkpaperViewModel currentEntry, string fieldName, object value)
        {
            using (IContext c = Context.Instance)
            {
                // Only this field's error is cleared, so errors on other fields from earlier
                // checks stay in place.
                currentEntry.ClearFieldError(fieldName);
                List<WorkpaperProperties> selectedWorkpapers = _translator.Translate(selectedWorkpapersViewModels, selectedBinder);
                WorkpaperProperties workpaperPropertiesEntry = _translator.Translate(currentEntry, selectedBinder);

                // The business-layer name goes into the request, while the switch below still
                // tests the UI name.
                string blField = _fieldMap.TranslateUIField(fieldName);
                object convertedValue;
                switch (fieldName)
                {
                    case "TabLocation":
                        convertedValue = ConvertToGuid(value);
                        break;
                    case "RollForward":
                        // For example, an option view model whose Id is IncludeInRollForward
                        // becomes that enum value, boxed as object; null or an unrecognised type
                        // passes on null.
                        convertedValue = ConvertToRollForardValues(value)  ?? (object) null; ;
                        break;
                    default:
                        convertedValue = value;
                        break;
                }

                var request = new ValidateDefineWorkpaperFieldRequest(selectedBinder, 
                    selectedWorkpapers, workpaperPropertiesEntry, blField, convertedValue);
                c.RequestSink.Handle(request);
                if (request.Results.IsValid == false)
                {
                    ApplyValidationErrors(currentEntry, request.Results);
                }
            }
        }

        /// <summary>
        /// Accepts a RollForward itself or an option view model's Id; any other input, like null,
        /// yields null.
        /// </summary>
        private RollForward? ConvertToRollForardValues(object v)
        {
            if (v == null) return null;
            if (v is RollForward) return (RollForward) v;
            var vm = v as RollForwardOptionViewModel;
            if (vm != null) return vm.Id;
            return default(RollForward?);
        }

        /// <summary>
        /// Reduces a tab location to a Guid taken from a Guid, an EntityGuid or a tab view model's
        /// Id; any other type gives null.
        /// </summary>
        private Guid? ConvertToGuid(object v)
        {
            if (v == null) return null;
            if (v is Guid) return (Guid) v;
            var entityGuid = v as EntityGuid;
            if (null != entityGuid) return entityGuid.Guid;
            var simpleTabViewModel = v as SimpleTabViewModel;
            if (simpleTabViewModel != null) return simpleTabViewModel.Id;
            return default(Guid?);
        }

        public void ApplyValidationErrors(DefineWorkpaperViewModel currentEntry, ValidationResult validationResults )
        {
            foreach (var m in validationResults.Messages)
            {
                string field = _fieldMap.TranslateBLField(m.Field);
                // The message is appended with no separator to whatever the entry's indexer
                // returns for that field, so "A" followed by "B" gives "AB".
                string message = currentEntry[field] + m.Message;
                currentEntry.AddError(field, message);
            }
        }
    }
}
