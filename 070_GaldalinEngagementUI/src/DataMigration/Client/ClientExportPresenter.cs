/*
 * Lists clients whose ClientId is blank and exports them to a CSV file the user picks. RefreshView
 * loads these clients on a background task into the shared Clients list and the view's grid, and
 * closes the view when there are none. ExportClients then maps that same list into a request,
 * hands it to the context's request sink and shows each result message. Each operation opens its
 * own context from the factory and shows a wait cursor while it runs. ExportClients depends on a
 * prior refresh, because until then the list is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Galdalin.CommonLibrary;
using Galdalin.Engagement.BL;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.BL.Features.DataMigration.ClientExport;

namespace Galdalin.Engagement.UI.DataMigration.Client
{
    public class ClientExportPresenter : IClientExportPresenter
    {
        private readonly IClientExportView _view;
        private readonly Func<IContext> contextFactory;
        /// <summary>
        /// Starts empty rather than null, so an export before any refresh reports "Nothing to
        /// export" instead of failing.
        /// </summary>
        private List<IClientEntity> clients = new List<IClientEntity>();

        public ClientExportPresenter(IClientExportView view, Func<IContext> contextFactory)
        {
            _view = view;
            this.contextFactory = contextFactory;
        }

        public List<IClientEntity> Clients
        {
            get { return clients; }
            private set { clients = value; }
        }

        public void ExportClients()
        {
            if (Clients.Count < 1)
            {
                _view.Message("Nothing to export", string.Empty);
                return;
            }

            var csvFilePath = _view.GetExportFilePath(DefaultExportFileName());

            // A null or empty path means no file was chosen, so the export stops before any
            // context is opened.
            if (string.IsNullOrEmpty(csvFilePath))
                return;

            // Declared outside the using blocks so its ResultMessages can still be read after the
            // context is disposed and the wait cursor is hidden.
            ExportClientRequest request;

            using (var context = contextFactory())
            using (new ScopeAction(() => _view.ShowWaitCursor(), () => _view.HideWaitCursor()))
            {
                // The CSV model stores the industry and entity types as their numeric ids in text
                // form, while the grid model uses the objects' own ToString.
                request = new ExportClientRequest()
                {
                    FilePath = csvFilePath,
                    Models = Clients.Select(c => new ExportClientCsvModel()
                    {
                        Id = c.ClientGuid,
                        ClientId = c.ClientId,
                        ClientName1 = c.Name,
                        ClientName2 = c.Name2,
                        Address1 = c.Address,
                        Address2 = c.Address2,
                        City = c.City,
                        State = c.State,
                        ZipCode = c.ZipCode,
                        Country = c.Country,
                        IndustryType = c.IndustryType.IndustryTypeId.ToString(),
                        EntityType = c.EntityType.EntityTypeId.ToString()
                    }
                    ).ToList()
                };

                context.RequestSink.Handle(request);
            }

            foreach (var resultmessage in request.ResultMessages)
            {
                _view.Message(resultmessage, string.Empty);
            }
        }

        public void RefreshView()
        {
            Task.Run(() =>
            {
                RefreshClients();
                // Reads Clients after RefreshClients has replaced it, so the view closes only when
                // no client has a blank ClientId.
                if (!Clients.Any())
                    _view.Close();
            });
        }

        private void RefreshClients()
        {
            using (var context = contextFactory())
            using (new ScopeAction(() => _view.ShowWaitCursor(), () => _view.HideWaitCursor()))
            {
                context.DataContext.EagerLoadClientAddress();
                // Keeps clients whose ClientId is null, empty or whitespace; this list replaces
                // the one ExportClients later reads.
                Clients = context.GetAllClients().Where(c => string.IsNullOrWhiteSpace(c.ClientId)).ToList();
                var models = Clients.Select(c => new ClientExportGridModel()
                {
                    Id = c.ClientGuid,
                    ClientId = c.ClientId,
                    ClientName1 = c.Name,
                    ClientName2 = c.Name2,
                    Address1 = c.Address,
                    Address2 = c.Address2,
                    City = c.City,
                    State = c.State,
                    ZipCode = c.ZipCode,
                    Country = c.Country,
                    IndustryType = c.IndustryType.ToString(),
                    EntityType = c.EntityType.ToString()
                })
                    .ToList();

                if (models.Any())
                {
                    _view.SetClients(models);
                    // Returning here skips the message below, which is reached only when the
                    // filtered list is empty.
                    return;
                }
            }

            _view.ShowMessage("There are no client records with missing client Ids", "Data Migration Application - Import Client Ids",
                MessageBoxIcon.Asterisk, MessageBoxButtons.OK);
        }

        public string DefaultExportFileName()
        {
            var exportDate = DateTime.Now;
            // Zero-padded year-month-day from local time, giving a name like "Missing Client Id
            // yyyy-MM-dd.csv".
            var datestring = exportDate.ToString("yyyy-MM-dd");
            return $"Missing Client Id {datestring}.csv";
        }
    }
}
