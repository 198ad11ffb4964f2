using System;

namespace FOG.Interfaces
{
    /// <summary>
    /// Document events turned into FOG events; call Release to detach.
    /// </summary>
    public interface IFogDocumentEvents
    {
        /// <summary>
        /// At this point command line may have new document name.
        /// </summary>
        event IFOGDocumentEvents_NewDocumentEventHandler NewDocument;

        /// <summary>
        /// At this point command line may have old document name.
        /// </summary>
        event IFOGDocumentEvents_OpenDocumentEventHandler OpenDocument;

        /// <summary>
        /// At this point command line may have no more data at all as it may be build on mxd.
        /// </summary>
        event IFOGDocumentEvents_CloseDocumentEventHandler CloseDocument;
        event IFOGDocumentEvents_BeforeCloseDocumentEventHandler BeforeCloseDocument;

        event IFOGDocumentEvents_ActiveViewChangedEventHandler ActiveViewChanged;

        /// <summary>
        /// Raised when the document is saved.
        /// </summary>
        event EventHandler SaveDocument;

        void Release();
    }
}
