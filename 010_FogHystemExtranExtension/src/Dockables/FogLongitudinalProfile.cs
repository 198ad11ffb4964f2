using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.Dockables
{
    /// <summary>
    /// COM-visible dockable longitudinal profile window; the extension environment registers it for the
    /// dataset type its window shows.
    /// </summary>
    [Guid("1fd172a8-93f2-4d9b-ae54-56043d76bc1b")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Fog.HystemExtran.Extension.Dockables.FogLongitudinalProfile")]
    [ComVisible(true)]
    public sealed class FogLongitudinalProfile : Fog.Extension.Dockables.FogLongitudinalProfile
    {
        /// <summary>
        /// A public parameterless constructor is needed for COM creation.
        /// </summary>
        public FogLongitudinalProfile(){}
    }
}
