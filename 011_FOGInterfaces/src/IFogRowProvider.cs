/*
 * Base contract for any object that can hand back an IFogRow through a read-only property.
 */
namespace FOG.Interfaces
{
    public interface IFogRowProvider
    {
        IFogRow Row { get; }
    }
}
