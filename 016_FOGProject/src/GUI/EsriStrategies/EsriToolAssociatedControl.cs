/*
 * Base for UI controls that switch a map tool. Derived classes report through ShouldToolBeActive
 * whether the tool should run, raise ToolSwitched when the user acts on them, and reset their look
 * in SynchronizeWithDeactivated. Dispose(bool) is where derived classes drop their event
 * subscriptions.
 */
using System;
using System.Windows.Forms;

namespace FOG.Project.GUI.EsriStrategies
{
    public abstract class EsriToolAssociatedControl : IDisposable
    {
        #region Public API

        public abstract void Initialize();
        public abstract bool ShouldToolBeActive { get; }
        public abstract void SynchronizeWithDeactivated();
        #endregion //API

        #region ToolButton firing

        public event EventHandler ToolSwitched;
        protected void OnToolSwitched()
        {
            // Copying the delegate first means a handler removed on another thread cannot turn
            // this into a call on null.
            var handler = ToolSwitched;
            if( handler != null )
                handler( this, EventArgs.Empty );
        }

        #endregion

        #region Dispose

        ~EsriToolAssociatedControl()
        {
            Dispose( false );
        }
        public void Dispose()
        {
            Dispose( true );
        }
        protected virtual void Dispose( bool disposing )
        {
            if( disposing )
            {
                // The finalizer is suppressed only on explicit Dispose, so a disposed object is
                // not disposed a second time by the finalizer.
                GC.SuppressFinalize( this );
            }         
        }
        #endregion //Dispose
    }
}
