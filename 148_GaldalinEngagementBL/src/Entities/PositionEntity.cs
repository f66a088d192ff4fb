/*
 * Wraps a staff-title lookup row as a read-only position entity. The id comes from stafftitleid,
 * and display and sorting use the row's name.
 */
using System;
using Galdalin.Engagement.Data.DataModels.WmAdmin;

namespace Galdalin.Engagement.BL.Entities
{
    internal class PositionEntity : IPositionEntity, IComparable
    {
        private LU_StaffTitleDataModel _dataModel;

        public PositionEntity(LU_StaffTitleDataModel dataModel)
        {
            _dataModel = dataModel;
        }

        public short PositionId => _dataModel.stafftitleid;

        public string Name => _dataModel.name;

        public string Description => _dataModel.description;

        public override string ToString()
        {
            return Name;
        }

        public int CompareTo(object obj)
        {
            // Two positions are ordered by their Name text, compared with the other object's
            // ToString().
            return ToString().CompareTo(obj.ToString());
        }
    }
}
