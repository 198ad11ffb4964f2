/*
 * Legend drawer that is initialized with its legend area and a graphic settings factory, and
 * reports the height it needs.
 */
using FOG.Interfaces.Settings;

namespace FOG.Interfaces
{
  public interface IProfileLegendAreaDrawer : IProfileAreaDrawer
  {
		void Initialize(IProfileLegendArea parentArea, IGraphicSettingsFactory graphicsSettingFactory);

    int GetRequiredHeight(ISimpleDrawer simpleDrawer);
  }
}
