/*
 * Internal contract for a resizable graph area that holds a longitudinal profile dataset and its
 * content presentation settings, and takes a drawer factory that can be set but not read back.
 */
using FOG.Interfaces;
using FOG.Interfaces.Settings;

namespace FOG.GraphControls.Interfaces
{
    internal interface ILongitudinalProfileArea : IGraphArea, IResizableArea
    {
        ILongitudinalProfileDataset ProfileDataset { get; set; }
        IFogContentPresentationSettings ContentPresentationSettings { get; set; }
        IProfileDrawersFactory DrawerFactory { set; }
    }
}
