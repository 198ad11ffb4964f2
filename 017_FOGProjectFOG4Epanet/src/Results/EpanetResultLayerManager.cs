/*
 * Registers the EPANET result layer descriptions a project can show, and decides which of them
 * apply to the simulation result that is currently loaded. The constructor fills an
 * EpanetResultLayerCollection in five groups, each tagged with an EpanetResultLayerType: current
 * values without a table, current values with a table, statistics with a table, statistics without
 * a table, and fire-flow with a table. When the parent result manager reports a new current
 * object, the handler reads the simulation type and the two tabular flags. It then sets the
 * collection's CurrentDataTypes to the matching group combination. Lookup methods turn an (EPANET
 * parameter, statistic) pair into a layer by name. The group-adding override attaches
 * flow-direction renderers to the current-flow layer, and the dynamic-values check reports whether
 * node or link results exist for a layer's feature class.
 */
namespace FOG.Project.FOG4Epanet.Results {
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using ESRI.ArcGIS.Carto;
    using ESRI.ArcGIS.Display;
    using ESRI.ArcGIS.Geometry;
    using FOG.Common;
    using FOG.GraphControls;
    using FOG.Interfaces;
    using FOG.Project.Customization;
    using FOG.Project.Results;
    using FOG.Project.Results.ResultLayers;
    using Epanet = FOG.GraphControls.LongitudinalProfileConstants.Epanet;

    /// <summary>
    /// Acts both as the EPANET-specific result layer manager and as a default symbol provider. The
    /// manager passes itself as the last argument to every construction parameter object it
    /// registers, so the layers it builds can reach back to it.
    /// </summary>
    internal sealed class EpanetResultLayerManager : FogResultLayersManager, IDefaultSymbolProvider {

        /// <summary>
        /// Feature class names for control valves and plain valves, read once from
        /// EpanetStructureConstants. The constructor registers status layers under these names, and
        /// CheckIfDynamicValuesExist compares against them with ordinal, case-sensitive string
        /// equality. A layer whose FeatureClassName differs even in case will therefore not be
        /// recognised as a link layer.
        /// </summary>
        private static readonly string CONTROL_VALVE_ELEMENT_NAME = EpanetStructureConstants.ControlValves.ELEMENT_NAME;
        private static readonly string VALVE_ELEMENT_NAME = EpanetStructureConstants.Valves.ELEMENT_NAME;

        /// <summary>
        /// Category captions for grouping layers in the UI. These are properties rather than cached
        /// fields, so each read goes back to the generated resource class and returns whatever the
        /// resource lookup yields at that moment. Current values, pipe statistics, node statistics
        /// and fire-flow layers each use one of these four categories.
        /// </summary>
        private static string RESULT_LAYER_CURRENT_CATEGORY { get { return FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_CURRENT_CATEGORY; } }
        private static string RESULT_LAYER_PIPE_STATISTICS_CATEGORY { get { return FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_PIPE_STATISTICS_CATEGORY; } }
        private static string RESULT_LAYER_NODE_STATISTICS_CATEGORY { get { return FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_NODE_STATISTICS_CATEGORY; } }
        private static string RESULT_LAYER_NODE_FIREFLOW_CATEGORY { get { return FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_NODE_FIREFLOW_CATEGORY; } }

        /// <summary>
        /// The order of work matters here. First, ResultLayers must become an
        /// EpanetResultLayerCollection, because Add casts to that type. Next, every layer
        /// description is registered group by group. Only then is the handler subscribed on the
        /// parent manager and the histogram and dynamic-layer constructors created. A null
        /// parentResultManager throws only after all layers have already been added to the
        /// collection.
        /// </summary>
        public EpanetResultLayerManager(ICalveNia project, IFogResultManager parentResultManager)
            : base(project) {

            // Must be the first statement that touches ResultLayers. Every Add call below casts
            // this property to EpanetResultLayerCollection and would throw InvalidCastException if
            // it held another collection type.
            this.ResultLayers = new EpanetResultLayerCollection();

            // A single local variable tags each group. Each Add call uses the value it holds at
            // that moment, and it is reassigned before the current-with-table,
            // statistics-with-table, statistics-without-table and fire-flow sections. Moving an
            // Add call across one of those reassignments silently moves the layer into another
            // group.
            EpanetResultLayerType resultType = EpanetResultLayerType.CurrentDataWithoutTable;
            // Legend labels for every pressure layer come from one '|'-separated resource string.
            // RemoveEmptyEntries drops blanks, so a doubled or trailing '|' does not add an empty
            // label. For example, "a||b|" yields two labels, not four.
            string[] pressureLegend = FOG.Project.FOG4Epanet.Properties.Resources.EPANET_NODE_PRESSURE_LEGEND.Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            int[] pressureColors = new int[] { GraphicalUtils.GetRGBColor(Color.Red), GraphicalUtils.GetRGBColor(Color.Orange), GraphicalUtils.GetRGBColor(Color.Green), GraphicalUtils.GetRGBColor(Color.Blue), GraphicalUtils.GetRGBColor(Color.Black) };
            // Five break values. The lowest break, -100000, lies far below the others, so any
            // realistic pressure reading falls at or above the first break. The remaining values
            // are 15.0, 25.0, 70.0 and 90.0, in ascending order.
            object[] pressureBreaks = new object[] { -100000, 15.0, 25.0, 70.0, 90.0 };
            // Status label lists for pumps, pipes, control valves and plain valves, each split on
            // '|' from its own resource string with empty entries removed. The unique-value
            // legends below pair these labels with two colours for pumps, pipes and valves, and
            // with three colours for control valves.
            string[] pumpStatuses = FOG.Project.FOG4Epanet.Properties.Resources.PUMP_RESULT_STATUSES.Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            string[] pipeStatuses = FOG.Project.FOG4Epanet.Properties.Resources.PIPE_RESULT_STATUSES.Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            string[] controlValveStatuses = FOG.Project.FOG4Epanet.Properties.Resources.CONTROL_VALVE_RESULT_STATUSES.Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            string[] valveStatuses = FOG.Project.FOG4Epanet.Properties.Resources.VALVE_RESULT_STATUSES.Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

            // Current-values group, without a table: the pump status layer is a dynamic layer on
            // the pump feature class that reads the Epanet.Link.CurStatus value. Its value type is
            // LossOfInformation, and its legend uses green and red unique values. Setting
            // InheritSymbolsFromBaseClass on the legend and IsLiveLinkValues on the parameters
            // happens through the object initializer, after the constructor call has finished.
            this.Add(resultType, new FogDynamicResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Structure.PumpCurStatus, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_PUMP_STATUS, RESULT_LAYER_CURRENT_CATEGORY, FOG.Common.Properties.Resources.UNIT_NO),
                PUMP_ELEMENT_NAME, Epanet.Link.CurStatus, 48, SimulationResultsValueType.LossOfInformation,
                FogResultLayerExactColorScheme.CreateUniqueValueLegend(pumpStatuses, new int[] { GraphicalUtils.GetRGBColor(0, 255, 0), GraphicalUtils.GetRGBColor(255, 0, 0) }), 
                this) { Legend = { InheritSymbolsFromBaseClass = true }, IsLiveLinkValues = true });

            // The control valve status layer differs from the pump layer only in its feature
            // class, its label list and a third legend colour, blue. It reads the same CurStatus
            // value and passes the same integer argument, 48. The four status layers in this
            // method (pump, control valve, valve and pipe) all share that value and that integer.
            this.Add(resultType, new FogDynamicResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Structure.ControlValveCurStatus, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_CONTROL_VALVE_STATUS, RESULT_LAYER_CURRENT_CATEGORY, FOG.Common.Properties.Resources.UNIT_NO),
               CONTROL_VALVE_ELEMENT_NAME, Epanet.Link.CurStatus, 48, SimulationResultsValueType.LossOfInformation,
               FogResultLayerExactColorScheme.CreateUniqueValueLegend(controlValveStatuses,
               new int[] { GraphicalUtils.GetRGBColor(0, 255, 0), GraphicalUtils.GetRGBColor(255, 0, 0), GraphicalUtils.GetRGBColor(0, 0, 255) }), this) { Legend = { InheritSymbolsFromBaseClass = true } 
               ,IsLiveLinkValues=true});

            // The plain valve status layer is built the same way as the pump layer, with two
            // colours, but uses the valve feature class and the valve status labels.
            this.Add(resultType, new FogDynamicResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Structure.ValveCurStatus, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_VALVE_STATUS, RESULT_LAYER_CURRENT_CATEGORY, FOG.Common.Properties.Resources.UNIT_NO),
              VALVE_ELEMENT_NAME, Epanet.Link.CurStatus, 48, SimulationResultsValueType.LossOfInformation,
              FogResultLayerExactColorScheme.CreateUniqueValueLegend(valveStatuses, new int[] { GraphicalUtils.GetRGBColor(0, 255, 0), GraphicalUtils.GetRGBColor(255, 0, 0) }), this) { Legend = { InheritSymbolsFromBaseClass = true }, IsLiveLinkValues = true });

            // The current node pressure layer on the manhole feature class is the only
            // current-values node layer that gets an explicit value type (UsualValues) and an
            // interval legend built from the shared pressure labels, breaks and colours. The other
            // node layers use the shorter overload without a legend.
            this.Add(resultType, new FogDynamicResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Node.CurPressure, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_NODE_PRESSURE, RESULT_LAYER_CURRENT_CATEGORY, FOG.Common.Properties.Resources.UNIT_MWC),
                MANHOLE_ELEMENT_NAME, Epanet.Node.CurPressure, 88, SimulationResultsValueType.UsualValues,
                FogResultLayerExactColorScheme.CreateIntervalValueLegend(pressureLegend, pressureBreaks, pressureColors)
                , this) { IsLiveLinkValues = true });

            // Head, velocity, quality, demand, friction factor, head loss, reaction rate and
            // setting use the short overload. It takes only a name, a feature class, a value
            // field, an integer and the manager, so their legend and value type are left to that
            // overload.
            this.Add(resultType, new FogDynamicResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Node.CurTotalHead, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_NODE_HEAD, RESULT_LAYER_CURRENT_CATEGORY, FOG.Common.Properties.Resources.UNIT_M),
                MANHOLE_ELEMENT_NAME, Epanet.Node.CurTotalHead, 80, this) { IsLiveLinkValues = true });

            // The current flow layer is the only layer in this method with UseAbsoluteValues set.
            // AddResultLayerToGroup recognises this same layer name and adds a direction renderer
            // to it when it is placed in a group.
            this.Add(resultType, new FogDynamicResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Link.CurFlow, FOG.Common.Properties.Resources.PIPE_CURRENT_FLOW, RESULT_LAYER_CURRENT_CATEGORY, FOG.Common.Properties.Resources.UNIT_L_S),
                PIPE_ELEMENT_NAME, Epanet.Link.CurFlow, 8, this) { UseAbsoluteValues = true, IsLiveLinkValues = true });

            this.Add(resultType, new FogDynamicResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Link.CurVelocity, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_PIPE_VELOCITY, RESULT_LAYER_CURRENT_CATEGORY, FOG.Common.Properties.Resources.UNIT_M_S),
                PIPE_ELEMENT_NAME, Epanet.Link.CurVelocity, 56, this) { IsLiveLinkValues = true });

            // Node and pipe quality, reaction rate, setting and friction factor are labelled with
            // UNIT_NO. Flow and demand use UNIT_L_S, and head loss uses UNIT_M_KM.
            this.Add(resultType, new FogDynamicResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Node.CurQuality, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_NODE_QUALITY, RESULT_LAYER_CURRENT_CATEGORY, FOG.Common.Properties.Resources.UNIT_NO),
                MANHOLE_ELEMENT_NAME, Epanet.Node.CurQuality, 96, this) { IsLiveLinkValues = true });

            this.Add(resultType, new FogDynamicResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Node.CurDemand, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_NODE_DEMAND, RESULT_LAYER_CURRENT_CATEGORY, FOG.Common.Properties.Resources.UNIT_L_S),
                MANHOLE_ELEMENT_NAME, Epanet.Node.CurDemand, 72, this) { IsLiveLinkValues = true });

            this.Add(resultType, new FogDynamicResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Link.CurFrictionFactor, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_PIPE_FRICTION_FACTOR, RESULT_LAYER_CURRENT_CATEGORY, FOG.Common.Properties.Resources.UNIT_NO),
                PIPE_ELEMENT_NAME, Epanet.Link.CurFrictionFactor, 16, this) { IsLiveLinkValues = true });

            this.Add(resultType, new FogDynamicResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Link.CurHeadLoss, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_PIPE_HEAD_LOSS, RESULT_LAYER_CURRENT_CATEGORY, FOG.Common.Properties.Resources.UNIT_M_KM),
                PIPE_ELEMENT_NAME, Epanet.Link.CurHeadLoss, 64, this) { IsLiveLinkValues = true });

            this.Add(resultType, new FogDynamicResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Link.CurPipeQuality, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_PIPE_QUALITY, RESULT_LAYER_CURRENT_CATEGORY, FOG.Common.Properties.Resources.UNIT_NO),
                PIPE_ELEMENT_NAME, Epanet.Link.CurPipeQuality, 24, this) { IsLiveLinkValues = true });

            this.Add(resultType, new FogDynamicResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Link.CurReactionRate, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_PIPE_REACTION_RATE, RESULT_LAYER_CURRENT_CATEGORY, FOG.Common.Properties.Resources.UNIT_NO),
             PIPE_ELEMENT_NAME, Epanet.Link.CurReactionRate, 32, this) { IsLiveLinkValues = true });

            this.Add(resultType, new FogDynamicResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Link.CurSetting, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_PIPE_SETTING, RESULT_LAYER_CURRENT_CATEGORY, FOG.Common.Properties.Resources.UNIT_NO),
             PIPE_ELEMENT_NAME, Epanet.Link.CurSetting, 40, this) { IsLiveLinkValues = true });

            // The pipe status layer is registered under CurrentDataWithoutTable through this copy,
            // still inside the block where the group variable is later reassigned. Its parameters
            // are built into a named variable, not inline.
            EpanetResultLayerType jointResultType = resultType;
            {
                // statuses
                FogDynamicResultLayerConstructionParameters layerConstructionParameters=new FogDynamicResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Link.CurStatus, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_PIPE_STATUS, RESULT_LAYER_CURRENT_CATEGORY, FOG.Common.Properties.Resources.UNIT_NO),
                  PIPE_ELEMENT_NAME, Epanet.Link.CurStatus, 48, SimulationResultsValueType.LossOfInformation,
                  FogResultLayerExactColorScheme.CreateUniqueValueLegend(pipeStatuses,
                  new int[] { GraphicalUtils.GetRGBColor(0, 255, 0), GraphicalUtils.GetRGBColor(255, 0, 0) }), this);
                // Set after construction rather than in an initializer. The effect matches the
                // other current-values layers; without this line the pipe status layer would be
                // the only dynamic current layer not marked with IsLiveLinkValues.
                layerConstructionParameters.IsLiveLinkValues = true;
                // Unlike the pump, valve and control valve status layers, this pipe status layer
                // sets no InheritSymbolsFromBaseClass on its legend.
                this.Add(jointResultType, layerConstructionParameters);
                // tabular
                resultType = EpanetResultLayerType.CurrentDataWithTable;
                // Current-values group, with a table: standard layers that pair a network feature
                // class with a results element. This one variable is reused for the three status
                // layers so that each can take an object initializer before being added.
                FogStandardResultLayerConstructionParameters param;
                // The pump status tabular layer draws its values from the pipe results element
                // (StructureConstants.PipeResults), as do the control valve and valve status
                // layers. It keeps the same labels, two colours and inherited-symbols setting as
                // its dynamic counterpart.
                param=new FogStandardResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Structure.PumpCurStatus, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_PUMP_STATUS, RESULT_LAYER_CURRENT_CATEGORY, FOG.Common.Properties.Resources.UNIT_NO), PUMP_ELEMENT_NAME, StructureConstants.PipeResults.ELEMENT_NAME, Epanet.Link.CurStatus, SimulationResultsValueType.LossOfInformation,
                    FogResultLayerExactColorScheme.CreateUniqueValueLegend(pumpStatuses,
                    new int[] { GraphicalUtils.GetRGBColor(0, 255, 0), GraphicalUtils.GetRGBColor(255, 0, 0) }), this) { Legend = { InheritSymbolsFromBaseClass = true } };
                // Each Add call stores the object currently referenced by the variable. The next
                // assignment replaces the reference, not the stored object, so reusing the
                // variable is safe.
                this.Add(resultType, param);
                param=new FogStandardResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Structure.ControlValveCurStatus, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_CONTROL_VALVE_STATUS, RESULT_LAYER_CURRENT_CATEGORY, FOG.Common.Properties.Resources.UNIT_NO), CONTROL_VALVE_ELEMENT_NAME, StructureConstants.PipeResults.ELEMENT_NAME, Epanet.Link.CurStatus, SimulationResultsValueType.LossOfInformation,
                   FogResultLayerExactColorScheme.CreateUniqueValueLegend(controlValveStatuses,
                   new int[] { GraphicalUtils.GetRGBColor(0, 255, 0), GraphicalUtils.GetRGBColor(255, 0, 0), GraphicalUtils.GetRGBColor(0, 0, 255) }), this) { Legend = { InheritSymbolsFromBaseClass = true } };
                this.Add(resultType, param);
                param=new FogStandardResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Structure.ValveCurStatus, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_VALVE_STATUS, RESULT_LAYER_CURRENT_CATEGORY, FOG.Common.Properties.Resources.UNIT_NO), VALVE_ELEMENT_NAME, StructureConstants.PipeResults.ELEMENT_NAME, Epanet.Link.CurStatus, SimulationResultsValueType.LossOfInformation,
                  FogResultLayerExactColorScheme.CreateUniqueValueLegend(valveStatuses, new int[] { GraphicalUtils.GetRGBColor(0, 255, 0), GraphicalUtils.GetRGBColor(255, 0, 0) }), this) { Legend = { InheritSymbolsFromBaseClass = true } };
                this.Add(resultType, param);
                // The tabular current pressure layer reads from the manhole results element. Its
                // legend is built from the same pressure arrays as the dynamic one, so both show
                // identical classes.
                this.Add(resultType, new FogStandardResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Node.CurPressure, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_NODE_PRESSURE, RESULT_LAYER_CURRENT_CATEGORY, FOG.Common.Properties.Resources.UNIT_MWC), MANHOLE_ELEMENT_NAME, StructureConstants.ManholeResults.ELEMENT_NAME, Epanet.Node.CurPressure, SimulationResultsValueType.UsualValues,
                  FogResultLayerExactColorScheme.CreateIntervalValueLegend(pressureLegend, pressureBreaks, pressureColors), this));

                // Node layers read from StructureConstants.ManholeResults, and link layers read
                // from StructureConstants.PipeResults. This pairing is repeated across the
                // tabular, statistics and fire-flow sections.
                this.Add(resultType, new FogStandardResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Node.CurTotalHead, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_NODE_HEAD, RESULT_LAYER_CURRENT_CATEGORY, FOG.Common.Properties.Resources.UNIT_M), MANHOLE_ELEMENT_NAME, StructureConstants.ManholeResults.ELEMENT_NAME, Epanet.Node.CurTotalHead, this));
                // Unlike the dynamic flow layer, this tabular flow layer sets no absolute-value
                // option, because the standard parameters here take no initializer.
                this.Add(resultType, new FogStandardResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Link.CurFlow, FOG.Common.Properties.Resources.PIPE_CURRENT_FLOW, RESULT_LAYER_CURRENT_CATEGORY, FOG.Common.Properties.Resources.UNIT_L_S), PIPE_ELEMENT_NAME, StructureConstants.PipeResults.ELEMENT_NAME, Epanet.Link.CurFlow, this));
                this.Add(resultType, new FogStandardResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Link.CurVelocity, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_PIPE_VELOCITY, RESULT_LAYER_CURRENT_CATEGORY, FOG.Common.Properties.Resources.UNIT_M_S), PIPE_ELEMENT_NAME, StructureConstants.PipeResults.ELEMENT_NAME, Epanet.Link.CurVelocity, this));
                this.Add(resultType, new FogStandardResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Node.CurQuality, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_NODE_QUALITY, RESULT_LAYER_CURRENT_CATEGORY, FOG.Common.Properties.Resources.UNIT_NO), MANHOLE_ELEMENT_NAME, StructureConstants.ManholeResults.ELEMENT_NAME, Epanet.Node.CurQuality, this));
                this.Add(resultType, new FogStandardResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Node.CurDemand, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_NODE_DEMAND, RESULT_LAYER_CURRENT_CATEGORY, FOG.Common.Properties.Resources.UNIT_L_S), MANHOLE_ELEMENT_NAME, StructureConstants.ManholeResults.ELEMENT_NAME, Epanet.Node.CurDemand, this));
                this.Add(resultType, new FogStandardResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Link.CurFrictionFactor, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_PIPE_FRICTION_FACTOR, RESULT_LAYER_CURRENT_CATEGORY, FOG.Common.Properties.Resources.UNIT_NO), PIPE_ELEMENT_NAME, StructureConstants.PipeResults.ELEMENT_NAME, Epanet.Link.CurFrictionFactor, this));
                this.Add(resultType, new FogStandardResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Link.CurHeadLoss, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_PIPE_HEAD_LOSS, RESULT_LAYER_CURRENT_CATEGORY, FOG.Common.Properties.Resources.UNIT_M_KM), PIPE_ELEMENT_NAME, StructureConstants.PipeResults.ELEMENT_NAME, Epanet.Link.CurHeadLoss, this));
                this.Add(resultType, new FogStandardResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Link.CurPipeQuality, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_PIPE_QUALITY, RESULT_LAYER_CURRENT_CATEGORY, FOG.Common.Properties.Resources.UNIT_NO), PIPE_ELEMENT_NAME, StructureConstants.PipeResults.ELEMENT_NAME, Epanet.Link.CurPipeQuality, this));
                this.Add(resultType, new FogStandardResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Link.CurReactionRate, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_PIPE_REACTION_RATE, RESULT_LAYER_CURRENT_CATEGORY, FOG.Common.Properties.Resources.UNIT_NO), PIPE_ELEMENT_NAME, StructureConstants.PipeResults.ELEMENT_NAME, Epanet.Link.CurReactionRate, this));
                this.Add(resultType, new FogStandardResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Link.CurSetting, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_PIPE_SETTING, RESULT_LAYER_CURRENT_CATEGORY, FOG.Common.Properties.Resources.UNIT_NO), PIPE_ELEMENT_NAME, StructureConstants.PipeResults.ELEMENT_NAME, Epanet.Link.CurSetting, this));
                // The tabular pipe status layer uses the pipe status labels with green and red.
                // Its legend, unlike the pump and valve tabular ones, sets no
                // InheritSymbolsFromBaseClass.
                this.Add(resultType, new FogStandardResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Link.CurStatus, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_PIPE_STATUS, RESULT_LAYER_CURRENT_CATEGORY, FOG.Common.Properties.Resources.UNIT_NO), PIPE_ELEMENT_NAME, StructureConstants.PipeResults.ELEMENT_NAME, Epanet.Link.CurStatus, SimulationResultsValueType.LossOfInformation,
                 FogResultLayerExactColorScheme.CreateUniqueValueLegend(pipeStatuses, new int[] { GraphicalUtils.GetRGBColor(0, 255, 0), GraphicalUtils.GetRGBColor(255, 0, 0) }), this));

                // statistics
                resultType = EpanetResultLayerType.StatisticsWithTable;
                // Statistics group, with a table: minimum, average and maximum values per node and
                // per link. Node statistics go into the node statistics category and pipe
                // statistics into the pipe statistics category. All of them use standard layers
                // tied to the manhole or pipe results element.
                this.Add(resultType, new FogStandardResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Node.AvrDemand, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_NODE_AVE_DEMAND, RESULT_LAYER_NODE_STATISTICS_CATEGORY, FOG.Common.Properties.Resources.UNIT_L_S), MANHOLE_ELEMENT_NAME, StructureConstants.ManholeResults.ELEMENT_NAME, Epanet.Node.AvrDemand, this));
                // Of the node statistics, only average, maximum and minimum pressure get the
                // interval legend. Demand, quality and head use the default overload.
                this.Add(resultType, new FogStandardResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Node.AvrPressure, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_NODE_AVE_PRESSURE, RESULT_LAYER_NODE_STATISTICS_CATEGORY, FOG.Common.Properties.Resources.UNIT_MWC), MANHOLE_ELEMENT_NAME, StructureConstants.ManholeResults.ELEMENT_NAME, Epanet.Node.AvrPressure, SimulationResultsValueType.UsualValues,
                  FogResultLayerExactColorScheme.CreateIntervalValueLegend(pressureLegend, pressureBreaks, pressureColors), this));

                this.Add(resultType, new FogStandardResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Node.AvrQuality, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_NODE_AVE_QUALITY, RESULT_LAYER_NODE_STATISTICS_CATEGORY, FOG.Common.Properties.Resources.UNIT_NO), MANHOLE_ELEMENT_NAME, StructureConstants.ManholeResults.ELEMENT_NAME, Epanet.Node.AvrQuality, this));

                this.Add(resultType, new FogStandardResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Node.AvrTotalHead, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_NODE_AVE_HEAD, RESULT_LAYER_NODE_STATISTICS_CATEGORY, FOG.Common.Properties.Resources.UNIT_M), MANHOLE_ELEMENT_NAME, StructureConstants.ManholeResults.ELEMENT_NAME, Epanet.Node.AvrTotalHead, this));

                this.Add(resultType, new FogStandardResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Node.MaxDemand, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_NODE_MAX_DEMAND, RESULT_LAYER_NODE_STATISTICS_CATEGORY, FOG.Common.Properties.Resources.UNIT_L_S), MANHOLE_ELEMENT_NAME, StructureConstants.ManholeResults.ELEMENT_NAME, Epanet.Node.MaxDemand, this));
                this.Add(resultType, new FogStandardResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Node.MaxPressure, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_NODE_MAX_PRESSURE, RESULT_LAYER_NODE_STATISTICS_CATEGORY, FOG.Common.Properties.Resources.UNIT_MWC), MANHOLE_ELEMENT_NAME, StructureConstants.ManholeResults.ELEMENT_NAME, Epanet.Node.MaxPressure, SimulationResultsValueType.UsualValues,
                  FogResultLayerExactColorScheme.CreateIntervalValueLegend(pressureLegend, pressureBreaks, pressureColors), this));
                this.Add(resultType, new FogStandardResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Node.MaxQuality, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_NODE_MAX_QUALITY, RESULT_LAYER_NODE_STATISTICS_CATEGORY, FOG.Common.Properties.Resources.UNIT_NO), MANHOLE_ELEMENT_NAME, StructureConstants.ManholeResults.ELEMENT_NAME, Epanet.Node.MaxQuality, this));

                this.Add(resultType, new FogStandardResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Node.MaxTotalHead, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_NODE_MAX_HEAD, RESULT_LAYER_NODE_STATISTICS_CATEGORY, FOG.Common.Properties.Resources.UNIT_M), MANHOLE_ELEMENT_NAME, StructureConstants.ManholeResults.ELEMENT_NAME, Epanet.Node.MaxTotalHead, this));

                this.Add(resultType, new FogStandardResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Node.MinDemand, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_NODE_MIN_DEMAND, RESULT_LAYER_NODE_STATISTICS_CATEGORY, FOG.Common.Properties.Resources.UNIT_L_S), MANHOLE_ELEMENT_NAME, StructureConstants.ManholeResults.ELEMENT_NAME, Epanet.Node.MinDemand, this));
                this.Add(resultType, new FogStandardResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Node.MinPressure, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_NODE_MIN_PRESSURE, RESULT_LAYER_NODE_STATISTICS_CATEGORY, FOG.Common.Properties.Resources.UNIT_MWC), MANHOLE_ELEMENT_NAME, StructureConstants.ManholeResults.ELEMENT_NAME, Epanet.Node.MinPressure, SimulationResultsValueType.UsualValues,
                  FogResultLayerExactColorScheme.CreateIntervalValueLegend(pressureLegend, pressureBreaks, pressureColors), this));
                this.Add(resultType, new FogStandardResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Node.MinQuality, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_NODE_MIN_QUALITY, RESULT_LAYER_NODE_STATISTICS_CATEGORY, FOG.Common.Properties.Resources.UNIT_NO), MANHOLE_ELEMENT_NAME, StructureConstants.ManholeResults.ELEMENT_NAME, Epanet.Node.MinQuality, this));

                this.Add(resultType, new FogStandardResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Node.MinTotalHead, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_NODE_MIN_HEAD, RESULT_LAYER_NODE_STATISTICS_CATEGORY, FOG.Common.Properties.Resources.UNIT_M), MANHOLE_ELEMENT_NAME, StructureConstants.ManholeResults.ELEMENT_NAME, Epanet.Node.MinTotalHead, this));

                // The pipe statistics cover flow, friction factor, head loss, quality, reaction
                // rate, setting and velocity, each with average, maximum and minimum. The group
                // has no status statistic, which matches GetLinkResultLayer returning a layer for
                // LinkStatus only when current values are requested.
                this.Add(resultType, new FogStandardResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Link.AvrFlow, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_PIPE_AVE_FLOW, RESULT_LAYER_PIPE_STATISTICS_CATEGORY, FOG.Common.Properties.Resources.UNIT_L_S), PIPE_ELEMENT_NAME, StructureConstants.PipeResults.ELEMENT_NAME, Epanet.Link.AvrFlow, this));
                this.Add(resultType, new FogStandardResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Link.AvrFrictionFactor, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_PIPE_AVE_FRICTION_FACTOR, RESULT_LAYER_PIPE_STATISTICS_CATEGORY, FOG.Common.Properties.Resources.UNIT_NO), PIPE_ELEMENT_NAME, StructureConstants.PipeResults.ELEMENT_NAME, Epanet.Link.AvrFrictionFactor, this));
                this.Add(resultType, new FogStandardResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Link.AvrHeadLoss, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_PIPE_AVE_HEAD_LOSS, RESULT_LAYER_PIPE_STATISTICS_CATEGORY, FOG.Common.Properties.Resources.UNIT_M_KM), PIPE_ELEMENT_NAME, StructureConstants.PipeResults.ELEMENT_NAME, Epanet.Link.AvrHeadLoss, this));

                this.Add(resultType, new FogStandardResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Link.AvrPipeQuality, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_PIPE_AVE_QUALITY, RESULT_LAYER_PIPE_STATISTICS_CATEGORY, FOG.Common.Properties.Resources.UNIT_NO), PIPE_ELEMENT_NAME, StructureConstants.PipeResults.ELEMENT_NAME, Epanet.Link.AvrPipeQuality, this));
                this.Add(resultType, new FogStandardResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Link.AvrReactionRate, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_PIPE_AVE_REACTION_RATE, RESULT_LAYER_PIPE_STATISTICS_CATEGORY, FOG.Common.Properties.Resources.UNIT_NO), PIPE_ELEMENT_NAME, StructureConstants.PipeResults.ELEMENT_NAME, Epanet.Link.AvrReactionRate, this));
                this.Add(resultType, new FogStandardResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Link.AvrSetting, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_PIPE_AVE_SETTING, RESULT_LAYER_PIPE_STATISTICS_CATEGORY, FOG.Common.Properties.Resources.UNIT_NO), PIPE_ELEMENT_NAME, StructureConstants.PipeResults.ELEMENT_NAME, Epanet.Link.AvrSetting, this));

                this.Add(resultType, new FogStandardResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Link.AvrVelocity, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_PIPE_AVE_VELOCITY, RESULT_LAYER_PIPE_STATISTICS_CATEGORY, FOG.Common.Properties.Resources.UNIT_M_S), PIPE_ELEMENT_NAME, StructureConstants.PipeResults.ELEMENT_NAME, Epanet.Link.AvrVelocity, this));
                // Maximum flow and maximum velocity take their captions from FOG.Common resources.
                // The other pipe statistics take theirs from the EPANET project resources.
                this.Add(resultType, new FogStandardResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Link.MaxFlow, FOG.Common.Properties.Resources.PIPE_MAX_FLOW, RESULT_LAYER_PIPE_STATISTICS_CATEGORY, FOG.Common.Properties.Resources.UNIT_L_S), PIPE_ELEMENT_NAME, StructureConstants.PipeResults.ELEMENT_NAME, Epanet.Link.MaxFlow, this));
                this.Add(resultType, new FogStandardResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Link.MaxFrictionFactor, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_PIPE_MAX_FRICTION_FACTOR, RESULT_LAYER_PIPE_STATISTICS_CATEGORY, FOG.Common.Properties.Resources.UNIT_NO), PIPE_ELEMENT_NAME, StructureConstants.PipeResults.ELEMENT_NAME, Epanet.Link.MaxFrictionFactor, this));
                this.Add(resultType, new FogStandardResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Link.MaxHeadLoss, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_PIPE_MAX_HEAD_LOSS, RESULT_LAYER_PIPE_STATISTICS_CATEGORY, FOG.Common.Properties.Resources.UNIT_M_KM), PIPE_ELEMENT_NAME, StructureConstants.PipeResults.ELEMENT_NAME, Epanet.Link.MaxHeadLoss, this));

                this.Add(resultType, new FogStandardResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Link.MaxPipeQuality, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_PIPE_MAX_QUALITY, RESULT_LAYER_PIPE_STATISTICS_CATEGORY, FOG.Common.Properties.Resources.UNIT_NO), PIPE_ELEMENT_NAME, StructureConstants.PipeResults.ELEMENT_NAME, Epanet.Link.MaxPipeQuality, this));
                this.Add(resultType, new FogStandardResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Link.MaxReactionRate, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_PIPE_MAX_REACTION_RATE, RESULT_LAYER_PIPE_STATISTICS_CATEGORY, FOG.Common.Properties.Resources.UNIT_NO), PIPE_ELEMENT_NAME, StructureConstants.PipeResults.ELEMENT_NAME, Epanet.Link.MaxReactionRate, this));
                this.Add(resultType, new FogStandardResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Link.MaxSetting, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_PIPE_MAX_SETTING, RESULT_LAYER_PIPE_STATISTICS_CATEGORY, FOG.Common.Properties.Resources.UNIT_NO), PIPE_ELEMENT_NAME, StructureConstants.PipeResults.ELEMENT_NAME, Epanet.Link.MaxSetting, this));

                this.Add(resultType, new FogStandardResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Link.MaxVelocity, FOG.Common.Properties.Resources.PIPE_MAX_VELOCITY, RESULT_LAYER_PIPE_STATISTICS_CATEGORY, FOG.Common.Properties.Resources.UNIT_M_S), PIPE_ELEMENT_NAME, StructureConstants.PipeResults.ELEMENT_NAME, Epanet.Link.MaxVelocity, this));

                this.Add(resultType, new FogStandardResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Link.MinFlow, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_PIPE_MIN_FLOW, RESULT_LAYER_PIPE_STATISTICS_CATEGORY, FOG.Common.Properties.Resources.UNIT_L_S), PIPE_ELEMENT_NAME, StructureConstants.PipeResults.ELEMENT_NAME, Epanet.Link.MinFlow, this));
                this.Add(resultType, new FogStandardResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Link.MinFrictionFactor, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_PIPE_MIN_FRICTION_FACTOR, RESULT_LAYER_PIPE_STATISTICS_CATEGORY, FOG.Common.Properties.Resources.UNIT_NO), PIPE_ELEMENT_NAME, StructureConstants.PipeResults.ELEMENT_NAME, Epanet.Link.MinFrictionFactor, this));
                this.Add(resultType, new FogStandardResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Link.MinHeadLoss, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_PIPE_MIN_HEAD_LOSS, RESULT_LAYER_PIPE_STATISTICS_CATEGORY, FOG.Common.Properties.Resources.UNIT_M_KM), PIPE_ELEMENT_NAME, StructureConstants.PipeResults.ELEMENT_NAME, Epanet.Link.MinHeadLoss, this));

                this.Add(resultType, new FogStandardResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Link.MinPipeQuality, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_PIPE_MIN_QUALITY, RESULT_LAYER_PIPE_STATISTICS_CATEGORY, FOG.Common.Properties.Resources.UNIT_NO), PIPE_ELEMENT_NAME, StructureConstants.PipeResults.ELEMENT_NAME, Epanet.Link.MinPipeQuality, this));
                this.Add(resultType, new FogStandardResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Link.MinReactionRate, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_PIPE_MIN_REACTION_RATE, RESULT_LAYER_PIPE_STATISTICS_CATEGORY, FOG.Common.Properties.Resources.UNIT_NO), PIPE_ELEMENT_NAME, StructureConstants.PipeResults.ELEMENT_NAME, Epanet.Link.MinReactionRate, this));
                this.Add(resultType, new FogStandardResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Link.MinSetting, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_PIPE_MIN_SETTING, RESULT_LAYER_PIPE_STATISTICS_CATEGORY, FOG.Common.Properties.Resources.UNIT_NO), PIPE_ELEMENT_NAME, StructureConstants.PipeResults.ELEMENT_NAME, Epanet.Link.MinSetting, this));
                this.Add(resultType, new FogStandardResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Link.MinVelocity, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_PIPE_MIN_VELOCITY, RESULT_LAYER_PIPE_STATISTICS_CATEGORY, FOG.Common.Properties.Resources.UNIT_M_S), PIPE_ELEMENT_NAME, StructureConstants.PipeResults.ELEMENT_NAME, Epanet.Link.MinVelocity, this));

                // statistics without table
                resultType = EpanetResultLayerType.StatisticsWithoutTable;
                // Statistics group, without a table: the same node and pipe statistics again, as
                // dynamic layers on the manhole and pipe feature classes. Each has its own integer
                // argument, and none of these integers repeats one used in the current-values
                // group.
                this.Add(resultType, new FogDynamicResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Node.AvrDemand, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_NODE_AVE_DEMAND, RESULT_LAYER_NODE_STATISTICS_CATEGORY, FOG.Common.Properties.Resources.UNIT_L_S), MANHOLE_ELEMENT_NAME, Epanet.Node.AvrDemand, 73, this));
                // The dynamic average, maximum and minimum pressure layers again take the shared
                // pressure legend and the UsualValues value type, so their colouring matches the
                // tabular statistics layers.
                this.Add(resultType, new FogDynamicResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Node.AvrPressure, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_NODE_AVE_PRESSURE, RESULT_LAYER_NODE_STATISTICS_CATEGORY, FOG.Common.Properties.Resources.UNIT_MWC), MANHOLE_ELEMENT_NAME, Epanet.Node.AvrPressure, 89, SimulationResultsValueType.UsualValues,
                  FogResultLayerExactColorScheme.CreateIntervalValueLegend(pressureLegend, pressureBreaks, pressureColors), this));

                this.Add(resultType, new FogDynamicResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Node.AvrQuality, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_NODE_AVE_QUALITY, RESULT_LAYER_NODE_STATISTICS_CATEGORY, FOG.Common.Properties.Resources.UNIT_NO), MANHOLE_ELEMENT_NAME, Epanet.Node.AvrQuality, 97, this));

                this.Add(resultType, new FogDynamicResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Node.AvrTotalHead, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_NODE_AVE_HEAD, RESULT_LAYER_NODE_STATISTICS_CATEGORY, FOG.Common.Properties.Resources.UNIT_M), MANHOLE_ELEMENT_NAME, Epanet.Node.AvrTotalHead, 81, this));

                this.Add(resultType, new FogDynamicResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Node.MaxDemand, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_NODE_MAX_DEMAND, RESULT_LAYER_NODE_STATISTICS_CATEGORY, FOG.Common.Properties.Resources.UNIT_L_S), MANHOLE_ELEMENT_NAME, Epanet.Node.MaxDemand, 76, this));
                this.Add(resultType, new FogDynamicResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Node.MaxPressure, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_NODE_MAX_PRESSURE, RESULT_LAYER_NODE_STATISTICS_CATEGORY, FOG.Common.Properties.Resources.UNIT_MWC), MANHOLE_ELEMENT_NAME, Epanet.Node.MaxPressure, 92, SimulationResultsValueType.UsualValues,
                  FogResultLayerExactColorScheme.CreateIntervalValueLegend(pressureLegend, pressureBreaks, pressureColors), this));
                this.Add(resultType, new FogDynamicResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Node.MaxQuality, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_NODE_MAX_QUALITY, RESULT_LAYER_NODE_STATISTICS_CATEGORY, FOG.Common.Properties.Resources.UNIT_NO), MANHOLE_ELEMENT_NAME, Epanet.Node.MaxQuality, 100, this));

                this.Add(resultType, new FogDynamicResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Node.MaxTotalHead, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_NODE_MAX_HEAD, RESULT_LAYER_NODE_STATISTICS_CATEGORY, FOG.Common.Properties.Resources.UNIT_M), MANHOLE_ELEMENT_NAME, Epanet.Node.MaxTotalHead, 84, this));

                this.Add(resultType, new FogDynamicResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Node.MinDemand, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_NODE_MIN_DEMAND, RESULT_LAYER_NODE_STATISTICS_CATEGORY, FOG.Common.Properties.Resources.UNIT_L_S), MANHOLE_ELEMENT_NAME, Epanet.Node.MinDemand, 74, this));
                this.Add(resultType, new FogDynamicResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Node.MinPressure, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_NODE_MIN_PRESSURE, RESULT_LAYER_NODE_STATISTICS_CATEGORY, FOG.Common.Properties.Resources.UNIT_MWC), MANHOLE_ELEMENT_NAME, Epanet.Node.MinPressure, 90, SimulationResultsValueType.UsualValues,
                  FogResultLayerExactColorScheme.CreateIntervalValueLegend(pressureLegend, pressureBreaks, pressureColors), this));
                this.Add(resultType, new FogDynamicResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Node.MinQuality, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_NODE_MIN_QUALITY, RESULT_LAYER_NODE_STATISTICS_CATEGORY, FOG.Common.Properties.Resources.UNIT_NO), MANHOLE_ELEMENT_NAME, Epanet.Node.MinQuality, 98, this));

                this.Add(resultType, new FogDynamicResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Node.MinTotalHead, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_NODE_MIN_HEAD, RESULT_LAYER_NODE_STATISTICS_CATEGORY, FOG.Common.Properties.Resources.UNIT_M), MANHOLE_ELEMENT_NAME, Epanet.Node.MinTotalHead, 82, this));

                // The dynamic pipe statistics read from the pipe feature class directly. No
                // results element is named here, unlike the tabular pipe statistics above.
                this.Add(resultType, new FogDynamicResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Link.AvrFlow, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_PIPE_AVE_FLOW, RESULT_LAYER_PIPE_STATISTICS_CATEGORY, FOG.Common.Properties.Resources.UNIT_L_S), PIPE_ELEMENT_NAME, Epanet.Link.AvrFlow, 9, this));
                this.Add(resultType, new FogDynamicResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Link.AvrFrictionFactor, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_PIPE_AVE_FRICTION_FACTOR, RESULT_LAYER_PIPE_STATISTICS_CATEGORY, FOG.Common.Properties.Resources.UNIT_NO), PIPE_ELEMENT_NAME, Epanet.Link.AvrFrictionFactor, 17, this));
                this.Add(resultType, new FogDynamicResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Link.AvrHeadLoss, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_PIPE_AVE_HEAD_LOSS, RESULT_LAYER_PIPE_STATISTICS_CATEGORY, FOG.Common.Properties.Resources.UNIT_M_KM), PIPE_ELEMENT_NAME, Epanet.Link.AvrHeadLoss, 65, this));

                this.Add(resultType, new FogDynamicResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Link.AvrPipeQuality, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_PIPE_AVE_QUALITY, RESULT_LAYER_PIPE_STATISTICS_CATEGORY, FOG.Common.Properties.Resources.UNIT_NO), PIPE_ELEMENT_NAME, Epanet.Link.AvrPipeQuality, 25, this));
                this.Add(resultType, new FogDynamicResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Link.AvrReactionRate, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_PIPE_AVE_REACTION_RATE, RESULT_LAYER_PIPE_STATISTICS_CATEGORY, FOG.Common.Properties.Resources.UNIT_NO), PIPE_ELEMENT_NAME, Epanet.Link.AvrReactionRate, 33, this));
                this.Add(resultType, new FogDynamicResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Link.AvrSetting, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_PIPE_AVE_SETTING, RESULT_LAYER_PIPE_STATISTICS_CATEGORY, FOG.Common.Properties.Resources.UNIT_NO), PIPE_ELEMENT_NAME, Epanet.Link.AvrSetting, 41, this));

                this.Add(resultType, new FogDynamicResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Link.AvrVelocity, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_PIPE_AVE_VELOCITY, RESULT_LAYER_PIPE_STATISTICS_CATEGORY, FOG.Common.Properties.Resources.UNIT_M_S), PIPE_ELEMENT_NAME, Epanet.Link.AvrVelocity, 57, this));
                this.Add(resultType, new FogDynamicResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Link.MaxFlow, FOG.Common.Properties.Resources.PIPE_MAX_FLOW, RESULT_LAYER_PIPE_STATISTICS_CATEGORY, FOG.Common.Properties.Resources.UNIT_L_S), PIPE_ELEMENT_NAME, Epanet.Link.MaxFlow, 12, this));
                this.Add(resultType, new FogDynamicResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Link.MaxFrictionFactor, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_PIPE_MAX_FRICTION_FACTOR, RESULT_LAYER_PIPE_STATISTICS_CATEGORY, FOG.Common.Properties.Resources.UNIT_NO), PIPE_ELEMENT_NAME, Epanet.Link.MaxFrictionFactor, 20, this));
                this.Add(resultType, new FogDynamicResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Link.MaxHeadLoss, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_PIPE_MAX_HEAD_LOSS, RESULT_LAYER_PIPE_STATISTICS_CATEGORY, FOG.Common.Properties.Resources.UNIT_M_KM), PIPE_ELEMENT_NAME, Epanet.Link.MaxHeadLoss, 68, this));

                this.Add(resultType, new FogDynamicResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Link.MaxPipeQuality, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_PIPE_MAX_QUALITY, RESULT_LAYER_PIPE_STATISTICS_CATEGORY, FOG.Common.Properties.Resources.UNIT_NO), PIPE_ELEMENT_NAME, Epanet.Link.MaxPipeQuality, 28, this));
                this.Add(resultType, new FogDynamicResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Link.MaxReactionRate, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_PIPE_MAX_REACTION_RATE, RESULT_LAYER_PIPE_STATISTICS_CATEGORY, FOG.Common.Properties.Resources.UNIT_NO), PIPE_ELEMENT_NAME, Epanet.Link.MaxReactionRate, 36, this));
                this.Add(resultType, new FogDynamicResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Link.MaxSetting, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_PIPE_MAX_SETTING, RESULT_LAYER_PIPE_STATISTICS_CATEGORY, FOG.Common.Properties.Resources.UNIT_NO), PIPE_ELEMENT_NAME, Epanet.Link.MaxSetting, 44, this));

                this.Add(resultType, new FogDynamicResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Link.MaxVelocity, FOG.Common.Properties.Resources.PIPE_MAX_VELOCITY, RESULT_LAYER_PIPE_STATISTICS_CATEGORY, FOG.Common.Properties.Resources.UNIT_M_S), PIPE_ELEMENT_NAME, Epanet.Link.MaxVelocity, 60, this));

                this.Add(resultType, new FogDynamicResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Link.MinFlow, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_PIPE_MIN_FLOW, RESULT_LAYER_PIPE_STATISTICS_CATEGORY, FOG.Common.Properties.Resources.UNIT_L_S), PIPE_ELEMENT_NAME, Epanet.Link.MinFlow, 10, this));
                this.Add(resultType, new FogDynamicResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Link.MinFrictionFactor, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_PIPE_MIN_FRICTION_FACTOR, RESULT_LAYER_PIPE_STATISTICS_CATEGORY, FOG.Common.Properties.Resources.UNIT_NO), PIPE_ELEMENT_NAME, Epanet.Link.MinFrictionFactor, 18, this));
                this.Add(resultType, new FogDynamicResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Link.MinHeadLoss, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_PIPE_MIN_HEAD_LOSS, RESULT_LAYER_PIPE_STATISTICS_CATEGORY, FOG.Common.Properties.Resources.UNIT_M_KM), PIPE_ELEMENT_NAME, Epanet.Link.MinHeadLoss, 66, this));

                this.Add(resultType, new FogDynamicResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Link.MinPipeQuality, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_PIPE_MIN_QUALITY, RESULT_LAYER_PIPE_STATISTICS_CATEGORY, FOG.Common.Properties.Resources.UNIT_NO), PIPE_ELEMENT_NAME, Epanet.Link.MinPipeQuality, 26, this));
                this.Add(resultType, new FogDynamicResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Link.MinReactionRate, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_PIPE_MIN_REACTION_RATE, RESULT_LAYER_PIPE_STATISTICS_CATEGORY, FOG.Common.Properties.Resources.UNIT_NO), PIPE_ELEMENT_NAME, Epanet.Link.MinReactionRate, 34, this));
                this.Add(resultType, new FogDynamicResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Link.MinSetting, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_PIPE_MIN_SETTING, RESULT_LAYER_PIPE_STATISTICS_CATEGORY, FOG.Common.Properties.Resources.UNIT_NO), PIPE_ELEMENT_NAME, Epanet.Link.MinSetting, 42, this));
                this.Add(resultType, new FogDynamicResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Link.MinVelocity, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_PIPE_MIN_VELOCITY, RESULT_LAYER_PIPE_STATISTICS_CATEGORY, FOG.Common.Properties.Resources.UNIT_M_S), PIPE_ELEMENT_NAME, Epanet.Link.MinVelocity, 58, this));

                // Fire-flow group, with a table: three node layers in the fire-flow category, all
                // standard layers backed by the manhole results element.
                // OnCurrentResultManagerObjectChanged selects this group alone for fire-flow
                // simulations.
                resultType = EpanetResultLayerType.FireflowWithTable;
                // The minimum flow capacity layer gets a five-colour ramp instead of an interval
                // or unique-value legend, running from red through orange, a purple tone and blue
                // to green.
                this.Add(resultType, new FogStandardResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Node.MinFlowCapacity, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_NODE_FLOW_CAPACITY, RESULT_LAYER_NODE_FIREFLOW_CATEGORY, FOG.Common.Properties.Resources.UNIT_L_S), MANHOLE_ELEMENT_NAME, StructureConstants.ManholeResults.ELEMENT_NAME, Epanet.Node.MinFlowCapacity, FogResultLayerExactColorScheme.CreateColorRamp(new int[] { GraphicalUtils.GetRGBColor(255, 0, 0), GraphicalUtils.GetRGBColor(255, 128, 0), GraphicalUtils.GetRGBColor(200, 100, 180), GraphicalUtils.GetRGBColor(0, 0, 255), GraphicalUtils.GetRGBColor(0, 255, 0) }), this));
                // Design pressure and residual pressure use the default overload, so they carry no
                // explicit legend. Both are labelled in UNIT_M.
                this.Add(resultType, new FogStandardResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Node.DesignPressure, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_NODE_DESIGN_PRESSURE, RESULT_LAYER_NODE_FIREFLOW_CATEGORY, FOG.Common.Properties.Resources.UNIT_M), MANHOLE_ELEMENT_NAME, StructureConstants.ManholeResults.ELEMENT_NAME, Epanet.Node.DesignPressure, this));
                this.Add(resultType, new FogStandardResultLayerConstructionParameters(new FogResultLayerFullName(Epanet.Node.ResidualPressure, FOG.Project.FOG4Epanet.Properties.Resources.RESULT_LAYER_NODE_RESIDUAL_PRESSURE, RESULT_LAYER_NODE_FIREFLOW_CATEGORY, FOG.Common.Properties.Resources.UNIT_M), MANHOLE_ELEMENT_NAME, StructureConstants.ManholeResults.ELEMENT_NAME, Epanet.Node.ResidualPressure, this));
            }

            // Subscribed only after every layer is registered, so a change notification never
            // reaches a half-filled collection. From then on, each change of the parent's current
            // object recomputes which groups are active.
            parentResultManager.CurrentResultManagerObjectChanged += this.OnCurrentResultManagerObjectChanged;
            // The histogram and dynamic-layer constructors each receive the project structure
            // through an initializer.
            this.HistogramConstructor = new EpanetHystogramConstructor() {
                Structure = project.Structure
            };
            this.DynamicLayerConstructor = new EpanetDynamicResultLayerConstructor() {
                Structure = project.Structure
            };
        }

        /// <summary>
        /// Registers one layer description under a group tag. The cast requires ResultLayers to
        /// still hold the EpanetResultLayerCollection set in the constructor. The same layer name
        /// may be added under several tags; current flow, for example, is added once without and
        /// once with a table.
        /// </summary>
        public void Add(EpanetResultLayerType dataType, IFogResultLayerInfo layerDescription) {
            ((EpanetResultLayerCollection)this.ResultLayers).Add(layerDescription, dataType);
        }

        /// <summary>
        /// Maps a link parameter and a statistic to a layer name and returns the collection's entry
        /// for that name. For example, (LinkVelocity, Max) returns
        /// ResultLayers[Epanet.Link.MaxVelocity]. Names registered under several groups resolve
        /// through the collection's indexer, not here. Any pairing not handled below falls through
        /// to null.
        /// </summary>
        public IFogResultLayerInfo GetLinkResultLayer(fogEpanetResultType linkParamType, fogEpanetStatisticParameters statParamType) {
            // Each case tests Min, Average, Max and CurrentValues in turn and breaks when none
            // matches, so any other statistic value gives null.
            switch (linkParamType) {
                case fogEpanetResultType.LinkFlow:
                    if (statParamType == fogEpanetStatisticParameters.Min)
                        return this.ResultLayers[Epanet.Link.MinFlow];
                    if (statParamType == fogEpanetStatisticParameters.Average)
                        return this.ResultLayers[Epanet.Link.AvrFlow];
                    if (statParamType == fogEpanetStatisticParameters.Max)
                        return this.ResultLayers[Epanet.Link.MaxFlow];
                    if (statParamType == fogEpanetStatisticParameters.CurrentValues)
                        return this.ResultLayers[Epanet.Link.CurFlow];
                    break;
                case fogEpanetResultType.LinkFrictionFactor:
                    if (statParamType == fogEpanetStatisticParameters.Min)
                        return this.ResultLayers[Epanet.Link.MinFrictionFactor];
                    if (statParamType == fogEpanetStatisticParameters.Average)
                        return this.ResultLayers[Epanet.Link.AvrFrictionFactor];
                    if (statParamType == fogEpanetStatisticParameters.Max)
                        return this.ResultLayers[Epanet.Link.MaxFrictionFactor];
                    if (statParamType == fogEpanetStatisticParameters.CurrentValues)
                        return this.ResultLayers[Epanet.Link.CurFrictionFactor];
                    break;
                case fogEpanetResultType.LinkQuality:
                    if (statParamType == fogEpanetStatisticParameters.Min)
                        return this.ResultLayers[Epanet.Link.MinPipeQuality];
                    if (statParamType == fogEpanetStatisticParameters.Average)
                        return this.ResultLayers[Epanet.Link.AvrPipeQuality];
                    if (statParamType == fogEpanetStatisticParameters.Max)
                        return this.ResultLayers[Epanet.Link.MaxPipeQuality];
                    if (statParamType == fogEpanetStatisticParameters.CurrentValues)
                        return this.ResultLayers[Epanet.Link.CurPipeQuality];
                    break;
                case fogEpanetResultType.LinkReactionRate:
                    if (statParamType == fogEpanetStatisticParameters.Min)
                        return this.ResultLayers[Epanet.Link.MinReactionRate];
                    if (statParamType == fogEpanetStatisticParameters.Average)
                        return this.ResultLayers[Epanet.Link.AvrReactionRate];
                    if (statParamType == fogEpanetStatisticParameters.Max)
                        return this.ResultLayers[Epanet.Link.MaxReactionRate];
                    if (statParamType == fogEpanetStatisticParameters.CurrentValues)
                        return this.ResultLayers[Epanet.Link.CurReactionRate];
                    break;
                case fogEpanetResultType.LinkSetting:
                    if (statParamType == fogEpanetStatisticParameters.Min)
                        return this.ResultLayers[Epanet.Link.MinSetting];
                    if (statParamType == fogEpanetStatisticParameters.Average)
                        return this.ResultLayers[Epanet.Link.AvrSetting];
                    if (statParamType == fogEpanetStatisticParameters.Max)
                        return this.ResultLayers[Epanet.Link.MaxSetting];
                    if (statParamType == fogEpanetStatisticParameters.CurrentValues)
                        return this.ResultLayers[Epanet.Link.CurSetting];
                    break;
                // Status has no statistics layers, so only CurrentValues returns a layer. For
                // example, (LinkStatus, Average) breaks out of the switch and returns null.
                case fogEpanetResultType.LinkStatus:
                    if (statParamType == fogEpanetStatisticParameters.CurrentValues)
                        return this.ResultLayers[Epanet.Link.CurStatus];
                    break;
                case fogEpanetResultType.LinkVelocity:
                    if (statParamType == fogEpanetStatisticParameters.Min)
                        return this.ResultLayers[Epanet.Link.MinVelocity];
                    if (statParamType == fogEpanetStatisticParameters.Average)
                        return this.ResultLayers[Epanet.Link.AvrVelocity];
                    if (statParamType == fogEpanetStatisticParameters.Max)
                        return this.ResultLayers[Epanet.Link.MaxVelocity];
                    if (statParamType == fogEpanetStatisticParameters.CurrentValues)
                        return this.ResultLayers[Epanet.Link.CurVelocity];
                    break;
                // The unit head loss parameter maps to the HeadLoss names, which are registered
                // with the UNIT_M_KM unit.
                case fogEpanetResultType.LinkUnitHeadloss:
                    if (statParamType == fogEpanetStatisticParameters.Min)
                        return this.ResultLayers[Epanet.Link.MinHeadLoss];
                    if (statParamType == fogEpanetStatisticParameters.Average)
                        return this.ResultLayers[Epanet.Link.AvrHeadLoss];
                    if (statParamType == fogEpanetStatisticParameters.Max)
                        return this.ResultLayers[Epanet.Link.MaxHeadLoss];
                    if (statParamType == fogEpanetStatisticParameters.CurrentValues)
                        return this.ResultLayers[Epanet.Link.CurHeadLoss];
                    break;
            }
            // Reached for node parameter types, for link types without a case, and for statistics
            // not handled in a case. Callers must handle null.
            return null;
        }

        /// <summary>
        /// The node counterpart of GetLinkResultLayer, covering demand, total head, pressure and
        /// quality. For example, (NodePressure, CurrentValues) returns
        /// ResultLayers[Epanet.Node.CurPressure], and (NodeTotalHead, Min) returns the MinTotalHead
        /// layer. Any other combination returns null.
        /// </summary>
        public IFogResultLayerInfo GetNodeResultLayer(fogEpanetResultType nodeParamType, fogEpanetStatisticParameters statParamType) {
            switch (nodeParamType) {
                case fogEpanetResultType.NodeDemand:
                    if (statParamType == fogEpanetStatisticParameters.Min)
                        return this.ResultLayers[Epanet.Node.MinDemand];
                    if (statParamType == fogEpanetStatisticParameters.Average)
                        return this.ResultLayers[Epanet.Node.AvrDemand];
                    if (statParamType == fogEpanetStatisticParameters.Max)
                        return this.ResultLayers[Epanet.Node.MaxDemand];
                    if (statParamType == fogEpanetStatisticParameters.CurrentValues)
                        return this.ResultLayers[Epanet.Node.CurDemand];
                    break;
                case fogEpanetResultType.NodeTotalHead:
                    if (statParamType == fogEpanetStatisticParameters.Min)
                        return this.ResultLayers[Epanet.Node.MinTotalHead];
                    if (statParamType == fogEpanetStatisticParameters.Average)
                        return this.ResultLayers[Epanet.Node.AvrTotalHead];
                    if (statParamType == fogEpanetStatisticParameters.Max)
                        return this.ResultLayers[Epanet.Node.MaxTotalHead];
                    if (statParamType == fogEpanetStatisticParameters.CurrentValues)
                        return this.ResultLayers[Epanet.Node.CurTotalHead];
                    break;
                case fogEpanetResultType.NodePressure:
                    if (statParamType == fogEpanetStatisticParameters.Min)
                        return this.ResultLayers[Epanet.Node.MinPressure];
                    if (statParamType == fogEpanetStatisticParameters.Average)
                        return this.ResultLayers[Epanet.Node.AvrPressure];
                    if (statParamType == fogEpanetStatisticParameters.Max)
                        return this.ResultLayers[Epanet.Node.MaxPressure];
                    if (statParamType == fogEpanetStatisticParameters.CurrentValues)
                        return this.ResultLayers[Epanet.Node.CurPressure];
                    break;
                case fogEpanetResultType.NodeQuality:
                    if (statParamType == fogEpanetStatisticParameters.Min)
                        return this.ResultLayers[Epanet.Node.MinQuality];
                    if (statParamType == fogEpanetStatisticParameters.Average)
                        return this.ResultLayers[Epanet.Node.AvrQuality];
                    if (statParamType == fogEpanetStatisticParameters.Max)
                        return this.ResultLayers[Epanet.Node.MaxQuality];
                    if (statParamType == fogEpanetStatisticParameters.CurrentValues)
                        return this.ResultLayers[Epanet.Node.CurQuality];
                    break;
            }
            // Link parameter types and unhandled statistics end here with null.
            return null;
        }
        /// <summary>
        /// Gives fire-flow meanings to node parameter types and takes no statistic. NodeDemand maps
        /// to MinFlowCapacity, NodePressure to DesignPressure, and NodeResidualPressure to
        /// ResidualPressure. The same NodeDemand value therefore selects a different layer here
        /// than in GetNodeResultLayer. Unlisted types return null.
        /// </summary>
        public IFogResultLayerInfo GetNodeFireFlowResultLayer(fogEpanetResultType nodeParamType) {
            switch (nodeParamType) {
                case fogEpanetResultType.NodeDemand:
                    return this.ResultLayers[Epanet.Node.MinFlowCapacity];
                case fogEpanetResultType.NodeExceedingDemand:
                    return this.ResultLayers[Epanet.Node.MaxFlowCapacity];
                case fogEpanetResultType.NodePressure:
                    return this.ResultLayers[Epanet.Node.DesignPressure];
                case fogEpanetResultType.NodeResidualPressure:
                    return this.ResultLayers[Epanet.Node.ResidualPressure];
            }
            return null;
        }

        /// <summary>
        /// After the base class adds a layer to the group, the current flow layer gets a
        /// direction-aware renderer wrapped around its existing renderer. Feature layers get
        /// FogDirectionLineRendererWithDirectedSymbol, while dynamic direction layers get
        /// ValueBasedDirectionLineRenderer. Each wrapper is installed only when the renderer is not
        /// already of that kind, so repeated calls do not nest wrappers. Any failure is rethrown
        /// with the layer's name.
        /// </summary>
        protected override void AddResultLayerToGroup(IGroupLayer resultGroupLayer, IFogResultLayerInfo resultLayer, Dictionary<string, ILayer> existingLayers) {
            // The base call runs first, even when resultLayer is null, so the group already holds
            // the new sublayer before the direction handling below inspects the group's last
            // entry.
            base.AddResultLayerToGroup(resultGroupLayer, resultLayer, existingLayers);
            if (resultLayer == null)
                return;
            try {
                // The layer name is compared case-insensitively using current-culture rules. Every
                // other layer returns without further change.
                if (string.Equals(resultLayer.Name, Epanet.Link.CurFlow, StringComparison.CurrentCultureIgnoreCase)) {
                    // The group layer is treated as an ICompositeLayer to read its sublayer count
                    // and sublayers by index. If the cast fails, the resulting exception is
                    // wrapped by the catch below.
                    ICompositeLayer compositeLayer = (ICompositeLayer)resultGroupLayer;
                    // This guard is needed because an empty group would make Count - 1 equal -1 in
                    // the call below.
                    if (compositeLayer.Count > 0) {
                        // The code works on the most recently appended sublayer, the one at index
                        // Count - 1, rather than searching the group for the flow layer.
                        ILayer lastSubLayer = compositeLayer.get_Layer(compositeLayer.Count - 1);
                        // Invisible flow layers keep their original renderer. The wrapper is only
                        // added when resultLayer.IsVisible is true.
                        if (lastSubLayer != null && resultLayer.IsVisible) {
                            IGeoFeatureLayer lastFeatureLayer = lastSubLayer as IGeoFeatureLayer;
                            // A null renderer is also wrapped; the wrapper then gets a null
                            // BaseRenderer. A renderer that is already a
                            // FogDirectionLineRendererWithDirectedSymbol is left alone, and
                            // control moves to the else-if branch.
                            if (lastFeatureLayer != null && (lastFeatureLayer.Renderer == null || !(lastFeatureLayer.Renderer is FogDirectionLineRendererWithDirectedSymbol))) {
                                // The wrapper keeps the previous renderer as its base. It takes
                                // the direction field and the flow-relation field from the pipe
                                // results element of the project structure, looked up by their
                                // ESRI names.
                                FogDirectionLineRendererWithDirectedSymbol renderer = new FogDirectionLineRendererWithDirectedSymbol {
                                    BaseRenderer = lastFeatureLayer.Renderer,
                                    DirectionField = m_project.Structure[StructureConstants.PipeResults.ELEMENT_NAME].Fields.FindESRIName(EpanetStructureConstants.PipeResults.GEOMETRY_DIRECTION),
                                    InversionField = m_project.Structure[StructureConstants.PipeResults.ELEMENT_NAME].Fields.FindESRIName(EpanetStructureConstants.PipeResults.CUR_FLOW_REL)
                                };
                                // Replacing the renderer is the step that makes direction visible.
                                // Without it, the wrapper built above would be discarded.
                                lastFeatureLayer.Renderer = renderer;
                            } else if (lastSubLayer is IDynamicResultLayer && lastSubLayer is IDirectionResultLayer) {
                                // Skips the wrap if the dynamic renderer already implements
                                // IValueLineDirectionRenderer. A null renderer is wrapped and
                                // becomes the wrapper's base.
                                if (((IDynamicResultLayer)lastSubLayer).DynamicValueBasedRenderer == null ||
                                    !(((IDynamicResultLayer)lastSubLayer).DynamicValueBasedRenderer is IValueLineDirectionRenderer)) {
                                    IDynamicResultLayer feature = (IDynamicResultLayer)lastSubLayer;
                                    // The new ValueBasedDirectionLineRenderer wraps the dynamic
                                    // layer's current value-based renderer, which becomes its
                                    // BaseRenderer.
                                    IValueLineDirectionRenderer renderer = new ValueBasedDirectionLineRenderer() {
                                        BaseRenderer = feature.DynamicValueBasedRenderer
                                    };
                                    feature.DynamicValueBasedRenderer = renderer;
                                }
                            }
                        }
                    }
                }
            } catch (Exception ex) {
                // Any exception from the direction handling is replaced by one whose message is
                // the resource template filled with the layer name. The original exception is kept
                // as the inner exception.
                throw new Exception(string.Format(FOG.Common.Properties.Resources.CAN_T_CREATE_RESULT_LAYER_TEMPLATE, resultLayer.Name), ex);
            }
        }

        /// <summary>
        /// Answers whether a dynamic layer has data to show in the current EPANET results. With no
        /// simulation, no current result or no Results object, it returns false. Manhole layers
        /// need at least one node, and pipe, pump, control valve and valve layers need at least one
        /// link. Any other feature class gets false.
        /// </summary>
        protected override bool CheckIfDynamicValuesExist(IFOGDynamicResultLayerInfo resultLayer) {
            // Short-circuits before the cast below, so a project without a simulation or current
            // result never reaches the EpanetSimulation cast.
            if (this.m_project.Structure.Simulation == null || this.m_project.Structure.Simulation.ResultManager.Current == null)
                return false;
            // Assumes the structure's simulation is an EpanetSimulation. Any other simulation type
            // throws InvalidCastException here.
            EpanetSimulationResults results = ((EpanetSimulation)m_project.Structure.Simulation).Results;
            if (results == null)
                return false;
            // The feature class is compared with == (ordinal, case-sensitive), unlike the
            // case-insensitive name comparison in AddResultLayerToGroup. For example, a manhole
            // layer with zero nodes in the results returns false.
            if (resultLayer.FeatureClassName == MANHOLE_ELEMENT_NAME)
                return results.Nodes.Count > 0;
            // All four link-based feature classes share the link result list, so a pump layer
            // counts as having data whenever any link has results.
            if (resultLayer.FeatureClassName == PIPE_ELEMENT_NAME || resultLayer.FeatureClassName == PUMP_ELEMENT_NAME || resultLayer.FeatureClassName == CONTROL_VALVE_ELEMENT_NAME || resultLayer.FeatureClassName == VALVE_ELEMENT_NAME)
                return results.Links.Count > 0;
            return false;
        }

        /// <summary>
        /// Recomputes the active groups whenever the parent's current result object changes. If any
        /// guard returns early, the collection's CurrentDataTypes keeps its previous value rather
        /// than being reset.
        /// </summary>
        private void OnCurrentResultManagerObjectChanged(object sender, EventArgs e) {
            // The same guards as CheckIfDynamicValuesExist. Both must pass before the Results
            // object is read.
            if (this.m_project.Structure.Simulation == null || this.m_project.Structure.Simulation.ResultManager.Current == null)
                return;
            EpanetSimulationResults results = ((EpanetSimulation)m_project.Structure.Simulation).Results;
            if (results == null)
                return;
            // The group flags are combined with bitwise OR onto Unknown, so non-fire-flow results
            // end up with two group flags in one value.
            EpanetResultLayerType type = EpanetResultLayerType.Unknown;

            // A fire-flow simulation selects only the fire-flow group; the tabular flags are not
            // read in that case.
            if (results.SimulationType == FOGEpanetSimulationType.FireFlow) {
                type = EpanetResultLayerType.FireflowWithTable;
            } else {
                // Picks exactly one current-values group. For example, ShowCurrentTabularData true
                // with ShowStatisticsTabularData false gives CurrentDataWithTable |
                // StatisticsWithoutTable.
                if (results.ShowCurrentTabularData)
                    type = type | EpanetResultLayerType.CurrentDataWithTable;
                else
                    type = type | EpanetResultLayerType.CurrentDataWithoutTable;
                // Picks exactly one statistics group. The combined value is then written to the
                // collection's CurrentDataTypes, which requires ResultLayers to still be an
                // EpanetResultLayerCollection.
                if (results.ShowStatisticsTabularData)
                    type = type | EpanetResultLayerType.StatisticsWithTable;
                else
                    type = type | EpanetResultLayerType.StatisticsWithoutTable;
            }
            ((EpanetResultLayerCollection)this.ResultLayers).CurrentDataTypes = type;
        }

        /// <summary>
        /// Builds the default symbol for a geometry type in the given integer colour, which has the
        /// same form as the values GraphicalUtils.GetRGBColor produces in the constructor.
        /// Polylines get a solid line, and points get a character marker. Any other geometry type,
        /// such as a polygon, gets null.
        /// </summary>
        public ISymbol MakeDefaultSymbol(esriGeometryType geometryType, int color) {
            // Stays null for geometry types the switch does not list, and that null is what the
            // caller receives.
            ISymbol retVal = null;
            switch (geometryType) {
                case esriGeometryType.esriGeometryPolyline:
                    // Solid line style with width 1.0.
                    retVal = GraphicalUtils.CreateSimpleLineSymbol(esriSimpleLineStyle.esriSLSSolid, 1.0, color);
                    break;
                case esriGeometryType.esriGeometryPoint:
                    // Character marker from the "ESRI Default Marker" font at size 6.0, using
                    // character index 33. The next two lines shift it by 0.3 in X and -0.5 in Y
                    // through its IMarkerSymbol interface.
                    retVal = GraphicalUtils.CreateCharacterMarkerSymbol("ESRI Default Marker", 6.0, color, 33);
                    ((IMarkerSymbol)retVal).XOffset = 0.3;
                    ((IMarkerSymbol)retVal).YOffset = -0.5;
                    break;
            }
            // Returns a new symbol on each call; nothing is cached between calls.
            return retVal;
        }
    }
}
