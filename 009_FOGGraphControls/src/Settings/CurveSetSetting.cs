/*
 * Registers the default longitudinal-profile curve descriptors, grouped by engine type, and
 * answers queries about the curves in the container the base class currently selects.
 * InitailizeOwnDefaults routes every default entry through one AddCurve overload, which builds a
 * FOGCurveInfoSetting and adds it to the container for its engine unless that container already
 * holds the name. The lookups, counts, caption dictionaries and visibility switch all read
 * CurrentContainer, so their results depend on which engine is active. The caption dictionaries
 * also keep only entries whose engine is -1 or the current engine and that are not external. A
 * shared Random picks colours for curves added without an explicit line style.
 */
using FOG.Common;
using FOG.Common.Properties;
using FOG.Interfaces;
using FOG.Interfaces.Settings;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace FOG.GraphControls.Settings
{
    /// <summary>
    /// Curve set whose entries are split by engine type; each entry is an IFOGCurveInfoSetting
    /// keyed by its curve name.
    /// </summary>
    internal sealed class CurveSetSetting : EngineDependentValuesSetSetting, ICurveSetSetting
    {
        /// <summary>
        /// Static, so every instance draws colours from one sequence; it is created on first use in
        /// GetRandomColor.
        /// </summary>
        private static Random m_randomObject;

        public CurveSetSetting(string settingName)
            : base(settingName)
        {
        }

        #region ISettingInitializer implementation

        /// <summary>
        /// Runs the base defaults first and then registers the curve groups. Because AddCurve
        /// ignores a name already held by the target container, the first registration of a name
        /// for a given engine is the one that stays.
        /// </summary>
        protected override void InitailizeOwnDefaults()
        {
            base.InitailizeOwnDefaults();
            // Engine code -1 marks curves that the caption dictionaries include whatever engine is
            // current.
            AddCurvesForAllEngines();
            // These curves are filed under ProjectTypes.Dynamic, which is passed in here rather
            // than set inside the method.
            AddCurvesForHystemExtran(ProjectTypes.Dynamic);
            AddCurvesForEpanet();
            AddCurvesForMouse();
        }

        /// <summary>
        /// Registers four curves under ProjectTypes.Simple with the MOUSE resource text as caption
        /// prefix. Only the two water-level curves start visible, with fixed pens; the flow curves
        /// fall back to a random colour, width 2 and a solid line.
        /// </summary>
        private void AddCurvesForMouse()
        {
            // Caption prefix, so each caption reads as the engine label, a colon and a space, then
            // the curve caption.
            string engine = Resources.MOUSE + ": ";
            ProjectTypes engineCode = ProjectTypes.Simple;
            AddCurve(LongitudinalProfileConstants.Mouse.MaxWaterLevel, engine + Resources.MAX_WATER_LEVEL, true, engineCode, false, Color.Red, 1, DashStyle.Dot);
            AddCurve(LongitudinalProfileConstants.Mouse.MaxFlow, engine + Resources.PIPE_MAX_FLOW, false, engineCode);

            AddCurve(LongitudinalProfileConstants.Mouse.CurrentWaterLevel, engine + Resources.MOUSE_CURRENT_LEVEL, true, engineCode, false, Color.Blue, 2, DashStyle.Solid);
            AddCurve(LongitudinalProfileConstants.Mouse.CurrentFlow, engine + Resources.PIPE_CURRENT_FLOW, false, engineCode);
        }

        /// <summary>
        /// Registers the Epanet curves, all hidden and all under ProjectTypes.Epanet with random
        /// colours. The prefix switches between EPANET_M for Node constants and EPANET_E for Link
        /// constants, so the group label in a caption follows the constant's class, not the engine
        /// code.
        /// </summary>
        private void AddCurvesForEpanet()
        {
            string engine = Resources.EPANET_M + ": ";
            ProjectTypes engineCode = ProjectTypes.Epanet;
            AddCurve(LongitudinalProfileConstants.Epanet.Node.CurDemand, engine + Resources.CURVE_SETTING_CUR_DEMAND, false, engineCode);
            AddCurve(LongitudinalProfileConstants.Epanet.Node.CurPressure, engine + Resources.CURVE_SETTING_CUR_PRESSURE, false, engineCode);
            AddCurve(LongitudinalProfileConstants.Epanet.Node.CurQuality, engine + Resources.CURVE_SETTING_CUR_QUALITY, false, engineCode);
            AddCurve(LongitudinalProfileConstants.Epanet.Node.CurTotalHead, engine + Resources.CURVE_SETTING_CUR_TOTAL_HEAD, false, engineCode);

            // Same engine code, new prefix: the following current-value curves come from the Link
            // constants.
            engine = Resources.EPANET_E + ": ";
            AddCurve(LongitudinalProfileConstants.Epanet.Link.CurFlow, engine + Resources.CURVE_SETTING_CUR_FLOW, false, engineCode);
            AddCurve(LongitudinalProfileConstants.Epanet.Link.CurFrictionFactor, engine + Resources.CURVE_SETTING_CUR_FRICTION_FACTOR, false, engineCode);
            AddCurve(LongitudinalProfileConstants.Epanet.Link.CurHeadLoss, engine + Resources.CURVE_SETTING_CUR_HEAD_LOSS, false, engineCode);
            AddCurve(LongitudinalProfileConstants.Epanet.Link.CurPipeQuality, engine + Resources.CURVE_SETTING_CUR_PIPE_QUALITY, false, engineCode);
            AddCurve(LongitudinalProfileConstants.Epanet.Link.CurReactionRate, engine + Resources.CURVE_SETTING_CUR_REACTION_RATE, false, engineCode);
            AddCurve(LongitudinalProfileConstants.Epanet.Link.CurSetting, engine + Resources.CURVE_SETTING_CUR_SETTING, false, engineCode);
            AddCurve(LongitudinalProfileConstants.Epanet.Link.CurVelocity, engine + Resources.CURVE_SETTING_CUR_VELOCITY, false, engineCode);
            AddCurve(LongitudinalProfileConstants.Epanet.Link.CurStatus, engine + Resources.CURVE_SETTING_STATUS, false, engineCode);

            // Back to the Node prefix for the average, maximum and minimum node curves.
            engine = Resources.EPANET_M + ": ";
            AddCurve(LongitudinalProfileConstants.Epanet.Node.AvrDemand, engine + Resources.CURVE_SETTING_AVR_DEMAND, false, engineCode);
            AddCurve(LongitudinalProfileConstants.Epanet.Node.AvrPressure, engine + Resources.CURVE_SETTING_AVR_PRESSURE, false, engineCode);
            AddCurve(LongitudinalProfileConstants.Epanet.Node.AvrQuality, engine + Resources.CURVE_SETTING_AVR_QUALITY, false, engineCode);
            AddCurve(LongitudinalProfileConstants.Epanet.Node.AvrTotalHead, engine + Resources.CURVE_SETTING_AVR_TOTAL_HEAD, false, engineCode);
            AddCurve(LongitudinalProfileConstants.Epanet.Node.MaxDemand, engine + Resources.CURVE_SETTING_MAX_DEMAND, false, engineCode);
            AddCurve(LongitudinalProfileConstants.Epanet.Node.MaxPressure, engine + Resources.CURVE_SETTING_MAX_PRESSURE, false, engineCode);
            AddCurve(LongitudinalProfileConstants.Epanet.Node.MaxQuality, engine + Resources.CURVE_SETTING_MAX_QUALITY, false, engineCode);
            AddCurve(LongitudinalProfileConstants.Epanet.Node.MaxTotalHead, engine + Resources.CURVE_SETTING_MAX_TOTAL_HEAD, false, engineCode);
            AddCurve(LongitudinalProfileConstants.Epanet.Node.MinDemand, engine + Resources.CURVE_SETTING_MIN_DEMAND, false, engineCode);
            AddCurve(LongitudinalProfileConstants.Epanet.Node.MinPressure, engine + Resources.CURVE_SETTING_MIN_PRESSURE, false, engineCode);
            AddCurve(LongitudinalProfileConstants.Epanet.Node.MinQuality, engine + Resources.CURVE_SETTING_MIN_QUALITY, false, engineCode);
            AddCurve(LongitudinalProfileConstants.Epanet.Node.MinTotalHead, engine + Resources.CURVE_SETTING_MIN_TOTAL_HEAD, false, engineCode);
            engine = Resources.EPANET_E + ": ";
            AddCurve(LongitudinalProfileConstants.Epanet.Link.AvrFlow, engine + Resources.CURVE_SETTING_AVR_FLOW, false, engineCode);
            AddCurve(LongitudinalProfileConstants.Epanet.Link.AvrFrictionFactor, engine + Resources.CURVE_SETTING_AVR_FRICTION_FACTOR, false, engineCode);
            AddCurve(LongitudinalProfileConstants.Epanet.Link.AvrHeadLoss, engine + Resources.CURVE_SETTING_AVR_HEAD_LOSS, false, engineCode);
            AddCurve(LongitudinalProfileConstants.Epanet.Link.AvrPipeQuality, engine + Resources.CURVE_SETTING_AVR_PIPE_QUALITY, false, engineCode);
            AddCurve(LongitudinalProfileConstants.Epanet.Link.AvrReactionRate, engine + Resources.CURVE_SETTING_AVR_REACTION_RATE, false, engineCode);
            AddCurve(LongitudinalProfileConstants.Epanet.Link.AvrSetting, engine + Resources.CURVE_SETTING_AVR_SETTING, false, engineCode);
            AddCurve(LongitudinalProfileConstants.Epanet.Link.AvrVelocity, engine + Resources.CURVE_SETTING_AVR_VELOCITY, false, engineCode);
            AddCurve(LongitudinalProfileConstants.Epanet.Link.MaxFlow, engine + Resources.CURVE_SETTING_MAX_FLOW, false, engineCode);
            AddCurve(LongitudinalProfileConstants.Epanet.Link.MaxFrictionFactor, engine + Resources.CURVE_SETTING_MAX_FRICTION_FACTOR, false, engineCode);
            AddCurve(LongitudinalProfileConstants.Epanet.Link.MaxHeadLoss, engine + Resources.CURVE_SETTING_MAX_HEAD_LOSS, false, engineCode);
            AddCurve(LongitudinalProfileConstants.Epanet.Link.MaxPipeQuality, engine + Resources.CURVE_SETTING_MAX_PIPE_QUALITY, false, engineCode);
            AddCurve(LongitudinalProfileConstants.Epanet.Link.MaxReactionRate, engine + Resources.CURVE_SETTING_MAX_REACTION_RATE, false, engineCode);
            AddCurve(LongitudinalProfileConstants.Epanet.Link.MaxSetting, engine + Resources.CURVE_SETTING_MAX_SETTING, false, engineCode);
            AddCurve(LongitudinalProfileConstants.Epanet.Link.MaxVelocity, engine + Resources.CURVE_SETTING_MAX_VELOCITY, false, engineCode);
            AddCurve(LongitudinalProfileConstants.Epanet.Link.MinFlow, engine + Resources.CURVE_SETTING_MIN_FLOW, false, engineCode);
            AddCurve(LongitudinalProfileConstants.Epanet.Link.MinFrictionFactor, engine + Resources.CURVE_SETTING_MIN_FRICTION_FACTOR, false, engineCode);
            AddCurve(LongitudinalProfileConstants.Epanet.Link.MinHeadLoss, engine + Resources.CURVE_SETTING_MIN_HEAD_LOSS, false, engineCode);
            AddCurve(LongitudinalProfileConstants.Epanet.Link.MinPipeQuality, engine + Resources.CURVE_SETTING_MIN_PIPE_QUALITY, false, engineCode);
            AddCurve(LongitudinalProfileConstants.Epanet.Link.MinReactionRate, engine + Resources.CURVE_SETTING_MIN_REACTION_RATE, false, engineCode);
            AddCurve(LongitudinalProfileConstants.Epanet.Link.MinSetting, engine + Resources.CURVE_SETTING_MIN_SETTING, false, engineCode);
            AddCurve(LongitudinalProfileConstants.Epanet.Link.MinVelocity, engine + Resources.CURVE_SETTING_MIN_VELOCITY, false, engineCode);
        }

        /// <summary>
        /// Registers the two manhole curves under engine code -1. Only the top curve starts
        /// visible, as an olive solid line of width 1.
        /// </summary>
        private ProjectTypes AddCurvesForAllEngines()
        {
            // -1 is not checked against ProjectTypes members; NameCaptionSet and
            // NameVisibleCaptionSet compare Engine.Value against -1 directly.
            ProjectTypes engineCode = (ProjectTypes)(-1);

            AddCurve(LongitudinalProfileConstants.ManholeTop, Resources.TOP_OF_THE_MANHOLES, true, engineCode, false, Color.Olive, 1, DashStyle.Solid);
            AddCurve(LongitudinalProfileConstants.ManholeBottom, Resources.BOTTOM_OF_THE_MANHOLES, false, engineCode);
            return engineCode;
        }

        /// <summary>
        /// Registers the curves under the LongitudinalProfileConstants.HE names with the EXTRAN_P
        /// prefix. Only the maximum water level starts visible, as a blue solid line of width 1;
        /// the rest are hidden with random colours.
        /// </summary>
        private void AddCurvesForHystemExtran(ProjectTypes engineCode)
        {
            string engine = Resources.EXTRAN_P + ": ";
            AddCurve(LongitudinalProfileConstants.HE.MaxWaterLevel, engine + Resources.MAX_WATER_LEVEL, true, engineCode, false, Color.Blue, 1, DashStyle.Solid);
            AddCurve(LongitudinalProfileConstants.HE.DryWaterLevel, engine + Resources.HE_DWF_WATER_LEVEL, false, engineCode);

            AddCurve(LongitudinalProfileConstants.HE.MaxFlow, engine + Resources.HE_MAX_FLOW, false, engineCode);
            AddCurve(LongitudinalProfileConstants.HE.MaxVelocity, engine + Resources.PIPE_MAX_VELOCITY, false, engineCode);
            AddCurve(LongitudinalProfileConstants.HE.DryWeatherFlow, engine + Resources.HE_DWF_FLOW, false, engineCode);
            AddCurve(LongitudinalProfileConstants.HE.DryWeatherVelocity, engine + Resources.HE_DWF_VELOCITY, false, engineCode);
            AddCurve(LongitudinalProfileConstants.HE.HupDry, engine + Resources.HE_DWF_UPPER_LEVEL, false, engineCode);
            AddCurve(LongitudinalProfileConstants.HE.HdownDry, engine + Resources.HE_DWF_LOWER_LEVEL, false, engineCode);
            AddCurve(LongitudinalProfileConstants.HE.HupMax, engine + Resources.HE_MAX_UPPER_LEVEL, false, engineCode);
            AddCurve(LongitudinalProfileConstants.HE.HdownMax, engine + Resources.HE_MAX_LOWER_LEVEL, false, engineCode);
            AddCurve(LongitudinalProfileConstants.HE.HupMaxAboveBottom, engine + Resources.LP_HE_CURVE_MAX_LEVEL_UPPER_JUNCTION_ABOVE_BOTTOM, false, engineCode);
            AddCurve(LongitudinalProfileConstants.HE.HdownMaxAboveBottom,
                     engine + Resources.LP_HE_CURVE_MAX_LEVEL_LOWER_JUNCTION_ABOVE_BOTTOM, false, engineCode);
            AddCurve(LongitudinalProfileConstants.HE.HupMaxBelowSurface,
                     engine + Resources.LP_HE_CURVE_MAX_LEVEL_UPPER_JUNCTION_BELOW_SURFACE, false, engineCode);
            AddCurve(LongitudinalProfileConstants.HE.HdownMaxBelowSurface,
                     engine + Resources.LP_HE_CURVE_MAX_LEVEL_LOWER_JUNCTION_BELOW_SURFACE, false, engineCode);
            AddCurve(LongitudinalProfileConstants.HE.QDesign, engine + Resources.PIPE_DESIGN_FLOW, false, engineCode);
            AddCurve(LongitudinalProfileConstants.HE.VDesign, engine + Resources.PIPE_DESIGN_VELOCITY, false, engineCode);
        }

        #endregion ISettingInitializer implementation

        #region ICurveSetSetting implementation

        /// <summary>
        /// Public entry for callers: the curve is not external and gets a random colour, width 2
        /// and a solid dash style. For example AddCurve(name, caption, false, ProjectTypes.Epanet)
        /// ends as a hidden Epanet curve with a random width-2 solid pen.
        /// </summary>
        public void AddCurve(string name, string caption, bool isVisible, ProjectTypes engine)
        {
            AddCurve(name, caption, isVisible, engine, false);
        }

        /// <summary>
        /// Adds the default pen (random colour, width 2, solid) and forwards to the full overload.
        /// </summary>
        private void AddCurve(string name, string caption, bool isVisible, ProjectTypes engine, bool isExternal)
        {
            AddCurve(name, caption, isVisible, engine, isExternal, GetRandomColor(), 2, DashStyle.Solid);
        }

        /// <summary>
        /// Every overload ends here. The container is chosen by engine type, and a name already in
        /// that container is left untouched, so calling AddCurve twice with the same name and
        /// engine keeps the first caption, visibility and pen.
        /// </summary>
        private void AddCurve(string name, string caption, bool isVisible, ProjectTypes engine, bool isExternal, Color color, int width, DashStyle dashStyle)
        {
            ISettingContainer container = GetContainerForEngineType(engine);
            // Duplicate check is per engine container, so the same name may exist once for each
            // engine.
            if (!container.ContainsSetting(name))
            {
                // The nested initializers set DefaultValue and default pen members on the objects
                // the properties already return; only IsExternal is assigned directly.
                IFOGCurveInfoSetting curveInfo = new FOGCurveInfoSetting(name)
                {
                    Name = { DefaultValue = name },
                    Caption = { DefaultValue = caption },
                    Engine = { DefaultValue = (int)engine },
                    IsVisible = { DefaultValue = isVisible },
                    IsExternal = isExternal,
                    Line = { DefaultColor = color, DefaultWidth = width, DefaultDashStyle = dashStyle }
                };
                // Called after the initializer, once every default above has been set on the new
                // entry.
                curveInfo.DiscardAllValuesToDefaults();
                // Filed by the same engine value used to pick the container for the duplicate
                // check.
                AddAccordingToEngineType(curveInfo, engine);
            }
        }

        /// <summary>
        /// Looks only in CurrentContainer, so a curve registered for another engine reports false
        /// here.
        /// </summary>
        public bool IsExistCurve(string setItem)
        {
            return CurrentContainer.ContainsSetting(setItem);
        }

        public IFOGCurveInfoSetting GetCurve(string setItem)
        {
            // The as-cast returns null when the stored setting is not an IFOGCurveInfoSetting.
            return CurrentContainer.GetSetting(setItem) as IFOGCurveInfoSetting;
        }

        public void RemoveCurve(string setItem)
        {
            CurrentContainer.RemoveSetting(setItem);
        }

        /// <summary>
        /// Counts every entry in CurrentContainer, including external ones and those tagged for a
        /// different engine.
        /// </summary>
        public int CountCurve
        {
            get
            {
                return CurrentContainer.SettingCount;
            }
        }

        /// <summary>
        /// Counts visible entries with no engine or external filter, so it can be larger than
        /// NameVisibleCaptionSet.Count.
        /// </summary>
        public int CountVisibleCurve
        {
            get
            {
                int result = 0;
                // The foreach casts each entry to IFOGCurveInfoSetting and reads IsVisible without
                // a null check, unlike the caption dictionaries.
                foreach (IFOGCurveInfoSetting currentItem in CurrentContainer.OrderedSettingsContainers)
                {
                    if (currentItem.IsVisible.Value)
                    {
                        result++;
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Each channel comes from Next(255), which returns 0 to 254, so the colour is opaque and
        /// no channel reaches 255.
        /// </summary>
        private static Color GetRandomColor()
        {
            if (m_randomObject == null)
            {
                m_randomObject = new System.Random();
            }
            int red = m_randomObject.Next(255);
            int green = m_randomObject.Next(255);
            int blue = m_randomObject.Next(255);
            return Color.FromArgb(red, green, blue);
        }

        /// <summary>
        /// Builds a fresh name-to-caption dictionary on each read. It keeps non-null, non-external
        /// entries whose Engine.Value is -1 or the current engine; visibility is ignored.
        /// </summary>
        public IDictionary<string, string> NameCaptionSet
        {
            get
            {
                IDictionary<string, string> data = new Dictionary<string, string>();
                foreach (IFOGCurveInfoSetting currentItem in CurrentContainer.OrderedSettingsContainers)
                {
                    if (currentItem != null)
                    {
                        // Example: with CurrentEngine set to Epanet, a manhole curve (-1) and an
                        // Epanet curve pass, while a Dynamic curve is skipped.
                        if (currentItem.Engine.Value == -1 || currentItem.Engine.Value == (int)CurrentEngine)
                        {
                            if (!currentItem.IsExternal)
                            {
                                // Indexer assignment, so two entries with the same Name.Value do
                                // not throw; the later one in container order wins.
                                data[currentItem.Name.Value] = currentItem.Caption.Value;
                            }
                        }
                    }
                }
                return data;
            }
        }

        /// <summary>
        /// Same filter as NameCaptionSet, plus IsVisible.Value must be true; also rebuilt on every
        /// read.
        /// </summary>
        public IDictionary<string, string> NameVisibleCaptionSet
        {
            get
            {
                IDictionary<string, string> data = new Dictionary<string, string>();
                foreach (IFOGCurveInfoSetting currentItem in CurrentContainer.OrderedSettingsContainers)
                {
                    if (currentItem != null)
                    {
                        if (currentItem.Engine.Value == -1 || currentItem.Engine.Value == (int)CurrentEngine)
                        {
                            if (!currentItem.IsExternal && currentItem.IsVisible.Value)
                            {
                                data[currentItem.Name.Value] = currentItem.Caption.Value;
                            }
                        }
                    }
                }
                return data;
            }
        }

        /// <summary>
        /// Walks Settings rather than OrderedSettingsContainers and ignores engine and external
        /// flags, so every entry in the current container is set.
        /// </summary>
        public void SetAllItemsVisibility(bool value)
        {
            foreach (IFOGCurveInfoSetting setting in CurrentContainer.Settings)
            {
                // Only entries whose value differs are written, so entries already at the target
                // value are not assigned again.
                if (setting.IsVisible.Value != value)
                {
                    setting.IsVisible.Value = value;
                }
            }
        }

        #endregion ICurveSetSetting implementation

        /// <summary>
        /// Returns an empty instance under the same setting name; no curves are copied here.
        /// </summary>
        protected override IBaseSetting GetTemplate()
        {
            return new CurveSetSetting(SettingName);
        }
    }
}
