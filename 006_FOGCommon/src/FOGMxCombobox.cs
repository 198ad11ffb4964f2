/*
 * Base for ArcMap toolbar commands that host a drop-down combobox. OnCreated builds the combobox
 * and subscribes to its selection changes. A user-driven selection, one not flagged as internal,
 * signals the completion notify received through OnFocus. If a derived class names a tool, that
 * same selection also makes it the current tool after a demo-mode check.
 */
using System;
using ESRI.ArcGIS.SystemUI;
using FOG.Interfaces;

namespace FOG.Common
{
    public abstract class FOGMxCombobox : FOGMxCommand, IToolControl, IFogToolControl
    {
        #region FIELDS

        protected FOGBaseCombobox m_combobox;
        private ICompletionNotify m_completionNotify;

        #endregion

        #region	CONSTRUCTORS

        public FOGMxCombobox(){}
        #endregion

        #region IFogToolControl Members

        public void ReloadControlView()
        {
        }

        protected override void OnCreated()
        {
            base.OnCreated();

            m_combobox = new FOGBaseCombobox();
            m_combobox.SetMainAttributes("cmbCombobox", 0, 0, 150, 20, System.Windows.Forms.ComboBoxStyle.DropDownList, true);
            // hWnd reads this combobox, so it must not be queried before OnCreated has run.
            m_combobox.SelectedIndexChanged += new EventHandler(OnSelectedIndexChanged);
        }

        public bool OnDrop(esriCmdBarType barType)
        {
            // The combobox can only be dropped onto toolbars, never onto menus or other bar types.
            return barType == esriCmdBarType.esriCmdBarTypeToolbar;
        }

        public void OnFocus(ICompletionNotify complete)
        {
            m_completionNotify = complete;
        }

        public int hWnd
        {
            get { return m_combobox.Handle.ToInt32(); }
        }

        protected virtual void OnSelectedIndexChanged(object sender, EventArgs e)
        {
            // The notify is cleared after use, so completion is signalled at most once per OnFocus
            // call.
            if (m_completionNotify != null && !m_combobox.IsInternalChange)
            {
                m_completionNotify.SetComplete();
                m_completionNotify = null;
            }

            ESRI.ArcGIS.Framework.ICommandItem tool = OnControlSelectToolToActivate;
            if (tool != null && !m_combobox.IsInternalChange)
            {
                var mode = this.GetDemoModeUsage();
                try
                {
                    // If the demo-mode check throws, the empty catch means the tool simply is not
                    // activated and nothing is shown.
                    ValidateDemoMode(mode);
                    this.Context.CurrentTool = tool;
                }
                catch {}
            }
        }

        protected virtual ESRI.ArcGIS.Framework.ICommandItem OnControlSelectToolToActivate
        {
            get{ return null; }
        }
        #endregion
    }
}
