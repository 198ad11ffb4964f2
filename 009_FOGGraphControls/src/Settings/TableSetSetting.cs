/*
 * Builds and queries the default row list of a configurable table in which each row describes one
 * displayed value: its name, caption, unit, engine, visibility, precision and text length. When
 * defaults are initialized, rows shared by all engines are added first, then rows for
 * HystemExtran, Epanet and Mouse. Every add goes through the private AddRowSetting, which builds
 * an IFOGCellInfoSetting and passes it to the base class for the engine it was added for. The name
 * and visibility lists read CurrentContainer and keep only rows tagged NoDefined or the current
 * engine, so engine-neutral rows appear next to those of the active engine.
 */
using System.Collections.Generic;
using FOG.Common.Properties;
using FOG.Interfaces;
using FOG.Interfaces.Settings;

namespace FOG.GraphControls.Settings
{
  /// <summary>
  /// Rows added by InitailizeOwnDefaults pass isVisible true exactly for captions without a prefix
  /// and false for every prefixed result row. A fresh table therefore shows the unprefixed rows and
  /// keeps the result rows hidden.
  /// </summary>
  internal class TableSetSetting : EngineDependentValuesSetSetting, ITableSetSetting
  {
    #region class members
    /// <summary>
    /// Used whenever a row is added with a negative precision. AddRowSetting and AddTextRowSetting
    /// always pass -1, so their rows end up with 2 decimals.
    /// </summary>
    private const int DEFAULT_PRECISION = 2;
    /// <summary>
    /// Mouse flow rows get three decimals, one more than Mouse level rows.
    /// </summary>
    private const int MOUSE_FLOW_PRECISION = 3;
    private const int MOUSE_LEVEL_PRECISION = 2;
    private const int HE_PRECISION = 2;
    private const int EPANET_PRECISION = 2;

    /// <summary>
    /// Text length stored when a row is added with a negative length. Every non-text overload
    /// passes -1, so those rows get 0.
    /// </summary>
    private const int DEFAULT_LENGTH = 0;

    #endregion

    #region class Init

    /// <summary>
    /// Only hands the name to the base; rows are created later, when InitailizeOwnDefaults runs.
    /// </summary>
    public TableSetSetting(string settingName)
      : base(settingName)
    {
    }

    #endregion

    #region IBaseSetting implementation

    /// <summary>
    /// Base defaults are set first, then rows are added in a fixed order: shared rows,
    /// HystemExtran, Epanet, Mouse. AddRowSetting skips a name that is already in the container
    /// chosen for the engine, so within one container the first call for a name decides its
    /// caption, unit and precision. If several engines share a container, an engine added earlier
    /// wins for names such as PipeSlope.
    /// </summary>
    protected override void InitailizeOwnDefaults()
    {
      base.InitailizeOwnDefaults();

      AddRowsForAllEngines();
      // The HystemExtran builder takes its engine as an argument; here it receives
      // ProjectTypes.HystemExtran, and that value is both stored in the rows and used to pick
      // their container.
      AddRowsForHystemExtranEngine(ProjectTypes.HystemExtran);
      AddRowsForEpanetEngine();
      AddRowsForMouseEngine();
    }

    #endregion

    #region Initialization

    /// <summary>
    /// Rows tagged NoDefined belong to no single engine, so NameCaptionSet and VisibleOrderNameSet
    /// include them whatever CurrentEngine is. All of them are visible and use the default
    /// precision of 2.
    /// </summary>
    private void AddRowsForAllEngines()
    {
      AddRowSetting(LongitudinalProfileConstants.ManholeID, Resources.MANHOLE_ID,
                    Resources.UNIT_NO, true, ProjectTypes.NoDefined);
      AddRowSetting(LongitudinalProfileConstants.PipeID, Resources.PIPE_ID, Resources.UNIT_NO, true,
                    ProjectTypes.NoDefined);
      AddRowSetting(LongitudinalProfileConstants.PipeDimension, Resources.PIPE_DIAMETER,
                    Resources.UNIT_NO, true, ProjectTypes.NoDefined);
      AddRowSetting(LongitudinalProfileConstants.PipeLength, Resources.PIPE_LENGTH,
                    Resources.UNIT_M, true, ProjectTypes.NoDefined);
      AddRowSetting(LongitudinalProfileConstants.PipeRoughness, Resources.PIPE_ROUGHNESS,
                    Resources.UNIT_NO, true, ProjectTypes.NoDefined);
      AddRowSetting(LongitudinalProfileConstants.PipeLevels, Resources.PIPE_LEVELS,
                    Resources.UNIT_M, true, ProjectTypes.NoDefined);
    }

    /// <summary>
    /// Mouse slope uses UNIT_PROMILLE, where HystemExtran uses UNIT_PERCENT. Level rows get two
    /// decimals and flow rows three. Only the hidden result rows carry the Mouse caption prefix.
    /// </summary>
    private void AddRowsForMouseEngine()
    {
      // Caption prefix for result rows, e.g. the MOUSE resource, then ": ", then the flow caption.
      string s = Resources.MOUSE + ": ";

      // Added through the plain overload, so precision falls back to 2.
      AddRowSetting(LongitudinalProfileConstants.PipeSlope, Resources.SLOPE, Resources.UNIT_PROMILLE,
                    true, ProjectTypes.Mouse);
      AddNumericRowSetting(LongitudinalProfileConstants.ManholeTop, Resources.MANHOLE_TOP_CURVE_NAME,
                    Resources.UNIT_M, true, MOUSE_LEVEL_PRECISION, ProjectTypes.Mouse);
      AddNumericRowSetting(LongitudinalProfileConstants.ManholeBottom, Resources.MANHOLE_BOTTOM_CURVE_NAME,
                    Resources.UNIT_M, true, MOUSE_LEVEL_PRECISION, ProjectTypes.Mouse);
      AddNumericRowSetting(LongitudinalProfileConstants.Mouse.Node.SurfaceLevel, Resources.MANHOLE_SURFACE_CURVE_NAME,
                    Resources.UNIT_M, true, MOUSE_LEVEL_PRECISION, ProjectTypes.Mouse);
      AddNumericRowSetting(LongitudinalProfileConstants.Mouse.CurrentFlow, s + Resources.PIPE_CURRENT_FLOW,
                    Resources.UNIT_CBM_S, false, MOUSE_FLOW_PRECISION, ProjectTypes.Mouse);
      AddNumericRowSetting(LongitudinalProfileConstants.Mouse.CurrentWaterLevel, s + Resources.MOUSE_CURRENT_LEVEL,
                    Resources.UNIT_M, false, MOUSE_LEVEL_PRECISION, ProjectTypes.Mouse);
      AddNumericRowSetting(LongitudinalProfileConstants.Mouse.MaxWaterLevel, s + Resources.MAX_WATER_LEVEL,
                    Resources.UNIT_M, false, MOUSE_LEVEL_PRECISION, ProjectTypes.Mouse);
      AddNumericRowSetting(LongitudinalProfileConstants.Mouse.MaxFlow, s + Resources.PIPE_MAX_FLOW,
                    Resources.UNIT_CBM_S, false, MOUSE_FLOW_PRECISION, ProjectTypes.Mouse);
    }

    /// <summary>
    /// Node result rows get the emOut caption prefix and link result rows get eOut. Every numeric
    /// row uses two decimals. Flows and demands use UNIT_L_S, where the Mouse flow rows use
    /// UNIT_CBM_S.
    /// </summary>
    private void AddRowsForEpanetEngine()
    {
      string emOut = Resources.EPANET_M + ": ";
      string eOut = Resources.EPANET_E + ": ";

      // Same name as the Mouse and HystemExtran slope rows. The duplicate check only looks in the
      // container for Epanet, so the caption and unit given here apply only if no row of that name
      // is already in that container.
      AddRowSetting(LongitudinalProfileConstants.PipeSlope,
                    Resources.SLOPE, Resources.UNIT_PROMILLE, true, ProjectTypes.Epanet);

#region Instantaneous parameters
      AddNumericRowSetting(LongitudinalProfileConstants.Epanet.Node.CurDemand,
                           emOut + Resources.TABLE_SETTING_CUR_DEMAND, Resources.UNIT_L_S, false,
                           EPANET_PRECISION, ProjectTypes.Epanet);
      AddNumericRowSetting(LongitudinalProfileConstants.Epanet.Node.CurPressure,
                           emOut + Resources.TABLE_SETTING_CUR_PRESSURE, Resources.UNIT_MWC, false,
                           EPANET_PRECISION, ProjectTypes.Epanet);
      AddNumericRowSetting(LongitudinalProfileConstants.Epanet.Node.CurQuality,
                           emOut + Resources.TABLE_SETTING_CUR_QUALITY, Resources.UNIT_NO, false,
                           EPANET_PRECISION, ProjectTypes.Epanet);
      AddNumericRowSetting(LongitudinalProfileConstants.Epanet.Node.CurTotalHead,
                           emOut + Resources.TABLE_SETTING_CUR_TOTAL_HEAD, Resources.UNIT_M_KM, false,
                           EPANET_PRECISION, ProjectTypes.Epanet);

      AddNumericRowSetting(LongitudinalProfileConstants.Epanet.Link.CurFlow,
                           eOut + Resources.TABLE_SETTING_CUR_FLOW, Resources.UNIT_L_S, false,
                           EPANET_PRECISION, ProjectTypes.Epanet);
      AddNumericRowSetting(LongitudinalProfileConstants.Epanet.Link.CurFrictionFactor,
                           eOut + Resources.TABLE_SETTING_CUR_FRICTIONFACTOR, Resources.UNIT_NO, false,
                           EPANET_PRECISION, ProjectTypes.Epanet);
      AddNumericRowSetting(LongitudinalProfileConstants.Epanet.Link.CurHeadLoss,
                           eOut + Resources.TABLE_SETTING_CUR_HEADLOSS, Resources.UNIT_M_KM, false,
                           EPANET_PRECISION, ProjectTypes.Epanet);
      AddNumericRowSetting(LongitudinalProfileConstants.Epanet.Link.CurPipeQuality,
                           eOut + Resources.TABLE_SETTING_CUR_PIPEQUALITY, Resources.UNIT_NO, false,
                           EPANET_PRECISION, ProjectTypes.Epanet);
      AddNumericRowSetting(LongitudinalProfileConstants.Epanet.Link.CurReactionRate,
                           eOut + Resources.TABLE_SETTING_CUR_REACTIONRATE, Resources.UNIT_NO, false,
                           EPANET_PRECISION, ProjectTypes.Epanet);
      AddNumericRowSetting(LongitudinalProfileConstants.Epanet.Link.CurSetting,
                           eOut + Resources.TABLE_SETTING_CUR_SETTING, Resources.UNIT_NO, false,
                           EPANET_PRECISION, ProjectTypes.Epanet);
      AddNumericRowSetting(LongitudinalProfileConstants.Epanet.Link.CurVelocity,
                           eOut + Resources.TABLE_SETTING_CUR_VELOCITY, Resources.UNIT_M_S, false,
                           EPANET_PRECISION, ProjectTypes.Epanet);
      // Status goes through the non-numeric overload, which passes precision -1, so it still gets
      // the default of 2.
      AddRowSetting(LongitudinalProfileConstants.Epanet.Link.CurStatus,
                           eOut + Resources.TABLE_SETTING_STATUS, Resources.UNIT_NO, false, ProjectTypes.Epanet);
#endregion

#region Average parameters
      // This block holds node averages, node maxima and node minima, followed by link averages.
      // Link maxima and minima follow in the next two regions.
      AddNumericRowSetting(LongitudinalProfileConstants.Epanet.Node.AvrDemand,
                           emOut + Resources.TABLE_SETTING_AVR_DEMAND, Resources.UNIT_L_S, false,
                           EPANET_PRECISION, ProjectTypes.Epanet);
      AddNumericRowSetting(LongitudinalProfileConstants.Epanet.Node.AvrPressure, 
                           emOut + Resources.TABLE_SETTING_AVR_PRESSURE, Resources.UNIT_MWC, false,
                           EPANET_PRECISION, ProjectTypes.Epanet);
      AddNumericRowSetting(LongitudinalProfileConstants.Epanet.Node.AvrQuality, 
                           emOut + Resources.TABLE_SETTING_AVR_QUALITY, Resources.UNIT_NO, false,
                           EPANET_PRECISION, ProjectTypes.Epanet);
      AddNumericRowSetting(LongitudinalProfileConstants.Epanet.Node.AvrTotalHead,
                           emOut + Resources.TABLE_SETTING_AVR_TOTAL_HEAD, Resources.UNIT_M_KM, false,
                           EPANET_PRECISION, ProjectTypes.Epanet);

      AddNumericRowSetting(LongitudinalProfileConstants.Epanet.Node.MaxDemand,
                           emOut + Resources.TABLE_SETTING_MAX_DEMAND, Resources.UNIT_L_S, false,
                           EPANET_PRECISION, ProjectTypes.Epanet);
      AddNumericRowSetting(LongitudinalProfileConstants.Epanet.Node.MaxPressure, 
                           emOut + Resources.TABLE_SETTING_MAX_PRESSURE, Resources.UNIT_MWC, false,
                           EPANET_PRECISION, ProjectTypes.Epanet);
      AddNumericRowSetting(LongitudinalProfileConstants.Epanet.Node.MaxQuality, 
                           emOut + Resources.TABLE_SETTING_MAX_QUALITY, Resources.UNIT_NO, false,
                           EPANET_PRECISION, ProjectTypes.Epanet);
      AddNumericRowSetting(LongitudinalProfileConstants.Epanet.Node.MaxTotalHead, 
                           emOut + Resources.TABLE_SETTING_MAX_TOTAL_HEAD, Resources.UNIT_M_KM, false,
                           EPANET_PRECISION, ProjectTypes.Epanet);

      AddNumericRowSetting(LongitudinalProfileConstants.Epanet.Node.MinDemand, 
                           emOut + Resources.TABLE_SETTING_MIN_DEMAND, Resources.UNIT_L_S, false,
                           EPANET_PRECISION, ProjectTypes.Epanet);
      AddNumericRowSetting(LongitudinalProfileConstants.Epanet.Node.MinPressure, 
                           emOut + Resources.TABLE_SETTING_MIN_PRESSURE, Resources.UNIT_MWC, false,
                           EPANET_PRECISION, ProjectTypes.Epanet);
      AddNumericRowSetting(LongitudinalProfileConstants.Epanet.Node.MinQuality, 
                           emOut + Resources.TABLE_SETTING_MIN_QUALITY, Resources.UNIT_NO, false,
                           EPANET_PRECISION, ProjectTypes.Epanet);
      AddNumericRowSetting(LongitudinalProfileConstants.Epanet.Node.MinTotalHead, 
                           emOut + Resources.TABLE_SETTING_MIN_TOTAL_HEAD, Resources.UNIT_M_KM, false,
                           EPANET_PRECISION, ProjectTypes.Epanet);
      AddNumericRowSetting(LongitudinalProfileConstants.Epanet.Link.AvrFlow, eOut + Resources.TABLE_SETTING_AVR_FLOW,
                           Resources.UNIT_L_S, false,
                           EPANET_PRECISION, ProjectTypes.Epanet);
      AddNumericRowSetting(LongitudinalProfileConstants.Epanet.Link.AvrFrictionFactor,
                           eOut + Resources.TABLE_SETTING_AVR_FRICTION_FACTOR, Resources.UNIT_NO, false,
                           EPANET_PRECISION, ProjectTypes.Epanet);
      AddNumericRowSetting(LongitudinalProfileConstants.Epanet.Link.AvrHeadLoss,
                           eOut + Resources.TABLE_SETTING_AVR_HEAD_LOSS, Resources.UNIT_M_KM, false,
                           EPANET_PRECISION, ProjectTypes.Epanet);
      AddNumericRowSetting(LongitudinalProfileConstants.Epanet.Link.AvrPipeQuality,
                           eOut + Resources.TABLE_SETTING_AVR_PIPE_QUALITY, Resources.UNIT_NO, false,
                           EPANET_PRECISION, ProjectTypes.Epanet);
      AddNumericRowSetting(LongitudinalProfileConstants.Epanet.Link.AvrReactionRate,
                           eOut + Resources.TABLE_SETTING_AVR_REACTION_RATE, Resources.UNIT_NO, false,
                           EPANET_PRECISION, ProjectTypes.Epanet);
      AddNumericRowSetting(LongitudinalProfileConstants.Epanet.Link.AvrSetting,
                           eOut + Resources.TABLE_SETTING_AVR_SETTING, Resources.UNIT_NO, false,
                           EPANET_PRECISION, ProjectTypes.Epanet);
      AddNumericRowSetting(LongitudinalProfileConstants.Epanet.Link.AvrVelocity,
                           eOut + Resources.TABLE_SETTING_AVR_VELOCITY, Resources.UNIT_M_S, false,
                           EPANET_PRECISION, ProjectTypes.Epanet);
#endregion

#region Maximum parameters
      AddNumericRowSetting(LongitudinalProfileConstants.Epanet.Link.MaxFlow,
                           eOut + Resources.TABLE_SETTING_MAX_FLOW, Resources.UNIT_L_S, false,
                           EPANET_PRECISION, ProjectTypes.Epanet);
      AddNumericRowSetting(LongitudinalProfileConstants.Epanet.Link.MaxFrictionFactor,
                           eOut + Resources.TABLE_SETTING_MAX_FRICTION_FACTOR, Resources.UNIT_NO, false,
                           EPANET_PRECISION, ProjectTypes.Epanet);
      AddNumericRowSetting(LongitudinalProfileConstants.Epanet.Link.MaxHeadLoss,
                           eOut + Resources.TABLE_SETTING_MAX_HEAD_LOSS, Resources.UNIT_M_KM, false,
                           EPANET_PRECISION, ProjectTypes.Epanet);
      AddNumericRowSetting(LongitudinalProfileConstants.Epanet.Link.MaxPipeQuality,
                           eOut + Resources.TABLE_SETTING_MAX_PIPE_QUALITY, Resources.UNIT_NO, false,
                           EPANET_PRECISION, ProjectTypes.Epanet);
      AddNumericRowSetting(LongitudinalProfileConstants.Epanet.Link.MaxReactionRate,
                           eOut + Resources.TABLE_SETTING_MAX_REACTION_RATE, Resources.UNIT_NO, false,
                           EPANET_PRECISION, ProjectTypes.Epanet);
      AddNumericRowSetting(LongitudinalProfileConstants.Epanet.Link.MaxSetting,
                           eOut + Resources.TABLE_SETTING_MAX_SETTING, Resources.UNIT_NO, false,
                           EPANET_PRECISION, ProjectTypes.Epanet);
      AddNumericRowSetting(LongitudinalProfileConstants.Epanet.Link.MaxVelocity,
                           eOut + Resources.TABLE_SETTING_MAX_VELOCITY, Resources.UNIT_M_S, false,
                           EPANET_PRECISION, ProjectTypes.Epanet);
#endregion

#region Minimum parameters
      AddNumericRowSetting(LongitudinalProfileConstants.Epanet.Link.MinFlow,
                           eOut + Resources.TABLE_SETTING_MIN_FLOW, Resources.UNIT_L_S, false,
                           EPANET_PRECISION, ProjectTypes.Epanet);
      AddNumericRowSetting(LongitudinalProfileConstants.Epanet.Link.MinFrictionFactor,
                           eOut + Resources.TABLE_SETTING_MIN_FRICTION_FACTOR, Resources.UNIT_NO, false,
                           EPANET_PRECISION, ProjectTypes.Epanet);
      AddNumericRowSetting(LongitudinalProfileConstants.Epanet.Link.MinHeadLoss,
                           eOut + Resources.TABLE_SETTING_MIN_HEAD_LOSS, Resources.UNIT_M_KM, false,
                           EPANET_PRECISION, ProjectTypes.Epanet);
      AddNumericRowSetting(LongitudinalProfileConstants.Epanet.Link.MinPipeQuality,
                           eOut + Resources.TABLE_SETTING_MIN_PIPE_QUALITY, Resources.UNIT_NO, false,
                           EPANET_PRECISION, ProjectTypes.Epanet);
      AddNumericRowSetting(LongitudinalProfileConstants.Epanet.Link.MinReactionRate,
                           eOut + Resources.TABLE_SETTING_MIN_REACTION_RATE, Resources.UNIT_NO, false,
                           EPANET_PRECISION, ProjectTypes.Epanet);
      AddNumericRowSetting(LongitudinalProfileConstants.Epanet.Link.MinSetting,
                           eOut + Resources.TABLE_SETTING_MIN_SETTING, Resources.UNIT_NO, false,
                           EPANET_PRECISION, ProjectTypes.Epanet);
      AddNumericRowSetting(LongitudinalProfileConstants.Epanet.Link.MinVelocity,
                           eOut + Resources.TABLE_SETTING_MIN_VELOCITY, Resources.UNIT_M_S, false,
                           EPANET_PRECISION, ProjectTypes.Epanet);
#endregion
    }

    /// <summary>
    /// heEngine is stored as each row's Engine value and also selects the container. Three visible
    /// rows without a prefix (slope in UNIT_PERCENT, average depth, manhole top) come before the
    /// hidden result rows, and every result row uses two decimals.
    /// </summary>
    private void AddRowsForHystemExtranEngine(ProjectTypes heEngine)
    {
      // Caption prefix for result rows: the EXTRAN_P resource followed by ": ".
      string eOut = Resources.EXTRAN_P + ": ";

      AddRowSetting(LongitudinalProfileConstants.PipeSlope, Resources.SLOPE, Resources.UNIT_PERCENT,
                    true, heEngine);
      AddRowSetting(LongitudinalProfileConstants.HE.AverageDepthBelowSurface, 
        Resources.TABLE_SETTING_AVERAGE_DEPTH, Resources.UNIT_M, true, heEngine);
      // Mouse registers ManholeTop with an explicit precision of 2; here the plain overload
      // reaches the same 2 through the default.
      AddRowSetting(LongitudinalProfileConstants.ManholeTop, Resources.MANHOLE_TOP_CURVE_NAME,
                           Resources.UNIT_M, true, heEngine);

      AddNumericRowSetting(LongitudinalProfileConstants.HE.MaxWaterLevel, eOut + Resources.MAX_WATER_LEVEL,
                           Resources.UNIT_M, false, HE_PRECISION, heEngine);
      AddNumericRowSetting(LongitudinalProfileConstants.HE.DryWaterLevel, eOut + Resources.HE_DWF_WATER_LEVEL,
                           Resources.UNIT_M, false, HE_PRECISION, heEngine);
      AddNumericRowSetting(LongitudinalProfileConstants.HE.MaxFlow, eOut + Resources.HE_MAX_FLOW,
                           Resources.UNIT_CBM_S, false, HE_PRECISION, heEngine);
      AddNumericRowSetting(LongitudinalProfileConstants.HE.MaxVelocity, eOut + Resources.PIPE_MAX_VELOCITY,
                           Resources.UNIT_M_S, false, HE_PRECISION, heEngine);
      AddNumericRowSetting(LongitudinalProfileConstants.HE.DryWeatherFlow, eOut + Resources.HE_DWF_FLOW,
                           Resources.UNIT_L_S, false, HE_PRECISION, heEngine);
      AddNumericRowSetting(LongitudinalProfileConstants.HE.DryWeatherVelocity, eOut + Resources.HE_DWF_VELOCITY,
                           Resources.UNIT_M_S, false, HE_PRECISION, heEngine);
      AddNumericRowSetting(LongitudinalProfileConstants.HE.HupDry, eOut + Resources.HE_DWF_UPPER_LEVEL,
                           Resources.UNIT_M_NN, false, HE_PRECISION, heEngine);
      AddNumericRowSetting(LongitudinalProfileConstants.HE.HdownDry, eOut + Resources.HE_DWF_LOWER_LEVEL,
                           Resources.UNIT_M_NN, false, HE_PRECISION, heEngine);
      AddNumericRowSetting(LongitudinalProfileConstants.HE.HupMax, eOut + Resources.HE_MAX_UPPER_LEVEL,
                           Resources.UNIT_M_NN, false, HE_PRECISION, heEngine);
      AddNumericRowSetting(LongitudinalProfileConstants.HE.HdownMax, eOut + Resources.HE_MAX_LOWER_LEVEL,
                           Resources.UNIT_M_NN, false, HE_PRECISION, heEngine);
      AddNumericRowSetting(LongitudinalProfileConstants.HE.HupMaxAboveBottom, 
                           eOut + Resources.LP_HE_CURVE_MAX_LEVEL_UPPER_JUNCTION_ABOVE_BOTTOM,
                           Resources.UNIT_M, false, HE_PRECISION, heEngine);
      AddNumericRowSetting(LongitudinalProfileConstants.HE.HdownMaxAboveBottom, 
                           eOut + Resources.LP_HE_CURVE_MAX_LEVEL_LOWER_JUNCTION_ABOVE_BOTTOM,
                           Resources.UNIT_M, false, HE_PRECISION, heEngine);
      AddNumericRowSetting(LongitudinalProfileConstants.HE.HupMaxBelowSurface, 
                           eOut + Resources.LP_HE_CURVE_MAX_LEVEL_UPPER_JUNCTION_BELOW_SURFACE,
                           Resources.UNIT_M, false, HE_PRECISION, heEngine);
      AddNumericRowSetting(LongitudinalProfileConstants.HE.HdownMaxBelowSurface, 
                           eOut + Resources.LP_HE_CURVE_MAX_LEVEL_LOWER_JUNCTION_BELOW_SURFACE,
                           Resources.UNIT_M, false, HE_PRECISION, heEngine);
      AddNumericRowSetting(LongitudinalProfileConstants.HE.QDesign, eOut + Resources.PIPE_DESIGN_FLOW,
                           Resources.UNIT_CBM_S, false, HE_PRECISION, heEngine);
      AddNumericRowSetting(LongitudinalProfileConstants.HE.VDesign, eOut + Resources.PIPE_DESIGN_VELOCITY,
                           Resources.UNIT_M_S, false, HE_PRECISION, heEngine);
    }

    #endregion

    /// <summary>
    /// Adds a numeric row with specified parameters for the given engine.
    /// </summary>
    /// <param name="name"></param>
    /// <param name="caption"></param>
    /// <param name="unit"></param>
    /// <param name="isVisible"></param>
    /// <param name="precision"></param>
    /// <param name="engine"></param>
    public void AddNumericRowSetting(string name, string caption, string unit, bool isVisible, int precision, ProjectTypes engine)
    {
      // Passes length -1, so RestrictLength becomes DEFAULT_LENGTH, 0. A negative precision passed
      // by a caller also falls back to 2.
      AddRowSetting(name, caption, unit, isVisible, -1, precision, engine);
    }

    /// <summary>
    /// Adds row with specified parameters for the given engine.
    /// </summary>
    /// <param name="name"></param>
    /// <param name="caption"></param>
    /// <param name="unit"></param>
    /// <param name="isVisible"></param>
    /// <param name="engine"></param>
    public void AddRowSetting(string name, string caption, string unit, bool isVisible, ProjectTypes engine)
    {
      // Length and precision are both -1, which gives RestrictLength 0 and Precision 2.
      AddRowSetting(name, caption, unit, isVisible, -1, -1, engine);
    }

    /// <summary>
    /// Central builder behind every public overload. The duplicate check looks only in the
    /// container that GetContainerForEngineType(engine) returns. If the name is already there, the
    /// call returns without touching the existing row's caption, unit or precision.
    /// </summary>
    private void AddRowSetting(string name, string caption, string unit, bool isVisible, int length, int precision, ProjectTypes engine)
    {
      ISettingContainer collection = GetContainerForEngineType(engine);
      if (collection.ContainsSetting(name))
        return;

      // The nested initializers set DefaultValue on the existing Name, Caption and other property
      // objects rather than replacing them. Negative inputs are replaced: precision -1 becomes 2
      // and length -1 becomes 0, while a length of 20 stays 20. Engine is stored as an int, which
      // is how NameCaptionSet later compares it.
      IFOGCellInfoSetting row = new FOGCellInfoSetting(name) {
          Name = {DefaultValue = name},
          Caption = {DefaultValue = caption},
          Unit = {DefaultValue = unit},
          Engine = {DefaultValue = ((int)engine)},
          IsVisible = {DefaultValue = isVisible},
          Precision = {DefaultValue = (precision >= 0) ? precision : DEFAULT_PRECISION},
          RestrictLength = {DefaultValue = (length >= 0) ? length : DEFAULT_LENGTH}
        };
      // Runs only after every default above is assigned, so the reset draws on the name, caption,
      // visibility and precision just set.
      row.DiscardAllValuesToDefaults();

      // Insertion uses the same engine value that chose the container for the duplicate check.
      AddAccordingToEngineType(row, engine);
    }

    /// <summary>
    /// Add a table row with text values (for text grid cell)
    /// </summary>
    /// <param name="name">Row name</param>
    /// <param name="caption">Table caption</param>
    /// <param name="unit">Units</param>
    /// <param name="isVisible">Row visibility</param>
    /// <param name="length">Maximum lenth of text</param>
    /// <param name="engine">Displayed graph engine</param>
    public void AddTextRowSetting(string name, string caption, string unit, bool isVisible, int length,
                                  ProjectTypes engine)
    {
      // Precision -1 becomes 2. A length of zero or more is kept, and a negative length becomes 0.
      AddRowSetting(name, caption, unit, isVisible, length, -1, engine);
    }

    /// <summary>
    /// Checks CurrentContainer only, with no engine filter; rows held in another engine's container
    /// are not seen.
    /// </summary>
    public bool IsRowSettingExist(string setItem)
    {
      return CurrentContainer.ContainsSetting(setItem);
    }

    public IFOGCellInfoSetting GetRowSetting(string setItem)
    {
      // Direct cast: a setting of another type stored under that name throws InvalidCastException.
      // What happens for an unknown name depends on GetSetting.
      return (IFOGCellInfoSetting) CurrentContainer.GetSetting(setItem);
    }

    /// <summary>
    /// Removes a row from appropriate setting container
    /// </summary>
    /// <param name="setItem"></param>
    public void RemoveRowSetting(string setItem)
    {
      // Removes from CurrentContainer only; rows with the same name in other containers stay.
      CurrentContainer.RemoveSetting(setItem);
    }

    /// <summary>
    /// Count of table rows in appropriate setting container
    /// </summary>
    public int CountTable
    {
      // Counts every setting in CurrentContainer without the engine filter that NameCaptionSet and
      // VisibleOrderNameSet apply, so it can be larger than either of them. The cast throws if the
      // container is not a FOGSettingContainer.
      get { return ((FOGSettingContainer)CurrentContainer).SettingCount; }
    }

    /// <summary>
    /// Maps row name to caption for every row of the current engine or of no engine, hidden rows
    /// included.
    /// </summary>
    public IDictionary<string, string> NameCaptionSet
    {
      get
      {
        IDictionary<string, string> objInfo = new Dictionary<string, string>();
        //Assumes, that all columns shown in the combobox, not only visible
        foreach (IFOGCellInfoSetting setting in CurrentContainer.OrderedSettingsContainers)
        {
          // Null entries are skipped. Engine is stored as an int, so the enums are cast before
          // comparing. For example, while CurrentEngine is Epanet, a row tagged Mouse is left out
          // but a NoDefined row is kept.
          if (setting != null && (setting.Engine.Value == (int) ProjectTypes.NoDefined ||
                                  setting.Engine.Value == (int) CurrentEngine))
          {
            // Indexer assignment instead of Add, so a name seen twice keeps the later caption
            // instead of throwing.
            objInfo[setting.Name.Value] = setting.Caption.Value;
          }
        }
        return objInfo;
      }
    }

    /// <summary>
    /// Names of visible rows for the current engine or no engine, in the order of
    /// OrderedSettingsContainers.
    /// </summary>
    public IList<string> VisibleOrderNameSet
    {
      get
      {
        IList<string> objInfoName = new List<string>();
        //Assumes, that all hidden columns excluded
        foreach (IFOGCellInfoSetting setting in CurrentContainer.OrderedSettingsContainers)
        {
          if (setting != null && (setting.Engine.Value == (int)ProjectTypes.NoDefined ||
                                  setting.Engine.Value == (int)CurrentEngine))
          {
            if (setting.IsVisible.Value)
              objInfoName.Add(setting.Name.Value);
          }
        }
        return objInfoName;
      }
    }

    /// <summary>
    /// Touches every setting in the container with no engine filter, so rows of other engines held
    /// in CurrentContainer change too.
    /// </summary>
    public void SetAllItemsVisibility(bool value)
    {
      foreach (IFOGCellInfoSetting setting in ((FOGSettingContainer)CurrentContainer).Settings)
      {
        // Writes only rows whose flag differs; with value true, rows that are already visible are
        // left untouched.
        if (setting.IsVisible.Value != value)
          setting.IsVisible.Value = value;
      }
    }

    #region overriden members

    /// <summary>
    /// Returns a new instance with the same SettingName, not a copy of the current rows.
    /// </summary>
    protected override IBaseSetting GetTemplate()
    {
      return new TableSetSetting(SettingName);
    }

    #endregion
  }
}
