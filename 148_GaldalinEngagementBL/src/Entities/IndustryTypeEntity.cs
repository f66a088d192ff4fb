/*
 * Presents an industry lookup row as a read-only entity. It reads the id from industryid and the
 * name from the row's title column, and sorts by that name.
 */
using System;
using Galdalin.Engagement.Data.DataModels.WmAdmin;

namespace Galdalin.Engagement.BL.Entities
{
    internal class IndustryTypeEntity : IIndustryTypeEntity, IComparable
    {
        private LU_IndustryTypeDataModel _dataModel;

        public IndustryTypeEntity(LU_IndustryTypeDataModel dataModel)
        {
            _dataModel = dataModel;
        }

        public short IndustryTypeId => _dataModel.industryid;

        /// <summary>
        /// Name maps to the row's title field, so ToString and CompareTo both use the title.
        /// </summary>
        public string Name => _dataModel.title;

        public string Description => _dataModel.description;

        public override string ToString()
        {
            return Name;
        }

        public int CompareTo(object obj)
        {
            return ToString().CompareTo(obj.ToString());
        }
    }
}
