using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Automation.Peers;
using MELRILIX.CommonUIFramework.Controls;
namespace MELRILIX.CommonUIFramework.Controls.Buttons
{
    /// <summary>
    /// Button with expander functionality
    /// </summary>
    public partial class GALDALINCollapsibleList : UserControl,IDisposable
    {
    
            /// <summary>
            /// Initializes a new instance of the <see cref="GALDALINCollapsibleList"/> class.
            /// </summary>
            public GALDALINCollapsibleList()
            {
                InitializeComponent();
            }
    
            #region ISupportDisposable Implementation
          /// <summary>
          /// Disposing managed and unmanaged resources
          /// </summary>
        public void Dispose()
        {
            // Repeated calls are harmless, since every field is null-checked and cleared on the
            // first pass.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
            /// <summary>
            /// Method to dispose resources
            /// </summary>
            /// <param name="disposing">
            /// A <see cref="bool"/>TRUE if need to be disposed or False
            /// </param>
            protected virtual void Dispose(bool disposing)
            {
                if (disposing)
                {
                    if (this.grdmain != null)
                    {
                        // Removes all children so the grid's visuals can be released along with
                        // the control.
                        this.grdmain.Children.RemoveRange(0, this.grdmain.Children.Count);
                        this.grdmain = null;
                    }
    
                    if (this.imgsource != null)
                    {
                       
                        this.imgsource = null;
                    }
    
                    if (this.dropDownButton != null)
                    {
                       
                        this.dropDownButton = null;
                    }
    
                    if (this.chkCollapsibleList != null)
                    {
                     
                        this.chkCollapsibleList = null;
                    }
    
                    if (this.lstCollapsibleList != null)
                    {
                        // Items.Clear throws InvalidOperationException when ItemsSource is set.
                        // This assumes items were added directly.
                        this.lstCollapsibleList.Items.Clear();
                        this.lstCollapsibleList.Style = null;
                        this.lstCollapsibleList = null;
                    }
    
                    // Remove the bindings.
                    this.CommandBindings.Clear();
    
                    // Remove the resources.
                    this.Resources.MergedDictionaries.Clear();
                    // Merged dictionaries are cleared first, then local entries. After this,
                    // resource lookups from this control find nothing local.
                    this.Resources.Clear();
    
                    // Clear the control template.
                    this.Style = null;
                }
            }
            #endregion
        }
    }
