/*
 * Holds four Guid values, docnoteguid, staffguid, Bid and LfrGuid, each through a property backed
 * by its own private field with no validation.
 */
using System;

namespace Galdalin.Engagement.Data.DataModels.WmBin
{
    public class NoteToDataModel
    {
        /// <summary>
        /// All four fields are Guid structs, so an unassigned instance reports Guid.Empty for each.
        /// </summary>
        private Guid _docnoteguid;
        private Guid _staffguid;
        private Guid _bid;
        private Guid _lfrguid;

        public Guid docnoteguid
        {
            get { return _docnoteguid; }
            set { _docnoteguid = value; }
        }

        public Guid staffguid
        {
            get { return _staffguid; }
            set { _staffguid = value; }
        }

        public Guid Bid
        {
            get { return _bid; }
            set { _bid = value; }
        }

        public Guid LfrGuid
        {
            get { return _lfrguid; }
            set { _lfrguid = value; }
        }
    }
}
