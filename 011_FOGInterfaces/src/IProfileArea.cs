/*
 * A resizable profile area that exposes its dataset, its content presentation settings and its
 * main view port.
 */
using FOG.Interfaces.Settings;

namespace FOG.Interfaces
{
  public interface IProfileArea: IResizableArea
  {
    ILongitudinalProfileDataset ProfileDataset { get; }

    IFogContentPresentationSettings ContentPresentationSettings { get; }

    IViewPort2D MainViewPort { get; }
  }
}
