/*
 * Exposes license types and staff license assignments through an API layer. Every public method
 * runs its body through the injected IApiInvoker, opens a Context.Instance in a using block and
 * calls ValidateStaffLicenseRights before anything else. Read methods turn entities into response
 * DTOs with the two Translate overloads and take available counts from GetAvailableLicense. Write
 * methods do not change entities themselves; they build a request object and pass it to the
 * context's RequestSink.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.Engagement.BL;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.BL.Features.License;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.API.License
{
    internal class LicenseApi: ILicenseApi
    {
        /// <summary>
        /// Each public method passes the caller's context and its work, as a lambda, to this
        /// invoker's Invoke.
        /// </summary>
        private readonly IApiInvoker _apiInvoker;

        public LicenseApi(IApiInvoker apiInvoker)
        {
            _apiInvoker = apiInvoker;
        }

        public List<LicenseTypeResponseDto> GetAllLicenseTypes(IApiContext apiContext)
        {
            return _apiInvoker.Invoke(apiContext, () =>
            {
                using(var context = Context.Instance)
                {
                    ValidateStaffLicenseRights(apiContext,context);
                    var licenseDtos = new List<LicenseTypeResponseDto>();
                    // Types with a LicenseCount of zero or less are skipped, so only types with
                    // issued licenses are listed, and the list is then sorted by ProductName.
                    foreach (var licenseType in context.GetAllLicenseTypes().Where(lt => lt.LicenseCount > 0))
                    {
                        var availableLicenses = GetAvailableLicense(licenseType);
                        licenseDtos.Add(Translate(licenseType, availableLicenses));
                    }
                    return licenseDtos.OrderBy(l => l.ProductName).ToList();
                }
            });
        }

        public LicenseTypeResponseDto GetLicenseType(IApiContext apiContext, LicenseGuid licenseGuid)
        {
            return _apiInvoker.Invoke(apiContext, () =>
            {
                using (var context = Context.Instance)
                {
                    ValidateStaffLicenseRights(apiContext, context);
                    var licenseType = context.GetLicenseType(licenseGuid);
                    // A type that is not found and a type with no issued licenses are rejected
                    // with the same message.
                    if (licenseType == null || licenseType.LicenseCount <= 0)
                    {
                        throw new Exception("Not a valid License Type");
                    }
                    var availableLicenses = GetAvailableLicense(licenseType);
                    return Translate(licenseType, availableLicenses);
                }
            });
        }

        public int GetTotalLicenseCount(IApiContext apiContext, LicenseGuid licenseType)
        {
            return _apiInvoker.Invoke(apiContext, () =>
            {
                using (var context = Context.Instance)
                {
                    ValidateStaffLicenseRights(apiContext, context);
                    // Unlike GetLicenseType, a type whose LicenseCount is zero is accepted here
                    // and its count returned.
                    var licenseTypeEntity = context.GetLicenseType(licenseType);
                    if (licenseTypeEntity == null)
                    {
                        throw new Exception("Not a valid License Type");
                    }
                    return licenseTypeEntity.LicenseCount;
                }
            });
        }

        public int GetAvailableLicenseCount(IApiContext apiContext, LicenseGuid licenseType)
        {
            return _apiInvoker.Invoke(apiContext, () =>
            {
                using (var context = Context.Instance)
                {
                    ValidateStaffLicenseRights(apiContext, context);
                    var licenseTypeEntity = context.GetLicenseType(licenseType);
                    if (licenseTypeEntity == null)
                    {
                        throw new Exception("Not a valid License Type");
                    }
                    return GetAvailableLicense(licenseTypeEntity);
                }
            });
        }

        public List<LicenseAssignedToStaffResponseDto> GetLicensesAssignedToStaff(IApiContext apiContext,StaffGuid staff)
        {
            // This Invoke call's return value is not used, so the lambda writes its result into
            // this local, which is returned once Invoke completes.
            List<LicenseAssignedToStaffResponseDto> licenses = null;
            _apiInvoker.Invoke(apiContext, () =>
            {
                using (var context = Context.Instance)
                {
                    ValidateStaffLicenseRights(apiContext,context);
                    // Unassigned licenses are filtered out before the staff GUID comparison, so
                    // only licenses currently held by that staff member reach Translate.
                    licenses = context.GetAllLicenses().Where(l => !l.Unassigned)
                        .Where(l => l.Staff.StaffGuid == staff)
                        .Select(Translate).ToList();
                }
            });
            return licenses;
        }

        public void AssignLicensesToStaff(IApiContext apiContext, StaffGuid staffGuid, List<LicenseGuid> licenseGuids)
        {
            _apiInvoker.Invoke(apiContext, () =>
            {
                using (var context = Context.Instance)
                {
                    ValidateStaffLicenseRights(apiContext, context);
                    // The request carries both the target staff and the logged-in staff, plus the
                    // central flag; the request handler performs the assignment.
                    var assignStaffLicenseRequest = new AssignStaffLicenseRequest()
                    {
                        IsCentral = apiContext.IsCentral,
                        LoggedinStaffGuid = apiContext.StaffGuid,
                        StaffGuid = staffGuid,
                        LicenseGuids = licenseGuids
                    };
                    context.RequestSink.Handle(assignStaffLicenseRequest);
                }
            });
        }

        public void UnAssignLicensesFromStaff(IApiContext apiContext, StaffGuid staffGuid, List<LicenseGuid> licenseGuids)
        {
            _apiInvoker.Invoke(apiContext, () =>
            {
                using (var context = Context.Instance)
                {
                    ValidateStaffLicenseRights(apiContext, context);
                    // Each license GUID is resolved to its type entity and paired with the same
                    // staff GUID, so the bulk request holds one pair per GUID in the list,
                    // duplicates included.
                    var staffLicenses = new List<(ILicenseTypeEntity license, StaffGuid StaffGuid)>();

                    foreach (var licenseGuid in licenseGuids)
                    {
                        staffLicenses.Add((context.GetLicenseType(licenseGuid), staffGuid));
                    }

                    var bulkUnassignLicenseFromStaffRequest = new BulkUnassignLicenseFromStaffRequest()
                    {
                        LoggedInStaffGuid = apiContext.StaffGuid,
                        StaffLicenses = staffLicenses
                    };
                    context.RequestSink.Handle(bulkUnassignLicenseFromStaffRequest);
                }
            });
        }

        public List<LicenseTypeResponseDto> GetPageLicenseTypes(IApiContext apiContext, int pageNumber, int pageSize)
        {
            return _apiInvoker.Invoke(apiContext, () =>
            {
                using (var context = Context.Instance)
                {
                    ValidateStaffLicenseRights(apiContext, context);
                    // Unlike GetAllLicenseTypes, there is no LicenseCount filter and no sorting
                    // here, so the order is whatever the context's paging returns.
                    return context.GetPageLicenseTypes(pageNumber, pageSize)
                        .Select(licenseType => Translate(licenseType, GetAvailableLicense(licenseType))).ToList();
                }
            });
        }

        /// <summary>
        /// Available count is issued minus currently assigned licenses of this type. For example,
        /// 10 issued and 3 assigned gives 7. The result is not clamped, so it is negative when more
        /// are assigned than issued.
        /// </summary>
        private int GetAvailableLicense(ILicenseTypeEntity licenseType)
        {
            if (licenseType == null)
            {
                throw new ArgumentNullException(nameof(licenseType));
            }

            using (var context = Context.Instance)
            {
                var licensesIssued = licenseType.LicenseCount;

                // Only licenses of this type whose Unassigned flag is false are counted.
                var licenseCount = context.GetAllLicenses().Count(l => l.LicenseType == licenseType && !l.Unassigned);

                return licensesIssued - licenseCount;
            }
        }

        private LicenseTypeResponseDto Translate(ILicenseTypeEntity wmLicenseType, int availableLicenses)
        {
            LicenseTypeResponseDto licenseTypeEntity = null;
            licenseTypeEntity = new LicenseTypeResponseDto()
            {
                LicenseGuid = wmLicenseType.LicenseGuid,
                ProductName = wmLicenseType.ProductName,
                LicenseCount = wmLicenseType.LicenseCount,
                AvailableLicenses = availableLicenses,
            };
            return licenseTypeEntity;
        }

        /// <summary>
        /// Only the license type's GUID and product name are copied; the staff member and the
        /// license's own identity are not carried into the DTO.
        /// </summary>
        private LicenseAssignedToStaffResponseDto Translate(ILicenseEntity licenseEntity)
        {
            LicenseAssignedToStaffResponseDto licenseEntityDto = null;
            licenseEntityDto = new LicenseAssignedToStaffResponseDto()
            {
                LicenseGuid = licenseEntity.LicenseType.LicenseGuid,
                ProductName = licenseEntity.LicenseType.ProductName,
            };
            return licenseEntityDto;
        }

        /// <summary>
        /// Throws UnauthorizedAccessException when either context is null, the caller's staff
        /// record is not found, it has no staff group, or the group's id is anything other than
        /// zero.
        /// </summary>
        private static void ValidateStaffLicenseRights(IApiContext apiContext, IContext entityContext)
        {
            if (apiContext == null || entityContext == null)
            {
                throw new UnauthorizedAccessException(Resource.InsufficientRights);
            }

            var staffEntity = entityContext.GetStaff(apiContext.StaffGuid);
            if (staffEntity == null || staffEntity.StaffGroup == null || staffEntity.StaffGroup.StaffGroupId != 0)
            {
                throw new UnauthorizedAccessException(Resource.InsufficientRights);
            }
        }
    }
}
