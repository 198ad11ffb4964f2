/*
 * Resizable graph area drawn through one settable 2D view port.
 */
namespace FOG.Interfaces
{
    public interface ISingleViewPortGraphArea : IGraphArea, IResizableArea
    {
        IViewPort2D ViewPort { set; get; }
    }
}
