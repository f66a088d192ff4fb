/// FileName: GALDALINOutlookBar.cs
/// Description: This class defines members of the outlook bar control.
using System.Collections.Generic;
using System.Windows;
using Infragistics.Windows.OutlookBar;
namespace MELRILIX.CommonUIFramework.Controls
{
    public class GALDALINOutlookBar : XamOutlookBar
    {
        #region Class Constructors & Finalizers
        static GALDALINOutlookBar()
        { 
        }
        #endregion
        #region Public Methods
        public GALDALINOutlookBar()
        {
        } 
        /// <summary>
        /// Serializes the current outlook bar.
        /// </summary>
        /// <returns>XML containing outlook bar items, width, and selected state.</returns>
        public string SaveCustomizations()
        {
            // Stays empty when there are no navigation area groups, so callers get an empty string
            // rather than XML.
            string returnValue = string.Empty;
            if (this.NavigationAreaGroups != null && this.NavigationAreaGroups.Count > 0)
            {
                //Serialize the outlook bar.
                GALDALINOutlookCustomization outlookCustomization = new GALDALINOutlookCustomization();
                outlookCustomization.Name = this.Name;
                outlookCustomization.Width = this.Width;
                outlookCustomization.NavigationMaxGroups = this.NavigationAreaMaxGroups;
                outlookCustomization.OutlookGroups = new List<GALDALINOutlookGroupCustomization>();
                // Groups are written in their current display order; LoadCustomizations treats
                // each list position as the target index for that group.
                foreach (GALDALINOutlookBarGroup group in this.Groups)
                {
                    GALDALINOutlookGroupCustomization outlookGroupCustomization = new GALDALINOutlookGroupCustomization();
                    // Groups are identified by Name alone, so groups sharing a name cannot be told
                    // apart on load.
                    outlookGroupCustomization.Name = group.Name;
                    outlookGroupCustomization.IsSelected = group.IsSelected;
                    outlookCustomization.OutlookGroups.Add(outlookGroupCustomization);
                }
                returnValue = Utility.XMLSerialize(outlookCustomization, outlookCustomization.GetType());
            }
            return returnValue;
        }
        /// <summary>
        /// Deserializes and loads the outlook bar.
        /// </summary>
        /// <param name="value">XML containing outlook bar items, width, and selected state.</param>
        public void LoadCustomizations(string value)
        {
            // Null or empty input leaves the bar unchanged, which matches what SaveCustomizations
            // returns for an empty bar.
            if (!string.IsNullOrEmpty(value))
            {
                //Deserialize the existing values.
                GALDALINOutlookCustomization outlookCustomization = new GALDALINOutlookCustomization();
                outlookCustomization = Utility.XMLDeSerialize(value, typeof(GALDALINOutlookCustomization)) as GALDALINOutlookCustomization;
                // If deserialization produces nothing, the method returns before Width or any
                // group changes, so the bar is never partly restored.
                if(outlookCustomization == null)
                {
                    return;
                }    
                // Apply the settings to the outlook bar.
                this.Width = outlookCustomization.Width;
                this.NavigationAreaMaxGroups = outlookCustomization.NavigationMaxGroups;
                // For each saved entry, the live groups are checked by name. Live groups with no
                // saved entry keep their place, and saved names with no live group are ignored.
                for (int j = 0; j < outlookCustomization.OutlookGroups.Count; j++)
                {
                    for (int i = 0; i < this.Groups.Count; i++)
                    {
                        GALDALINOutlookBarGroup groupNew = this.Groups[i] as GALDALINOutlookBarGroup;
                        //Sort the group based on the saved customizations
                        if (outlookCustomization.OutlookGroups[j].Name.Equals(groupNew.Name))
                        {
                            // Selection is copied before the move because i still points at the
                            // matched group at this point.
                            this.Groups[i].IsSelected = outlookCustomization.OutlookGroups[j].IsSelected;
                            // The bound check skips saved positions past the end of the live
                            // collection. This happens when the saved data lists more groups than
                            // the bar now holds.
                            if (i != j && j < this.Groups.Count)
                            {
                                this.Groups.Move(i, j);
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Serializes the current outlook bar without selectin status.
        /// </summary>
        /// <returns>XML containing outlook bar items.</returns>
        public string SaveCustomizationsWithoutSelection()
        {
            // Same output as SaveCustomizations, except IsSelected stays at its default of false
            // in every saved group entry.
            string returnValue = string.Empty;
            if (this.NavigationAreaGroups != null && this.NavigationAreaGroups.Count > 0)
            {
                //Serialize the outlook bar.
                GALDALINOutlookCustomization outlookCustomization = new GALDALINOutlookCustomization();
                outlookCustomization.Name = this.Name;
                outlookCustomization.Width = this.Width;
                outlookCustomization.NavigationMaxGroups = this.NavigationAreaMaxGroups;
                outlookCustomization.OutlookGroups = new List<GALDALINOutlookGroupCustomization>();
                foreach (GALDALINOutlookBarGroup group in this.Groups)
                {
                    GALDALINOutlookGroupCustomization outlookGroupCustomization = new GALDALINOutlookGroupCustomization();
                    outlookGroupCustomization.Name = group.Name;
                    outlookCustomization.OutlookGroups.Add(outlookGroupCustomization);
                }
                returnValue = Utility.XMLSerialize(outlookCustomization, outlookCustomization.GetType());
            }
            return returnValue;
        }
        /// <summary>
        /// Deserializes and loads the outlook bar without selected status.
        /// </summary>
        /// <param name="value">XML containing outlook bar items.</param>
        public void LoadCustomizationsWithoutSelection(string value)
        {
            // Restores Width, maximum groups and order the same way as LoadCustomizations, but
            // never touches IsSelected.
            if (!string.IsNullOrEmpty(value))
            {
                //Deserialize the existing values.
                GALDALINOutlookCustomization outlookCustomization = new GALDALINOutlookCustomization();
                outlookCustomization = Utility.XMLDeSerialize(value, typeof(GALDALINOutlookCustomization)) as GALDALINOutlookCustomization;
                if(outlookCustomization == null)
                {
                    return;
                }    
                // Apply the settings to the outlook bar.
                this.Width = outlookCustomization.Width;
                this.NavigationAreaMaxGroups = outlookCustomization.NavigationMaxGroups;
                for (int j = 0; j < outlookCustomization.OutlookGroups.Count; j++)
                {
                    for (int i = 0; i < this.Groups.Count; i++)
                    {
                        GALDALINOutlookBarGroup groupNew = this.Groups[i] as GALDALINOutlookBarGroup;
                        //Sort the group based on the saved customizations
                        if (outlookCustomization.OutlookGroups[j].Name.Equals(groupNew.Name))
                        {
                            // A saved position is only applied when it is a valid index into the
                            // live Groups collection.
                            if (i != j && j < this.Groups.Count)
                            {
                                this.Groups.Move(i, j);
                            }
                            break;
                        }
                    }
                }
            }
        }

        #endregion
    }
}
