/*
 * Describes a table by name together with a grouping number and three optional settings; all five
 * properties are plain get/set wrappers over private fields, with no checks between them.
 */
namespace Galdalin.TrialBalance.Data.DataModels.WmBin
{
    public class yDBTable
    {
        #region Private variables

        private string tableName;
        /// <summary>
        /// Grouping is a non-nullable int, so it reads as 0 until assigned, unlike the three
        /// nullable fields that follow, which read as null when never set.
        /// </summary>
        private int grouping;
        private int? rows;
        /// <summary>
        /// Being byte?, Hierarchy accepts only 0 to 255 or null; a caller passing an int must cast
        /// it, and (byte)300 in an unchecked context stores 44.
        /// </summary>
        private byte? hierarchy;
        private bool? copyBinder;
        #endregion
        #region Public properties
        public  string TableName
        {
            get
            {
                return tableName;
            }
            set
            {
                {
                    tableName = value;
                }
            }
        }
        public  int Grouping
        {
            get
            {
                return grouping;
            }
            set
            {
                {
                    grouping = value;
                }
            }
        }
        public  int? Rows
        {
            get
            {
                return rows;
            }
            set
            {
                {
                    rows = value;
                }
            }
        }
        public  byte? Hierarchy
        {
            get
            {
                return hierarchy;
            }
            set
            {
                {
                    hierarchy = value;
                }
            }
        }
        public  bool? CopyBinder
        {
            get
            {
                return copyBinder;
            }
            set
            {
                {
                    copyBinder = value;
                }
            }
        }
        #endregion

    }
}
