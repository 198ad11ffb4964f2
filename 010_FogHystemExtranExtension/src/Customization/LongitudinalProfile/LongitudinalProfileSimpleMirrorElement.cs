/*
 * Simple mirror element of the longitudinal profile, registered under this extension's COM
 * identity. Its InstantiateClone override returns this subclass rather than the shared base type,
 * so clones made through it keep this ProgId and GUID.
 */
using System.Runtime.InteropServices;
using FOG.GraphControls.Controls.Layout.Base;
using Fog.Extension.Customization.LongitudinalProfile;

namespace Fog.HystemExtran.Extension.Customization.LongitudinalProfile
{
  [ClassInterface(ClassInterfaceType.None)]
  [ProgId("Fog.HystemExtran.Extension.Customization.LongitudinalProfile.LongitudinalProfileSimpleMirrorElement")]
  [Guid("262c2009-4e79-45f8-97b8-f68da8177334")]
  [ComVisible(true)]
  public class LongitudinalProfileSimpleMirrorElement: Fog.Extension.Customization.LongitudinalProfile.LongitudinalProfileSimpleMirrorElement
  {
    protected override BaseLongitudinalProfileElement InstantiateClone()
    {
      return new LongitudinalProfileSimpleMirrorElement();
    }
  }
}
