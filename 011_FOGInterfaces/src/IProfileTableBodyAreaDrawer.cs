/*
 * Table area drawer that receives its body area through Initialize.
 */
namespace FOG.Interfaces
{
    public interface IProfileTableBodyAreaDrawer : IProfileTableAreaDrawer
    {
        void Initialize(IProfileTableBodyArea parentArea);
    }
}
