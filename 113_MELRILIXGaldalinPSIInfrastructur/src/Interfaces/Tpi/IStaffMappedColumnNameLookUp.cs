/*
 * Exposes one IColumn per staff attribute on top of the shared lookup contract, so import code can
 * reach each staff column through a named property instead of a name string.
 */
namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    /// <summary>
    /// Provides the staff columns for the import lookups
    /// </summary>
    public interface IStaffMappedColumnNameLookUp : IMappedColumnNameLookUpCommon
    {
        /// <summary>
        /// Every property here is get-only. The interface sets no rule on whether a property may
        /// return null.
        /// </summary>
        IColumn HomeOffice { get; }
        IColumn BusinessUnit { get; }
        IColumn UserId { get; }
        IColumn Status { get; }
        IColumn StatusDate { get; }
        IColumn SystemEmail { get; }
        IColumn StaffId { get; }
        IColumn FirstName { get; }
        IColumn LastName { get; }
        IColumn MiddleName { get; }
        IColumn ReportName { get; }
        IColumn ReportingManager { get; }
        IColumn Department { get; }
        IColumn Position { get; }
        IColumn OrganizationalTeam { get; }
        IColumn EmergencyContactName { get; }
        IColumn EmergencyContactRelationship { get; }
        IColumn EmergencyContactPhoneNumber { get; }
        IColumn SSN { get; }
        IColumn EmployeeNumber { get; }
        IColumn HiredAs { get; }
        IColumn PayType { get; }
        IColumn HireDate { get; }
        IColumn HireSalary { get; }
        IColumn CurrentSalary { get; }
        IColumn ReviewDate { get; }
        IColumn ProSystemFxLoginAllowed { get; }
    }
}
