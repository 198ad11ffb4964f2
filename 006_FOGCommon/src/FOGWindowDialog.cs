/*
 * Hosts one control inside a Windows Forms dialog and exposes it through IFOGWindow. The control
 * is placed in a panel that fills the client area. ShowWindow opens the form modeless. Closing the
 * form raises WindowClosing, where subscribers may cancel the close. When a user resize ends, the
 * hosted control is resized to the panel again. The dialog has no dockable form, so AsDockable
 * gives null.
 */
using System;
using System.Windows.Forms;
using FOG.Interfaces;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.ArcMapUI;


namespace FOG.Common
{
	public class FOGWindowDialog : Form, IFOGWindow
	{
		#region Private properties

		private Control m_mainControl = null;

		private System.ComponentModel.IContainer components = null;
		private Panel pnlPlaceholder;

		#endregion

		#region Constructors

		public FOGWindowDialog()
		{
			InitializeComponent();
		}

		public FOGWindowDialog(Control mainControl) : this()
		{
			m_mainControl = mainControl;
			this.SuspendLayout();
			// The control starts at the panel's origin with the panel's current size; after the
			// user resizes the form, ResizeEnd copies the size again.
			m_mainControl.Location = new System.Drawing.Point( 0, 0 );
			m_mainControl.Size = pnlPlaceholder.Size;
			m_mainControl.TabIndex = 0;
			m_mainControl.Name = "m_mainControl";
			pnlPlaceholder.Controls.Add( m_mainControl );

			// Passing false resumes without forcing an immediate layout pass.
			this.ResumeLayout( false );
		}
		#endregion

		#region IFOGWindow Members

		public bool IsVisible()
		{
			return this.Visible;
		}

		public void ShowWindow()
		{
			if ( !IsVisible() )
			{
				// Show with an owner opens the form modeless, owned by the application window, so
				// it stays above that window.
				this.Show( ApplicationContext.Current.ApplicationWnd );
			}
		}

		public void CloseWindow()
		{
			this.Close();
		}

		public object WindowData
		{
			get { return m_mainControl; }
		}

		public IDockableWindow AsDockable()
		{
			// A dialog has no dockable counterpart, so callers asking for one get null.
			return null;
		}

		public virtual void DisposeWindow() { }

		public string WindowCaption
		{
			get { return this.Text; }
			set { this.Text = value; }
		}

		public event System.ComponentModel.CancelEventHandler WindowClosing;
		#endregion

		#region Private Methods
		private void FOGWindowDialog_FormClosing( object sender, FormClosingEventArgs e )
		{
			// Copying the event to a local before the null check keeps an unsubscribe between
			// check and call from leaving a null delegate.
			System.ComponentModel.CancelEventHandler handler = WindowClosing;
			// Cancel is cleared before the handlers run, so only a subscriber can keep the form
			// open.
			e.Cancel = false;
			if ( handler != null )
			{
				handler( sender, e );
			}
		}

		private void FOGWindowDialog_Resize( object sender, EventArgs e )
		{

		}

		private void FOGWindowDialog_ResizeEnd( object sender, EventArgs e )
		{
			m_mainControl.Size = pnlPlaceholder.Size;
			m_mainControl.Refresh();
		}

		#endregion

		#region Designer code

		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// The panel is anchored on all four sides at (2,2) with size 669x484 in a 672x487 client
		/// area, so it keeps a 2-pixel top/left and 1-pixel right/bottom margin as the form grows.
		/// </summary>
		private void InitializeComponent()
		{
			this.pnlPlaceholder = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// pnlPlaceholder
			// 
			this.pnlPlaceholder.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
				| System.Windows.Forms.AnchorStyles.Left )
				| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.pnlPlaceholder.Location = new System.Drawing.Point( 2, 2 );
			this.pnlPlaceholder.Name = "pnlPlaceholder";
			this.pnlPlaceholder.Size = new System.Drawing.Size( 669, 484 );
			this.pnlPlaceholder.TabIndex = 1;
			// 
			// FOGWindowDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size( 672, 487 );
			this.Controls.Add( this.pnlPlaceholder );
			this.MaximizeBox = false;
			this.Name = "FOGWindowDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler( this.FOGWindowDialog_FormClosing );
			this.Resize += new System.EventHandler( this.FOGWindowDialog_Resize );
			this.ResizeEnd += new System.EventHandler( this.FOGWindowDialog_ResizeEnd );
			this.ResumeLayout( false );
		}

		#endregion
	}
}
