/*
 * Groups a list of GALDALINDataGridField column settings into one serializable layout object.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace MELRILIX.CommonUIFramework.Controls
{
    [Serializable]
    public class GALDALINDataGridFieldLayouts
    {
        private List<GALDALINDataGridField> _fieldCollection;

        public List<GALDALINDataGridField> FieldCollection
        {
            get { return _fieldCollection; }
            set { _fieldCollection = value; }
        }

        public GALDALINDataGridFieldLayouts(List<GALDALINDataGridField> fieldcollection)
        {
            // Keeps the caller's list by reference, so later changes to that list show up here.
            _fieldCollection = fieldcollection;
        }

        /// <summary>
        /// FieldCollection stays null until it is set.
        /// </summary>
        public GALDALINDataGridFieldLayouts()
        {

        }

    }
}
