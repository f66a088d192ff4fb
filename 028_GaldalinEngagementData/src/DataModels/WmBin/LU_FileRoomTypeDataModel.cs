/*
 * Pairs a short FileRoomType code with a Description string; both properties read and write their
 * backing fields, and Description stays null until assigned.
 */
using System;

namespace Galdalin.Engagement.Data.DataModels.WmBin
{
    public class LU_FileRoomTypeDataModel
    {
        private Int16 _filerromtype;
        private string _description;

        public Int16 FileRoomType
        {
            get { return _filerromtype; }
            set { _filerromtype = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

    }
}
