/*
 * Shows one local workpaper side by side with a duplicate of it, found in a list of workpapers, in
 * a three-column list of fields. The constructor only stores the local workpaper, the candidate
 * list and an information list. The Load handler then searches the candidates for a duplicate and,
 * if it finds one, adds one row per field: the label, then the local value, then the remote value.
 * Any exception during loading is traced, which can leave the list empty or partly filled, and the
 * OK button closes the form.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ServiceModel;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.PersistentBDS;
using Galdalin.KnowledgeCoach.DataModel;
using Galdalin.KnowledgeCoach.DataObjects;
using Galdalin.KnowledgeCoach.ContentLibrary;
using Galdalin.KnowledgeCoach.WorkpaperManager;
using Galdalin.KnowledgeCoach.OpenXmlAPI;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonControls;
#endregion Using directives

namespace Galdalin.KnowledgeCoach.Services.UI
    {
    public class WorkpaperDetails : System.Windows.Forms.Form
        {
        #region Member variables
        /// <summary>
        /// Candidates searched in Load for a duplicate of the local workpaper; Find is called on it
        /// without a null check whenever the local workpaper is set.
        /// </summary>
        private Galdalin.KnowledgeCoach.Interface.BaseWorkpaperDefinitionList m_DuplicationWorkpapers = null;
        /// <summary>
        /// When this is null, Load adds no rows and the dialog shows an empty list.
        /// </summary>
        private Galdalin.KnowledgeCoach.Interface.BaseWorkpaperDefinition m_binderLocalWorkpaper = null;
        /// <summary>
        /// Queried by instance ID, converted to a string, for the name, index, dates and user
        /// fields of both the local and the remote workpaper.
        /// </summary>
        private Galdalin.KnowledgeCoach.Interface.WorkpaperInformationList m_WorkpaperInfoList = null;
        #endregion Member variables

        /// <summary>
        /// Only stores the arguments; nothing is read from them until the form's Load event runs.
        /// </summary>
        public WorkpaperDetails(Galdalin.KnowledgeCoach.Interface.BaseWorkpaperDefinitionList duplicateWorkpapers,
                                Galdalin.KnowledgeCoach.Interface.BaseWorkpaperDefinition  binderLocalWorkpaper,
                                Galdalin.KnowledgeCoach.Interface.WorkpaperInformationList wpInfoList)
            {
            InitializeComponent();          
            m_DuplicationWorkpapers = duplicateWorkpapers;
            m_binderLocalWorkpaper = binderLocalWorkpaper;
            m_WorkpaperInfoList = wpInfoList;
            }

        #region control event handlers
        private void WorkpaperDetails_Load(object sender, System.EventArgs e)
            {
            try
                {
                // Clearing first means a second Load cannot stack a duplicate set of rows under
                // the first.
                lvwDuplicateWorkpaperDetails.Items.Clear();
                if(m_binderLocalWorkpaper != null)
                    {
                    // Beyond the title and container, the data binding key and reference tag must
                    // also match after trimming and upper-casing, so " ab1 " matches "AB1". The
                    // differing instance ID keeps the local workpaper from matching itself. Find
                    // returns the first match or null, and a null property on either side throws
                    // inside the predicate, which the outer catch traces.
                    Galdalin.KnowledgeCoach.Interface.BaseWorkpaperDefinition bwb = m_DuplicationWorkpapers.Find(
                        delegate(Galdalin.KnowledgeCoach.Interface.BaseWorkpaperDefinition pred)
                        { // this predicate looks for the matching title and container id
                        return ((m_binderLocalWorkpaper.TitleID.Trim().ToUpper() == pred.TitleID.Trim().ToUpper())
                            && (m_binderLocalWorkpaper.DataBindingInfo.DataBindingKey.Trim().ToUpper() == pred.DataBindingInfo.DataBindingKey.Trim().ToUpper())
                            && (m_binderLocalWorkpaper.DataBindingInfo.MajorContainerList.Trim().ToUpper() == pred.DataBindingInfo.MajorContainerList.Trim().ToUpper())
                            && (m_binderLocalWorkpaper.ReferenceTag.Trim().ToUpper() == pred.ReferenceTag.Trim().ToUpper())
                            && (m_binderLocalWorkpaper.InstanceID != pred.InstanceID));
                        });

                    // Without a matching duplicate there is nothing to compare, and the list stays
                    // empty.
                    if(bwb != null)
                        {
                        // Either lookup may return null; every cell below then falls back to an
                        // empty string, so a missing record shows blank cells instead of throwing.
                        WorkpaperInformation localWpInfo = m_WorkpaperInfoList.GetWorkpaperByInstanceID(m_binderLocalWorkpaper.InstanceID.ToString());
                        WorkpaperInformation remoteWpInfo = m_WorkpaperInfoList.GetWorkpaperByInstanceID(bwb.InstanceID.ToString());

                        // Looked up from the duplicate's title ID only; its title matched the
                        // local one apart from case and spaces, so the same value fills both
                        // columns of the title rows.
                        Galdalin.KnowledgeCoach.Interface.BaseTitleVersionData bwbBTD = Galdalin.KnowledgeCoach.ContentLibrary.ContentLibrary.GetTitleVersion(bwb.TitleID);
                        
                        // Cell order is label, local, remote, which lines up with the Field, Local
                        // File Room and Remote Location columns added in InitializeComponent.
                        var item = new System.Windows.Forms.ListViewItem(
                            new[] 
                            {
                            "Name",
                            localWpInfo != null ? localWpInfo.WorkpaperName : string.Empty, 
                            remoteWpInfo != null ? remoteWpInfo.WorkpaperName : string.Empty 
                            });
                        this.lvwDuplicateWorkpaperDetails.Items.Add(item);

                        item = new System.Windows.Forms.ListViewItem(
                            new[] 
                            {
                            "Index",
                            localWpInfo != null ? localWpInfo.WorkpaperIndex : string.Empty,
                            remoteWpInfo != null ? remoteWpInfo.WorkpaperIndex : string.Empty,
                            });
                        this.lvwDuplicateWorkpaperDetails.Items.Add(item);

                        // The title name cells show whatever the title version object's ToString
                        // returns.
                        item = new System.Windows.Forms.ListViewItem(
                            new[] 
                            {
                            "Title name",
                            bwbBTD != null ? bwbBTD.ToString() : string.Empty,
                            bwbBTD != null ? bwbBTD.ToString() : string.Empty,
                            });
                        this.lvwDuplicateWorkpaperDetails.Items.Add(item);

                        item = new System.Windows.Forms.ListViewItem(
                            new[] 
                            {
                            "Title version",
                            bwbBTD != null ? bwbBTD.Version : string.Empty,
                            bwbBTD != null ? bwbBTD.Version : string.Empty
                            });
                        this.lvwDuplicateWorkpaperDetails.Items.Add(item);

                        // Dates are formatted with the default ToString, so their text follows the
                        // current culture.
                        item = new System.Windows.Forms.ListViewItem(
                            new[] 
                            {
                            "Data Created",
                            localWpInfo != null ? localWpInfo.DateCreated.ToString() : string.Empty,
                            remoteWpInfo != null ? remoteWpInfo.DateCreated.ToString() : string.Empty,
                            });
                        this.lvwDuplicateWorkpaperDetails.Items.Add(item);

                        item = new System.Windows.Forms.ListViewItem(
                            new[] 
                            {
                            "Checkout by",
                            localWpInfo != null ? localWpInfo.CheckoutBy : string.Empty,
                            remoteWpInfo != null ? remoteWpInfo.CheckoutBy : string.Empty,
                            });
                        this.lvwDuplicateWorkpaperDetails.Items.Add(item);

                        item = new System.Windows.Forms.ListViewItem(
                            new[] 
                            {
                            "Modified By",
                            localWpInfo != null ? localWpInfo.ModifiedBy : string.Empty,
                            remoteWpInfo != null ? remoteWpInfo.ModifiedBy : string.Empty,
                            });
                        this.lvwDuplicateWorkpaperDetails.Items.Add(item);

                        item = new System.Windows.Forms.ListViewItem(
                            new[] 
                            {
                            "Assigned to",
                            localWpInfo != null ? localWpInfo.AssignedTo : string.Empty,
                            remoteWpInfo != null ? remoteWpInfo.AssignedTo : string.Empty,
                            });
                        this.lvwDuplicateWorkpaperDetails.Items.Add(item);

                        item = new System.Windows.Forms.ListViewItem(
                            new[] 
                            {
                            "Modified Time",
                            localWpInfo != null ? localWpInfo.ModifiedTime.ToString() : string.Empty,
                            remoteWpInfo != null ? remoteWpInfo.ModifiedTime.ToString() : string.Empty,
                            });
                        this.lvwDuplicateWorkpaperDetails.Items.Add(item);
                        }
                    }
                
                }
            catch(Exception e1)
                {
                // The error is only traced; the form still opens and shows whatever rows were
                // added before the failure.
                GaldalinTrace.WriteException(e1);
                }
            }

        /// <summary>
        /// The button also carries DialogResult.Cancel, so the caller sees Cancel when the form
        /// closes this way.
        /// </summary>
        private void cmdOK_Click(object sender, System.EventArgs e)
            {
            Close();
            }
        #endregion control event handlers

        #region Windows Form Designer generated code
        #region Member variables
        /// <summary>
        /// Container for designer components, disposed together with the form in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ListView lvwDuplicateWorkpaperDetails;
        private System.Windows.Forms.ColumnHeader colField;
        private System.Windows.Forms.ColumnHeader colLocalFile;
        private System.Windows.Forms.ColumnHeader colRemoteLocation;
        private System.Windows.Forms.Button cmdOK;
        #endregion Member variables

        /// <summary>
        /// Managed components are released only when disposing is true; the base form always gets
        /// the call so its own handles are freed.
        /// </summary>
        protected override void Dispose(bool disposing)
            {
            if(disposing)
                {
                if(components != null)
                    components.Dispose();
                }

            base.Dispose(disposing);
            }

        /// <summary>
        /// Sets up the list view in Details mode, with column widths of 132, 212 and 217 that add
        /// up to 561, fitting inside its 576-pixel width. It also makes the OK button the
        /// CancelButton, so Escape closes the form too, and wires the Load handler that fills the
        /// rows.
        /// </summary>
        private void InitializeComponent()
            {
            this.lvwDuplicateWorkpaperDetails = new System.Windows.Forms.ListView();
            this.colField = new System.Windows.Forms.ColumnHeader();
            this.colLocalFile = new System.Windows.Forms.ColumnHeader();
            this.colRemoteLocation = new System.Windows.Forms.ColumnHeader();
            this.cmdOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lvwDuplicateWorkpaperDetails
            // 
            this.lvwDuplicateWorkpaperDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right))));
            this.lvwDuplicateWorkpaperDetails.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colField,
            this.colLocalFile,
            this.colRemoteLocation});
            this.lvwDuplicateWorkpaperDetails.FullRowSelect = true;
            this.lvwDuplicateWorkpaperDetails.GridLines = true;
            this.lvwDuplicateWorkpaperDetails.Location = new System.Drawing.Point(12, 12);
            this.lvwDuplicateWorkpaperDetails.Name = "lvwDuplicateWorkpaperDetails";
            this.lvwDuplicateWorkpaperDetails.ShowItemToolTips = true;
            this.lvwDuplicateWorkpaperDetails.Size = new System.Drawing.Size(576, 260);
            this.lvwDuplicateWorkpaperDetails.TabIndex = 5;
            this.lvwDuplicateWorkpaperDetails.UseCompatibleStateImageBehavior = false;
            this.lvwDuplicateWorkpaperDetails.View = System.Windows.Forms.View.Details;
            // 
            // colField
            // 
            this.colField.Text = "Field";
            this.colField.Width = 132;
            // 
            // colLocalFile
            // 
            this.colLocalFile.Text = "Local File Room";
            this.colLocalFile.Width = 212;
            // 
            // colRemoteLocation
            // 
            this.colRemoteLocation.Text = "Remote Location";
            this.colRemoteLocation.Width = 217;
            // 
            // cmdOK
            // 
            this.cmdOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdOK.Location = new System.Drawing.Point(488, 277);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(100, 25);
            this.cmdOK.TabIndex = 6;
            this.cmdOK.Text = "OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // WorkpaperDetails
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdOK;
            this.ClientSize = new System.Drawing.Size(600, 308);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.lvwDuplicateWorkpaperDetails);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WorkpaperDetails";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Synchronization Conflict Detail";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.WorkpaperDetails_Load);
            this.ResumeLayout(false);

            }
        #endregion Windows Form Designer generated code
        }
    }
