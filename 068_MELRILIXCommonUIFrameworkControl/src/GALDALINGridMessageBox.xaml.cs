/*
 * Shows a modal message window with a title, an icon, a main message, two detail lines and, when
 * rows are supplied, a grid of those rows under the text. The static Show method builds the
 * window, fills its parts, calls AddImage to pick a system icon, adds the grid if there is data,
 * and blocks until the OK handler closes it.
 */
using System.Collections.Generic;
using System.Windows;
using Infragistics.Windows.DataPresenter;
using Melrilix.Galdalin.ResourceLibrary;
using System.Diagnostics.CodeAnalysis;

namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// Interaction logic for GaldalinGridMessageBox.xaml
    /// </summary>
    
    public partial class GaldalinGridMessageBox
    {
        public GaldalinGridMessageBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// When gridDataSource is not null, NameLabelMapping must also be non-null, because its
        /// Count and Keys are read to build the columns.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "can not dispose grid")]
        public static void Show(string title, string firstMessage,
                                string detailMessage1, string detailMessage2, GALDALINMessageBoxImage messageBoxImage,
                                IEnumerable<object> gridDataSource, Dictionary<string, string> NameLabelMapping)
        {
            GaldalinGridMessageBox box = new GaldalinGridMessageBox();
            box.Icon = Utility.GetIcon("pack://application:,,," + BrandingMessages.AlphaSmartClientImagePath);
            box.MessageLbl.Text = firstMessage;
            Utility.GetFormattedObject(box.LabelDetail1, detailMessage1);
            Utility.GetFormattedObject(box.LabelDetail2, detailMessage2);
            box.AddImage(messageBoxImage);
            box.Title = title;

            // With no data source, no grid is created and the window shows only text and icon.
            if (gridDataSource != null)
            {
                GALDALINDataGrid grid = new GALDALINDataGrid {DataSource = gridDataSource};
                FieldLayout fl = new FieldLayout();
                // Each column gets an equal share of the panel's maximum width less 20, e.g.
                // MaxWidth 600 with 3 mappings gives 600 / 3 - 20 = 180 per column.
                FieldLength fieldlength = new FieldLength(box.dockPanel1.MaxWidth / NameLabelMapping.Count - 20);
                foreach (var v in NameLabelMapping.Keys)
                {
                    // Each key is the bound field name and its value is the column label; columns
                    // follow the dictionary's key order.
                    fl.Fields.Add(new Field(v, NameLabelMapping[v]) { Width = fieldlength });
                }
                grid.FieldLayouts.Add(fl);
                box.dockPanel1.Children.Add(grid);
            }

            // ShowDialog blocks the caller until the window is closed.
            box.ShowDialog();
        }

        private void btnOKClick(object sender, RoutedEventArgs e)
        {
            // Closing the window ends the ShowDialog call in Show.
            Close();
        }

        private void AddImage(GALDALINMessageBoxImage messageBoxImageType)
        {
            // Clearing the source first means a value with no matching branch leaves it null, so
            // the check at the end does not make the icon visible.
            MessageIcon.Source = null;
            if (messageBoxImageType == GALDALINMessageBoxImage.None)
            {
                MessageIcon.Visibility = Visibility.Visible;
            }
            if (messageBoxImageType == GALDALINMessageBoxImage.Asterisk)
            {
                 MessageIcon.Source = System.Windows.Interop.Imaging.CreateBitmapSourceFromHIcon(System.Drawing.SystemIcons.Asterisk.Handle, System.Windows.Int32Rect.Empty, null);
            }
            if (messageBoxImageType == GALDALINMessageBoxImage.Error)
            {
                MessageIcon.Source = System.Windows.Interop.Imaging.CreateBitmapSourceFromHIcon(System.Drawing.SystemIcons.Error.Handle, System.Windows.Int32Rect.Empty, null);
            }
            if (messageBoxImageType == GALDALINMessageBoxImage.Exclamation)
            {
                MessageIcon.Source = System.Windows.Interop.Imaging.CreateBitmapSourceFromHIcon(System.Drawing.SystemIcons.Exclamation.Handle, System.Windows.Int32Rect.Empty, null);
            }
            if (messageBoxImageType == GALDALINMessageBoxImage.Hand)
            {
                MessageIcon.Source = System.Windows.Interop.Imaging.CreateBitmapSourceFromHIcon(System.Drawing.SystemIcons.Hand.Handle, System.Windows.Int32Rect.Empty, null);
            }
            if (messageBoxImageType == GALDALINMessageBoxImage.Information)
            {
                MessageIcon.Source = System.Windows.Interop.Imaging.CreateBitmapSourceFromHIcon(System.Drawing.SystemIcons.Information.Handle, System.Windows.Int32Rect.Empty, null);
            }
            if (messageBoxImageType == GALDALINMessageBoxImage.Question)
            {
                MessageIcon.Source = System.Windows.Interop.Imaging.CreateBitmapSourceFromHIcon(System.Drawing.SystemIcons.Question.Handle, System.Windows.Int32Rect.Empty, null);
            }
            // Stop uses the same system Error icon as Error.
            if (messageBoxImageType == GALDALINMessageBoxImage.Stop)
            {
                MessageIcon.Source = System.Windows.Interop.Imaging.CreateBitmapSourceFromHIcon(System.Drawing.SystemIcons.Error.Handle, System.Windows.Int32Rect.Empty, null);
            }
            if (messageBoxImageType == GALDALINMessageBoxImage.Warning)
            {
                MessageIcon.Source = System.Windows.Interop.Imaging.CreateBitmapSourceFromHIcon(System.Drawing.SystemIcons.Warning.Handle, System.Windows.Int32Rect.Empty, null);
            }
            
            // Any value with a matching branch gets a source here and so becomes visible; None was
            // already made visible above with a null source.
            if (MessageIcon.Source != null)
            {
                MessageIcon.Visibility = Visibility.Visible;
            }
        }
    }
}
