using System.Data;

namespace Evdania.Viewer.Core
{
    /// <summary>What the longitudinal section window reads from its launcher.</summary>
    public interface IEvdaniaLaengssschnittLauncher
    {
        string GetLaengsschnittTitle();
        DataSet GetLaengsschnittData(bool forceReload);
        string TextXAchse { get; }
        string TextYAchse { get; }
        double YMinValue { get; }
        double YMaxValue { get; }
    }
}
