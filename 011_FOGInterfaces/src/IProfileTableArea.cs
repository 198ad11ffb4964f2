/*
 * Resizable horizontal table area that exposes its settings, the minimum height it needs, and the
 * texts used for missing values and missing units.
 */
using System;
using FOG.Interfaces.Settings;

namespace FOG.Interfaces
{
    public interface IProfileTableArea : IProfileArea, IResizableArea, IHorizontalArea
    {
        ITableAreaSetting Settings { get; }
        String NoValueText { get; }
        Int32 MinRequiredHeight { get; }
        String NoUnit { get; }
    }
}
