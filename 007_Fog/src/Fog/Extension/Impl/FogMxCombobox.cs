/*
 * Wraps a FOGBaseCombobox as a command-bar control. OnCreated builds a 150×20 drop-down list and
 * subscribes to its selection changes, and ArcGIS reaches the control through hWnd. When the user
 * changes the selection and the combobox does not flag the change as internal, the notifier saved
 * by OnFocus is signalled once. A derived class can also name a tool to make current, subject to
 * the demo-mode check.
 */
using System;
using System.Windows.Forms;
using ESRI.ArcGIS.ADF.BaseClasses;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.SystemUI;
using FOG.Common;
using FOG.Interfaces;

namespace Fog.Extension.Impl
{
	/// <summary>
	/// Базовый класс для команд-комбобоксов плагина
	/// с поддержкой инструментов
	/// </summary>
	public abstract class FogMxCombobox : FogMxCommand, IFogToolControl
	{
	    protected FOGBaseCombobox m_combobox;
        
        private ICompletionNotify m_completionNotify;

		#region EsriBaseCommand members

		protected override void OnCreated()
		{
            base.OnCreated();
			m_combobox = new FOGBaseCombobox();
			m_combobox.SetMainAttributes(
                "cmbCombobox", 0, 0, 150, 20, ComboBoxStyle.DropDownList, true);
			m_combobox.SelectedIndexChanged += new EventHandler(this.OnSelectedIndexChanged);
		}

		#endregion

		#region IFogToolControl Members

		/// <summary>
		/// Метод-заглушка
		/// </summary>
		public void ReloadControlView()
		{
			// nothing to do...
		}

		#endregion

		#region IToolControl Members

		/// <summary>
		/// Only toolbars accept the control; every other bar type returns false.
		/// </summary>
		public bool OnDrop(esriCmdBarType barType)
		{
			return (barType == esriCmdBarType.esriCmdBarTypeToolbar);
		}

		public void OnFocus(ICompletionNotify complete)
		{
			// Held until the next non-internal selection change, which signals it and then clears
			// it.
			m_completionNotify = complete;
		}

		public int hWnd
		{
			get { return this.m_combobox.Handle.ToInt32(); }
		}

		#endregion

		protected virtual void OnSelectedIndexChanged(object sender, EventArgs e)
		{
			if (this.m_completionNotify != null && !m_combobox.IsInternalChange)
			{
				m_completionNotify.SetComplete();
				m_completionNotify = null;
			}

            ICommandItem commandItem = OnControlSelectToolToActivate;

            if (commandItem != null && !m_combobox.IsInternalChange)
            {
                DemoModeUsage demoMode = GetDemoModeUsage();
                // Any failure, including a demo-mode validation failure, is swallowed, so the
                // current tool stays as it was.
                try
                {
                    ValidateDemoMode(demoMode);
                    Context.CurrentTool = commandItem;
                }
                catch
                {
                }
            }
		}

        /// <summary>
        /// Null by default, so selection changes activate no tool unless a derived class overrides
        /// this.
        /// </summary>
        protected virtual ICommandItem OnControlSelectToolToActivate
        {
            get { return null; }
        }
	}
}
