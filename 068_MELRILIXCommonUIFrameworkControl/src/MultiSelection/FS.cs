/*
 * Serializable holder of a name N, a numeric width W and a WPF Visibility V. It can be built from
 * a nullable Infragistics FieldLength or from a plain double.
 */
using System;
using System.Windows;

namespace MELRILIX.CommonUIFramework.Controls.MultiSelection
{
    [Serializable]
    public class FS
    {
        /// <summary>
        /// Leaves N null, W at 0 and V at its default value.
        /// </summary>
        public FS()
        {

        }

        public FS(string name, Nullable<Infragistics.Windows.DataPresenter.FieldLength> width, Visibility visibility)
        {
            this.N = name;
            this.W = width == null ? 0 : Convert.ToDouble(width.Value);
            this.V = visibility;
        }

        public FS(string name, double width, Visibility visibility)
        {
            this.N = name;
            this.W = width;
            this.V = visibility;
        }

        public string N { get; set; }

        public double W { get; set; }

        public Visibility V { get; set; }
    }
}
