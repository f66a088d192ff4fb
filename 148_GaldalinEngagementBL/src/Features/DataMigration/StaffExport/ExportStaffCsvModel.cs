/*
 * Carries one staff record as a row of a staff CSV file, with one property per column plus the row
 * position. Every property is a plain get/set over its own backing field, with no validation,
 * trimming or conversion, so values pass through exactly as assigned. Column headers and their
 * order are defined in ExportStaffCsvModelMap rather than here, and that map also fills RowNumber
 * from the reader instead of from a column. Adding a property here has no effect on the CSV layout
 * until it is also mapped there.
 */
using System;

namespace Galdalin.Engagement.BL.Features.DataMigration.StaffExport
{
    public class ExportStaffCsvModel
    {
        private Guid _id;

        private string _login;

        private string _email;

        private string _lastName;

        private string _firstName;

        private string _middleName;

        private string _initials;

        private string _dept;

        private string _position;

        private string _staffGroup;

        /// <summary>
        /// Active and Deleted are kept as raw text rather than booleans, so whatever the CSV cell
        /// holds is stored unchanged and callers must interpret it themselves.
        /// </summary>
        private string _active;

        private string _deleted;

        /// <summary>
        /// Not a CSV column: the map ignores it and, when reading, sets it from the parser's
        /// current row, so it records which line of the file the record came from.
        /// </summary>
        private int _rowNumber;


        public Guid Id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }

        public string Login
        {
            get
            {
                return _login;
            }
            set
            {
                _login = value;
            }
        }

        /// <summary>
        /// Backed by _email but exposed as WorkEmail, which the map binds to the "Work Email"
        /// header.
        /// </summary>
        public string WorkEmail
        {
            get
            {
                return _email;
            }
            set
            {
                _email = value;
            }
        }

        public string LastName
        {
            get
            {
                return _lastName;
            }
            set
            {
                _lastName = value;
            }
        }

        public string FirstName
        {
            get
            {
                return _firstName;
            }
            set
            {
                _firstName = value;
            }
        }

        public string MiddleName
        {
            get
            {
                return _middleName;
            }
            set
            {
                _middleName = value;
            }
        }


        public string Initials
        {
            get
            {
                return _initials;
            }
            set
            {
                _initials = value;
            }
        }

        /// <summary>
        /// Backed by _dept; renaming either side does not change the "Department" header, which
        /// comes from the map.
        /// </summary>
        public string Department
        {
            get
            {
                return _dept;
            }
            set
            {
                _dept = value;
            }
        }

        public string Position
        {
            get
            {
                return _position;
            }
            set
            {
                _position = value;
            }
        }

        public string StaffGroup
        {
            get
            {
                return _staffGroup;
            }
            set
            {
                _staffGroup = value;
            }
        }

        public string Active
        {
            get
            {
                return _active;
            }
            set
            {
                _active = value;
            }
        }

        public string Deleted
        {
            get
            {
                return _deleted;
            }
            set
            {
                _deleted = value;
            }
        }

        public int RowNumber
        {
            get
            {
                return _rowNumber;
            }
            set
            {
                _rowNumber = value;
            }
        }
    }
}
