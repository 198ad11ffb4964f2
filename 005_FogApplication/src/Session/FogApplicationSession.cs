/*
 * Ties one logon session to an extension and to a workflow built from that extension. An explicit
 * Dispose disposes the workflow and clears both references. The finalizer only clears the
 * references and leaves the workflow alone.
 */
using System;
using Fog.Application.Session;
using FOG.Interfaces;

namespace Fog.Application.Session
{
    public class FogApplicationSession : IFogApplicationSession, IDisposable
    {
        public FogApplicationSession(IFogExtension extension)
        {
            if (extension == null)
            {
                throw new ArgumentNullException("extension");
            }

            Extension = extension;
            ApplicationWorkflow = new FogApplicationWorkflow(Extension);
        }

        ~FogApplicationSession()
        {
            Dispose(false);
        }

        #region Properties

        #region Implementation of IFogApplicationSession

        public IFogExtension Extension { get; private set; }

        public IFogApplicationWorkflow ApplicationWorkflow { get; protected set; }

        #endregion

        #endregion

        #region IDispose implementation

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (ApplicationWorkflow != null)
                {
                    ApplicationWorkflow.Dispose();
                }
                // The finalizer is suppressed only on the explicit path, because once the workflow
                // is disposed the finalizer has no work left.
                GC.SuppressFinalize(this);
            }
            // Both references are cleared on either path, so a disposed session no longer exposes
            // its extension or workflow.
            Extension = null;
            ApplicationWorkflow = null;
        }

        #endregion
    }
}
