/*
 * Profile display element registered under this extension's COM identity. InstantiateClone returns
 * a new instance of this subclass, so clones made through it keep the subclass type and its
 * ProgId.
 */
using System.Runtime.InteropServices;
using FOG.GraphControls.Controls.Layout.Base;

namespace Fog.HystemExtran.Extension.Customization.LongitudinalProfile
{
  [ClassInterface(ClassInterfaceType.None)]
  [ProgId("Fog.HystemExtran.Extension.Customization.LongitudinalProfile.LongitudinalProfileDispayElement")]
  [Guid("3cd2f60a-3bc7-4d6e-b963-8d98d7afc927")]
  [ComVisible(true)]
  public class LongitudinalProfileDispayElement: Fog.Extension.Customization.LongitudinalProfile.LongitudinalProfileDispayElement
  {
    protected override BaseLongitudinalProfileElement InstantiateClone()
    {
      return new LongitudinalProfileDispayElement();
    }
  }
}
