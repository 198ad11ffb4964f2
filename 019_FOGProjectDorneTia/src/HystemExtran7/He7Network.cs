using FOG.Interfaces;
using FOG.Project.DorneTia;
using FOG.Project.DorneTia.Network;
using FOG.Project.HystemExtran7.Catchment;
using FOG.Project.Network;

namespace FOG.Project.HystemExtran7
{
    /// <summary>
    /// The sewer network of a HystemExtran 7 project.
    /// </summary>
    public sealed class He7Network : HeCoreNetwork
    {
        public He7Network(IFogExtension extension)
            : base(extension)
        {
            // the digitising tools build manholes and pipes through these
            ManholeConstructor = new HeCoreManholeConstructor(extension);
            PipeNetworkConstructor = new He7PipeNetworkConstructor(extension) { ManholeConstructor = ManholeConstructor, SlopeCalculator = SlopeCalculator };
            m_networkSelection = new He7NetworkSelection(extension);
        }

        protected override FogNetworkStatisticsConstructor CreateStatisticsConstructor()
        {
            return new He7NetworkStatisticsConstructor
                   {
                       Structure = Structure,
                       Context = m_appContext
                   };
        }

        protected override FogPipeByManholeSplitter CreatePipeByManholeSplitter()
        {
            return new He7PipeByManholeSplitter(CurrentProject);
        }
    }

    /// <summary>
    /// The selection commands of the network; above and below selection goes through the HE selector.
    /// </summary>
    public sealed class He7NetworkSelection : HeNetworkSelection
    {
        public He7NetworkSelection(IFogExtension extension)
            : base(extension)
        {
        }
    }

    /// <summary>
    /// Builds new pipes; a new pipe gets the cross-section area of its dimensions.
    /// </summary>
    public sealed class He7PipeNetworkConstructor : HeCorePipeNetworkConstructor
    {
        public He7PipeNetworkConstructor(IFogExtension extension)
            : base(extension)
        {
        }

        protected override void RecalculateCrossSectionArea(ESRI.ArcGIS.Geodatabase.IFeatureBuffer featureBuffer, IFogElement pipeElement)
        {
            new FOG.Project.DorneTia.Objects.HeCrossSectionAreaUpdater { PipeElement = pipeElement, AreaCalculator = new He7CrossSectionAreaCalculator(() => pipeElement) }
                .UpdateCrossSectionArea(featureBuffer);
        }
    }

    /// <summary>
    /// Splits a pipe at a manhole; the connections of the pipe's connection point go to the part
    /// that keeps the connection point.
    /// </summary>
    public sealed class He7PipeByManholeSplitter : HeCorePipeByManholeSplitter
    {
        private readonly ICalveNia m_project;

        public He7PipeByManholeSplitter(ICalveNia project)
            : base(project)
        {
            m_project = project;
        }

        protected override void ReassignConnectionsToNewPart(string originalPipeId, string partToAssignId)
        {
            IFogElement connections = m_project.Structure[StructureConstants.ConnectionTable.ELEMENT_NAME];
            string where = FOG.Common.ArcGisSystem.FogQueryConstructor.FieldEquals(connections, StructureConstants.ConnectionTable.CONNECTION_POINT_ID, originalPipeId);
            using (var cursor = FOG.Common.FOGCursor.MakeUpdateCursor(connections.ESRITable, FOG.Common.GdbUtils.CreateQueryFilter(string.Empty, where)))
            {
                foreach (ESRI.ArcGIS.Geodatabase.IRow row in cursor.Rows)
                {
                    connections.SetRowValue(row, StructureConstants.ConnectionTable.CONNECTION_POINT_ID, partToAssignId);
                    cursor.UpdateCurrent();
                }
            }
        }
    }
}
