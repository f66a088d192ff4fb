/*
 * Serializable holder of a list of FS entries plus an IsDirty flag. Each constructor with
 * arguments starts LPFS with exactly one FS built from those arguments. The parameterless
 * constructor leaves LPFS null, so code using such an instance must create the list before adding
 * to it.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace MELRILIX.CommonUIFramework.Controls.MultiSelection
{
    [Serializable]
    public class LPD
    {
        public LPD()
        {
        }

        public LPD(string name, Nullable<Infragistics.Windows.DataPresenter.FieldLength> width, Visibility visibility)
        {
            // LPFS is always null at this point in construction, so a new list is created every
            // time.
            if (this.LPFS == null)
            {
                this.LPFS = new List<FS>();
            }
            this.LPFS.Add(new FS(name, width, visibility));
        }

        public LPD(string name, double width, Visibility visibility)
        {
            if (this.LPFS == null)
            {
                this.LPFS = new List<FS>();
            }
            this.LPFS.Add(new FS(name, width, visibility));
        }

        public List<FS> LPFS { get; set; }

        /// <summary>
        /// Starts false, and nothing in this class sets it.
        /// </summary>
        public bool IsDirty { get; set; }
    }
}
