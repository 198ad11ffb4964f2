/*
 * Exposes a ToolStrip as an ArcMap tool control: ArcMap hosts the strip by its window handle, only
 * toolbars accept a drop, and the completion notifier given on focus is kept. The strip and
 * drop-down button are created by subclasses.
 */
namespace FOG.Common
{
    #region Using directives

    using ESRI.ArcGIS.SystemUI;

    using FOG.Interfaces;
    using System;
    using System.Windows.Forms;

    #endregion

    /// <summary>
    /// Represents the FogMxMenu.
    /// Class is not serializable - name is taken from the ProgID registry entry
    /// attached as an attribute on the class.
    /// </summary>
    public abstract class FogMxMenuControl : FOGMxCommand, IToolControl, IFogToolControl, ICalveNiaChangeListener
    {
        protected ToolStrip m_toolStrip;
        protected ToolStripDropDownButton m_dropDownButton;
        protected ICompletionNotify m_completionNotify;

        #region IToolControl

        public bool OnDrop(esriCmdBarType barType)
        {
            return barType == esriCmdBarType.esriCmdBarTypeToolbar;
        }

        public void OnFocus(ICompletionNotify complete)
        {
            m_completionNotify = complete;
        }

        /// <summary>
        /// Reports 0 while the strip is null or its handle cannot be obtained.
        /// </summary>
        public int hWnd
        {
            get
            {
                try
                {
                    if(m_toolStrip != null)
                        return m_toolStrip.Handle.ToInt32();
                }
                catch (Exception)
                {
                }
                return 0;
            }
        }

        public void ReloadControlView()
        {
        }
        #endregion
    }
}
