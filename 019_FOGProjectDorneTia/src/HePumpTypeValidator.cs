/*
 * Reports an error when a pump of an online type has an upstream manhole with no associated basin.
 * ValidateObject reads the pump type and, for the two online types, asks GetUpStreamManhole for
 * the manhole, then looks up basins on it. GetUpStreamManhole prefers the pipe's from/to levels
 * and falls back to comparing the bottom levels of the pump's two manholes. Any exception inside
 * it yields null, and a null manhole produces no result.
 */
using System;
using System.Collections.Generic;
using FOG.Project.Validation;
using FOG.Interfaces;
using FOG.Common;

namespace FOG.Project.DorneTia
{
    /// <summary>
    /// Provides validation of the Pump types.
    /// </summary>
    public sealed class HePumpTypeValidator : FogSingleGroupValidator
    {
        public HePumpTypeValidator(ICalveNia project)
            : base(project)
        {

        }

        protected override void Init()
        {
            base.Init();
            // Only the pump type field is declared, so this validator runs for type edits.
            DeclareCanValidate(StructureConstants.Pumps.ELEMENT_NAME, new string[]{        
                    HeStructureConstants.Pumps.TYPE});
        }

        /// <summary>
        /// Находит выше по расположению колодцев.
        /// </summary>
        /// <param name="pump"></param>
        private IFogObject GetUpStreamManhole(IFogObject pump)
        {
            IFogObject manhole = null;
            try
            {
                // Uses the first associated pipe; with none, the indexer throws and the catch
                // below leaves the result null.
                IFogObject pipe = pump.GetAssociatedObjects(StructureConstants.Pipes.ELEMENT_NAME)[0];
                double? fromLevel = (double?)pipe.GetValue(StructureConstants.Pipes.FROM_LEVEL);
                double? toLevel = (double?)pipe.GetValue(StructureConstants.Pipes.TO_LEVEL);

                // A missing status defaults to not defined, which sends control to the fallback
                // branch.
                short fromStatus = FogValuesConverter.ToShort(pipe.GetValue(StructureConstants.Pipes.FROM_STATUS), (short)fogMeasurementTypes.fogMeasTypeNotDefined);
                short toStatus = FogValuesConverter.ToShort(pipe.GetValue(StructureConstants.Pipes.TO_STATUS), (short)fogMeasurementTypes.fogMeasTypeNotDefined);

                IFogObjectGroup manholeGroup;
                if (fromLevel != null && toLevel != null && fromStatus != (short)fogMeasurementTypes.fogMeasTypeNotDefined && toStatus != (short)fogMeasurementTypes.fogMeasTypeNotDefined)
                {
                    manholeGroup = pump.Group.GroupFactory.GetGroup(StructureConstants.Manholes.ELEMENT_NAME);
                    // The end with the higher level counts as upstream. For example, from 102.5
                    // and to 101.0 picks the from manhole, and equal levels pick the to manhole.
                    if (fromLevel > toLevel)
                    {
                        manhole = manholeGroup.GetObject(pipe.GetValue(StructureConstants.Pipes.FROM_MANHOLE_ID).ToString());
                    }
                    else
                    {
                        manhole = manholeGroup.GetObject(pipe.GetValue(StructureConstants.Pipes.TO_MANHOLE_ID).ToString());
                    }
                }
                else
                {
                    IList<IFogObject> manholes = pump.GetAssociatedObjects("Pipe.Manhole");
                    // Only exactly two associated manholes are compared; any other count leaves
                    // the result null.
                    if (manholes.Count == 2)
                    {
                        double? bottomLevel1 = (double?)manholes[0].GetValue(StructureConstants.Manholes.BOTTOM_LEVEL);
                        short bottomStatus1 = FogValuesConverter.ToShort(manholes[0].GetValue(StructureConstants.Manholes.BOTTOM_STATUS), (short)fogMeasurementTypes.fogMeasTypeNotDefined);
                        double? bottomLevel2 = (double?)manholes[1].GetValue(StructureConstants.Manholes.BOTTOM_LEVEL);
                        short bottomStatus2 = FogValuesConverter.ToShort(manholes[1].GetValue(StructureConstants.Manholes.BOTTOM_STATUS), (short)fogMeasurementTypes.fogMeasTypeNotDefined);
                        // An unusable first manhole selects the second, even when the second is
                        // unusable as well.
                        if (bottomLevel1 == null || bottomStatus1 == (short)fogMeasurementTypes.fogMeasTypeNotDefined)
                        {
                            manhole = manholes[1];
                        }
                        else if (bottomLevel2 == null || bottomStatus2 == (short)fogMeasurementTypes.fogMeasTypeNotDefined)
                        {
                            manhole = manholes[0];
                        }
                        else if (bottomLevel1 > bottomLevel2)
                        {
                            // The higher bottom level wins: 100.0 against 99.2 picks the first,
                            // and a tie falls to the second below.
                            manhole = manholes[0];
                        }
                        else
                        {
                            manhole = manholes[1];
                        }
                    }
                }
            }
            catch
            {

            }
            return manhole;
        }

        /// <summary>
        /// See base.
        /// </summary>
        public override IFogValidationResult ValidateObject(IFogObject sender, string propertyName, object value)
        {
            // Convert.ToInt16 turns null into 0, which matches neither online type.
            short type = Convert.ToInt16(value);
            if (type == (short)HePumpType.Online || type == (short)HePumpType.OnlineWithRefLine)
            {
                IFogObject manhole = GetUpStreamManhole(sender);
                if (manhole != null)
                {
                    IList<IFogObject> basins = manhole.GetAssociatedObjects(HeStructureConstants.Basins.ELEMENT_NAME);
                    // A null basin list and an empty one both count as no basin.
                    if (basins == null || basins.Count == 0)
                    {
                        return new FOGValidationResult(Properties.Resources.ONLINE_PUMP_HAS_NO_BASIN, false, FogValidationResultTypes.Error, propertyName, value, sender);
                    }
                }
            }
            // Offline pumps, an unresolved manhole or an existing basin give no result.
            return null;
        }
    }
}
