/*
 * Declares handlers for document events. Only the before-close handler returns a value, a bool,
 * while all the others return void.
 */
namespace FOG.Interfaces
{
    public delegate void IFOGDocumentEvents_ActiveViewChangedEventHandler();
    public delegate bool IFOGDocumentEvents_BeforeCloseDocumentEventHandler();
    public delegate void IFOGDocumentEvents_CloseDocumentEventHandler();
    public delegate void IFOGDocumentEvents_NewDocumentEventHandler();
    public delegate void IFOGDocumentEvents_OpenDocumentEventHandler();
}
