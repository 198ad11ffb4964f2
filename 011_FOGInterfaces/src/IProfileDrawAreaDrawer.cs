/*
 * Area drawer that is initialized with its parent draw area and a graphic settings factory.
 */
using FOG.Interfaces.Settings;

namespace FOG.Interfaces
{
	public interface IProfileDrawAreaDrawer : IProfileAreaDrawer
	{
		void Initialize(IProfileDrawArea parentArea, IGraphicSettingsFactory graphicsSettingFactory);
	}
}
