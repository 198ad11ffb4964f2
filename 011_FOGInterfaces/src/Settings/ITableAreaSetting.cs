/*
 * Table styles: title and body cell settings, a getter-only draw switch, and an int SignedDigite
 * setting.
 */
using System.Drawing.Drawing2D;

namespace FOG.Interfaces.Settings
{
    #region ICrossSectionTableAreaSetting
    public interface ITableAreaSetting : IBaseSetting
    {
        IFOGCellSetting TitleTable { get; set; }
        IFOGCellSetting CellTable { get; set; }
        IFOGBoolSetting IsDrawTable { get; }

        IFOGIntSetting SignedDigite { get; set; }
    }

    #endregion
}
