using FOG.Interfaces;

namespace FogHeInterfaces
{
    /// <summary>
    /// A flow-direction line symbol that can draw its arrow at the middle of the line instead of
    /// at its end.
    /// </summary>
    public interface IHystemExtranDirectionLineSymbol : IFOGDirectedLineSymbol
    {
        bool ShowArrowAtCenter { get; set; }
    }
}
