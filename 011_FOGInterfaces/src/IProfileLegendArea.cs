/*
 * Horizontal profile legend area with its own legend settings.
 */
using FOG.Interfaces.Settings;

namespace FOG.Interfaces
{
  public interface IProfileLegendArea : IProfileArea, IResizableArea, IHorizontalArea
  {
    IProfileLegendAreaSetting Settings { get; }
  }
}
