/*
 * Settings tree of the time-series editor. The form holds an editor control, which holds a graph
 * control and a text control. The graph control holds a work area with axes, background, draw
 * area, line legend and construct styles. Every interface in this tree extends IBaseSetting, so
 * each level is named and persisted like any other setting.
 */
using System.Drawing.Drawing2D;

namespace FOG.Interfaces.Settings
{
    #region ITimeSeriesEditorFormSetting

    public interface ITSEditorFormSetting : IBaseSetting
    {
        ITSEditorControlSetting TSEditor { get; set; }
    }

    #endregion

    #region ITimeSeriesLegendAreaSetting

    /// <summary>
    /// Legend for the time-series lines, with an area style and a text style.
    /// </summary>
    public interface ITSLineLegendAreaSetting : IBaseSetting
    {
        IFOGAreaSetting Area { get; set; }
        IFOGTextSetting Text { get; set; }
    }

    #endregion

    #region ITimeSeriesWorkAreaSetting

    public interface ITSWorkAreaSetting : IBaseSetting
    {
        IAxisAreaSetting AxisX { get; set; }
        IAxisAreaSetting AxisY { get; set; }
        IBackgroundAreaSetting BackgroundArea { get; set; }
        ITSDrawAreaSetting DrawArea { get; set; }
        ITSLineLegendAreaSetting LineLegendArea { get; set; }
        IFOGCrossingSectionSetting Construct { get; set; }
    }

    #endregion

    #region ITimeSeriesEditorControlSetting

    public interface ITSEditorControlSetting : IBaseSetting
    {
        ITSGraphControlSetting GraphControl { get; set; }
        ITSTextControlSetting TextControl { get; set; }
    }

    #endregion

    #region ITimeSeriesGraphControlSetting

    public interface ITSGraphControlSetting : IBaseSetting
    {
        ITSWorkAreaSetting WorkArea { get; set; }
    }

    #endregion
}
