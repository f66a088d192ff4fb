/*
 * A plain mutable data holder for one tab. It carries the file room, the binder, a parent tab, the
 * tab's own guid, the index and name strings, and the guid of the staff member who created it. It
 * has no behaviour of its own.
 */
using System;

namespace Galdalin.Engagement.Data.Commands.Tab
{
    /// <summary>
    /// Each property reads and writes its own backing field with no validation. Guid-typed values
    /// left unset keep their type's default, and Index and Name stay null until they are assigned.
    /// </summary>
    public class TabAddDataRequest
    {
        private Infrastructure.Guids.FileRoomGuid _fileRoomGuid;
        private Infrastructure.Guids.BinderGuid _binderGuid;
        private Infrastructure.Guids.TabGuid _parentTabGuid;
        private Infrastructure.Guids.TabGuid _tabGuid;
        private string _index;
        private string _name;
        private Infrastructure.Guids.StaffGuid _createdByGuid;

        public Infrastructure.Guids.FileRoomGuid FileRoomGuid
        {
            get { return _fileRoomGuid; }
            set { _fileRoomGuid = value; }
        }

        public Infrastructure.Guids.BinderGuid BinderGuid
        {
            get { return _binderGuid; }
            set { _binderGuid = value; }
        }

        public Infrastructure.Guids.TabGuid ParentTabGuid
        {
            get { return _parentTabGuid; }
            set { _parentTabGuid = value; }
        }

        public Infrastructure.Guids.TabGuid TabGuid
        {
            get { return _tabGuid; }
            set { _tabGuid = value; }
        }

        public string Index
        {
            get { return _index; }
            set { _index = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public Infrastructure.Guids.StaffGuid CreatedByGuid
        {
            get { return _createdByGuid; }
            set { _createdByGuid = value; }
        }

    }
}
