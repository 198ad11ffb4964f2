/*
 * Shows the wait cursor from Start until the returned object is disposed, for example at the end
 * of a using block. Disposing sets the default cursor, not the one that was shown before.
 */
using System;
using System.Windows.Forms;

namespace FOG.Project.GUI
{
    /// <summary>
    /// Changes cursor to wait cursor
    /// </summary>
    public class WaitCursorHelper : IDisposable
    {
        public IDisposable Start()
        {
            Cursor.Current = Cursors.WaitCursor;
            return this;
        }

        #region IDisposable Members

        void IDisposable.Dispose()
        {
            Cursor.Current = Cursors.Default;
        }

        #endregion
    }
}
