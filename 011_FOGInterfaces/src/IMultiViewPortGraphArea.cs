/*
 * A graph area holding a list of view ports, with a call to add a named one and optionally
 * recalculate it.
 */
namespace FOG.Interfaces
{
	public interface IMultiViewPortGraphArea: IGraphArea
	{
		IViewPort2DList ViewPorts { get; set; }

		void AddViewPort(IViewPort2D viewPort, string name, bool recalculateViewPort);
	}
}
