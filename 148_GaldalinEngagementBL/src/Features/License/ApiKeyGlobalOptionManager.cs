/*
 * Reads the API key global option through a Context and, when none exists, writes a blank one and
 * reads it back. Saving builds one change request with the option id, an enabled flag, the value
 * and a UTC timestamp from GetUtcNow. It passes that request to the data context's request sink
 * and then notifies the context. Each read and each save opens and disposes its own
 * Context.Instance.
 */
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.BL.Extensions;
using Galdalin.Engagement.Data.Commands;
using Galdalin.Engagement.Infrastructure.Enums;
using System;

namespace Galdalin.Engagement.BL.Features.License
{
    public class ApiKeyGlobalOptionManager : IApiKeyGlobalOptionManager
    {
        public virtual IGlobalOptionEntity GetGlobalOption()
        {
            return GetOrCreateGlobalOption();
        }

        public void SaveOption(string apiKey)
        {
            var utcNow = GetUtcNow();
            SaveOption(apiKey, utcNow);
        }

        private void SaveOption(string apiKey, DateTime lastchangedDate)
        {
            // A null key is stored as an empty string, so the saved option value is never null;
            // GetOrCreateGlobalOption relies on this by passing null.
            if (apiKey == null)
            {
                apiKey = string.Empty;
            }
            var req = new ChangeGlobalOptionDataRequest()
            {
                OptionId = (short)GlobalOptionIds.ApiKey,
                Enabled = 1,
                OptionValue = apiKey,
                DbFlag = 0,
                LastChangedDate = lastchangedDate,
                XmlText = string.Empty
            };

            using (var context = Context.Instance)
            {
                context.DataContext.RequestSink.Handle(req);
                context.Notify(req);
            }
        }

        public virtual DateTime GetUtcNow()
        {
            return DateTime.UtcNow;
        }

        public virtual IGlobalOptionEntity GetOrCreateGlobalOption()
        {
            // Try to read the existing option
            var existingOption = GetGlobalOptionFromContext();

            if (existingOption != null)
            {
                return existingOption;
            }

            // option doesn't exist in the database yet
            // lets make one!

            // Passing null stores an empty string as the option value
            SaveOption(null);

            existingOption = GetGlobalOptionFromContext();

            // If the re-read after saving still finds nothing, the method throws rather than
            // returning null.
            if (existingOption == null)
            {
                throw new ArgumentNullException("Failed to create Api Key global option when it didn't exist");
            }

            return existingOption;
        }

        protected virtual IGlobalOptionEntity GetGlobalOptionFromContext()
        {
            using (var context = Context.Instance)
            {
                return context.GetGlobalOption(GlobalOptionIds.ApiKey);
            }
        }
    }
}
