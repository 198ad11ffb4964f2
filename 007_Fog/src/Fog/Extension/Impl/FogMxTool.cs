using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ESRI.ArcGIS.ADF.BaseClasses;
using ESRI.ArcGIS.ADF.CATIDs;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;

namespace Fog.Extension.Impl
{
	/// <summary>
	/// Базовый класс для всех команд плагина
	/// с поддержкой инструментов
	/// </summary>
	public abstract class FogMxTool : FogBaseMxCommandItem, ESRI.ArcGIS.SystemUI.ITool, IFOGTool
	{
		/// <summary>
		/// Returning early on an unchanged value keeps a repeated set from touching the button
		/// manager and Context.CurrentTool again.
		/// </summary>
		public sealed override bool CheckedState
		{
			get { return base.CheckedState; }
			set
			{
				if (CheckedState == value)
					return;

				try
				{
					base.CheckedState = value;
					if (Extension != null)
					{
						if (value)
							Extension.ButtonManager.CheckToolButton(ButtonProgID);
						else
						{
							// Unchecking clears every tool button, not only this one, and also
							// drops the current tool.
							Extension.ButtonManager.UncheckToolButtons();
						    Context.CurrentTool = null;
						}
					}
				}
				catch (Exception ex)
				{
				    // A failure here is shown to the user and never propagates to whoever set the
				    // property.
				    Context.ShowErrorMessage(ex.ToString());
				}
			}
		}

		[System.Xml.Serialization.XmlIgnore]
        public string CursorName
		{
			get { return m_cursorName; }
			// Null or empty leaves CurrentCursor as it was. Otherwise the name must be a manifest
			// resource of this tool's assembly. If the name is bad, the failure is only traced and
			// the previous cursor stays.
			set
			{
				m_cursorName = value;
				if (!string.IsNullOrEmpty(m_cursorName))
				{
					try
					{
						this.CurrentCursor = new Cursor(this.GetType().Assembly.GetManifestResourceStream(this.m_cursorName));
					}
					catch (Exception ex)
					{
						Trace.WriteLine(ex.Message, string.Format("Invalid cursor: '{0}'", this.m_cursorName));
					}
				}
			}
		}
        protected IFogMapSelection m_mapSelection;
		private string m_cursorName = string.Empty;

		[System.Xml.Serialization.XmlIgnore]
        public Cursor CurrentCursor { get; set; }

		#region FogBaseMxCommand members

		protected FogMxTool()
			: base()
		{
		}

		/// <summary>
		/// Tools stay disabled until a user is logged in through the configuration manager.
		/// </summary>
		protected override bool IsEnabled()
		{
			return base.IsEnabled()
                && Extension.ConfigurationManager.CurrentUser != null;
		}

		protected override void OnCreated()
		{
			try
			{
				// Registration failures are swallowed, so the tool still exists but is unknown to
				// the button manager.
				Extension.ButtonManager.AddTool(this);
				Trace.WriteLine(string.Format(">>Registred to BM: '{0}'", ButtonProgID));
			}
			catch { }
		}

		#endregion

		#region ITool Members

		#region ESRI Classbale Tool members

        /// <summary>
        /// The flag makes a click that arrives while an earlier OnClick is still running be ignored
        /// instead of re-entering it.
        /// </summary>
        private bool m_clicking;
		public sealed override void OnClick()
		{
		    if (!m_clicking)
		    {
                m_clicking = true;

		        try
                {
                    DemoModeUsage demoMode = GetDemoModeUsage();
                    // The demo-mode check runs before the tool is checked, so a rejected click
                    // never checks the button.
                    ValidateDemoMode(demoMode);

                    // The tool is checked before OnClicked runs. If OnClicked throws,
                    // Context.CurrentTool is cleared in the handlers below.
                    this.CheckedState = true;
                    this.OnClicked();
                }
                catch (FOG.License.DemoLicenseException demoLicEx)
                {
                    Context.ShowInfoMessage(demoLicEx.Message);
                    Context.CurrentTool = null;
                }
                catch (Exception ex)
                {
                    Context.ShowErrorMessage(ex.Message);
                    Context.CurrentTool = null;
                }

                m_clicking = false;
            }
		}

		/// <summary>
		/// The cursor is passed to ArcGIS as a raw handle. Without a cursor of its own, the tool
		/// shows the default arrow.
		/// </summary>
		int ESRI.ArcGIS.SystemUI.ITool.Cursor
		{
			get
			{
				if (this.CurrentCursor != null)
					return this.CurrentCursor.Handle.ToInt32();

				IntPtr handle = Cursors.Default.Handle;
				return handle.ToInt32();
			}
		}

		/// <summary>
		/// If OnDeactivate throws, result stays true and the tool is deactivated and unchecked
		/// anyway. Only an explicit false keeps it active.
		/// </summary>
		bool ESRI.ArcGIS.SystemUI.ITool.Deactivate()
		{
			bool result = true;
			try
			{
				result = this.OnDeactivate();
			}
			catch (Exception)
			{
			}

			if (result)
				this.CheckedState = false;

			return result;
		}

		#endregion

		public virtual bool OnDeactivate()
		{
			return true;
		}

		public virtual bool OnContextMenu(int x, int y)
		{
			return true;
		}

		/// <summary>
		/// Map events reach the selection only while one exists. Key-up is never forwarded.
		/// </summary>
		public virtual void OnDblClick()
		{
            if (m_mapSelection != null)
                m_mapSelection.OnDblClick();
		}

		public virtual void OnKeyDown(int keyCode, int shift)
		{
            if (m_mapSelection != null)
                m_mapSelection.OnKeyDown(keyCode, shift);
		}

		public virtual void OnKeyUp(int keyCode, int shift)
		{
		}

		public virtual void OnMouseDown(int button, int shift, int x, int y)
		{
            if (m_mapSelection != null)
                m_mapSelection.OnMouseDown(button, shift, x, y);
		}

		public virtual void OnMouseMove(int button, int shift, int x, int y)
		{
            if (m_mapSelection != null)
                m_mapSelection.OnMouseMove(button, shift, x, y);
		}

		public virtual void OnMouseUp(int button, int shift, int x, int y)
		{
            if (m_mapSelection != null)
                m_mapSelection.OnMouseUp(button, shift, x, y);
		}

		public virtual void Refresh(int hdc)
		{
            if (m_mapSelection != null)
                m_mapSelection.Refresh(hdc);
		}

		#endregion

		#region IFOGMapSelectionTool Members

		public virtual void OnStartSelect()
		{
		}

		public virtual void OnStopSelect(IGeometry selection)
		{
		}

		public virtual void OnBreakSelect()
		{
		}

		#endregion

		public virtual void OnDeactiveTool()
		{
		}

		#region ArcGIS Component Category Registration
		/// <summary>
		/// Required method for ArcGIS Component Category registration -
		/// Do not modify anything in this method! The only event you should use is the one with the comment
		/// 'Add any code that should run after registration.'
		/// </summary>
		/// <param name="registerType">Type, that should be registered under ArcGIS menus</param>
		[ComVisible(false)]
		[ComRegisterFunction]
		static void RegisterFunction(Type registerType)
		{
			// Registration and unregistration must stay mirrored, both using the MxCommands and
			// ControlsCommands categories.
			ArcGISCategoryRegistration(registerType);
		}

		/// <summary>
		/// Required method for ArcGIS Component Category unregistration -
		/// Do not modify anything in this method! The only event you should use is the one with the comment
		/// 'Add any code that should run after unregistration.'
		/// </summary>
		/// <param name="registerType">Type, that should be unregistered under ArcGIS menus</param>
		[ComVisible(false)]
		[ComUnregisterFunction]
		static void UnregisterFunction(Type registerType)
		{
			ArcGISCategoryUnregistration(registerType);
		}

		/// <summary>
		/// Иначе регистрируемся в категориях...
		/// </summary>
		/// <param name="registerType"></param>
		static void ArcGISCategoryRegistration(Type registerType)
		{
			// "{{{0}}}" wraps the GUID in braces, giving HKEY_CLASSES_ROOT\CLSID\{<guid>}.
			string strRegKey = string.Format("HKEY_CLASSES_ROOT\\CLSID\\{{{0}}}", registerType.GUID);
			MxCommands.Register(strRegKey);

			ControlsCommands.Register(strRegKey);
		}

		/// <summary>
		/// Required method for ArcGIS Component Category unregistration -
		/// Do not modify anything in this method!
		/// </summary>
		/// <param name="registerType">Type, that should be unregistered under ArcGIS menus</param>
		static void ArcGISCategoryUnregistration(Type registerType)
		{
			string strRegKey = string.Format("HKEY_CLASSES_ROOT\\CLSID\\{{{0}}}", registerType.GUID);
			MxCommands.Unregister(strRegKey);

			ControlsCommands.Unregister(strRegKey);
		}
		#endregion
	}
}
