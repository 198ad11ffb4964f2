/*
 * Ties a menu item to a map tool: every click raises ToolSwitched, and because ShouldToolBeActive
 * is always true, each click asks for activation. The item keeps no state to reset when the tool
 * is deactivated. Initialize subscribes to Click and Dispose unsubscribes.
 */
using System;
using System.Windows.Forms;

namespace FOG.Project.GUI.EsriStrategies
{
    public class EsriToolAssociatedMenuItem : EsriToolAssociatedControl
    {
        #region Constructor on properties

        public EsriToolAssociatedMenuItem( ToolStripMenuItem toolButton )
        {
            if( toolButton == null )
            {
                throw new ArgumentNullException( "toolButton" );
            }
            ToolButton = toolButton;
        }
        public ToolStripMenuItem ToolButton { get; private set; }

        #endregion

        #region Overrides

        public override void Initialize()
        {
            if( ToolButton == null )
            {
                throw new InvalidOperationException( "ToolButton is null" );
            }
            ToolButton.Click += ToolButtonOnClick;
        }

        public override bool ShouldToolBeActive
        {
            get
            {
                // The item has no checked state, so a click can only mean activate;
                // MapSelectionToolStrategy never takes its deactivate branch for this control.
                return true;
            }
        }

        /// <summary>
        /// Nothing to reset, since no visible state shows whether the tool is active.
        /// </summary>
        public override void SynchronizeWithDeactivated()
        {
        }

        #endregion

        #region Handling ToolButton's state change

        private void ToolButtonOnClick( object sender, EventArgs routedEventArgs )
        {
            OnToolSwitched();
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Unsubscribes Click so the menu item stops calling this object; exceptions are swallowed
        /// so disposal never throws.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            try
            {
                base.Dispose( disposing );
                if( ToolButton != null )
                {
                    ToolButton.Click -= ToolButtonOnClick;
                }
            }
            catch( Exception )
            {
                // ignored
            }
        }

        #endregion //Dispose
    }
}
