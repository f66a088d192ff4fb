using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using Infragistics.Windows.DataPresenter;

namespace Melrilix.CommonUIFramework.Controls.Interface
{
    /// <summary>Raises PropertyChanged for the view models of the paging controls.</summary>
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>The page and sort order a paged grid asks its data for.</summary>
    public class GridDataParameter
    {
        public int PageIndex { get; set; }

        public int PageSize { get; set; }

        public string SortColumn { get; set; }

        public string SortOrder { get; set; }
    }

    /// <summary>
    /// A row of a multi-select paged grid: its Identifier and whether it is included in the selection. The model
    /// follows the selection through OnIsIncludedChanged.
    /// </summary>
    public abstract class GaldalinPaginationForMultiSelectSource : INotifyPropertyChanged
    {
        private bool isIncluded;

        public object Identifier;

        public event PropertyChangedEventHandler PropertyChanged;

        public event EventHandler<GaldalinPaginationMultiSelectEventArgs> IsIncludedChanged;

        public virtual bool IsIncluded
        {
            get { return isIncluded; }
            set
            {
                isIncluded = value;
                OnPropertyChanged("IsIncluded");
            }
        }

        public void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        public virtual void OnIsIncludedChanged(GaldalinPaginationMultiSelectEventArgs e)
        {
            EventHandler<GaldalinPaginationMultiSelectEventArgs> handler = IsIncludedChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }

    public class GaldalinPaginationMultiSelectEventArgs : EventArgs
    {
        private readonly GaldalinPaginationForMultiSelectSource pageDataItem;

        public GaldalinPaginationMultiSelectEventArgs(GaldalinPaginationForMultiSelectSource d)
        {
            pageDataItem = d;
        }

        public GaldalinPaginationForMultiSelectSource PageDataItem
        {
            get { return pageDataItem; }
        }
    }

    /// <summary>
    /// The rows of a multi-select paged grid and those included in the selection, kept in step with each row's
    /// IsIncludedChanged.
    /// </summary>
    public class GaldalinPaginationMultiSelectModel : IDisposable
    {
        private List<GaldalinPaginationForMultiSelectSource> _lstSource;
        private List<GaldalinPaginationForMultiSelectSource> _lstIncludedDataItems = new List<GaldalinPaginationForMultiSelectSource>();

        public GaldalinPaginationMultiSelectModel(List<GaldalinPaginationForMultiSelectSource> lstSource)
        {
            if (lstSource != null)
            {
                ListAllDataItems = lstSource;
            }
        }

        public List<GaldalinPaginationForMultiSelectSource> ListAllDataItems
        {
            get { return _lstSource; }
            set
            {
                UnregisterEvents();
                _lstSource = value;
                if (_lstSource != null)
                {
                    foreach (GaldalinPaginationForMultiSelectSource item in _lstSource.FindAll(d => d.IsIncluded))
                    {
                        if (!_lstIncludedDataItems.Contains(item))
                        {
                            _lstIncludedDataItems.Add(item);
                        }
                    }
                }
                RegisterEvents();
            }
        }

        public List<GaldalinPaginationForMultiSelectSource> ListIncludedDataItems
        {
            get { return _lstIncludedDataItems; }
        }

        public void SetDataItemsSource(List<GaldalinPaginationForMultiSelectSource> listAllDataItems)
        {
            ListAllDataItems = listAllDataItems;
        }

        public void ClearAllIncludedItems()
        {
            _lstIncludedDataItems.Clear();
        }

        public void Dispose()
        {
            UnregisterEvents();
            _lstSource = null;
            _lstIncludedDataItems.Clear();
        }

        private void RegisterEvents()
        {
            if (_lstSource == null)
            {
                return;
            }
            foreach (GaldalinPaginationForMultiSelectSource item in _lstSource)
            {
                item.IsIncludedChanged += Item_IsIncludedChanged;
            }
        }

        private void UnregisterEvents()
        {
            if (_lstSource == null)
            {
                return;
            }
            foreach (GaldalinPaginationForMultiSelectSource item in _lstSource)
            {
                item.IsIncludedChanged -= Item_IsIncludedChanged;
            }
        }

        private void Item_IsIncludedChanged(object sender, GaldalinPaginationMultiSelectEventArgs e)
        {
            GaldalinPaginationForMultiSelectSource item = e.PageDataItem;
            if (item.IsIncluded && !_lstIncludedDataItems.Contains(item))
            {
                _lstIncludedDataItems.Add(item);
            }
            else if (!item.IsIncluded)
            {
                _lstIncludedDataItems.Remove(item);
            }
        }
    }

    /// <summary>The search criteria pane of the multi-select dialog: it runs the search and pages its results.</summary>
    public interface ISearchCriteriaView
    {
        int TotalRecordCount { get; }

        IEnumerable EmptyRecord { get; }

        IEnumerable<Field> Fields { get; }

        List<GaldalinPaginationForMultiSelectSource> Run();

        List<GaldalinPaginationForMultiSelectSource> LoadSortOrPagingData(GridDataParameter parameter);

        void ClearAll();

        void InvokeHelp();

        void ExportData(List<GaldalinPaginationForMultiSelectSource> selectedEntities);
    }

    /// <summary>The data side of a grid that fetches its rows page by page.</summary>
    public interface IGridPagingSupport
    {
        bool IsGetCancelled { get; set; }

        void GetNext(int pageLimit);

        void GetAll();
    }

    /// <summary>The multi-select dialog as the products see it.</summary>
    public interface IGaldalinMultiSelectDialog
    {
    }
}
