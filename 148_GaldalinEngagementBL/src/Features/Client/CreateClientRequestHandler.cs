/*
 * Creates a client record from a CreateClientRequest and links it to a file room. Handle resolves
 * the file room, first from the local set and then from the central set, and stores it in
 * FileRoomEntity. ValidateRequest then checks the request against that file room and the lookup
 * tables. UpdateDatabase sends one data request carrying the client row and any address, phone and
 * fax rows, then a second request that attaches the client to the file room. The cached client
 * list is cleared only after both writes return.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.BL.Requests;
using Galdalin.Engagement.Data;
using Galdalin.Engagement.Data.Commands.Client;
using Galdalin.Engagement.Data.DataModels.WmAdmin;

namespace Galdalin.Engagement.BL.Features.Client {
    public class CreateClientRequestHandler : IRequestHandler<CreateClientRequest> {
        /// <summary>
        /// Source of the file room, entity type and industry type lookups, and of the data context
        /// whose request sink performs the writes.
        /// </summary>
        readonly IContext _entityContext;

        public CreateClientRequestHandler (IContext entityContext)
            {
            _entityContext = entityContext;
            }

        /// <summary>
        /// Set by Handle before ValidateRequest runs and read there, so it holds the file room of
        /// the most recent Handle call on this instance.
        /// </summary>
        private IFileRoomEntity FileRoomEntity { get; set; }

        #region IRequestHandler Members

        /// <summary>
        /// A request of another type becomes null through the 'as' cast, so the typed overload
        /// throws ArgumentNullException for it as well.
        /// </summary>
        public RequestResult Handle (object request) {
            if (request == null) {
                throw new ArgumentNullException("request");
            }

            return Handle(request as CreateClientRequest);
        }

        #endregion

        public RequestResult Handle (CreateClientRequest request) {
            if (request == null) {
                throw new ArgumentNullException("request");
            }

            // A local file room takes precedence, and the central one is looked up only when the
            // local lookup returns null; if both return null, ValidateRequest rejects the request.
            IFileRoomEntity local = _entityContext.GetLocalFileRoom(request.FileRoomGuid);
            FileRoomEntity = local ?? _entityContext.GetCentralFileRoom(request.FileRoomGuid);

            // Validation must come after FileRoomEntity is assigned and before any write, so a
            // rejected request leaves the database unchanged.
            ValidateRequest(request);
            UpdateDatabase(request);

            // Runs only when both writes complete without throwing, so later client lookups reload
            // and include the new client.
            _entityContext.ClearCachedClients();

            return RequestResult.Success;
        }

        /// <summary>
        /// Depends on Handle having set FileRoomEntity; called on its own, it checks against
        /// whatever file room that property last held.
        /// </summary>
        public void ValidateRequest (CreateClientRequest request) {
            if (request == null) {
                throw new ArgumentNullException("request");
            }

            var results = new List<ValidationResult>();
            // Checks all DataAnnotations attributes on the request, not only Required ones, and
            // joins every failure message with CRLF into a single exception.
            if (!Validator.TryValidateObject(request, new ValidationContext(request, null, null), results, true)) {
                throw new ArgumentException(String.Join("\r\n", results));
            }

            if (FileRoomEntity == null) {
                throw new Exception("File room does not exist.");
            }

            // Compares the names after upper-casing them, so "Server1" and "SERVER1" match, and
            // the client is written only through a context on the file room's own SQL computer;
            // the cast throws when DataContext is not an ISqlDataContext.
            if (FileRoomEntity.ComputerName.ToUpper() != ((ISqlDataContext)_entityContext.DataContext).SqlComputerName.ToUpper()) {
                throw new Exception("DataContext computer name must be the same as the fileroom's computername...");
            }

            if (_entityContext.GetEntityType(request.EntityTypeId) == null) {
                throw new ArgumentOutOfRangeException("EntityType", "Entity type does not exist");
            }

            // IndustryType is optional, so only a supplied value is checked; when it is absent,
            // UpdateDatabase stores GetValueOrDefault(), which is 0.
            if (request.IndustryType.HasValue) {
                if (_entityContext.GetIndustryType(request.IndustryType.Value) == null) {
                    throw new ArgumentOutOfRangeException("IndustryType", "Industry type does not exist");
                }
            }

            // AptNumber and Extension must be non-null even when no address or phone is supplied,
            // and the same holds for FaxExtension when no fax is given.
            if (request.AptNumber == null) {
                throw new ArgumentNullException("AptNumber");
            }

            if (request.Extension == null) {
                throw new ArgumentNullException("Extension");
            }

            if (request.FaxExtension == null) {
                throw new ArgumentNullException("FaxExtension");
            }

            if (request.Credithold == null) {
                throw new ArgumentNullException("Credithold");
            }

            if (request.Prospect == null) {
                throw new ArgumentNullException("Prospect");
            }
        }

        void UpdateDatabase (CreateClientRequest request) {
            // The fields this request does not supply get fixed values: empty strings, Guid.Empty
            // for the staff partner and manager, and constant dates. The address, phone and fax
            // rows are built only when their main text is non-empty, and each gets a fresh Guid.
            var dataRequest =
                new CreateClientDataRequest {
                    DataModel =
                        new ClientDataModel {
                            createdby = request.LoggedinStaffGuid,
                            clientguid = request.ClientGuid,
                            clientid = request.ClientId,
                            accams_acctnum = String.Empty,
                            entitytypeid = request.EntityTypeId,
                            busactivitycode = String.Empty,
                            name = request.Name,
                            name2 = request.Name2,
                            sortname = String.Empty,
                            fiscalyearend = new DateTime(1901, 1, 1),
                            industrytypeid = request.IndustryType.GetValueOrDefault(),
                            primaryemail = request.PrimaryEmail,
                            secondaryemail = request.SecondaryEmail,
                            stateid = request.StateId,
                            url = request.Url,
                            fedempid = request.FederalId,
                            acquireddate = new DateTime(1901, 1, 1),
                            termdate = new DateTime(1901, 1, 1),
                            lastchangeddate = new DateTime(1901, 2, 2, 6, 0, 0),
                            systemmodifieddate = new DateTime(1901, 1, 1),
                            userid = String.Empty,
                            password = String.Empty,
                            credithold = request.Credithold,
                            prospect = request.Prospect,
                            lastchangedby = request.LoggedinStaffGuid,
                            staffpartner = Guid.Empty,
                            staffmanager = Guid.Empty,
                            dbflag = 0,
                            alternatetaxid = String.Empty
                        },
                    AddressDataModel =
                        String.IsNullOrEmpty(request.Address)
                            ? null
                            : new ClientAddressDataModel {
                                clientaddressguid = Guid.NewGuid(),
                                clientguid = request.ClientGuid,
                                street1 = request.Address,
                                street2 = request.Address2,
                                addresstypeid = 2,
                                aptnum = request.AptNumber,
                                city = request.City,
                                province = request.Province,
                                state = request.State,
                                zip = request.ZipCode,
                                country = request.Country,
                                defaultflag = false,
                                dbflag = 64
                            },
                    PhoneDataModel =
                        String.IsNullOrEmpty(request.Phone)
                            ? null
                            : new ClientPhoneDataModel {
                                phoneguid = Guid.NewGuid(),
                                clientguid = request.ClientGuid,
                                phonetypeid = 6,
                                phonenumber = request.Phone,
                                extension = request.Extension,
                                bdefault = request.DefaultPhone,
                                dbflag = 64
                            },
                FaxDataModel =
                        String.IsNullOrEmpty(request.Fax)
                            ? null
                            : new ClientPhoneDataModel {
                                phoneguid = Guid.NewGuid(),
                                clientguid = request.ClientGuid,
                                phonetypeid = 7, // Fax
                                phonenumber = request.Fax,
                                extension = request.FaxExtension,
                                bdefault = request.DefaultFax,
                                dbflag = 64
                            }
                };

            // The client, address, phone and fax rows all go to the sink in this single data
            // request.
            _entityContext.DataContext.RequestSink.Handle<CreateClientDataRequest>(dataRequest);

            // The file room link is written after the client row, because it refers to the client
            // by ClientGuid.
            AddClientToFileRoom(request);
        }

        void AddClientToFileRoom (CreateClientRequest request) {
            var dataRequest =
                new CreateFileRoomClientDataRequest {
                    FileRoomGuid = request.FileRoomGuid, ClientGuid = request.ClientGuid
                };

            // Records the FileRoomGuid and ClientGuid pair that ties the new client to the file
            // room resolved in Handle.
            _entityContext.DataContext.RequestSink.Handle(dataRequest);
        }
    }
}
