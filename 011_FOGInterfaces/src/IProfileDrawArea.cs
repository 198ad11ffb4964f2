/*
 * A profile area that may be the front area, has its own settings and gives a view port for each
 * unit.
 */
using FOG.Interfaces.Settings;

namespace FOG.Interfaces
{
	public interface IProfileDrawArea: IProfileArea, IResizableArea
	{
		bool IsFrontArea { get; }

		IViewPort2D GetViewPortForUnit(string unit);

    IProfileDrawAreaSetting Settings { get; }
	}
}
