/*
 * Groups pipes into connected subnetworks through their shared manhole ids, then writes a polyline
 * scratch feature class in which each pipe carries its subnetwork number, and gives the layer a
 * unique-value renderer with one random colour per subnetwork. UpdateSubnetworksLayer reads every
 * pipe whose two manhole ids are non-null and non-empty. It feeds the pipes one by one into
 * PipeSubnetworkSet, which merges subnetworks that a new pipe joins. It then reads the same
 * filtered pipes again with their shapes and inserts them into the new feature class. Network
 * numbers are the 1-based positions in the set's list and match renderer values 1 to count.
 */
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.DataSourcesRaster;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Common.Properties;
using FOG.Interfaces;

namespace FOG.Project.Network
{
    public class SubnetworksDetector
    {
        /// <summary>
        /// Incremental union of pipes into subnetworks. A subnetwork counts as connected to a pipe
        /// when it already holds either of the pipe's end manholes.
        /// </summary>
        private class PipeSubnetworkSet
        {
            public PipeSubnetworkSet()
            {
                Subnetworks = new List<PipeSubnetwork>();
            }

            public List<PipeSubnetwork> Subnetworks { get; private set; }

            /// <summary>
            /// Example: pipes A (M1 to M2) and B (M3 to M4) start two subnetworks. C (M2 to M3)
            /// touches both, so C joins the first, B is copied into it and the second is removed,
            /// leaving one subnetwork holding A, C and B. Every existing subnetwork is tested for
            /// each added pipe.
            /// </summary>
            public void Add(NetworkPipe pipe)
            {
                List<PipeSubnetwork> connectedSubnetworks = Subnetworks
                    .Where(subnetwork => subnetwork.IsConnectedToPipe(pipe))
                    .ToList();

                if (connectedSubnetworks.Count == 0)
                {
                    var subnetwork = new PipeSubnetwork();
                    subnetwork.Add(pipe);
                    Subnetworks.Add(subnetwork);
                    return;
                }

                if (connectedSubnetworks.Count == 1)
                {
                    PipeSubnetwork subnetwork = connectedSubnetworks[0];
                    subnetwork.Add(pipe);
                    return;
                }

                // The pipe joins the first match, and every other match is merged into it and
                // removed from the list, so list positions shift.
                if (connectedSubnetworks.Count > 1)
                {
                    PipeSubnetwork baseSubnetwork = connectedSubnetworks[0];
                    baseSubnetwork.Add(pipe);
                         
                    for (int i = 1; i < connectedSubnetworks.Count; i++)
                    {
                        baseSubnetwork.AddSubnetwork(connectedSubnetworks[i]);
                        Subnetworks.Remove(connectedSubnetworks[i]);
                    }
                }
            }

            /// <summary>
            /// Returns -1 when no subnetwork holds the OID. Positions change as merges remove
            /// entries, so call this only after all pipes are added.
            /// </summary>
            public int GetIndexOfPipe(int oid)
            {
                return Subnetworks.FindIndex(subnetwork => subnetwork.ContainsPipe(oid));
            }
        }

        /// <summary>
        /// The pipes of one subnetwork, plus sets of their manhole ids and OIDs for constant-time
        /// connection and membership tests.
        /// </summary>
        private class PipeSubnetwork
        {
            private readonly HashSet<string> m_manholeIds = new HashSet<string>();
            private readonly HashSet<int> m_pipeOids = new HashSet<int>();
            
            public PipeSubnetwork()
            {
                Pipes = new List<NetworkPipe>();
            }

            public List<NetworkPipe> Pipes { get; private set; }

            public bool IsConnectedToPipe(NetworkPipe pipe)
            {
                return m_manholeIds.Contains(pipe.FromManholeID) || m_manholeIds.Contains(pipe.ToManholeID);
            }

            public void Add(NetworkPipe pipe)
            {
                Pipes.Add(pipe);
                m_pipeOids.Add(pipe.OID);

                // Both end manholes are recorded, so a later pipe touching either end is seen as
                // connected.
                if (!m_manholeIds.Contains(pipe.FromManholeID))
                {
                    m_manholeIds.Add(pipe.FromManholeID);
                }

                if (!m_manholeIds.Contains(pipe.ToManholeID))
                {
                    m_manholeIds.Add(pipe.ToManholeID);
                }
            }

            /// <summary>
            /// Merges by re-adding each pipe of the other subnetwork. The caller then removes that
            /// subnetwork from the set.
            /// </summary>
            public void AddSubnetwork(PipeSubnetwork subnetwork)
            {
                foreach (var pipe in subnetwork.Pipes)
                {
                    Add(pipe);
                }
            }

            public bool ContainsPipe(int oid)
            {
                return m_pipeOids.Contains(oid);
            }
        }

        private const string SUBNETWORKS_FEATURE_CLASS_NAME = "NotConnectedNetwork";
        private const string NETWORK_ID_FIELD_NAME = "NetworkID";

        public int SubnetworksCount { get; private set; }
        public IFogProgressBar ProgressBar { get; set; }
        public IFogStructure Structure { get; set; }

        public bool UpdateSubnetworksLayer(IGeoFeatureLayer featureLayer)
        {
            // Reset first, so a run that fails to build a renderer reports zero.
            SubnetworksCount = 0;

            IFogElement pipeElement = Structure[StructureConstants.Pipes.ELEMENT_NAME];
            IFogField idField = pipeElement.Fields.IDField;
            IFogField fromManholeField = pipeElement.Fields[StructureConstants.Pipes.FROM_MANHOLE_ID];
            IFogField toManholeField = pipeElement.Fields[StructureConstants.Pipes.TO_MANHOLE_ID];
            // The workspace's own SQL name for the character-length function is used, so the
            // filter drops empty strings as well as NULLs on both manhole-id fields.
            string nullFunctionName = ((ISQLSyntax)pipeElement.Workspace)
                .GetFunctionName(esriSQLFunctionName.esriSQL_CHARLENGTH);
            IQueryFilter pipeQueryFilter = GdbUtils.CreateQueryFilter(FOGCursor.MakeFieldsList(pipeElement, true, false,
                                                                               StructureConstants.Pipes.PIPE_ID,
                                                                               StructureConstants.Pipes.FROM_MANHOLE_ID,
                                                                               StructureConstants.Pipes.TO_MANHOLE_ID),
                                                                      string.Format(
                                                                          "({0} IS NOT NULL) AND ({1}({0})>0) AND ({2} IS NOT NULL) AND ({1}({2})>0)",
                                                                          fromManholeField.ESRIName, nullFunctionName,
                                                                          toManholeField.ESRIName));

            var pipeFeatureClass = pipeElement.ESRIFeatureClass;
            // The total is three steps per filtered pipe: one while collecting, one while grouping
            // and one while copying.
            ProgressBar.Initialize(Resources.MESSAGE_LOOKING_FOR_SINGLE_CONNECTED_NETWORKS,
                                   GdbUtils.GetFeatureCount(pipeFeatureClass, pipeQueryFilter)*3);

            IEnumerable<NetworkPipe> pipes = CollectAllValidPipes(pipeElement, pipeQueryFilter);

            var set = new PipeSubnetworkSet();
            foreach (var pipe in pipes)
            {
                set.Add(pipe);
                ProgressBar.Step();
            }

            // The second pass reuses the same where clause, so it copies the pipes that were
            // grouped. Its field list differs because this pass reads each feature's shape.
            pipeQueryFilter.SubFields = FOGCursor.MakeFieldsList(pipeElement, true, true,
                                                                 StructureConstants.Pipes.PIPE_ID);
            using (FOGCursor pipesCursor = FOGCursor.MakeSearchCursor(pipeFeatureClass, pipeQueryFilter, true))
            {
                ProgressBar.Message = Resources.MESSAGE_CREATING_SUBNETWORKS_LAYERS;
                IFeatureClass subnetworksFeatureClass = CreateSubnetworksFeatureClass();

                using (FOGCursor cursor = FOGCursor.MakeInsertCursor(subnetworksFeatureClass, true))
                {
                    // One buffer is reused for every insert. Both fields and the shape are
                    // overwritten before each insert.
                    var featureBuffer = GdbUtils.CreateFeatureBuffer(subnetworksFeatureClass);
                    int idFieldIndex = subnetworksFeatureClass.FindField(idField.ESRIName);
                    int networkIdFieldIndex = subnetworksFeatureClass.FindField(NETWORK_ID_FIELD_NAME);

                    foreach (IFeature feature in pipesCursor.Features)
                    {
                        string id = pipeElement.GetRowValue<string>(feature, StructureConstants.Pipes.PIPE_ID);
                        // GetIndexOfPipe is zero-based, so adding 1 gives ids starting at 1 that
                        // match the renderer values. A pipe not found gets 0.
                        int networkId = set.GetIndexOfPipe(feature.OID) + 1;

                        GdbUtils.SetRowValue(featureBuffer, idFieldIndex, id);
                        GdbUtils.SetRowValue(featureBuffer, networkIdFieldIndex, networkId);
                        featureBuffer.Shape = feature.ShapeCopy;
                        cursor.InsertFeature(featureBuffer);

                        ProgressBar.Step();
                    }
                }

                ProgressBar.Message = Resources.MESSAGE_CREATING_SYMBOLOGY_RENDER;
                // If the colour ramp cannot be created, the layer is left unchanged and false is
                // returned, although the scratch feature class has already been filled.
                var renderer = CreateSubnetworksRenderer(set.Subnetworks.Count);

                if (renderer != null)
                {
                    featureLayer.Renderer = renderer;
                    featureLayer.FeatureClass = subnetworksFeatureClass;

                    // SubnetworksCount changes only on success.
                    if (set.Subnetworks.Count > 0)
                    {
                        SubnetworksCount = set.Subnetworks.Count;
                    }

                    return true;
                }
            }

            return false;
        }


        /// <summary>
        /// Collects all pipes into a list, so the cursor is released before grouping starts.
        /// </summary>
        private IEnumerable<NetworkPipe> CollectAllValidPipes(IFogElement pipeElement, IQueryFilter pipeQueryFilter)
        {
            var pipes = new List<NetworkPipe>();
            using (FOGCursor pipesCursor = FOGCursor.MakeSearchCursor(pipeElement.ESRIFeatureClass, pipeQueryFilter, true))
            {
                ProgressBar.Message = Resources.MESSAGE_PIPE_PROCESSING;
                foreach (IRow row in pipesCursor.Rows)
                {
                    string id = pipeElement.GetRowValue<string>(row, StructureConstants.Pipes.PIPE_ID);
                    string fromManhole = pipeElement.GetRowValue<string>(row, StructureConstants.Pipes.FROM_MANHOLE_ID);
                    string toManhole = pipeElement.GetRowValue<string>(row, StructureConstants.Pipes.TO_MANHOLE_ID);

                    var pipe = new NetworkPipe(id, row.OID, fromManhole, toManhole);
                    pipes.Add(pipe);
                    ProgressBar.Step();
                }
            }

            return pipes;
        }

        /// <summary>
        /// Creates a new scratch workspace on each call. The feature class is a polyline class with
        /// the pipes' spatial reference, a 40-character string field named after the pipe-id field,
        /// and an integer NetworkID field.
        /// </summary>
        private IFeatureClass CreateSubnetworksFeatureClass()
        {
            IFogElement pipeElement = Structure[StructureConstants.Pipes.ELEMENT_NAME];
            IFogField idField = pipeElement.Fields[StructureConstants.Pipes.PIPE_ID];
            IScratchWorkspaceFactory scratchWorkspaceFactory = WorkspaceFactoryContext.Default.GetOrCreateScratchWorkspaceFactory();
            IWorkspace scratchWorkspace = scratchWorkspaceFactory.CreateNewScratchWorkspace();
            var subnetworksFeatureClass = GdbUtils.CreateFeatureClass(scratchWorkspace, SUBNETWORKS_FEATURE_CLASS_NAME, 
                                                                      esriGeometryType.esriGeometryPolyline,
                                                                      ((IGeoDataset)pipeElement.ESRIFeatureClass).SpatialReference);
            GdbUtils.CreateAndAddField((ITable)subnetworksFeatureClass, idField.ESRIName, idField.ESRIField.AliasName, esriFieldType.esriFieldTypeString, 40, "", false);
            GdbUtils.CreateAndAddField((ITable)subnetworksFeatureClass, NETWORK_ID_FIELD_NAME, NETWORK_ID_FIELD_NAME,esriFieldType.esriFieldTypeInteger, 4, 0, false);
                
            if (subnetworksFeatureClass == null)
            {
                throw new System.Exception("Failed to create temporary feature class");
            }

            return subnetworksFeatureClass;
        }

        /// <summary>
        /// Builds a renderer keyed on NetworkID, with one solid line symbol 3 wide for each value
        /// from 1 to parts. Returns null when the random ramp cannot be created.
        /// </summary>
        private IFeatureRenderer CreateSubnetworksRenderer(int parts)
        {
            IUniqueValueRenderer renderer = new UniqueValueRenderer();
            renderer.RemoveAllValues();
            renderer.DefaultLabel = "DefaultLabel";
            renderer.DefaultSymbol = null;
            renderer.FieldCount = 1;
            renderer.set_Field(0, NETWORK_ID_FIELD_NAME);
            // No default symbol is used, so only the values added below get a symbol.
            renderer.UseDefaultSymbol = false;
            renderer.ColorScheme = Resources.ColorSchemaName_BasicRandom;

            IColorRamp colorRamp = new RandomColorRamp();
            colorRamp.Size = parts;
        
            bool b;
            colorRamp.CreateRamp(out b);

            if (!b)
            {
                return null;
            }

            IEnumColors enumerator = colorRamp.Colors;
            enumerator.Reset();

            // Values are added as invariant-culture strings so they match the integer NetworkID
            // written for each pipe.
            for (int i = 1; i <= parts; i++)
            {
                IColor color = enumerator.Next();
                ISymbol symbol = GraphicalUtils.CreateSimpleLineSymbol(esriSimpleLineStyle.esriSLSSolid, 3d, color.RGB);
                renderer.AddValue(i.ToString(System.Globalization.CultureInfo.InvariantCulture), string.Empty, symbol);
                renderer.set_Label(i.ToString(System.Globalization.CultureInfo.CurrentCulture),
                                   string.Format(Resources.SUBNETWORK_TEMPLATE, i));
            }

            return (IFeatureRenderer)renderer;
        }
    }
}
