/*
 * Presents one binder type data row as a read-only entity. Every property reads straight through
 * to the wrapped data model, and the two period start ids are cast to PeriodStartType. Both the
 * text form and the sort order come from the description held in Name.
 */
using System;
using Galdalin.Engagement.BL.Entities.Enums;
using Galdalin.Engagement.Data.DataModels.WmAdmin;

namespace Galdalin.Engagement.BL.Entities
{
    /// <summary>
    /// Summary description for BinderType.
    /// </summary>
    class BinderTypeEntity : IBinderTypeEntity, IComparable
    {
        private readonly LU_BinderTypeDataModel _dataModel;
        public BinderTypeEntity(LU_BinderTypeDataModel dataModel)
        {
            _dataModel = dataModel;
        }

        public short BinderTypeId => _dataModel.bindertypeid;
        public string Name => _dataModel.description;
        public short DCDPeriodDays => _dataModel.DCDPeriodDays;
        public short RetentionPeriodYears => _dataModel.RetentionPeriodYears;
        /// <summary>
        /// The stored number is cast with no range check, so a value with no matching
        /// PeriodStartType member comes back as that raw number.
        /// </summary>
        public PeriodStartType DCDPeriodStartDateTypeID => (PeriodStartType)_dataModel.DCDPeriodStartDateTypeID;
        public PeriodStartType RetentionPeriodStartDateTypeID => (PeriodStartType)_dataModel.RetentionPeriodStartDateTypeID;

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>A <see cref="System.String" /> that represents this instance.</returns>
        public override string ToString()
        {
            return Name;
        }

        public int CompareTo(object obj)
        {
            // Sorting compares text, culture-sensitively: this Name against obj's own ToString.
            // For example, "Annual" against "Monthly" gives a negative result.
            return ToString().CompareTo(obj.ToString());
        }
    }
}
