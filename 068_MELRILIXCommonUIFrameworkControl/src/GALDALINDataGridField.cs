/*
 * Holds the settings for one grid column: the data field or cell map name, the header text shown,
 * and a WPF Visibility value. Each setting is a plain field behind a get/set property.
 */
using System;
using System.Windows;

namespace MELRILIX.CommonUIFramework.Controls
{
    [Serializable]
    public class GALDALINDataGridField
    {
        private string _name;
        private string _label;

        /// <summary>
        /// Data Field Name/ Cell Map Name
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Display Column Name
        /// </summary>
        public string Label
        {
            get { return _label; }
            set { _label = value; }
        }

        private Visibility _visibility;
        /// <summary>
        /// Column Display Flag
        /// </summary>
        public Visibility Visibile
        {
            get { return _visibility; }
            set { _visibility = value; }
        }
       

        /// <summary>
        /// Sets all three values at once and checks none of them, so a null name or label is stored
        /// as given.
        /// </summary>
        public GALDALINDataGridField(string name, string label, Visibility visible)
        {
            _name = name;
            _label = label;
            _visibility = visible;
        }


        /// <summary>
        /// Leaves both strings null and the visibility at Visibility.Visible, which is the enum's
        /// zero default.
        /// </summary>
        public GALDALINDataGridField()
        {

        }


    }

    
}
