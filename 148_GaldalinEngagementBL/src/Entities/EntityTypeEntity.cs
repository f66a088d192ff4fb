/*
 * Exposes an entity-type lookup row as a read-only entity. Id, name and description come straight
 * from the row, and the name drives both display and sorting.
 */
using System;
using Galdalin.Engagement.Data.DataModels.WmAdmin;

namespace Galdalin.Engagement.BL.Entities
{
    internal class EntityTypeEntity : IEntityTypeEntity, IComparable
    {
        private LU_EntityTypeDataModel _dataModel;

        public EntityTypeEntity(LU_EntityTypeDataModel dataModel)
        {
            _dataModel = dataModel;
        }

        public short EntityTypeId => _dataModel.entitytypeid;

        public string Name => _dataModel.name;

        public string Description => _dataModel.description;

        public override string ToString()
        {
            return Name;
        }

        public int CompareTo(object obj)
        {
            // The other object is ranked by its ToString() text, so two entries with equal names
            // compare as 0.
            return ToString().CompareTo(obj.ToString());
        }
    }
}
