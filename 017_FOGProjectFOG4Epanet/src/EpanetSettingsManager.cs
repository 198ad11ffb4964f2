/*
 * Settings manager that hands FogSettingManager an EpanetProjectSettings created for the same
 * project.
 */
using FOG.Interfaces;
using FOG.Project.Settings.Manager;

namespace FOG.Project.FOG4Epanet
{
    internal sealed class EpanetSettingsManager : FogSettingManager
    {
        public EpanetSettingsManager(ICalveNia project)
            : base(project, new EpanetProjectSettings(project))
        {
        }
    }
}
