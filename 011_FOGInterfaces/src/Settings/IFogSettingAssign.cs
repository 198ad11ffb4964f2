/*
 * Lets a setting copy itself or assign itself to another setting.
 */
namespace FOG.Interfaces.Settings
{
    public interface IFOGSettingAssign
    {              
        void AssignTo(IBaseSetting value);
        IBaseSetting Copy();
    }
}
