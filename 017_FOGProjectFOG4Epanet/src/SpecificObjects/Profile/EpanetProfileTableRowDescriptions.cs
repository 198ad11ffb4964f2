/*
 * Builds the list of rows for the water-network profile table. The constructor adds seven pipe
 * attribute rows, then sixteen node simulation-result rows, then twenty-nine link
 * simulation-result rows. The order of the Add calls is the order in which the rows are added.
 */
using FOG.GraphControls;
using FOG.Project.FOG4Epanet.Properties;
namespace FOG.Project.FOG4Epanet.SpecificObjects.Profile
{
    /// <summary>
    /// Descriptions of rows in water-system profile table
    /// </summary>
    internal class EpanetProfileTableRowDescriptions : ProfileTableRowDescriptions
    {
        /// <summary>
        /// The base constructor runs first, so any rows it adds stay ahead of the ones appended
        /// here.
        /// </summary>
        public EpanetProfileTableRowDescriptions()
            : base()
        {
            // The manhole-ID row reads two fields per pipe, the from and to manhole IDs, and has
            // no unit (null).
            ProfilePipeRowInfo pipeNamesProfileTableRowInfo = new ProfilePipeRowInfo(
                LongitudinalProfileConstants.ManholeID,
                Resources.PROFILE_MANHOLE_IDS,
                null,
                new[] { FOG.Interfaces.StructureConstants.Pipes.FROM_MANHOLE_ID, FOG.Interfaces.StructureConstants.Pipes.TO_MANHOLE_ID })
            {
                // The separator is a single hyphen with no spaces, unlike the " - " used by the
                // levels row.
                Separator = "-"
            };

            Add(pipeNamesProfileTableRowInfo);

            // The pipe-ID row reads one field and has no unit.
            Add(new ProfilePipeRowInfo(LongitudinalProfileConstants.PipeID,
                                                Resources.PROFILE_PIPE_ID,
                                                null,
                                                new[] { FOG.Interfaces.StructureConstants.Pipes.PIPE_ID }));

            // The diameter row uses the EPANET inner-diameter field with the common millimetre
            // unit; EpanetLongitudinalProfileElementUpdater divides the same field by 1000 for
            // pipe height.
            var pipeDimensionProfileTableRowInfo = new ProfilePipeRowInfo(LongitudinalProfileConstants.PipeDimension,
                                                                          Resources.PROFILE_PIPE_DIAMETER,
                                                                          FOG.Common.Properties.Resources.UNIT_MM,
                                                                          new[] { EpanetStructureConstants.Pipes.INNER_DIAMETER })
            {
                // The separator is a single space here, although this row reads only one field.
                Separator = " "
            };

            Add(pipeDimensionProfileTableRowInfo);

            // UNIT_M has no class prefix, so it resolves to a member inherited from
            // ProfileTableRowDescriptions or its bases.
            Add(new ProfilePipeRowInfo(LongitudinalProfileConstants.PipeLength,
                                                Resources.PROFILE_PIPE_LENGTH,
                                                UNIT_M,
                                                new[] { FOG.Interfaces.StructureConstants.Pipes.LENGTH }));

            // The slope unit is the current culture's per-mille symbol. It is read once when the
            // constructor runs, so it follows whatever culture is active at that moment.
            Add(new ProfilePipeRowInfo(LongitudinalProfileConstants.PipeSlope,
                                                Resources.PROFILE_PIPE_SLOPE,
                                                System.Globalization.NumberFormatInfo.CurrentInfo.PerMilleSymbol,
                                                new[] { FOG.Interfaces.StructureConstants.Pipes.SLOPE }));

            // The levels row reads each pipe's from and to levels, both in metres.
            var pipeLevelsProfileTabularInfo = new ProfilePipeRowInfo(LongitudinalProfileConstants.PipeLevels,
                                                                      Resources.PROFILE_PIPE_LEVELS,
                                                                      UNIT_M,
                                                                      new[] { FOG.Interfaces.StructureConstants.Pipes.FROM_LEVEL, FOG.Interfaces.StructureConstants.Pipes.TO_LEVEL })
            {
                // The separator has spaces around the hyphen.
                Separator = " - ",
            };
            Add(pipeLevelsProfileTabularInfo);

            // The roughness coefficient row has no unit.
            Add(new ProfilePipeRowInfo(LongitudinalProfileConstants.PipeRoughness,
                                                Resources.PROFILE_PIPE_ROUGHNESS,
                                                null,
                                                new[] { EpanetStructureConstants.Pipes.ROUGHNESS_COEFF}));

            // Node results come as sixteen rows: average, maximum, minimum and current for each of
            // demand, pressure, quality and total head. These rows take only a constant, with no
            // field names or unit given here.
            Add(new ProfileAlignedManholeSimulationResultsRowInfo(LongitudinalProfileConstants.Epanet.Node.AvrDemand));
            Add(new ProfileAlignedManholeSimulationResultsRowInfo(LongitudinalProfileConstants.Epanet.Node.AvrPressure));
            Add(new ProfileAlignedManholeSimulationResultsRowInfo(LongitudinalProfileConstants.Epanet.Node.AvrQuality));
            Add(new ProfileAlignedManholeSimulationResultsRowInfo(LongitudinalProfileConstants.Epanet.Node.AvrTotalHead));
            Add(new ProfileAlignedManholeSimulationResultsRowInfo(LongitudinalProfileConstants.Epanet.Node.MaxDemand));
            Add(new ProfileAlignedManholeSimulationResultsRowInfo(LongitudinalProfileConstants.Epanet.Node.MaxPressure));
            Add(new ProfileAlignedManholeSimulationResultsRowInfo(LongitudinalProfileConstants.Epanet.Node.MaxQuality));
            Add(new ProfileAlignedManholeSimulationResultsRowInfo(LongitudinalProfileConstants.Epanet.Node.MaxTotalHead));
            Add(new ProfileAlignedManholeSimulationResultsRowInfo(LongitudinalProfileConstants.Epanet.Node.MinDemand));
            Add(new ProfileAlignedManholeSimulationResultsRowInfo(LongitudinalProfileConstants.Epanet.Node.MinPressure));
            Add(new ProfileAlignedManholeSimulationResultsRowInfo(LongitudinalProfileConstants.Epanet.Node.MinQuality));
            Add(new ProfileAlignedManholeSimulationResultsRowInfo(LongitudinalProfileConstants.Epanet.Node.MinTotalHead));
            // The current-value rows come last in the node group.
            Add(new ProfileAlignedManholeSimulationResultsRowInfo(LongitudinalProfileConstants.Epanet.Node.CurDemand));
            Add(new ProfileAlignedManholeSimulationResultsRowInfo(LongitudinalProfileConstants.Epanet.Node.CurPressure));
            Add(new ProfileAlignedManholeSimulationResultsRowInfo(LongitudinalProfileConstants.Epanet.Node.CurQuality));
            Add(new ProfileAlignedManholeSimulationResultsRowInfo(LongitudinalProfileConstants.Epanet.Node.CurTotalHead));


            // Link results cover seven quantities (flow, friction factor, head loss, pipe quality,
            // reaction rate, setting and velocity), each as average, maximum, minimum and current,
            // giving 28 rows.
            Add(new ProfilePipeSimulationResultsRowInfo(LongitudinalProfileConstants.Epanet.Link.AvrFlow));
            Add(new ProfilePipeSimulationResultsRowInfo(LongitudinalProfileConstants.Epanet.Link.AvrFrictionFactor));
            Add(new ProfilePipeSimulationResultsRowInfo(LongitudinalProfileConstants.Epanet.Link.AvrHeadLoss));
            Add(new ProfilePipeSimulationResultsRowInfo(LongitudinalProfileConstants.Epanet.Link.AvrPipeQuality));
            Add(new ProfilePipeSimulationResultsRowInfo(LongitudinalProfileConstants.Epanet.Link.AvrReactionRate));
            Add(new ProfilePipeSimulationResultsRowInfo(LongitudinalProfileConstants.Epanet.Link.AvrSetting));
            Add(new ProfilePipeSimulationResultsRowInfo(LongitudinalProfileConstants.Epanet.Link.AvrVelocity));
            Add(new ProfilePipeSimulationResultsRowInfo(LongitudinalProfileConstants.Epanet.Link.MaxFlow));
            Add(new ProfilePipeSimulationResultsRowInfo(LongitudinalProfileConstants.Epanet.Link.MaxFrictionFactor));
            Add(new ProfilePipeSimulationResultsRowInfo(LongitudinalProfileConstants.Epanet.Link.MaxHeadLoss));
            Add(new ProfilePipeSimulationResultsRowInfo(LongitudinalProfileConstants.Epanet.Link.MaxPipeQuality));
            Add(new ProfilePipeSimulationResultsRowInfo(LongitudinalProfileConstants.Epanet.Link.MaxReactionRate));
            Add(new ProfilePipeSimulationResultsRowInfo(LongitudinalProfileConstants.Epanet.Link.MaxSetting));
            Add(new ProfilePipeSimulationResultsRowInfo(LongitudinalProfileConstants.Epanet.Link.MaxVelocity));
            Add(new ProfilePipeSimulationResultsRowInfo(LongitudinalProfileConstants.Epanet.Link.MinFlow));
            Add(new ProfilePipeSimulationResultsRowInfo(LongitudinalProfileConstants.Epanet.Link.MinFrictionFactor));
            Add(new ProfilePipeSimulationResultsRowInfo(LongitudinalProfileConstants.Epanet.Link.MinHeadLoss));
            Add(new ProfilePipeSimulationResultsRowInfo(LongitudinalProfileConstants.Epanet.Link.MinPipeQuality));
            Add(new ProfilePipeSimulationResultsRowInfo(LongitudinalProfileConstants.Epanet.Link.MinReactionRate));
            Add(new ProfilePipeSimulationResultsRowInfo(LongitudinalProfileConstants.Epanet.Link.MinSetting));
            Add(new ProfilePipeSimulationResultsRowInfo(LongitudinalProfileConstants.Epanet.Link.MinVelocity));
            Add(new ProfilePipeSimulationResultsRowInfo(LongitudinalProfileConstants.Epanet.Link.CurFlow));
            Add(new ProfilePipeSimulationResultsRowInfo(LongitudinalProfileConstants.Epanet.Link.CurFrictionFactor));
            Add(new ProfilePipeSimulationResultsRowInfo(LongitudinalProfileConstants.Epanet.Link.CurHeadLoss));
            Add(new ProfilePipeSimulationResultsRowInfo(LongitudinalProfileConstants.Epanet.Link.CurPipeQuality));
            Add(new ProfilePipeSimulationResultsRowInfo(LongitudinalProfileConstants.Epanet.Link.CurReactionRate));
            Add(new ProfilePipeSimulationResultsRowInfo(LongitudinalProfileConstants.Epanet.Link.CurSetting));
            Add(new ProfilePipeSimulationResultsRowInfo(LongitudinalProfileConstants.Epanet.Link.CurVelocity));
            // CurStatus has no average, maximum or minimum counterpart, which brings the link
            // group to 29 rows.
            Add(new ProfilePipeSimulationResultsRowInfo(LongitudinalProfileConstants.Epanet.Link.CurStatus));
       }
    }
}
