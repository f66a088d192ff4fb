/*
 * A plain data holder that pairs a data-mapping string with a legend entry label and that entry's
 * fill and stroke brushes. Each property reads or writes its backing field directly, with no
 * validation and no change notification, so bound views do not see later updates.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace MELRILIX.CommonUIFramework.Controls
{
    public class DataMappingLegendInfo
    {
        private String dataMapping;
        private String legendItem;
        private Brush legendFillColor;
        private Brush legendStrokeColor;

        #region PROPERTIES
        public string DataMapping
        {
            get
            {
                return dataMapping;
            }

            set
            {
                dataMapping = value;
            }
        }

        /// <summary>
        /// LegendItemEntry is backed by the legendItem field, and null is stored as given.
        /// </summary>
        public string LegendItemEntry
        {
            get
            {
                return legendItem;
            }

            set
            {
                legendItem = value;
            }
        }

        /// <summary>
        /// The setter stores the Brush reference it is given, so this object and the caller share
        /// one brush.
        /// </summary>
        public Brush LegendFillColor
        {
            get
            {
                return legendFillColor;
            }

            set
            {
                legendFillColor = value;
            }
        }

        public Brush LegendStrokeColor
        {
            get
            {
                return legendStrokeColor;
            }

            set
            {
                legendStrokeColor = value;
            }
        }
        #endregion
    }
}
