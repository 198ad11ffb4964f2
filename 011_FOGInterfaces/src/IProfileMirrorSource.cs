/*
 * Supplies a longitudinal profile dataset, a background dataset, the current physical domains and
 * the control settings. Three events report that a dataset was replaced, that it was modified
 * (with a keepExtent flag), or that the physical extent changed (with the new domains).
 * RequestRefresh lets a consumer ask for an update.
 */
namespace FOG.Interfaces
{
    public interface IProfileMirrorSource
    {
        ILongitudinalProfileDataset ProfileDataset { get; }
        ILongitudinalProfileDataset BackgroundProfileDataset { get; }
        IDomain2dCollection CurrentPhysicalDomains { get; }

        event OnProfileDatasetReplaced DatasetReplaced;
        event OnProfileDatasetModified DatasetModified;
        event OnPhysicalExtentChanged PhysicalExtentChanged;

        FOG.Interfaces.Settings.ILongitudalProfileControlSetting Settings { get; } 

        void RequestRefresh();
    }

    public delegate void OnProfileDatasetReplaced();
    public delegate void OnProfileDatasetModified(bool keepExtent);
    public delegate void OnPhysicalExtentChanged(IDomain2dCollection currentPhysicalDomains);
}
