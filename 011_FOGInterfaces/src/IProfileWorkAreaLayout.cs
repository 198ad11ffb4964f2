/*
 * Lays out the subareas of the work area passed to Initialize.
 */
namespace FOG.Interfaces
{
    public interface IProfileWorkAreaLayout
    {
        void Initialize(IProfileWorkArea parentArea);
        void UpdateSubareaLayouts(ISimpleDrawer simpleDrawer);
    }
}
