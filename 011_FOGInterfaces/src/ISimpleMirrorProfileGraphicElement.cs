/*
 * Profile graphic element with a settable graph provider for its profile.
 */
namespace FOG.Interfaces
{
    public interface ISimpleMirrorProfileGraphicElement: IProfileGraphicElement
    {
        IFOGGraphProvider ProfileProvider { set; get; }
    }
}
