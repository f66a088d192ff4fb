/*
 * Serves file-room and office-server lookups to API callers. Each public method hands a query
 * lambda and the caller's context to the injected invoker. The lambda opens a business-layer
 * context in a using block, filters out deleted or disabled records, and converts entities into
 * response DTOs. The result is fully built before the context is disposed. The private Translate
 * overloads are the only place entity fields are copied onto DTOs, so a new DTO field has to be
 * mapped there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.Engagement.API.dto;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.Infrastructure.Guids;
using Galdalin.CommonLibrary.Aspects.Performance;
using BLContext = Galdalin.Engagement.BL.Context;

namespace Galdalin.Engagement.API.FileRoom
{
    internal class FileRoomApi : IFileRoomApi
    {
        /// <summary>
        /// Set once by the constructor and used by every query method on this instance.
        /// </summary>
        private readonly IApiInvoker _apiInvoker;

        /// <summary>
        /// Stores the invoker without a null check, so a null argument surfaces only when a query
        /// method first calls Invoke.
        /// </summary>
        public FileRoomApi(IApiInvoker apiInvoker)
        {
            try
            {
                _apiInvoker = apiInvoker;
            }
            catch(Exception ex)
            {
                throw;
            }
        }

        [CodeProfiler]
        public List<LocalFileRoomResponseDto> GetAllLocalFileRooms(IApiContext apiContext)
        {
            try
            {
                // The invoker receives the caller's context and the query lambda, and whatever the
                // lambda returns becomes this method's result.
                return _apiInvoker.Invoke(apiContext, () =>
                {
                    using (var context = BLContext.Instance)
                    {
                        // Only rooms whose Disabled flag is false are kept here, while the other
                        // list methods test Deleted instead. ToList forces the whole sequence
                        // while the context is still open, before the using block disposes it.
                        return context.GetAllLocalFileRooms().Where(s => s.Disabled == false).Select(Translate).ToList();
                    }
                });
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public List<LocalFileRoomResponseDto> GetLocalFileRooms(IApiContext apiContext, Guid staffId)
        {
            try
            {
                return _apiInvoker.Invoke(apiContext, () =>
                {
                    using (var context = BLContext.Instance)
                    {
                        context.GetAllStaff();
                        // Keeps rooms that are not deleted and whose staff guid matches staffId. A
                        // room with a null Staff makes s.Staff.StaffGuid throw a
                        // NullReferenceException rather than being skipped.
                        return context.GetAllLocalFileRooms().Where(s => s.Deleted == false && s.Staff.StaffGuid == staffId).Select(Translate).ToList();
                    }
                });
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public LocalFileRoomResponseDto GetLocalFileRoom(IApiContext apiContext, Guid staffGuid, string machineName)
        {
            try
            {
                return _apiInvoker.Invoke(apiContext, () =>
                {
                    using (var context = BLContext.Instance)
                    {
                        var entity = context.GetLocalFileRoom(staffGuid, machineName);
                        // An unknown staff and machine pair is reported by throwing, so a caller
                        // never gets null back from this method. The message includes only the
                        // staff guid.
                        if (entity == null)
                        {
                            throw new Exception(string.Format("{0} profile does not exists on this machine.", staffGuid));

                        }
                        return entity != null ? Translate(entity) : null;
                    }
                });
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public List<CentralFileRoomResponseDto> GetAllCentralFileRooms(IApiContext apiContext)
        {
            try
            {
                return _apiInvoker.Invoke(apiContext, () =>
                {
                    using (var context = BLContext.Instance)
                    {
                        // Central rooms are filtered on Deleted, so a disabled but undeleted
                        // central room is still listed.
                        return context.GetAllCentralFileRooms().Where(s => s.Deleted == false).Select(Translate).ToList();
                    }
                });
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public List<OfficeServerResponseDto> GetAllOfficeServers(IApiContext apiContext)
        {
            try
            {
                return _apiInvoker.Invoke(apiContext, () =>
                {
                    using (var context = BLContext.Instance)
                    {
                        return context.GetAllOfficeServers().Where(s => s.Deleted == false).Select(Translate).ToList();
                    }
                });
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public OfficeServerResponseDto GetOfficeServer(IApiContext apiContext, OfficeServerGuid officeServerGuid)
        {
            try
            {
                return _apiInvoker.Invoke(apiContext, () =>
                {
                    using (var context = BLContext.Instance)
                    {
                        IOfficeServerEntity officeServerEntity = context.GetOfficeServer(officeServerGuid);
                        // A deleted server is handled like a missing one, and both give null
                        // instead of an exception, unlike GetLocalFileRoom.
                        return officeServerEntity != null && officeServerEntity.Deleted == false ? Translate(officeServerEntity) : null;
                    }
                });
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public List<LocalFileRoomResponseDto> GetPageLocalFileRooms(IApiContext apiContext, int pageNumber, int pageSize)
        {
            try
            {
                return _apiInvoker.Invoke(apiContext, () =>
                {
                    using (var context = BLContext.Instance)
                    {
                        // The page is translated exactly as the context returns it, with no
                        // Deleted or Disabled filter applied in this method. Its contents can
                        // therefore differ from the matching slice of GetAllLocalFileRooms.
                        return context.GetPageLocalFileRooms(pageNumber, pageSize).Select(Translate).ToList();
                    }
                });
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public List<CentralFileRoomResponseDto> GetPageCentralFileRooms(IApiContext apiContext, int pageNumber, int pageSize)
        {
            try
            {
                return _apiInvoker.Invoke(apiContext, () =>
                {
                    using (var context = BLContext.Instance)
                    {
                        // As with local rooms, no Deleted filter is applied to the page in this
                        // method.
                        return context.GetPageCentralFileRooms(pageNumber, pageSize).Select(Translate).ToList();
                    }
                });
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        private LocalFileRoomResponseDto Translate(ILocalFileRoomEntity entity)
        {
            try
            {
                // StaffName is the string that the Staff object's ToString produces. A null Staff
                // throws here, which fails the whole list being built by Select.
                return new LocalFileRoomResponseDto()
                {
                    FileRoomGuid = entity.FileRoomGuid,
                    ComputerName = entity.ComputerName,
                    StaffName = entity.Staff.ToString()
                };
            }
            catch (Exception ex)
            {

                throw;
            }
        }

        private CentralFileRoomResponseDto Translate(ICentralFileRoomEntity entity)
        {
            try
            {
                // Copies the same three fields that the office-server overload copies for each
                // nested central room.
                return new CentralFileRoomResponseDto()
                {
                    FileRoomGuid = entity.FileRoomGuid,
                    ComputerName = entity.ComputerName,
                    Name = entity.Name
                };
            }
            catch (Exception ex)
            {

                throw;
            }
        }

        private OfficeServerResponseDto Translate(IOfficeServerEntity entity)
        {
            try
            {
                List<CentralFileRoomResponseDto> centralFileRoomList = new List<CentralFileRoomResponseDto>();

                // Nested central rooms are mapped field by field with no Deleted filter. The list
                // therefore holds every entry of entity.CentralFileRooms, and is empty when that
                // collection is empty.
                foreach (var item in entity.CentralFileRooms)
                {
                    var centrlFileRoom = new CentralFileRoomResponseDto()
                    {
                        FileRoomGuid = item.FileRoomGuid,
                        ComputerName = item.ComputerName,
                        Name = item.Name
                    };
                    centralFileRoomList.Add(centrlFileRoom);
                }

                // Main and Offline pass through unchanged. The server's own Deleted flag is not
                // copied, so callers rely on the public methods having already filtered deleted
                // servers.
                return new OfficeServerResponseDto()
                {
                    OfficeServerGuid = entity.OfficeServerGuid,
                    ComputerName = entity.ComputerName,
                    Description = entity.Description,
                    Main = entity.Main,
                    Offline = entity.Offline,
                    CentralFileRooms = centralFileRoomList
                };
            }
            catch (Exception ex)
            {

                throw;
            }
        }
    }
}
