using System;
using System.Linq;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Constants.Tpi
{
    /// <summary>
    /// Staff column names, which are in the staff template file
    /// and the value is String Identifier got from localization resource
    /// </summary>
    public class StaffColumnNameConstants
    {
        /// <summary>
        /// office_name
        /// </summary>
        public const int HomeOffice = 1394;
        /// <summary>
        /// business_unit_name
        /// </summary>
        public const int BusinessUnit = 1424;
        /// <summary>
        /// user_id
        /// </summary>
        public const int UserId = 1762;
        /// <summary>
        /// status_code
        /// </summary>
        public const int Status = 1399;
        /// <summary>
        /// status_date
        /// </summary>
        public const int StatusDate = -10;
        /// <summary>
        /// system_email
        /// </summary>
        public const int SystemEmail = 1763;
        /// <summary>
        /// staff_id
        /// </summary>
        public const int StaffId = 1397;
        /// <summary>
        /// first_name
        /// </summary>
        public const int FirstName = 1401;
        /// <summary>
        /// last_name
        /// </summary>
        public const int LastName = 1403;
        /// <summary>
        /// middle_name
        /// </summary>
        public const int MiddleName = 1402;
        /// <summary>
        /// report_name
        /// </summary>
        public const int ReportName = 1423;
        /// <summary>
        /// reporting_manager_id
        /// </summary>
        public const int ReportingManager = 1426;
        /// <summary>
        /// department_name
        /// </summary>
        public const int Department = 1395;
        /// <summary>
        /// position_name
        /// </summary>
        public const int Position = 1396;
        /// <summary>
        /// organizational_team_code
        /// </summary>
        public const int OrganizationalTeam = 1495;
        /// <summary>
        /// emergency_contact_name
        /// </summary>
        public const int EmergencyContactName = 1407;
        /// <summary>
        /// relationship_name
        /// </summary>
        public const int EmergencyContactRelationship = 1408;
        /// <summary>
        /// phone_number
        /// </summary>
        public const int EmergencyContactPhoneNumber = 1409;
        /// <summary>
        /// ssn
        /// </summary>
        public const int SSN = 1400;
        /// <summary>
        /// employee_number
        /// </summary>
        public const int EmployeeNumber = 1410;
        /// <summary>
        /// hired_as_code
        /// </summary>
        public const int HiredAs = 1416;
        /// <summary>
        /// pay_type_code
        /// </summary>
        public const int PayType = 1417;
        /// <summary>
        /// hire_date
        /// </summary>
        public const int HireDate = 1411;
        /// <summary>
        /// hire_salary
        /// </summary>
        public const int HireSalary = 1414;
        /// <summary>
        /// current_salary
        /// </summary>
        public const int CurrentSalary = 1415;
        /// <summary>
        /// review_date
        /// </summary>
        public const int ReviewDate = 1413;
        /// <summary>
        /// street
        /// </summary>
        public const int AddressLine1 = 1436;
        /// <summary>
        /// street2
        /// </summary>
        public const int AddressLine2 = 1437;
        /// <summary>
        /// street3
        /// </summary>
        public const int AddressLine3 = 1438;
        /// <summary>
        /// unit_no
        /// </summary>
        public const int AptSuiteNo = 1893;
        /// <summary>
        /// city
        /// </summary>
        public const int City = 1439;
        /// <summary>
        /// country_code
        /// </summary>
        public const int Country = 1442;
        /// <summary>
        /// postal_code
        /// </summary>
        public const int PostalCode = 1440;
        /// <summary>
        /// locality
        /// </summary>
        public const int StateOrRegion = 1441;
        /// <summary>
        /// address
        /// </summary>
        public const int EmailAddress = 1453;
        /// <summary>
        /// number
        /// </summary>
        public const int PhoneNumber = 1471;
        /// <summary>
        /// ext
        /// </summary>
        public const int Extn = 1472;
        /// <summary>
        /// country_code
        /// </summary>
        public const int CountryCd = 1475;
        /// <summary>
        /// url
        /// </summary>
        public const int WebPageAddress = -1;
        /// <summary>
        /// IM_code
        /// </summary>
        public const int InstantMessengerAddress = 1462;

        /// <summary>
        /// InstantMessenger Provider Name
        /// </summary>
        public const int InstantMessengerProviderName = -2;

        /// <summary>
        /// EmailType
        /// </summary>
        public const int EmailType = -3;

        /// <summary>
        /// PhoneType
        /// </summary>
        public const int PhoneType = -4;

        /// <summary>
        /// AddressType
        /// </summary>
        public const int AddressType = -5;

        /// <summary>
        /// InstantMessenger Type
        /// </summary>
        public const int InstantMessengerType = -6;

        /// <summary>
        /// ProSystemFx login allowed
        /// </summary>
        public const int ProSystemFxLoginAllowed = 1764;
        /// <summary>
        /// Security group
        /// </summary>
        public const int SecurityGroup = 1846;
        /// <summary>
        /// Title
        /// </summary>
        public const int Title = 1404;
        /// <summary>
        /// Suffix
        /// </summary>
        public const int Suffix = 1405;
    }
}
