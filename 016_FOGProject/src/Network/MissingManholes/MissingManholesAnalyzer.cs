/*
 * Finds where manholes are missing in the pipe network and names the new ones. AnalyzeRepairing
 * looks up the pipe and manhole elements and builds a subnetwork from the existing manholes and
 * the pipes, converting the tolerance from meters into computation units. It asks that subnetwork
 * for suggested locations and then gives IDs to the suggestions that are not existing manholes.
 * CurrentProject and Parameters must be set before the call, because these steps read them.
 */
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Interfaces;
using FOG.Project.Structure;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FOG.Project.Network.MissingManholes
{
    class MissingManholesAnalyzer
    {
        public ICalveNia CurrentProject { get; set; }

        /// <summary>
        /// These are set by AnalyzeRepairing and read by the helper methods, so the helpers work
        /// only after it has run.
        /// </summary>
        IFogElement m_pipeElement;
        IFogElement m_manholeElement;

        private IFogStructure Structure
        {
            get { return CurrentProject.Structure; }
        }

        public CreateMissingManholeParameters Parameters { get; set; }

        private double ManholeTolerance
        {
            get { return Parameters.NewManholseTolerance; }
        }

        private bool UseSelectedPipesOnly
        {
            get { return Parameters.UseSelectedPipes; }
        }

        public MissingManholesNetworkRepairing AnalyzeRepairing()
        {
            m_pipeElement = Structure[StructureConstants.Pipes.ELEMENT_NAME];
            m_manholeElement = Structure[StructureConstants.Manholes.ELEMENT_NAME];
            // Returns null when the pipe element is empty, so callers must handle a null result.
            if (m_pipeElement.IsEmpty)
                return null;

            InvolvedSubnetwork involvedSubnetwork = CollectNetworkInvolved();
            MissingManholesNetworkRepairing networkRepairing = involvedSubnetwork.SuggestMissingManholesLocations();
            GiveNamesToNewManholes(networkRepairing, involvedSubnetwork);

            return networkRepairing;
        }

        private InvolvedSubnetwork CollectNetworkInvolved()
        {
            ISpatialReference spatialReference = Structure.CalculationSpatialReference;
            InvolvedSubnetwork involvedSubnetwork = new InvolvedSubnetwork()
                {
                    ComputationSpatialReference = spatialReference,
                };

            // The subnetwork, the pipe repository and the existing-manhole repository all share
            // this one converted tolerance.
            double tolerance = GeometryUtils.GetDistanceFromMeters(spatialReference, ManholeTolerance);
            involvedSubnetwork.ManholeTolerance = tolerance;

            involvedSubnetwork.ExistingManholes = CollectExistingManholes(tolerance);

            PipeRepository pipesRepository = new PipeRepository()
            {
                ManholeTolerance = tolerance,
                ComputationSpatialReference = spatialReference,
                PipeElement = m_pipeElement,
                UseSelectedPipesOnly = UseSelectedPipesOnly,
            };
            pipesRepository.Initialize();
            involvedSubnetwork.PipesRepository = pipesRepository;

            // Called only after ExistingManholes and PipesRepository are assigned and the pipe
            // repository has been initialized.
            involvedSubnetwork.Initialize();
            return involvedSubnetwork;
        }

        private void GiveNamesToNewManholes(MissingManholesNetworkRepairing networkRepairing, InvolvedSubnetwork involvedSubnetwork)
        {
            // Requests one new ID per suggested manhole, existing ones included, so the counter i
            // below cannot run past the list.
            IList<string> newIds = m_manholeElement.GetNewUniqueIds(networkRepairing.MissingManholes.Count);

            // Starts from the existing manhole IDs so a kept name never repeats one of them; each
            // name kept below is added as it is taken.
            var reusedIds = new HashSet<string>(involvedSubnetwork.ExistingManholes.ExistingManholeIds);

            int i = 0;
            foreach (var manhole in networkRepairing.MissingManholes)
            {
                if (manhole.IsExisting)
                    continue;

                // Example: with existing {A}, suggested IDs A, B, B and null receive newIds[0],
                // keep B, newIds[1] and newIds[2]. With the option off, every non-existing manhole
                // gets a new ID.
                if (Parameters.TryDeriveNewManholeNameFromReferenceInPipe && manhole.ID != null && !reusedIds.Contains(manhole.ID))
                {
                    reusedIds.Add(manhole.ID);
                    continue;
                }

                manhole.ID = newIds[i++];
            }
        }

        private ExistingManholesRepository CollectExistingManholes(double tolerance)
        {
            ExistingManholesRepository existingManholes = new ExistingManholesRepository()
            {
                ManholeTolerance = tolerance,
            };
            // Asks for a field list that includes the manhole ID, restricted to rows where that ID
            // is not null.
            var queryFilter = GdbUtils.CreateQueryFilter(FogQueryConstructor.MakeFieldsList(m_manholeElement, true, true, new string[] { StructureConstants.Manholes.MANHOLE_ID }),
                                                   FogQueryConstructor.FieldIsNotNull(m_manholeElement, StructureConstants.Manholes.MANHOLE_ID));

            using (var cursor = FOGCursor.MakeSearchCursor(m_manholeElement.ESRIFeatureClass, queryFilter, true))
            {
                foreach (IFeature manholeFeature in cursor.Features)
                {
                    string id = m_manholeElement.GetRowValue<string>(manholeFeature, StructureConstants.Manholes.MANHOLE_ID);
                    if (id == null)
                        continue;

                    // For a duplicate ID the first feature read wins and later ones are dropped.
                    if (existingManholes.ContainsId(id))
                        continue;

                    if (GeometryUtils.IsNullOrEmpty(manholeFeature.Shape))
                        continue;

                    // Locations are projected into the calculation spatial reference, the same one
                    // the tolerance was converted for.
                    IPoint location = GeometryUtils.CopyAndProject((IPoint)manholeFeature.Shape, Structure.CalculationSpatialReference);

                    LocalizedManhole manhole = new LocalizedManhole(id, manholeFeature.OID)
                    {
                        Location = location,
                    };
                    existingManholes.Add(manhole);
                }
            }

            return existingManholes;
        }
    }
}
