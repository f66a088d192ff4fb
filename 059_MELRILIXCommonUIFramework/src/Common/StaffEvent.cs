/*
 * Holds staff data in two plain classes. StaffEventArgs has five parameterized constructors, and
 * each sets the staff Guid, tab text and home office Guid plus some mix of business, position, id
 * or name values. StaffAssignmentUI pairs a Guid with a name. Fields a constructor skips keep
 * their defaults: the Guids stay Guid.Empty and TabInfo stays null.
 */
using System;

namespace MELRILIX.CommonUIFramework.Common
{
    public class StaffEventArgs
    {
        public Guid GUID;
        public Guid StaffHomeOfficeGUID;
        public Guid StaffBusinessGUID;
        public Guid StaffPositionGUID;
        public string TabInfo;
        /// <summary>
        /// These start as empty strings, so readers get empty rather than null when the chosen
        /// constructor skips them; a constructor passed null still stores null.
        /// </summary>
        public string StaffId = string.Empty;
        public string FirstName = string.Empty;
        public string LastName = string.Empty;
        public string MiddleName = string.Empty;

        public StaffEventArgs()
        {
        }

        public StaffEventArgs(Guid staffGUID, string tabInfo, Guid HomeOfficeGUID)
        {
            GUID = staffGUID;
            TabInfo = tabInfo;
            StaffHomeOfficeGUID = HomeOfficeGUID;
        }

        public StaffEventArgs(Guid staffGUID, string tabInfo, Guid HomeOfficeGUID, Guid BusinessGUID)
        {
            GUID = staffGUID;
            TabInfo = tabInfo;
            StaffHomeOfficeGUID = HomeOfficeGUID;
            StaffBusinessGUID = BusinessGUID;
        }

        public StaffEventArgs(Guid staffGUID, string tabInfo, Guid HomeOfficeGUID, Guid BusinessGUID, string Id)
        {
            GUID = staffGUID;
            TabInfo = tabInfo;
            StaffHomeOfficeGUID = HomeOfficeGUID;
            StaffBusinessGUID = BusinessGUID;
            StaffId = Id;
        }

        /// <summary>
        /// This is the only overload that sets StaffPositionGUID; with any other constructor it
        /// stays Guid.Empty.
        /// </summary>
        public StaffEventArgs(Guid staffGUID, string tabInfo, Guid HomeOfficeGUID, Guid BusinessGUID, Guid StaffpoistionGUID, string Id)
        {
            GUID = staffGUID;
            TabInfo = tabInfo;
            StaffHomeOfficeGUID = HomeOfficeGUID;
            StaffBusinessGUID = BusinessGUID;
            StaffPositionGUID = StaffpoistionGUID;
            StaffId = Id;
        }

        /// <summary>
        /// Sets the names but not StaffBusinessGUID, which stays Guid.Empty.
        /// </summary>
        public StaffEventArgs(Guid staffGUID, string tabInfo, Guid HomeOfficeGUID, string Id, string firstName, string lastName, string middleName)
        {
            GUID = staffGUID;
            TabInfo = tabInfo;
            StaffHomeOfficeGUID = HomeOfficeGUID;
            StaffId = Id;
            FirstName = firstName;
            LastName = lastName;
            MiddleName = middleName;
        }
    }

    public class StaffAssignmentUI : IDisposable
    {
        private Guid guid;
        private string name;

        public StaffAssignmentUI(Guid AssignmentGUID, string AssignmentName)
        {
            guid = AssignmentGUID;
            name = AssignmentName;
        }

        public StaffAssignmentUI()
        {
        }

        public Guid GUID
        {
            get { return guid; }
            set { guid = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose(true) nulls the name, so Name reads null afterwards while GUID keeps its value;
        /// a second call finds name already null and does nothing, and Dispose(false) changes
        /// nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing && name != null)
            {
                name = null;
            }
        }
    }
}
