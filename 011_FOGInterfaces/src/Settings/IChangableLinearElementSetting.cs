/*
 * Adds line styles for the selected and changed states to a drawable element's switch and base
 * line.
 */
namespace FOG.Interfaces.Settings
{
    #region IChangableLinearElementSetting

    public interface IChangableLinearElementSetting: IDrawableLinearElementSetting
    {
        IFOGLineSetting SelectedLine { get; set; }

        IFOGLineSetting ChangedLine { get; set; }
    }

    #endregion

}
