using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.Customization.LongitudinalProfile
{
  /// <summary>
  /// This extension's COM-registered property page of the profile elements.
  /// </summary>
  [ClassInterface(ClassInterfaceType.None)]
  [ProgId("Fog.HystemExtran.Extension.Customization.LongitudinalProfile.ProfileElementPropertyPage")]
  [Guid("1d3e61c1-63ef-49b5-bd7d-1704f04b0da4")]
  [ComVisible(true)]
  public class ProfileElementPropertyPage: Fog.Extension.Customization.LongitudinalProfile.ProfileElementPropertyPage
  {
  }
}
