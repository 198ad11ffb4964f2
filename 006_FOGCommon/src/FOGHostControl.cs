/*
 * A check box drawn as a button that hosts an ArcGIS command. Initialize looks up the command item
 * by ProgID, copies its caption, bitmap, checked and enabled state, and keeps the command. A click
 * runs the command and then copies the command's Checked back onto the box. CheckedChanged is
 * raised only during such a click, while ActivationStateChanged fires on every checked change. The
 * check box properties that would alter this behaviour are hidden and have empty setters, so code
 * inside the class changes them by casting to CheckBox.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.SystemUI;
using FOG.Common.Controls.Design;
using FOG.Interfaces;
using ICommand = ESRI.ArcGIS.SystemUI.ICommand;

namespace FOG.Common
{
	[TypeConverter(typeof (FOGHostControlTypeConverter))]
	public partial class FOGHostControl : CheckBox, IFOGHostControl
	{
		/// <summary>
		/// Marks the listed check box properties as not browsable so property browsing hides them.
		/// Every other property gets the base's empty attribute list.
		/// </summary>
		private sealed class FOGHostControlTypeConverter :
			FOGCustomPropertiesTypeConverter<FOGHostControl>
		{
			protected override Attribute[] GetPropertyAttributes(FOGHostControl component, PropertyDescriptor property)
			{
				if (property != null)
				{
					switch (property.Name)
					{
						case "Appearance":
						case "AutoCheck":
						case "CheckAlign":
						case "Checked":
						case "CheckState":
						case "Image":
						case "ImageAlign":
						case "ImageIndex":
						case "ImageKey":
						case "ImageList":
						case "ThreeState":
							return new Attribute[] {BrowsableAttribute.No};
					}
				}
				return EmptyAttributes;
			}
		}

		#region Consts

		/// <summary>
		/// Key for the ActivationStateChanged handlers in the control's Events list.
		/// </summary>
		private static readonly object EventActivationStateChanged = new object();

		#endregion

		private ICommand m_fogMxCommand;
		/// <summary>
		/// True only while OnClick runs the command, so that OnCheckedChanged can tell a
		/// click-driven change from one set in code.
		/// </summary>
		private bool m_userClick;

		public FOGHostControl()
		{
			InitializeComponent();
			((CheckBox) this).Appearance = Appearance.Button;
			((CheckBox) this).AutoCheck = false;
			((CheckBox) this).ThreeState = false;
			((CheckBox) this).ImageAlign = ContentAlignment.MiddleCenter;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[DefaultValue(Appearance.Button)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public new Appearance Appearance
		{
			get { return ((CheckBox) this).Appearance; }
			// Assignments are ignored, and the value set in the constructor stays.
			set { }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[DefaultValue(false)]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new bool AutoCheck
		{
			get { return ((CheckBox) this).AutoCheck; }
			set { }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[DefaultValue(false)]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new bool ThreeState
		{
			get { return ((CheckBox) this).ThreeState; }
			set { }
		}

		[Browsable(false)]
		public new Image Image
		{
			get { return ((CheckBox) this).Image; }
			set { }
		}

		[Browsable(false)]
		[DefaultValue(typeof (ContentAlignment), "MiddleCenter")]
		public new ContentAlignment ImageAlign
		{
			get { return ((CheckBox) this).ImageAlign; }
			set { }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public new int ImageIndex
		{
			get { return ((CheckBox) this).ImageIndex; }
			set { }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public new string ImageKey
		{
			get { return ((CheckBox) this).ImageKey; }
			set { }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public new ImageList ImageList
		{
			get { return ((CheckBox) this).ImageList; }
			set { }
		}

		[Browsable(false)]
		public new CheckState CheckState
		{
			get { return ((CheckBox) this).CheckState; }
			set { }
		}

		[Browsable(false)]
		public new bool Checked
		{
			get { return ((CheckBox) this).Checked; }
			set { }
		}

		#region IFOGHostControl Members

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string Caption
		{
			get { return m_fogMxCommand == null ? string.Empty : m_fogMxCommand.Caption; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		string IFOGHostControl.ProgID { get; set; }

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		bool IFOGHostControl.Checked
		{
			get { return Checked; }
			set { ((CheckBox) this).Checked = value; }
		}


		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		bool IFOGHostControl.Enabled
		{
			get { return this.Enabled; }
			set { this.Enabled = value; }
		}

		void IFOGHostControl.Initialize(IApplication app)
		{
			string caption = string.Empty;
			var h = (IFOGHostControl) this;
			if (h.ProgID != null)
			{
				var context = new ApplicationContext(app);
				// Without a ProgID, or when no item or command is found, no command is kept and
				// clicks do nothing.
				ICommandItem item = context.GetCommandItem(h.ProgID, true, false, -1);
				if (item != null)
				{
					caption = item.Caption;
					ICommand fogCommand = item.Command;
					if (fogCommand != null)
					{
						try
						{
							// The command's Bitmap value is taken as a bitmap handle, and zero
							// means no image. Any failure while converting it is swallowed,
							// leaving the box without an image.
							var bitmapIntPtr = new IntPtr(fogCommand.Bitmap);
							if (bitmapIntPtr != IntPtr.Zero)
							{
								var fogBitmam = new FogBitmap {
									IsTransparentBackground = true,
									Bitmap = Image.FromHbitmap(bitmapIntPtr)
								};
								((CheckBox) this).Image = (Bitmap) fogBitmam;
							}
						}
						catch (Exception)
						{
						}
						// This goes through the base Checked while m_userClick is false, so a
						// change raises only ActivationStateChanged, not CheckedChanged.
						h.Checked = fogCommand.Checked;
						h.Enabled = fogCommand.Enabled;
						m_fogMxCommand = fogCommand;
					}
				}
			}
			// The caption is shown as text only when no bitmap was set.
			if (Image == null)
				Text = caption;
		}

		event EventHandler IFOGHostControl.ActivationStateChanged
		{
			add { Events.AddHandler(EventActivationStateChanged, value); }
			remove { Events.RemoveHandler(EventActivationStateChanged, value); }
		}

		#endregion

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected virtual void OnActivationStateChanged(EventArgs e)
		{
			var handler = (EventHandler) Events[EventActivationStateChanged];
			if (handler != null)
				handler(this, e);
		}

		protected override void OnCheckedChanged(EventArgs e)
		{
			if (m_userClick)
				base.OnCheckedChanged(e);
			OnActivationStateChanged(EventArgs.Empty);
		}

		protected override void OnClick(EventArgs e)
		{
			if (m_fogMxCommand != null)
			{
				m_userClick = true;
				try
				{
					// A command that is an IFOGTool runs only while the box is unchecked, so
					// clicking an active tool does not run it again. Other commands run on every
					// click. Exceptions from the command or the Click handlers are swallowed.
					if ((!(m_fogMxCommand is IFOGTool)) || (!Checked))
					{
						m_fogMxCommand.OnClick();
						base.OnClick(e);
					}
				}
				catch (Exception)
				{
				}
				// The flag is cleared after resyncing, so a state the click changed also raises
				// CheckedChanged.
				((CheckBox) this).Checked = m_fogMxCommand.Checked;
				m_userClick = false;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
					components.Dispose();
				// Drops the command reference so the control no longer holds it after disposal.
				m_fogMxCommand = null;
			}
			base.Dispose(disposing);
		}
	}
}
