/*
 * Binds ExportStaffCsvModel properties to CsvHelper column headers and fixed positions, from
 * Active at 0 to Internal Id at 11. The Index constants are public, so other code can address a
 * column by position and stay in step with this layout. Changing a constant moves that column in
 * the file.
 */
using CsvHelper.Configuration;
using System.Linq;

namespace Galdalin.Engagement.BL.Features.DataMigration.StaffExport
{
    public class ExportStaffCsvModelMap : CsvClassMap<ExportStaffCsvModel>
    {
        public const int ActiveIndex = 0;

        public const int DeletedIndex = 1;

        public const int LoginIndex = 2;

        public const int WorkEmailIndex = 3;

        public const int LastNameIndex = 4;

        public const int FirstNameIndex = 5;

        public const int MiddleNameIndex = 6;

        public const int InitialsIndex = 7;

        public const int DepartmentIndex = 8;

        public const int PositionIndex = 9;

        public const int StaffGroupIndex = 10;

        public const int IdIndex = 11;

        public ExportStaffCsvModelMap()
        {
            this.Map(m => m.Active).Name("Active").Index(ActiveIndex);
            this.Map(m => m.Deleted).Name("Deleted").Index(DeletedIndex);
            this.Map(m => m.Login).Name("Login").Index(LoginIndex);
            this.Map(m => m.WorkEmail).Name("Work Email").Index(WorkEmailIndex);
            this.Map(m => m.LastName).Name("Last Name").Index(LastNameIndex);
            this.Map(m => m.FirstName).Name("First Name").Index(FirstNameIndex);
            this.Map(m => m.MiddleName).Name("Middle Name").Index(MiddleNameIndex);
            this.Map(m => m.Initials).Name("Initials").Index(InitialsIndex);
            this.Map(m => m.Department).Name("Department").Index(DepartmentIndex);
            this.Map(m => m.Position).Name("Position").Index(PositionIndex);
            this.Map(m => m.StaffGroup).Name("Staff Group").Index(StaffGroupIndex);
            // The header text "Internal Id" differs from the property name, and when reading, the
            // cell text must parse as a Guid.
            this.Map(m => m.Id).Name("Internal Id").Index(IdIndex);

            // RowNumber is excluded from the columns; ConvertUsing fills it from the reader
            // context's current row instead of from a field.
            this.Map(m => m.RowNumber).Ignore().ConvertUsing(row => row.Context.Row);
        }
    }
}
