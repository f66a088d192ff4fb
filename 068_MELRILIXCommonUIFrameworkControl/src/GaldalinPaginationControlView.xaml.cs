/*
 * Hosts a data grid in a user control and exposes it read-only through GridControl. Dispose clears
 * the grid's DataContext and DataSource, disposes the grid and then nulls the field, so
 * GridControl returns null afterwards.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics.CodeAnalysis;

namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// This class defines members of the pagination control that will be used.
    /// </summary>
    public partial class GaldalinPaginationControlView : UserControl, IDisposable
    {

        #region IDisposable Pattern

        public GaldalinPaginationControlView()
        {
            InitializeComponent();
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        public GALDALINDataGrid GridControl
        {
            get
            {
                return _pageDataGrid;
            }
        }
        /// <summary>
        /// A second call finds the field already null and does nothing; a false disposing argument
        /// skips all work.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_pageDataGrid != null)
                {
                    _pageDataGrid.DataContext = null;
                    _pageDataGrid.DataSource = null;
                    _pageDataGrid.Dispose();
                    _pageDataGrid = null;
                }
            }
        }

        #endregion
    }
}
