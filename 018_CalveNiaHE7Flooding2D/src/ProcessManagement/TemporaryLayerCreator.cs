/*
 * Turns point and line coordinates reported by a process into feature classes in the default
 * scratch workspace, and adds them as red-symbolized layers to a temporary group layer in the map.
 * Each Show method derives a feature class name from the message and process id. It reuses an
 * existing class of that name or creates one in the calculation spatial reference, and inserts one
 * feature per coordinate through a single buffer. It then hands the class to
 * AddFeatureClassToTemporaryGroupLayers, which finds or creates the group layer and refreshes the
 * document's contents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using FOG.Common;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Interfaces;
using ESRI.ArcGIS.Display;

namespace CalveNia.HE7Flooding2D.ProcessManagement
{
    /// <summary>Temp. layer creator for simulation process messages</summary>
    class TemporaryLayerCreator
    {
        #region members
        private readonly ApplicationContext m_context;
        private readonly IFogStructure m_structure;
        private readonly IWorkspace m_workspace;
        #endregion
        #region methods
        /// <summary>Initializes the instance</summary>
        public TemporaryLayerCreator()
        {
            // The scratch workspace, structure and context are captured once, so an instance
            // reflects the state at construction.
            m_workspace = GdbUtils.DefaultScratchWorkspace;
            m_structure = Fog2DStructureContext.Instance.Structure;
            m_context = Fog2DStructureContext.Instance.GetApplicationContext();

        }
        #region visualization
        /// <summary>Showrs a collection of points at the location given by a spatial reference</summary>
        public void ShowPointsAsLayer(List<GisEventArgs.Point> pointList, String message, int sender)
        {
            string name = message + " reported from process " + sender;
            // For example, message "Max depth" from process 7 gives the layer name "Max depth
            // reported from process 7" and the class "Point_Max_depth_reported_from_process_7";
            // only spaces are replaced.
            string fcname = "Point_" + name.Replace(" ", "_");
            IFeatureClass pointFc;
            // A second report with the same message and process id appends to the existing class
            // rather than creating a new one.
            if (GdbUtils.DatasetExists(m_workspace, fcname))
            {
                pointFc = GdbUtils.OpenFeatureClassFromWorkspace(
                    m_workspace, fcname);
            }
            else
            {
                pointFc = GdbUtils.CreateFeatureClass(
                    m_workspace, fcname, esriGeometryType.esriGeometryPoint,
                    Fog2DStructureContext.Instance.Structure.CalculationSpatialReference);
            }
            FOGCursor cursor = FOGCursor.MakeInsertCursor(pointFc, true);
            // One buffer is reused for all points; only its Shape changes before each insert.
            IFeatureBuffer buf = GdbUtils.CreateFeatureBuffer(pointFc);
            foreach (GisEventArgs.Point p in pointList)
            {
                IPoint point = new PointClass();
                point.X = p.x;
                point.Y = p.y;
                buf.Shape = point;
                cursor.InsertFeature(buf);
            }
            // A new layer is added even when the feature class already existed, so repeated
            // reports add another layer over the same class.
            AddFeatureClassToTemporaryGroupLayers(pointFc, GeometryType.Point, name);
        }

        /// <summary>Showrs a collection of lines at the location given by a spatial reference</summary>
        public void ShowLinesAsLayer(List<GisEventArgs.Line> lineList, String message, int sender)
        {
            string name = message + " reported from process " + sender;
            // This uses the same naming as points but with a "Line_" prefix, so point and line
            // reports with one message land in separate classes.
            string fcname = "Line_" + name.Replace(" ", "_");
            IFeatureClass lineFc;
            if (GdbUtils.DatasetExists(m_workspace, fcname))
            {
                lineFc = GdbUtils.OpenFeatureClassFromWorkspace(
                    m_workspace, fcname);
            }
            else
            {
                lineFc = GdbUtils.CreateFeatureClass(
                    m_workspace, fcname, esriGeometryType.esriGeometryPolyline,
                    m_structure.CalculationSpatialReference);
            }
            FOGCursor cursor = FOGCursor.MakeInsertCursor(lineFc, true);
            IFeatureBuffer buf = GdbUtils.CreateFeatureBuffer(lineFc);
            foreach (GisEventArgs.Line l in lineList)
            {
                // Each line becomes a two-vertex polyline from start to end.
                IPolyline line = new PolylineClass();
                IPoint fp = new PointClass();
                fp.X = l.start.x;
                fp.Y = l.start.y;
                IPoint tp = new PointClass();
                tp.X = l.end.x;
                tp.Y = l.end.y;
                line.FromPoint = fp;
                line.ToPoint = tp;
                buf.Shape = line;
                cursor.InsertFeature(buf);
            }
            AddFeatureClassToTemporaryGroupLayers(lineFc, GeometryType.Line, name);
        }
        #endregion
        #region private methods

        /// <summary>Returns a temporary group layer to where temporary layers are added</summary>
        private IGroupLayer GetTemporaryGroupLayer()
        {
            string tempName = m_structure.Network.TemporaryGroupLayer;
            IGroupLayer mmdgroup = m_context.DefaultMapContext.FindGroupLayer(tempName);
            // When missing, the group is created and inserted at index 0 of the map, so later
            // calls find and reuse it by name.
            if (mmdgroup == null)
            {
                mmdgroup = FOG.Common.CartoUtils.CreateGroupLayer(tempName, true, true);
                ((IMapLayers)m_context.DefaultMapContext.Map).InsertLayer(mmdgroup, false, 0);
            }
            return mmdgroup;
        }

        /// <summary>Adds a feature class to a temporary group layer and defines a representation using cheap error coding</summary>
        private void AddFeatureClassToTemporaryGroupLayers(IFeatureClass featureClass, GeometryType type, string name)
        {
            IGroupLayer mmdgroup = GetTemporaryGroupLayer();
            IFeatureLayer layer = CartoUtils.CreateFeatureLayer(name, featureClass);
            ISimpleRenderer renderer = new SimpleRenderer();
            IColor red = GraphicalUtils.Convert(System.Drawing.Color.Red);
            IColor blk = GraphicalUtils.CreateColor(0, 0, 0);
            // Lines get a solid red line symbol of width 2; any other type, Point included, gets a
            // circle marker of size 10 built from black and red.
            switch (type)
            {
                case GeometryType.Line:
                    renderer.Symbol = GraphicalUtils.CreateSimpleLineSymbol(esriSimpleLineStyle.esriSLSSolid, 2, red);
                    break;
                default:
                    renderer.Symbol = GraphicalUtils.CreateSimpleMarkerSymbol(esriSimpleMarkerStyle.esriSMSCircle, 10, blk, red, 2);
                    break;
            }
            ((IGeoFeatureLayer)layer).Renderer = (IFeatureRenderer)renderer;
            mmdgroup.Add(layer);
            // Refreshes the table of contents so the new layer shows at once.
            m_context.MxDocument.UpdateContents();
        }
        #endregion
        #endregion
    }
}
