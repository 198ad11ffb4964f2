/*
 * Ties a checkbox to a map tool: its checked state says whether the tool should be active, and
 * each user change of that state raises ToolSwitched. When the tool is ended elsewhere,
 * SynchronizeWithDeactivated clears the box under an internal-update flag, so that change does not
 * raise ToolSwitched again. Initialize must be called to start listening, and Dispose stops it.
 */
using System;
using System.Windows.Forms;

namespace FOG.Project.GUI.EsriStrategies
{
    public class EsriToolAssociatedCheckbox : EsriToolAssociatedControl
    {
        #region Constructor on properties

        /// <summary>
        /// True only while SynchronizeWithDeactivated changes Checked, so the handler can tell
        /// changes made by code from user clicks.
        /// </summary>
        private bool m_isInternalUpdate;

        public EsriToolAssociatedCheckbox( CheckBox toolButton )
        {
            if(toolButton==null)
            {
                throw new ArgumentNullException("toolButton");
            }
            ToolButton = toolButton;
        }
        public CheckBox ToolButton { get; private set; }

        #endregion

        #region Overrides

        public override void Initialize()
        {
            if(ToolButton==null)
            {
                throw new InvalidOperationException("ToolButton is null");
            }
            // Calling Initialize twice subscribes the handler twice, and each user change would
            // then raise ToolSwitched twice.
            ToolButton.CheckedChanged += ToolButtonOnChecked;
        }

        public override bool ShouldToolBeActive
        {
            get
            {
                return ToolButton.Checked;
            }
        }

        public override void SynchronizeWithDeactivated()
        {
            m_isInternalUpdate=true;
            try
            {
                if(ToolButton.Checked)
                {
                    ToolButton.Checked = false;
                }
            }
            finally
            {
                // Reset in finally, so a throwing setter cannot leave later user changes silenced.
                m_isInternalUpdate=false;
            }
        }

        #endregion

        #region Handling ToolButton's state change

        private void ToolButtonOnChecked( object sender, EventArgs routedEventArgs )
        {
            if( m_isInternalUpdate )
            {
                return;
            }
            OnToolSwitched();
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Unsubscribes so the checkbox stops calling this object. Exceptions are swallowed so that
        /// disposal, including from the finalizer, does not throw.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            try
            {
                base.Dispose( disposing );
                if( ToolButton != null )
                {
                    ToolButton.CheckedChanged -= ToolButtonOnChecked;
                }
            }
            catch(Exception)
            {
                // ignored
            }
        }

        #endregion //Dispose
    }
}
