/*
 * Builds the workbook's actions pane: a tab control whose single tab hosts a workpaper properties
 * control docked at the top. In tagging mode it also docks Apply/Cancel buttons at the bottom and
 * subscribes to the properties control's expand, collapse and change events. The shared field
 * m_SelectedPane records which pane is current. The handlers keep the buttons' enabled state in
 * step with that pane's ChangesExist, and size an expanded pane to the tab page height less the
 * buttons' height. Event handlers trace and swallow exceptions, while the constructor and public
 * methods trace and rethrow them.
 */
using System;
using System.Windows.Forms;

using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.WinFormsLib;
using Galdalin.TorreZa.Excel.Presentation;
using Galdalin.TorreZa.DataAccess;

namespace Galdalin.TorreZa.Excel.UserInterface {

	/// <summary>
	/// The UserControl for all KT controls in the Excel Actions Pane.
	/// </summary>
	[System.ComponentModel.ToolboxItem(false)]
	public partial class KtActionsPane : System.Windows.Forms.UserControl 
	{
		#region Constructors & Form Overrides ///////////////////////////////////

		/////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Constructor
		/// </summary>
		/////////////////////////////////////////////////////////////////////
		public KtActionsPane()
		{
			using( FunctionTimer sqt = new FunctionTimer() )
			{
				try
				{
					// Must run first, because the lines below use m_TabControl and its first tab
					// page, which are created here.
					InitializeComponent();

					// Selected, Properties
					m_WorkpaperProperties = new WorkpaperProperties();
					m_WorkpaperProperties.Dock = DockStyle.Top;
					m_TabControl.TabPages[0].Controls.Add( m_WorkpaperProperties );

					// The Apply/Cancel buttons and the expand and collapse handlers exist only in
					// tagging mode, so in other modes m_ApplyCancel stays null.
					if( Globals.ThisWorkbook.KTWorkpaperMode == WorkpaperMode.Tagging )
						TaggingUI();

					// m_SelectedPane is still null at this point, so this call always selects the
					// tab, sets the properties control as current and refreshes it.
					ShowWorkpaperPropertiesPane();
				}
				catch( Exception ex )
				{
					GaldalinTrace.WriteException( ex );
					throw;
				}
			}
		}

		void TaggingUI()
		{
			using( FunctionTimer sqt = new FunctionTimer() )
			{
				try
				{
					// Selected, properties
					m_WorkpaperProperties.BeforeExpanding += 
						new System.ComponentModel.CancelEventHandler( BeforeExpanding );
					m_WorkpaperProperties.AfterExpand += 
						new EventHandler( AfterExpand );
					m_WorkpaperProperties.AfterCollapse += 
						new EventHandler( AfterCollapse );
					m_WorkpaperProperties.ChangesExistChanged += 
						new EventHandler( ChangesExistChanged );

					m_ApplyCancel = new ApplyCancelButton();
					m_ApplyCancel.Dock = DockStyle.Bottom;
					m_ApplyCancel.ApplyClick += new EventHandler( ApplyClick );
					m_ApplyCancel.CancelClick += new EventHandler( CancelClick );
					m_TabControl.TabPages[0].Controls.Add( m_ApplyCancel );   

				}
				catch( Exception ex )
				{
					GaldalinTrace.WriteException( ex );
					throw;
				}
			}
		}
		#endregion Constructors & Form Overrides ////////////////////////////////

		#region Event Handlers //////////////////////////////////////////////////
	
		/////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Collapses the currently selected pane before another pane is expanded.
		/// </summary>
		/// <param name="sender">The pane about to expand.</param>
		/// <param name="e">Used for Cancel.</param>
		/////////////////////////////////////////////////////////////////////
		private void BeforeExpanding( object sender, System.ComponentModel.CancelEventArgs e )
		{
			using( FunctionTimer sqt = new FunctionTimer() )
			{
				try
				{
					// Collapsing the current pane first means only one pane is expanded at a time;
					// the expand is never cancelled through e.
					if( m_SelectedPane != null )
					{
						m_SelectedPane.Collapse();
					}
				}
				catch( Exception ex )
				{
					GaldalinTrace.WriteException( ex );
				}
			}
		}

		private void AfterCollapse( object sender, EventArgs e )
		{
			try
			{
				// With no pane selected, the buttons stay disabled until a pane expands.
				m_SelectedPane = null;
				m_ApplyCancel.EnableDisable( false );
			}
			catch( Exception ex )
			{
				GaldalinTrace.WriteException( ex );
			}
		}

		private void AfterExpand( object sender, EventArgs e )
		{
			try
			{
				// The sender is a subpane, and its parent is the pane that expanded. If that
				// parent is not a BaseControl, the cast yields null, the next line throws, and the
				// exception is only traced.
				m_SelectedPane = ((CollapsiblePanel.Subpane)sender).Parent as BaseControl;
				m_ApplyCancel.EnableDisable( m_SelectedPane.ChangesExist );

				GetMaxPaneHeight(); 
				// margin is reset to 0 by GetMaxPaneHeight, so the pane fills all the height left
				// above the buttons.
				m_SelectedPane.Height = maximumPaneHeight - margin;
			}
			catch( Exception ex )
			{
				GaldalinTrace.WriteException( ex );
			}
		}

		private void ChangesExistChanged( object sender, EventArgs e )
		{
			using( FunctionTimer sqt = new FunctionTimer() )
			{
				try
				{
					if( m_SelectedPane != null )
					{
						m_ApplyCancel.EnableDisable( m_SelectedPane.ChangesExist ); 
					}
				}
				catch( Exception ex )
				{
					GaldalinTrace.WriteException( ex );
				}
			}
		}

		/// <summary>
		/// Adjusts the size of the Actions Pane controls when the form is resized.
		/// </summary>
		private void KtActionsPane_Resize(object sender, EventArgs e)
		{
			try
			{
				// prevent an infinite loop
				if( this.Height !=  0 && this.Width != 0 )
				{
					m_TabControl.Height = this.Height;
					m_TabControl.Width  = this.Width ;

					GetMaxPaneHeight();
	
					if( m_SelectedPane != null )
					{
						// A collapsed pane keeps its height; only an expanded one is stretched to
						// the new space.
						if( m_SelectedPane.IsExpanded )
							m_SelectedPane.Height = maximumPaneHeight - margin;
					}
				}
			}
			catch( Exception ex )
			{
				GaldalinTrace.WriteException( ex );
			}
		}
		#endregion Event Handlers ///////////////////////////////////////////////

		#region Methods /////////////////////////////////////////////////////////

		private void CancelClick( object sender, EventArgs e )
		{
			using( FunctionTimer sqt = new FunctionTimer() )
			{
				try
				{
					// A null m_SelectedPane throws here and is only traced. The buttons are
					// disabled whenever AfterCollapse clears the selection.
					m_SelectedPane.Cancel();
				}
				catch( Exception ex )
				{
					GaldalinTrace.WriteException( ex );
				}
			}
		}

		private void ApplyClick( object sender, EventArgs e )
		{
			using( FunctionTimer sqt = new FunctionTimer() )
			{
				try
				{
					m_SelectedPane.Apply();
				}
				catch( Exception ex )
				{
					GaldalinTrace.WriteException( ex );
				}
			}
		}

		/// <summary>
		/// Gets the amount of space that can be allotted to a BaseControl.
		/// </summary>
		private void GetMaxPaneHeight()
		{
			try
			{
				// For example, the designer's 262-pixel tab page with 30-pixel-high buttons gives
				// 232. Without buttons the whole page height is used.
				maximumPaneHeight = Convert.ToInt32( m_TabControl.TabPages[0].Height );
				if( m_ApplyCancel != null )
					maximumPaneHeight -= m_ApplyCancel.Height;

				margin = 0;
			}
			catch( Exception ex )
			{
				GaldalinTrace.WriteException( ex );
				throw;
			}
		}

		/// <summary>
		/// Unlike the event handlers, this rethrows, so the caller sees a failure to discard the
		/// changes.
		/// </summary>
		public void ThrowAwayUnsavedChanges()
		{
			using( FunctionTimer sqt = new FunctionTimer() )
			{
				try
				{
					if( m_SelectedPane != null )
					{
						m_SelectedPane.ThrowAwayUnsavedChanges();
					}
				}
				catch( Exception ex )
				{
					GaldalinTrace.WriteException( ex );
					throw;
				}
			}
		}

		public void ShowWorkpaperPropertiesPane()
		{
			using( FunctionTimer sqt = new FunctionTimer() )
			{
				try
				{
					// Calling this again while the properties pane is already current does
					// nothing, including no refresh.
					if( m_SelectedPane != m_WorkpaperProperties )
					{
						m_TabControl.SelectTab( m_tpTagging );

						m_SelectedPane = m_WorkpaperProperties;
						m_WorkpaperProperties.RefreshPane();
					}
				}
				catch( Exception ex )
				{
					GaldalinTrace.WriteException( ex );
					throw;
				}
			}
		}

		#endregion Methods //////////////////////////////////////////////////////

		#region Member Variables ////////////////////////////////////////////////

		/// <summary>
		/// Holds 1 until GetMaxPaneHeight first computes the real value.
		/// </summary>
		int			maximumPaneHeight = 1;

		/// <summary>
		/// The pane the buttons act on; it is null after a collapse.
		/// </summary>
		BaseControl m_SelectedPane;

		WorkpaperProperties m_WorkpaperProperties;

		ApplyCancelButton m_ApplyCancel;

		/// <summary>
		/// Always 0, since GetMaxPaneHeight resets it on every call.
		/// </summary>
		private int margin;

		#endregion Member Variables /////////////////////////////////////////////
	}
}
