using System;
using System.Windows.Forms;
using Galdalin.TorreZa.Workpaper;
using Galdalin.CommonLibrary.Tracing;

using Galdalin.TorreZa.Word.Common;
using Galdalin.TorreZa.Word.Helper;
using Galdalin.TorreZa.Word.Helper.Messages;

namespace Galdalin.TorreZa.Word.UserInterface
{
    public class BaseControl : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Every visible child lives inside this subpane; the public events and the Expand/Collapse
        /// methods forward to it.
        /// </summary>
        protected CollapsiblePanel.Subpane m_PaneCake;
        /// <summary>
        /// Height restored by the resize handler while the subpane is hidden; it stays 0 unless a
        /// subclass sets it.
        /// </summary>
        protected int m_PreferredHeight;
        private bool m_bChangesExist = false;

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_PaneCake = new CollapsiblePanel.Subpane();
            this.SuspendLayout();
            // 
            // m_PaneCake
            // 
            this.m_PaneCake.AutoSize = true;
            this.m_PaneCake.BackColor = System.Drawing.Color.Transparent;
            this.m_PaneCake.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_PaneCake.GradientColorBegin = System.Drawing.Color.FromArgb(203, 230, 254);
            this.m_PaneCake.GradientColorEnd = System.Drawing.Color.FromArgb(131, 170, 226);
            this.m_PaneCake.GradientHilightColorBegin = System.Drawing.Color.FromArgb(185, 204, 222);
            this.m_PaneCake.GradientHilightColorEnd = System.Drawing.Color.FromArgb(8, 75, 136);
            this.m_PaneCake.HeaderArrowRequired = false;
            this.m_PaneCake.HeaderFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_PaneCake.HeaderNonCollapsible = false;
            this.m_PaneCake.HeaderRequired = true;
            this.m_PaneCake.HighlightColor = System.Drawing.SystemColors.HighlightText;
            this.m_PaneCake.IsAnimated = false;
            this.m_PaneCake.Location = new System.Drawing.Point(0, 0);
            this.m_PaneCake.Name = "m_PaneCake";
            this.m_PaneCake.Padding = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.m_PaneCake.PanelColor = System.Drawing.Color.Transparent;
            this.m_PaneCake.Size = new System.Drawing.Size(255, 94);
            this.m_PaneCake.TabIndex = 1;
            this.m_PaneCake.TabStop = true;
            this.m_PaneCake.Text = "Subpane";
            this.m_PaneCake.AfterExpand += new System.EventHandler(this.PaneCake_AfterExpand);
            this.m_PaneCake.AfterCollapse += new System.EventHandler(this.PaneCake_AfterCollapse);
            // 
            // BaseControl
            // 
            this.DoubleBuffered = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.m_PaneCake);
            this.DoubleBuffered = true;
            this.Name = "BaseControl";
            this.Size = new System.Drawing.Size(255, 94);
            this.Resize += new System.EventHandler(this.BaseControl_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region HookUp events to Pane Cake Methods...
        public event System.ComponentModel.CancelEventHandler BeforeExpanding
        {
            // Handlers attach directly to the subpane, so the sender they receive is the subpane,
            // not this control.
            add { this.m_PaneCake.BeforeExpanding += value; }
            remove { this.m_PaneCake.BeforeExpanding -= value; }
        }

        public event System.ComponentModel.CancelEventHandler BeforeCollapsing
        {
            add { this.m_PaneCake.BeforeCollapsing += value; }
            remove { this.m_PaneCake.BeforeCollapsing -= value; }
        }

        public event System.EventHandler AfterExpand
        {
            add { this.m_PaneCake.AfterExpand += value; }
            remove { this.m_PaneCake.AfterExpand -= value; }
        }

        public event System.EventHandler AfterCollapse
        {
            add { this.m_PaneCake.AfterCollapse += value; }
            remove { this.m_PaneCake.AfterCollapse -= value; }
        }
        #endregion

        /// <summary>
        /// Constructor for the Base Control
        /// </summary>
        public BaseControl()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Initialize the control...
        /// </summary>
        protected virtual void InitializeControl()
        {
            // Set up the initial states for the Apply and Cancel button...
            try
            {
                // Goes through the property, so ChangesExistChanged fires only when the flag
                // actually was true.
                ChangesExist = false;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        } // End InitializeControl()

        /// <summary>
        /// "Apply" - User has decided to go with current changes...
        /// </summary>
        public virtual void Apply()
        // ------------------------
        {
            // Does nothing here beyond timing; subclasses override it to commit their changes.
            using (new FunctionTimer())
            {
            }
        } // End Apply()

        /// <summary>
        /// Cancel - The user realized the changes where not what she was looking for ...
        /// </summary>
        public virtual void Cancel()
        {
            using (FunctionTimer objFT = new FunctionTimer())
            {
                try
                {
                    // reinitialize the control.
                    InitializeControl();

                    // First element of Tab order get's the focus once user has clicked cancel...
                    this.Focus();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        } 

        /// <summary>
        /// Performs pre-checks and re-initializes the UI
        /// </summary>
        /// <returns>true if it succeeded false, otherwise</returns>
        public virtual bool RefreshPane()
        {
            // Unsaved changes are discarded, with a warning, before the control is reset.
            using (FunctionTimer objFT = new FunctionTimer("", this.GetType().ToString()))
            {
                bool bRetVal = false;
                try
                {
                    // Must run before InitializeControl, which clears the flag without warning.
                    this.ThrowAwayUnsavedChanges();
                    InitializeControl();

                    // This returns only true; any failure is rethrown instead of giving false.
                    bRetVal = true;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
                return bRetVal;
            }
        }

        public void ThrowAwayUnsavedChanges()
        {
            try
            {
                // If changes i.e. anything in the combobox or textbox then inform the user...
                if (this.ChangesExist)
                {
                    using (new FunctionTimer())
                    {
                        // The user is told before the flag is cleared, which in turn raises
                        // ChangesExistChanged.
                        WordMessageBox.ShowError(Galdalin_TorreZa_Word_MessageResources.Msg_ManualTagging_RangeLost);

                        // The unsaved changes are discarded.
                        this.ChangesExist = false;
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// HasChangesExistChanged tells the calling class, that something has changed in the current control.
        /// So that we can throw the users away on something IF and ONLY IF, there are any changes !
        /// Otherwise, this control would be throwing a message on EVERY TIME a user selects a row...
        /// </summary>
        public event System.EventHandler ChangesExistChanged;
        public void OnChangesExistChanged()
        // ------------------------------
        {
            using (FunctionTimer objFT = new FunctionTimer(5))
            {
                try
                {
                    // Checked for null because the event may have no subscribers.
                    if (this.ChangesExistChanged != null)
                    {
                        // One of the values have changed...
                        this.ChangesExistChanged(this, EventArgs.Empty);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        } // End OnChangesExistChanged()

        /// <summary>
        /// Indicating if changes existings in the UI
        /// </summary>
        public bool ChangesExist
        {
            get
            {
                return m_bChangesExist;
            }
            protected set
            {
                // Raises the event only on a real change, so setting the same value twice notifies
                // once.
                if (m_bChangesExist != value)
                {
                    m_bChangesExist = value;
                    OnChangesExistChanged();
                }
            }
        }

        public bool IsExpanded
        {
            get
            {
                return m_PaneCake.IsExpanded;
            }            
        }

        public void Expand()
        {
            this.m_PaneCake.Expand();
        }

        public void Collapse()
        {
            this.m_PaneCake.Collapse();
        }

        
        #region Private parts
        /// <summary>
        /// After the Pane collapsed, change some of UI characteristics (Dock, anchor) to adjust the size of the whole pane
        /// </summary>
        private void PaneCake_AfterCollapse(object sender, System.EventArgs e)
        // ----------------------------------------------------------------
        {
            try
            {
                // Anchoring in the parent shall be modified, so that the host panel will be collapsed as well
                this.m_PaneCake.Anchor = (AnchorStyles)(System.Windows.Forms.AnchorStyles.Top
                                                | System.Windows.Forms.AnchorStyles.Left
                                                | System.Windows.Forms.AnchorStyles.Right);
                this.AutoSize = true;

                // Collapsing counts as leaving the pane, so pending edits are discarded with a
                // warning.
                ThrowAwayUnsavedChanges();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        private void PaneCake_AfterExpand(object sender, System.EventArgs e)
        // --------------------------------------------------------------
        {
            try
            {
                // Anchoring in the parent shall be modified, so that the host panel will be expanded as well
                this.m_PaneCake.Anchor = (AnchorStyles)(System.Windows.Forms.AnchorStyles.Top
                                                                | System.Windows.Forms.AnchorStyles.Left);
                // AutoSize is turned off again so the pane keeps the size set by the resize
                // handler.
                this.AutoSize = false;

                // Expanding always starts from a fresh state, which resets ChangesExist.
                this.InitializeControl();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Sets the necessary properties of the pane when the control is resized
        /// </summary>
        private void BaseControl_Resize(object sender, EventArgs e)
        {
            try
            {
                // Skipped in the designer so the layout saved there is not rewritten.
                if (!this.DesignMode)
                {
                    // The subpane is kept the same size as the control.
                    m_PaneCake.Height = this.Height;
                    m_PaneCake.Width = this.Width;

                    //if the pane is hidden, fall back to the preferred height
                    if (!m_PaneCake.Visible)
                        this.Height = m_PreferredHeight;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #region Methods to to set the min width of drop down for a row
        /// <summary>
        /// Used to get the width of the drop down (best size)
        /// </summary>
        /// <param name="cmb">combo box whose drop down width is of interest</param>
        /// <returns>the width the drop down should best be</returns>
        public virtual int GetDropDownWidth(ComboBox cmb)
        {
            float iWidth = (float)cmb.DropDownWidth;
            float iTempWidth = (float)cmb.DropDownWidth;
            // Starts from the current drop-down width, so the result never shrinks below it.
            foreach (Object objItem in cmb.Items)
            {
                // A new Graphics object is created for each item and disposed after measuring.
                using (System.Drawing.Graphics objGraphics = CreateGraphics())
                    iTempWidth = objGraphics.MeasureString(objItem.ToString(),
                                                           cmb.Font).Width;
                if (iWidth < iTempWidth)
                    iWidth = iTempWidth;
            }
            // Rounds the measured float to the nearest integer; a width of 150.5 becomes 150 under
            // the banker's rounding Convert uses.
            return Convert.ToInt32(iWidth);
        }
        #endregion
        #endregion
    }
} // namespace
