/*
 * Base for commands that show a ToolStrip as a host toolbar control: it hands the strip's window
 * handle to the host, accepts placement only on toolbars and keeps the completion callback passed
 * on focus. Derived classes create the strip and drop-down button in the shared protected fields.
 */
namespace Fog.Extension.Impl
{
    using System;
    using System.Windows.Forms;
    using ESRI.ArcGIS.SystemUI;
    using ESRI.ArcGIS.Framework;
    using FOG.Interfaces;

    /// <summary>
    /// Abstract base class that wraps toolstrip
    /// </summary>
    public abstract class FogMxMenuControl : FogMxCommand, IToolControl, IFogToolControl, ICalveNiaChangeListener
    {
        protected ToolStrip m_toolStrip;
        protected ToolStripDropDownButton m_dropDownButton;
        /// <summary>
        /// Stored by OnFocus; not read in this class.
        /// </summary>
        protected ICompletionNotify m_completionNotify;

        #region IToolControl Member

        public bool OnDrop(esriCmdBarType barType)
        {
            // Only toolbars accept the control; menus and other bar types are refused.
            if (barType == esriCmdBarType.esriCmdBarTypeToolbar)
            {
                return true;
            }

            return false;
        }


        public void OnFocus(ICompletionNotify complete)
        {
            m_completionNotify = complete;
        }

        public int hWnd
        {
            get
            {
                try
                {
                    // Reading Handle creates the window handle if needed; 0 is returned when the
                    // strip is unset or handle creation throws.
                    if (m_toolStrip != null)
                    {
                        return m_toolStrip.Handle.ToInt32();
                    }
                }
                catch (Exception)
                {
                    // explicit intended not to do anything
                }

                return 0;
            }
        }

        /// <summary>
        /// Reloads the control view.
        /// </summary>
        public void ReloadControlView()
        {
        }

        #endregion
    }
}
