/*
 * Wraps one department lookup row as a read-only entity. Id, name and description are read from
 * the row on each access. Both its text form and its sort order come from the name, so a list of
 * these sorts alphabetically.
 */
using System;
using Galdalin.Engagement.Data.DataModels.WmAdmin;

namespace Galdalin.Engagement.BL.Entities
{
    internal class DepartmentEntity : IDepartmentEntity, IComparable
    {
        private LU_DepartmentDataModel _dataModel;

        public DepartmentEntity(LU_DepartmentDataModel dataModel)
        {
            DataModel = dataModel;
        }

        private LU_DepartmentDataModel DataModel
        {
            get
            {
                return _dataModel;
            }
            set
            {
                _dataModel = value;
            }
        }

        public short DepartmentId => DataModel.departmentid;

        public string Name => DataModel.name;

        public string Description => DataModel.description;

        public override string ToString()
        {
            return Name;
        }

        public int CompareTo(object obj)
        {
            // Compares this Name with the other object's ToString() text using culture-sensitive
            // string comparison, so any type can be compared by its display text.
            return ToString().CompareTo(obj.ToString());
        }
    }
}
