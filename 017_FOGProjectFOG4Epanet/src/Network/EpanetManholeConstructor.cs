/*
 * Builds the feature buffers of new network nodes for the EPANET variant of manhole construction.
 * There are two paths: the base class's buffer initializer calls FillCustomAttributes, and the
 * overridden CreateManhole copies a prototype first. Both end in FillNodeAttributes, which applies
 * the bottom level with its status. It then writes the catchment id when the parameters carry one.
 */
using ESRI.ArcGIS.Geodatabase;
using FOG.Interfaces;
using FOG.Project.Network;
using FOG.Project.Network.Construction;

namespace FOG.Project.FOG4Epanet.Network
{
    /// <summary>
    /// Creates the nodes of an EPANET network. A new node takes the binding level as its bottom level
    /// (or keeps its prototype's) and the demand zone of the path; its elevation is left for the pipe
    /// creation to fill from the pipe levels.
    /// </summary>
    internal sealed class EpanetManholeConstructor : FogManholeConstructor
    {
        /// <summary>
        /// This one instance is both handed to the base as ManholeBufferInitializer and called
        /// directly from CreateManhole, so the two paths fill attributes the same way.
        /// </summary>
        private readonly EpanetNewManholeBufferInitializer m_bufferInitializer = new EpanetNewManholeBufferInitializer();

        public EpanetManholeConstructor(IFogExtension extension)
            : base(extension)
        {
            ManholeBufferInitializer = m_bufferInitializer;
        }

        protected override INewManholeParameters CreateNewManholeParameters()
        {
            return new NewEpanetManholeParameters();
        }

        protected override void CreateManhole(IFeatureBuffer featureBuffer, IFogElement manholeElement, INewManholeParameters parameters)
        {
            if (parameters.ManholePrototype != null)
            {
                // The prototype's values are copied into the buffer first, so the level and
                // catchment id written next overwrite them.
                parameters.ManholePrototype.ToRowBuffer(featureBuffer);
            }
            m_bufferInitializer.FillNodeAttributes(featureBuffer, manholeElement, parameters);
        }

        private sealed class EpanetNewManholeBufferInitializer : FogNewManholeBufferInitializer
        {
            protected override void FillCustomAttributes(IFeatureBuffer featureBuffer, INewManholeParameters parameters)
            {
                // ManholeElement is the element the base initializer is working on; it is passed
                // on so this path and CreateManhole share one routine.
                FillNodeAttributes(featureBuffer, ManholeElement, parameters);
            }

            public void FillNodeAttributes(IFeatureBuffer featureBuffer, IFogElement manholeElement, INewManholeParameters parameters)
            {
                StandardStatusedLevelFieldUpdater.PrepareProcessingBuffer(manholeElement, featureBuffer, parameters.ManholePrototype);
                // A NaN Level is handed to Apply as null, so NaN, not zero, marks "no level given"
                // (Level = NaN gives null, Level = 12.5 gives 12.5).
                StandardStatusedLevelFieldUpdater.Apply(StructureConstants.Manholes.BOTTOM_LEVEL, StructureConstants.Manholes.BOTTOM_STATUS,
                    double.IsNaN(parameters.Level) ? (double?)null : parameters.Level);

                var epanetParameters = parameters as INewEpanetManholeParameters;
                // A null or empty catchment id, or parameters of another type, leaves the
                // catchment field as the buffer already holds it, possibly from the prototype.
                if (epanetParameters != null && !string.IsNullOrEmpty(epanetParameters.CatchmentId))
                {
                    manholeElement.SetRowValue(featureBuffer, EpanetStructureConstants.Manholes.CATCHMENT_ID, epanetParameters.CatchmentId);
                }
            }
        }
    }
}
