/*
 * Removes the parts of breakline features that lie within a chosen distance of buildings, as one
 * undoable workspace edit. The user enters the distance in a dialog; overlapping buildings or a
 * negative distance stop the tool with a validation error. The building features are buffered into
 * a scratch workspace when the distance is positive. A single clip polygon is built from the
 * combined extent of breaklines and buildings, with the building outlines added to it as holes.
 * That polygon is written to a scratch feature class, and the breakline element is clipped to it.
 * The scratch feature classes are deleted afterwards. The overlap check temporarily swaps the
 * topology's rules for a single building overlap rule and then restores their active flags.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using FOG.Common;
using FOG.Common.Controls;
using FOG.Common.ProgressBars;
using FOG.Interfaces;
using FOG.Project;
using FOG.Project.Topology;
using FOG.Project.Topology.Rules;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using CalveNia.HE7Flooding2D.Structure;

namespace CalveNia.HE7Flooding2D.TopologyTools
{
    public class RemoveBreaklinesCloseToBuildingsTool
    {
        /// <summary>
        /// Scratch workspace that holds the temporary buffer and clip feature classes.
        /// </summary>
        private readonly IWorkspace m_scratchWorkspace;
        private readonly FogGeoprocessor m_fogGeoprocessor;

        public RemoveBreaklinesCloseToBuildingsTool()
        {
            this.m_fogGeoprocessor = new FogGeoprocessor(Fog2DStructureContext.Instance.Structure.Application);
            this.m_scratchWorkspace = GdbUtils.DefaultScratchWorkspace;
        }

        /// <summary>
        /// Gets geometries to use for remove breaklines close to buildings
        /// and removes breaklines intersecting with them
        /// </summary>
        public void RemoveBreaklinesCloseToBuildings()
        {
            double distance;
            using (RemoveBreaklinesCloseToBuildingsForm form = new RemoveBreaklinesCloseToBuildingsForm())
            {
                // A cancelled dialog returns before any edit operation is started.
                form.ShowDialog();
                if (form.DialogResult != DialogResult.OK)
                    return;
                distance = form.Distance;
            }

            FogWorkspaceEditingOperation operation = FogWorkspaceEditingOperation.Create(((IFogDbContext)Fog2DStructureContext.Instance.Structure).Workspace);
            operation.StartEditing();
            // Any failure aborts the whole edit and rethrows, so StopEditing runs only after the
            // breaklines were clipped successfully.
            try
            {
                this.RemoveBreaklinesCloseToBuildings(distance);
            }
            catch (Exception)
            {
                operation.AbortEditing();
                throw;
            }
            operation.StopEditing(Properties.Resources.REMOVE_BREAKLINES_CLOSE_TO_BUILDINGS_COMMAND);
        }

        /// <summary>
        /// Removes the parts of breaklines that are inside the buffered buildings
        /// </summary>
        private void RemoveBreaklinesCloseToBuildings(double distance)
        {
            if (distance < 0)
                throw new FogValidationException(Properties.Resources.NEGATIVE_BUFFER_DISTANCE);

            if (this.BuildingsHaveOverlaps())
                throw new FogValidationException(Properties.Resources.ERROR_BUILDINGS_HAVE_OVERLAPS);

            IFogStructure structure = Fog2DStructureContext.Instance.Structure;

            IFogElement breaklineElement = ((IFogDbContext<IFogElement>)structure)[Flooding2DStructureConstants.Breaklines.ELEMENT_NAME];
            // With no breaklines there is nothing to clip, and with no buildings there is nothing
            // to remove, so both cases return without changes.
            if (breaklineElement.FeatureCount == 0)
                return;
            IFogElement buildingElement = ((IFogDbContext<IFogElement>)structure)[Flooding2DStructureConstants.Buildings.ELEMENT_NAME];
            if (buildingElement.FeatureCount == 0)
                return;

            MyTopologyToolbox toolbox = new MyTopologyToolbox();

            string outputFeatureClassName = GdbUtils.GetFeatureClassName(buildingElement.ESRIFeatureClass) + "_buffer";
            // A buffer class left over from an earlier run is deleted first, so the geoprocessor
            // can write its output under the same name.
            GdbUtils.DeleteFeatureClassInWorkspaceIfExists(this.m_scratchWorkspace, outputFeatureClassName);
            bool isFeatureClassBuffered = distance > 0;
            // A distance of zero skips buffering and uses the building feature class itself.
            // isFeatureClassBuffered therefore keeps that class from being deleted at the end.
            IFeatureClass bufferedFeatureClass = isFeatureClassBuffered ? this.m_fogGeoprocessor.BufferFeatureClass(buildingElement.ESRIFeatureClass, distance, this.m_scratchWorkspace, GdbUtils.GetFeatureClassName(buildingElement.ESRIFeatureClass) + "_buffer") : buildingElement.ESRIFeatureClass;

            IEnvelope extents = ((IGeoDataset)breaklineElement.ESRIFeatureClass).Extent;
            IEnvelope overlapsEnvelope = ((IGeoDataset)bufferedFeatureClass).Extent;
            extents.Union(overlapsEnvelope);
            // The combined extent is widened by 1 unit on every side, so the outer ring lies
            // strictly outside all breaklines and buildings.
            extents.XMin -= 1;
            extents.YMin -= 1;
            extents.XMax += 1;
            extents.YMax += 1;

            IPolygon clipPolygon = new PolygonClass();
            IGeometryCollection polygon = (IGeometryCollection)clipPolygon;
            IRing ring = this.GetRingFromEnvelope(extents);
            object before = Type.Missing;
            object after = Type.Missing;
            polygon.AddGeometry(ring, ref before, ref after);

            using (IFogProgressBar progressBar = new ArcMapProgressDialogProgressBar(structure.Application.hWnd))
            using (FOGCursor cursor = FOGCursor.MakeSearchCursor(bufferedFeatureClass, null, true))
            {
                progressBar.Initialize(Properties.Resources.PREPARING_CLIPPING, bufferedFeatureClass.FeatureCount(null));
                while (cursor.GetNext())
                {

                    // Each building's outer rings are added with exterior false and its holes with
                    // exterior true. AddRingToPolygon reverses any ring whose orientation differs
                    // from that flag, so building outlines become holes in the clip polygon, and
                    // areas inside building holes become islands that keep their breaklines.
                    IPolygon4 featurePolygon = (IPolygon4)cursor.CurrentFeature.Shape;
                    GeometryUtils.GetExteriorAndInteriorGeometryCollections(featurePolygon, out IGeometryCollection exteriorsCollection, out IGeometryCollection interiorsCollection);

                    for (int i = 0; i < exteriorsCollection.GeometryCount; i++)
                        this.AddRingToPolygon(clipPolygon, (IRing)exteriorsCollection.get_Geometry(i), false);
                    for (int i = 0; i < interiorsCollection.GeometryCount; i++)
                        this.AddRingToPolygon(clipPolygon, (IRing)interiorsCollection.get_Geometry(i), true);

                    progressBar.Step();
                }
            }

            ((IGeometry)clipPolygon).SpatialReference = breaklineElement.ESRISpatialReference;
            // Any leftover clip class from an earlier run is deleted before the new one is created
            // in the breakline spatial reference.
            string clippingFeatureClassName = "clip_features";
            GdbUtils.DeleteFeatureClassInWorkspaceIfExists(this.m_scratchWorkspace, clippingFeatureClassName);
            IFeatureClass clippingFeatureClass = GdbUtils.CreateFeatureClass(this.m_scratchWorkspace, clippingFeatureClassName, esriGeometryType.esriGeometryPolygon, breaklineElement.ESRISpatialReference);
            using (FOGCursor cursor = FOGCursor.MakeInsertCursor(clippingFeatureClass))
            {
                // The clip feature class holds exactly one feature: the extent polygon with the
                // buildings cut out.
                IFeatureBuffer buffer = GdbUtils.CreateFeatureBuffer(clippingFeatureClass);
                buffer.Shape = (IGeometry)clipPolygon;
                cursor.InsertFeature(buffer);
            }

            if (!toolbox.ClipElementToFeatureClass(Flooding2DStructureConstants.Breaklines.ELEMENT_NAME, clippingFeatureClass, true))
                throw new TopologyToolboxException("Could not clip breaklines");

            // Only the scratch buffer output is deleted; with zero distance the real building
            // class was used and stays.
            if (isFeatureClassBuffered)
                GdbUtils.DeleteFeatureClass(bufferedFeatureClass);
            GdbUtils.DeleteFeatureClass(clippingFeatureClass);
        }

        private void AddRingToPolygon(IPolygon polygon, IRing ring, bool exterior)
        {
            // Example: a building's outer ring has IsExterior true; passed with false, it is
            // reversed and becomes a hole in the clip polygon.
            if (ring.IsExterior != exterior)
                ring.ReverseOrientation();

            IGeometryCollection geometryCollection = (IGeometryCollection)polygon;
            IRing geometry = ring;
            object before = Type.Missing;
            object after = Type.Missing;
            geometryCollection.AddGeometry(geometry, ref before, ref after);
        }

        /// <summary>
        /// Has to be clockwise
        /// </summary>
        private IRing GetRingFromEnvelope(IEnvelope envelope)
        {
            IPointCollection ring = new RingClass();
            object before = Type.Missing;
            object after = Type.Missing;
            ring.AddPoint(envelope.LowerLeft, ref before, ref after);
            ring.AddPoint(envelope.UpperLeft, ref before, ref after);
            ring.AddPoint(envelope.UpperRight, ref before, ref after);
            ring.AddPoint(envelope.LowerRight, ref before, ref after);
            return (IRing)ring;
        }

        /// <summary>
        /// Every existing rule is deactivated and its previous state recorded, so validation
        /// reports only errors from the temporary overlap rule.
        /// </summary>
        private bool BuildingsHaveOverlaps()
        {
            IFogStructure structure = Fog2DStructureContext.Instance.Structure;
            IFogTopology fogTopology = structure.Topology;

            IEnumerable<IFogTopologyRule> allRules = fogTopology.AllRules;
            IDictionary<IFogTopologyRule, bool> activeValues = new Dictionary<IFogTopologyRule, bool>();
            foreach (IFogTopologyRule rule in allRules)
            {
                activeValues.Add(rule, rule.Active);
                rule.Active = false;
            }

            IFogTopologyRule overlapRule = this.GetTopologyRule(structure, "2D_buildings_no_overlap", Flooding2DStructureConstants.Buildings.ELEMENT_NAME);
            fogTopology.AddRule(overlapRule);
            // The result is read before the temporary rule is removed, and the saved active flags
            // are then restored for the remaining rules.
            fogTopology.Validate(null);
            bool hasErrors = fogTopology.Errors.HasErrors;
            fogTopology.RemoveRule(overlapRule);

            foreach (IFogTopologyRule rule in fogTopology.AllRules)
            {
                rule.Active = activeValues[rule];
            }
            return hasErrors;
        }

        private IFogTopologyRule GetTopologyRule(IFogStructure structure, string ruleName, string elementName)
        {
            // The rule covers only the given element, as a single editable class, so validation
            // reports overlaps between buildings only.
            FogTopologyRule rule = new FogTopologyOverlapRule();
            List<IFogElement> elements = new List<IFogElement>();
            IFogElement element = ((IFogDbContext<IFogElement>)structure)[elementName];
            elements.Add(element);
            List<IFogTopologyFeatureClass> fogTopologyFeatureClasses = new List<IFogTopologyFeatureClass>();
            FogTopologyFeatureClass fogTopologyClass = new FogTopologyFeatureClass()
            {
                FeatureClass = element.ESRIFeatureClass,
                IsEditable = true
            };
            fogTopologyFeatureClasses.Add(fogTopologyClass);
            rule.Classes = fogTopologyFeatureClasses.ToArray();
            rule.Name = ruleName;
            rule.Active = true;
            rule.Type = FogTopologyRuleType.FZ005;
            return rule;
        }
    }
}
