/*
 * Holds per-page state for pagination as a set of linked flags. Setting Include, Exclude,
 * MeetCriteria or Assigned also rewrites the other flags. IsRoleEnabled only takes a new value
 * while IsEnabled is true, so IsEnabled must be set before any flag whose effect on the role
 * should stick. IsIncludedChanged and IsExludedChanged fire only when OnIsIncludedChanged or
 * OnIsExcludedChanged is called, and a listening model uses them to keep its lists in step.
 */
using System;
using System.ComponentModel;

namespace MELRILIX.CommonUIFramework.Controls.PaginationControl
{
    public abstract class GaldalinPaginationExtendedDataSource : INotifyPropertyChanged, ICloneable
    {
        private bool isIncluded;
        private bool isExcluded;
        private bool meetAttributes;
        private bool assigned;
        private bool isEnabled;
        private bool isRoleEnabled;
        private bool isFinancialReportingGroupFlg;

        /// <summary>
        /// Property to hold an unique identifier of this page.
        /// </summary>
        /// <remarks>
        /// This property shoudle contain each page natural id.
        /// </remarks>
        public object Identifier;

        /// <summary>
        /// Property to indicate whether the current element has been included in the Pagination or not.
        /// </summary>
        public virtual bool Include
        {
            get
            {
                return isIncluded;
            }
            set
            {
                isIncluded = value;
                // Including a page clears exclusion and sets Assigned, which in turn pushes the
                // role flag when IsEnabled is true.
                if (value)
                {
                    isExcluded = false;
                    Assigned = true;
                    IsRoleEnabled = true;
                }
                else if (!value)
                {
                    // When a page that is not excluded is un-included, assignment follows
                    // MeetCriteria; if the page is excluded, only isIncluded changes. These
                    // branches write the assigned field directly, so no Assigned notification is
                    // raised. Example: with MeetCriteria false, setting Include false gives
                    // assigned false, the financial flag false, and role false if IsEnabled is
                    // true.
                    if (!isExcluded && meetAttributes)
                    {
                        assigned = true;
                        IsRoleEnabled = true;
                    }
                    else if (!isExcluded && !meetAttributes)
                    {
                        assigned = false;
                        IsRoleEnabled = false;
                        isFinancialReportingGroupFlg = false;
                    }
                }

                // These notifications are raised on every set, even when nothing changed.
                OnPropertyChanged("Include");
                OnPropertyChanged("Exclude");
                OnPropertyChanged("FinancialReportingGroupFlg");
            }
        }

        /// <summary>
        /// Property to indicate whether the current element has been excluded from the Pagination or not.
        /// </summary>
        public bool Exclude
        {
            get
            {
                return isExcluded;
            }
            set
            {
                isExcluded = value;
                // Excluding a page clears inclusion, assignment, the role and the financial flag.
                // Setting Exclude false leaves Include false.
                if (value)
                {
                    isIncluded = false;
                    Assigned = false;
                    IsRoleEnabled = false;
                    isFinancialReportingGroupFlg = false;
                }

                // This runs after the block above. With value false and MeetCriteria true, the
                // page becomes assigned again; with MeetCriteria false, nothing more changes.
                if (!isExcluded && meetAttributes)
                {
                    assigned = true;
                    IsRoleEnabled = true;
                }

                OnPropertyChanged("Include");
                OnPropertyChanged("Exclude");
                OnPropertyChanged("FinancialReportingGroupFlg");
            }
        }

        /// <summary>
        /// Property to hold a value that indicate whether this page meet the filtering criteria or not.
        /// </summary>
        public bool MeetCriteria
        {
            get
            {
                return meetAttributes;
            }
            set
            {
                meetAttributes = value;
                // No notification is raised here, and setting false clears nothing. Only a true
                // value on a page that is not excluded switches Assigned and the role on.
                if (meetAttributes && !isExcluded)
                {
                    Assigned = true;
                    IsRoleEnabled = true;
                }
            }
        }

        /// <summary>
        /// Property return a value about whether this page should be assigned or not.
        /// </summary>
        /// <remarks>
        /// This property will be true/false only if the dependant properties: Exclude and MeetCriteria were set to specific values.
        /// </remarks>
        public bool Assigned
        {
            get
            {
                return assigned;
            }
            set
            {
                // Assigned drives the role flag too, so while IsEnabled is false only assigned
                // changes.
                assigned = value;
                IsRoleEnabled = value;
                OnPropertyChanged("Assigned");
            }
        }

        public bool IsEnabled
        {
            get
            {
                return isEnabled;
            }
            set
            {
                isEnabled = value;
                OnPropertyChanged("IsEnabled");
            }
        }

        public bool IsRoleEnabled
        {
            get
            {
                return isRoleEnabled;
            }
            set
            {
                // The value is dropped while isEnabled is false, but the notification is still
                // raised. Example: with IsEnabled false, IsRoleEnabled = true leaves it false.
                if (isEnabled)
                {
                    isRoleEnabled = value;
                }
                OnPropertyChanged("IsRoleEnabled");
            }
        }


        public bool FinancialReportingGroupFlg
        {
            get
            {
                return isFinancialReportingGroupFlg;
            }
            set
            {
                isFinancialReportingGroupFlg = value;
                OnPropertyChanged("FinancialReportingGroupFlg");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        public event EventHandler<GaldalinPaginationExtendedEventArgs> IsIncludedChanged;

        public event EventHandler<GaldalinPaginationExtendedEventArgs> IsExludedChanged;

        public virtual void OnIsIncludedChanged(GaldalinPaginationExtendedEventArgs e)
        {
            EventHandler<GaldalinPaginationExtendedEventArgs> handler = IsIncludedChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        public virtual void OnIsExcludedChanged(GaldalinPaginationExtendedEventArgs e)
        {
            EventHandler<GaldalinPaginationExtendedEventArgs> handler = IsExludedChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        public object Clone()
        {
            // MemberwiseClone makes a shallow copy: Identifier is shared, and the event delegates
            // are copied too, so the clone reaches the same subscribed handlers.
            return MemberwiseClone();
        }
    }
}
