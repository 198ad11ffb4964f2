using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.Network;

namespace FOG.Project.FOG4Epanet.Network
{
    /// <summary>
    /// Selects end pipes and end manholes like the base selector, passing over the pipes longer or
    /// wider than the thresholds of <see cref="EpanetSelectEndPipesParameters"/> where asked: such a
    /// pipe is no end pipe, and a manhole whose only pipe it is is no end manhole. A pipe without a
    /// length or diameter is kept.
    /// </summary>
    internal sealed class EpanetEndPipesAndManholesSelector : FogEndPipesAndManholesSelector
    {
        private sealed class EpanetPipe : Pipe
        {
            public double? Length { get; set; }
            public double? InnerDiameter { get; set; }
        }

        private sealed class EpanetNetworkRepository : NetworkRepository
        {
            public EpanetSelectEndPipesParameters Parameters { get; set; }

            protected override bool IsValidPipe(Pipe pipe)
            {
                if (!base.IsValidPipe(pipe))
                    return false;

                var epanetPipe = pipe as EpanetPipe;
                if (epanetPipe == null || Parameters == null)
                    return true;
                if (Parameters.IgnoreTooLongPipes && epanetPipe.Length > Parameters.PipeLengthThreshold)
                    return false;
                if (Parameters.IgnorePipesWithTooBigDiameter && epanetPipe.InnerDiameter > Parameters.PipeDiameterThreshold)
                    return false;
                return true;
            }
        }

        protected override NetworkRepository CreateNetworkRepository()
        {
            return new EpanetNetworkRepository { Parameters = Parameters as EpanetSelectEndPipesParameters };
        }

        protected override Pipe CreatePipe(IRow row, Manhole fromManhole, Manhole toManhole)
        {
            return new EpanetPipe
            {
                Oid = row.OID,
                From = fromManhole,
                To = toManhole,
                Length = PipeElement.GetNullableRowValue<double>(row, EpanetStructureConstants.Pipes.MANUAL_LENGTH),
                InnerDiameter = PipeElement.GetNullableRowValue<double>(row, EpanetStructureConstants.Pipes.INNER_DIAMETER)
            };
        }

        protected override IQueryFilter CreatePipeQueryFilter()
        {
            return GdbUtils.CreateQueryFilter(
                FOGCursor.MakeFieldsList(PipeElement, true, false, StructureConstants.Pipes.PIPE_ID,
                    StructureConstants.Pipes.FROM_MANHOLE_ID, StructureConstants.Pipes.TO_MANHOLE_ID,
                    EpanetStructureConstants.Pipes.MANUAL_LENGTH, EpanetStructureConstants.Pipes.INNER_DIAMETER),
                string.Empty);
        }
    }
}
