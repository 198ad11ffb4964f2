/*
 * Ground level drawn as a line, with an int type selector and both a plain and a gradient area
 * style.
 */
using System;

namespace FOG.Interfaces.Settings
{
    #region IFOGGroundLevelSetting

    public interface IFOGGroundLevelSetting: IDrawableLinearElementSetting, IBaseSetting
    {
        IFOGIntSetting Type { get; set; }

        IFOGAreaSetting Area { get ; set; }

        IFOGGradientAreaSetting GradientArea { get; set; }

    }

    #endregion
}
