using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TorreZa.Excel.Common;
using Galdalin.TorreZa.Excel.Helper.Messages;

namespace Galdalin.TorreZa.Excel.UserInterface
{
	/// <summary>
	/// Base control with behaviours shared across controls hosted in the task panel.
	/// </summary>
	public class BaseControl : UserControl
	{
		#region Constructor and Destructor

		/// <summary>
		/// Builds the hosted Subpane and wires its expand and collapse handlers; InitializeControl
		/// is not called here, so changes tracking starts from the field default of false.
		/// </summary>
		public BaseControl()
		{
			using (new FunctionTimer())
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
		}

		#endregion

		#region Event Handling

		/// <summary>
		/// Occurs when the <see cref="ChangesExist"/> Flag Changes.
		/// </summary>
		public event EventHandler ChangesExistChanged;

		/// <summary>
		/// Raises the <see cref="ChangesExistChanged"/> Event.
		/// </summary>
		public void OnChangesExistChanged()
		{
			using (new FunctionTimer())
			{
				try
				{
					if (ChangesExistChanged != null)
					{
						ChangesExistChanged(this, EventArgs.Empty);
					}
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					throw;
				}
			}
		}

		/// <summary>
		/// Occurs before the underlying <see cref="Subpane"/> Expands.
		/// </summary>
		public event CancelEventHandler BeforeExpanding
		{
			// Handlers attach straight to the Subpane, so the sender they receive is the Subpane,
			// not this control.
			add
			{
				m_PaneCake.BeforeExpanding += value;
			}
			remove
			{
				m_PaneCake.BeforeExpanding -= value;
			}
		}

		/// <summary>
		/// Occurs before the underlying <see cref="Subpane"/> Collapses.
		/// </summary>
		public event CancelEventHandler BeforeCollapsing
		{
			add
			{
				m_PaneCake.BeforeCollapsing += value;
			}
			remove
			{
				m_PaneCake.BeforeCollapsing -= value;
			}
		}

		/// <summary>
		/// Occurs after the underlying <see cref="Subpane"/> expands.
		/// </summary>
		public event EventHandler AfterExpand
		{
			add
			{
				m_PaneCake.AfterExpand += value;
			}
			remove
			{
				m_PaneCake.AfterExpand -= value;
			}
		}

		/// <summary>
		/// Occurs after the underlying <see cref="Subpane"/> collapses.
		/// </summary>
		public event EventHandler AfterCollapse
		{
			add
			{
				m_PaneCake.AfterCollapse += value;
			}
			remove
			{
				m_PaneCake.AfterCollapse -= value;
			}
		}

		#endregion

		#region Member Variables
		/// <summary>
		/// Indicates whether the user has changed some settings in the control.
		/// </summary>
		private bool m_bChangesExist = false;

		protected int m_PreferredHeight = 0;

		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Created in InitializeComponent, so every member that forwards to it fails if used before
		/// the constructor finishes.
		/// </summary>
		protected CollapsiblePanel.Subpane m_PaneCake;
		#endregion

		#region Properties

		/// <summary>
		/// Indicates whether the user has changed some settings in the control.
		/// </summary>
		/// <remarks>Raising this property will trigger <see cref="OnChangesExistChanged"/></remarks>
		public bool ChangesExist
		{
			get { return m_bChangesExist; }
			// Setting the same value again raises nothing; ChangesExistChanged fires only on a
			// real transition.
			protected set
			{
				if (m_bChangesExist != value)
				{
					m_bChangesExist = value;
					OnChangesExistChanged();
				}
			}
		}
		#endregion

		#region Initialization and De-Initialization

		/// <summary>
		/// Virtual function. Sub class should override this function to do the inital setup for the control.
		/// </summary>
		protected virtual void InitializeControl ()
		{
			using (new FunctionTimer())
			{
				try
				{
					ChangesExist = false;
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					throw;
				}
			}
		}

		/// <summary>
		/// Applies the changes the user has made in this control.
		/// </summary>
		public virtual void Apply ()
		{
			using (FunctionTimer timer = new FunctionTimer())
			{
			}
		}

		/// <summary>
		/// Cancels all changes made in this control.
		/// </summary>
		public virtual void Cancel()
		{
			using (FunctionTimer timer = new FunctionTimer())
			{
				try
				{
					// Cancel discards by re-initialising; subclasses that override
					// InitializeControl must reset their own fields there for Cancel to work.
					InitializeControl();
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					throw;
				}
			}
		}

		public virtual void RefreshPane()
		{
			using (FunctionTimer timer = new FunctionTimer())
			{
				try
				{
					// Order matters: the warning is shown while ChangesExist is still true, before
					// InitializeControl clears it silently.
					ThrowAwayUnsavedChanges();
					InitializeControl();
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					throw;
				}
			}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Discards the changes without applying them the workbook
		/// </summary>
		public void ThrowAwayUnsavedChanges ()
		{
			using (FunctionTimer timer = new FunctionTimer())
			{
				try
				{
					if (ChangesExist)
					{
						// The warning is shown only when changes exist, so calling this repeatedly
						// shows it at most once per set of changes.
						ExcelMessageBox.ShowError (Galdalin_TorreZa_Excel_MessageResources.Msg_ManualTagging_RangeLost);
						ChangesExist = false;
					}
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					throw;
				}
			}
		}

		#region Expand and Collapse

		/// <summary>
		/// Gets whether the underlying <see cref="Subpane"/> is expanded.
		/// </summary>
		public bool IsExpanded
		{
			get
			{
				return m_PaneCake.IsExpanded;
			}
		}

		/// <summary>
		/// See <see cref="Subpane"/> <see cref="Subpane.Expand"/>.
		/// </summary>
		public void Expand()
		{
			using (new FunctionTimer())
			{
				m_PaneCake.Expand();
			}
		}

		/// <summary>
		/// See <see cref="Subpane"/> <see cref="Subpane.Collapse"/>.
		/// </summary>
		public void Collapse()
		{
			using (new FunctionTimer())
			{
				m_PaneCake.Collapse();
			}
		}

		#endregion

		#endregion

		/// <summary>
		/// Exceptions are traced but not rethrown, so a failure here cannot stop the Subpane's
		/// collapse from completing.
		/// </summary>
		private void PaneCake_AfterCollapse(object sender, EventArgs e)
		{
			try
			{
				// The top pane should collapse and float just below the 
				// groupbox that states the context of this control. 
				m_PaneCake.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
				// With AutoSize on, the control shrinks to the collapsed header instead of keeping
				// the pane's height.
				AutoSize = true;
				// Collapsing always discards pending edits, warning the user if any exist.
				ThrowAwayUnsavedChanges ();
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}
		}

		private void PaneCake_AfterExpand(object sender, EventArgs e)
		{
			try
			{
				// The top pane should expand and fill the whole office document 
				// anchored to the bottom of the groupbox that states the context 
				// of this control.
				m_PaneCake.Anchor = (AnchorStyles.Top | AnchorStyles.Left);

				// Turned off so the control keeps the size given by the pane and
				// BaseControl_Resize can drive the Subpane's size.
				AutoSize = false;
				// Expanding re-initialises the control, so any state from before the last collapse
				// is rebuilt.
				InitializeControl();
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}
		}

		#region Implements "Auto-Size" Behaviours in Non-Collapse Scenario

		private void BaseControl_Resize(object sender, EventArgs e)
		{
			try
			{
				// Skipped in the designer so the designed layout is not overwritten.
				if (!DesignMode)
				{
					m_PaneCake.Height = Height;
					m_PaneCake.Width = Width;

					// If the grandchild is not visible, then the 
					// control must shrink its height to the preferred height.
					if (!m_PaneCake.Visible)
					{
						// Setting Height here raises Resize again; that second pass only repeats
						// the same assignments, so the recursion stops.
						Height = m_PreferredHeight;
					}
				}
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}
		}

		#endregion

		#region Helper methods

		/// <summary>
		/// Returns the widest of the current DropDownWidth and every item's text width in the
		/// combo's font; an empty list returns DropDownWidth unchanged. Example: DropDownWidth 100
		/// and items measuring 80 and 132.6 give 133.
		/// </summary>
		public virtual int GetDropDownWidth(System.Windows.Forms.ComboBox cmb)
		{
			float Width = cmb.DropDownWidth;
			float temp = cmb.DropDownWidth;

			foreach (object s in cmb.Items)
			{
				// Measures with this control's Graphics, not the combo's, so both must share the
				// same DPI.
				temp = CreateGraphics().MeasureString(s.ToString(), cmb.Font).Width;

				if (Width < temp)
				{
					Width = temp;
				}
			}

			// Convert.ToInt32 rounds to nearest, with halves going to even, so 132.5 becomes 132
			// and the text may be clipped by a fraction of a pixel.
			return (System.Convert.ToInt32(Width));
		}
		#endregion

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

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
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
			this.m_PaneCake.GradientColorBegin = System.Drawing.Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(230)))), ((int)(((byte)(254)))));
			this.m_PaneCake.GradientColorEnd = System.Drawing.Color.FromArgb(((int)(((byte)(131)))), ((int)(((byte)(170)))), ((int)(((byte)(226)))));
			this.m_PaneCake.GradientHilightColorBegin = System.Drawing.Color.FromArgb(((int)(((byte)(185)))), ((int)(((byte)(204)))), ((int)(((byte)(222)))));
			this.m_PaneCake.GradientHilightColorEnd = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(75)))), ((int)(((byte)(136)))));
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

	}
}
